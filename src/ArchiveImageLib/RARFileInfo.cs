namespace ArchiveImageLib
{
    /// <summary>
    /// Une entrée d'une archive RAR
    /// </summary>
    public class RARFileInfo
    {
        public string FileName;
        public bool IsDirectory;
        public long UnpackedSize;
    }
}
