/*
 * Opens a ZIP or RAR archive named by the constructor, builds a naturally sorted list of its image
 * entry names with their uncompressed sizes, and then serves pages by position in that list. A ZIP
 * archive stays open through a SharpZipLib ZipFile held in a field and is scanned entry by entry
 * on every extraction. A RAR archive is reopened with CUnRar for each page: first extracted to
 * memory, and if that throws, to a temporary folder. The current page index is shared state moved
 * by the navigation methods and by the cover guess. Finding the next volume scans the parent
 * folder, then the next sibling folder, and caches the answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System.Drawing;
using System.Reflection;

namespace ArchiveImageLib
{
    /// <summary>
    /// Classe permettant de gerer un fichier RAR/CBR
    /// </summary>
    public class CZipFile : CListFile
    {
        #region VARIABLES
        private string m_sFileName;              // nom complet du fichier

        /// <summary>
        /// Image entry names, sorted in natural order once listing ends; a page number everywhere
        /// in this class is a position in this list.
        /// </summary>
        private List<string> m_ListFile = new List<string>();
        /// <summary>
        /// Uncompressed sizes, by entry name.
        /// </summary>
        private Dictionary<string, long> m_Length = new Dictionary<string, long>();
        /// <summary>
        /// Position of the current page; the setter stores any value unchecked, so callers keep it
        /// within 0..Count-1 before Name or ImageCourante read it.
        /// </summary>
        private int m_iCurrentImage;
        /// <summary>
        /// Chooses between the ZIP and the RAR extraction paths in ExtractImage.
        /// </summary>
        private bool m_IsZip;
        /// <summary>
        /// Sum of the uncompressed sizes of the listed images.
        /// </summary>
        private long m_iLength;
        public override int Count
        {
            get { return m_ListFile.Count; }
        }
        public override long Length
        {
            get { return m_iLength; }
        }

        public override int Index
        {
            get { return m_iCurrentImage; }
            set { m_iCurrentImage = value; }
        }

        public override string Name
        {
            // Throws when the list is empty or the index is out of range.
            get { return m_ListFile[m_iCurrentImage]; }
        }

        public override string FullName
        {
            get { return m_sFileName; }
        }

        public override string VolumeName
        {
            get { return System.IO.Path.GetFileNameWithoutExtension(m_sFileName); }
        }

        /// <summary>
        /// Cache for VolumeSuivant: null means not searched yet, and an empty string means the
        /// search found nothing.
        /// </summary>
        private string m_sVolumeSuivant = null;

        #endregion

        #region CONSTRUCTEURS

        /// <summary>
        /// RAR password carried from one in-memory extraction to the next; it is read back from
        /// CUnRar after each extraction.
        /// </summary>
        private string m_sPasswordRar = "";
        /// <summary>
        /// Stays open for the object's lifetime so pages can be read without reopening the file;
        /// Close releases it.
        /// </summary>
        private ZipFile m_ZipFile;

        /// <summary>
        /// Any file that CUtil.FileIsArchiveZip rejects is treated as RAR. The listing methods'
        /// results are ignored, so a failed listing just leaves Count at zero, which VolumeSuivant
        /// uses to skip unreadable archives.
        /// </summary>
        public CZipFile(String pFileName_E) : base()
        {
            // These handlers hook the AppDomain-wide event, so they run for any failed assembly
            // load in the process, not only for this archive; each is removed first, so that it is
            // hooked once whatever the number of archives.
            AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(CurrentDomainOnAssemblyResolve);
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomainOnAssemblyResolve);
            AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            
            m_sFileName = pFileName_E;
            if (CUtil.FileIsArchiveZip(m_sFileName))
            {
                InitZipList();
            }
            else
                InitRarList();
        }

        /// <summary>
        /// Returns an already loaded assembly whose full name matches exactly; null lets the next
        /// handler try.
        /// </summary>
        static Assembly CurrentDomainOnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                if (assembly.GetName().FullName == args.Name)
                    return assembly;

            return null;
        }

        /// <summary>
        /// Loads the byte array stored under the requested assembly's name from the resources of
        /// this type's namespace; null for a resources assembly or a name with no such resource.
        /// </summary>
        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string resourceName = new AssemblyName(args.Name).Name;

            resourceName = resourceName.Replace(".", "_");

            if (resourceName.EndsWith("_resources"))
                return null;


            System.Resources.ResourceManager rm = new System.Resources.ResourceManager(typeof(CZipFile).Namespace + ".Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());

            //The resource name is specific by the used resource in your program
            byte[] bytes = (byte[])rm.GetObject(resourceName);
            if (bytes == null)
                return null;

            return System.Reflection.Assembly.Load(bytes);
        }

        #endregion

        #region METHODES
        ~CZipFile()
        {
            m_ListFile.Clear();
            if (m_ZipFile != null) m_ZipFile.Close();
        }

        /// <summary>
        /// Fermeture du fichier RAR/CBR sous jacent.
        /// </summary>
        public override void Close()
        {
            // Emptying the list makes Count zero; Index is left as it was.
            m_ListFile.Clear();
            if (m_ZipFile != null)
                m_ZipFile.Close();
        }

        /// <summary>
        /// Nettoyage du fichier RAR/CBR
        /// </summary>
        public override void Clear()
        {
            if (null != m_ListFile)
                m_ListFile.Clear();
        }

        private bool InitZipList()
        {
            m_IsZip = true;
            m_ListFile.Clear();

            try
            {
                // The stream is handed to ZipFile and stays open through m_ZipFile.
                Stream fileStream = File.OpenRead(m_sFileName);
                m_ZipFile = new ZipFile(fileStream);
                bool bIsPassword = false;
                m_iLength = 0;
                foreach (ZipEntry entry in m_ZipFile)
                {
                    if (entry.IsFile)
                    {
                        if (entry.IsCrypted)
                        {
                            // ATTEMPT TO INIT PASSWORD
                            string password = "";
                            // The dialog appears only at the first encrypted entry and repeats
                            // until a password passes TestArchive or the user cancels; later
                            // encrypted entries reuse that password. On cancel the method returns
                            // false, but names already added stay in the list and are still sorted
                            // by the finally block.
                            if (bIsPassword == false)
                                while (bIsPassword == false && frmInputDialog.ShowInputDialog("", CLanguage.GetLabel(CLanguage.eLanguageLabel.eMotDePasse), ref password) == DialogResult.OK)
                                {
                                    m_ZipFile.Password = password;
                                    // TestArchive(true) reads the entry data, so a wrong password
                                    // fails here instead of during page extraction.
                                    if (m_ZipFile.TestArchive(true) == true)
                                    {
                                        bIsPassword = true;
                                    }
                                }
                            if (bIsPassword == false)
                                return false; // AUCUN MOT DE PASSE TROUVE
                        }

                        // Non-image files are left out, so the page list holds images only.
                        if (CUtil.FileIsImage(entry.Name))
                        {
                            m_ListFile.Add(entry.Name);
                            m_Length[entry.Name] = entry.Size;
                            m_iLength += entry.Size;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + Environment.NewLine + Environment.NewLine + ex.StackTrace,
                    ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Clearing the list makes Count zero, which callers read as an unreadable archive.
                m_ListFile.Clear();
                return false;
            }
            finally
            {
                // Runs on success and on failure; natural ordering puts page2 before page10,
                // unlike a plain string sort.
                m_ListFile.Sort(StringLogicalComparer.Compare);
            }
            return true;
        }

        private bool InitRarList()
        {
            m_IsZip = false;
            m_ListFile.Clear();

            try
            {
                // Listing mode only; no password is given to CUnRar here.
                CUnRar unrar = new CUnRar(m_sFileName);
                unrar.Open(CUnRar.OpenMode.List);
                RARFileInfo[] files = unrar.ListFilesRar();
                m_iLength = 0;
                foreach (RARFileInfo item in files)
                {
                    // Directories and non-image entries are dropped.
                    if (!item.IsDirectory && CUtil.FileIsImage(item.FileName))
                    {
                        m_ListFile.Add(item.FileName);
                        m_Length[item.FileName] = item.UnpackedSize;
                        m_iLength += item.UnpackedSize;
                    }
                }
                unrar.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_ListFile.Clear();
                return false;
            }
            finally
            {
                m_ListFile.Sort(StringLogicalComparer.Compare);
            }
            return true;
        }
        
        /// <summary>
        /// retourne l'image suivante
        /// </summary>
        /// <returns></returns>
        public override Image ImageSuivante()
        {
            // On the last page the index stays put and the same page is returned again.
            if (m_iCurrentImage < m_ListFile.Count - 1)
                m_iCurrentImage++;
            return ImageCourante();
        }

        public override Image ImagePrecedente()
        {
            if (m_iCurrentImage > 0)
                m_iCurrentImage--;
            return ImageCourante();
        }

        public override Image ImageDebut()
        {
            m_iCurrentImage = 0;
            return ImageCourante();
        }

        public override Image ImageFin()
        {
            // On an empty list this sets the index to -1.
            m_iCurrentImage = m_ListFile.Count - 1;
            return ImageCourante();
        }

        /// <summary>
        /// Guesses the cover page and makes it current. Names are scanned from last to first:
        /// "front" or "cover1" wins at once; otherwise the lowest-numbered "cover" or "couverture"
        /// match is kept; "000" counts only while nothing else has been found. For example, with
        /// [credits.jpg, p001.jpg, cover.jpg], index 2 matches "cover" and becomes the current
        /// page.
        /// </summary>
        public override Image ImageCouverture()
        {
            try
            {
                int indiceCouverture = 0;
                int indiceDos = 0;
                Image img = null;
                for (int cpt = m_ListFile.Count - 1; cpt >= 0; cpt--)
                {
                    string f = m_ListFile[cpt].ToLower();
                    if (f.Contains("front") || f.Contains("cover1"))
                    {
                        indiceCouverture = cpt;
                        indiceDos = 0;
                        break;
                    }
                    else if (f.Contains("cover"))
                        indiceDos = cpt;
                    else if (f.Contains("couverture"))
                        indiceDos = cpt;
                    else if ((indiceCouverture + indiceDos) == 0 && f.Contains("000")) // DERNIER RECOURS
                        indiceDos = cpt;
                }

                // A match at index 0 looks the same as no match, so this fallback also runs then.
                // It skips a first page that is very wide or named as a banner or credits page,
                // and then applies the same test to the second page.
                if ((indiceCouverture + indiceDos) == 0 && (m_ListFile.Count > 1))
                {
                    img = ExtractImage(0);
                    if (img == null) return null;
                    // The ratio uses integer division: 1200 by 400 gives 3 and counts as a banner,
                    // while 1000 by 400 gives 2 and does not.
                    if ((img.Size.Width / img.Size.Height > 2) ||
                        m_ListFile[0].ToLower().Contains("banner") ||
                        m_ListFile[0].ToLower().Contains("credit") ||
                        m_ListFile[0].ToLower().Contains("crédit"))
                    {
                        indiceDos++;
                        if (m_ListFile.Count > 1)
                        {
                            img.Dispose();
                            img = ExtractImage(1);
                            if (img != null &&
                                ((img.Size.Width / img.Size.Height > 2) ||
                                    m_ListFile[1].ToLower().Contains("banner") ||
                                    m_ListFile[1].ToLower().Contains("credit") ||
                                    m_ListFile[1].ToLower().Contains("crédit")))
                                indiceDos++;
                        }
                    }
                }
                // Only the probe image is disposed here; the chosen page is extracted again by
                // ImageCourante.
                if (img != null) img.Dispose();
                if (indiceCouverture > 0)
                    m_iCurrentImage = indiceCouverture;
                else if (indiceDos < m_ListFile.Count)
                    m_iCurrentImage = indiceDos;
                else
                    m_iCurrentImage = 0;
                // Any exception in the guess leaves the method returning null.
                return ImageCourante();
            }
            catch (Exception)
            {
            }
            return null;
        }

        public override Image ImageCourante()
        {
            try
            {
                // Exceptions are swallowed, so callers get null for a missing or unreadable page.
                return ExtractImage(m_iCurrentImage);
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// retourne l'image
        /// </summary>
        /// <param name="pInd_E"></param>
        /// <returns></returns>
        public Image ExtractImage(int pInd_E)
        {
            // For RAR, any exception from in-memory extraction falls back to extracting through a
            // temporary file.
            if (m_IsZip)
                return ExtractImageZip(pInd_E);
            try
            {
                return ExtractImageRar(pInd_E);
            }
            catch
            {
                return ExtractImageRarFile(pInd_E);
            }

        }

        public Image ExtractImageZip(int pInd_E)
        {
            try
            {
                byte[] buffer = null;
                // An index at or beyond Count leaves buffer null, so the MemoryStream constructor
                // throws and the catch below shows the error and returns null.
                if (pInd_E < m_ListFile.Count)
                {
                    string entrytitle = m_ListFile[pInd_E];
                    // Entries are matched by name on each call, so every page read walks the entry
                    // list from the start.
                    foreach (ZipEntry entry in m_ZipFile)
                    {
                        if (entry.Name == entrytitle)
                        {
                            Stream fs = m_ZipFile.GetInputStream(entry);

                            // The buffer is sized from the entry's uncompressed size.
                            buffer = new byte[entry.Size];

                            fs.Read(buffer, 0, (int)entry.Size); // read bytes to buffer
                            
                            fs.Close();
                            break;
                        }
                    }
                }
                // Conversion de buffer en image
                return CUtil.LoadImage( new MemoryStream(buffer),Path.GetExtension(m_ListFile[pInd_E]),UseFreeImage );
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return null;
        }

        /// <summary>
        /// Reopens the archive and walks its headers, skipping each entry until the name matches.
        /// Exceptions are not caught here; ExtractImage relies on that to try the temporary-file
        /// path.
        /// </summary>
        public Bitmap ExtractImageRar(int pInd_E)
        {
            byte[] buffer = null;
            CUnRar unrar = new CUnRar();
            unrar.Password = m_sPasswordRar; 
            unrar.Open(m_sFileName, CUnRar.OpenMode.Extract);
            while (unrar.ReadHeader())
            {
                if (unrar.CurrentFile.FileName == m_ListFile[pInd_E])
                {
                    buffer = unrar.ExtractToBuffer();
                    break;
                }
                else
                    unrar.Skip();
            }
            // Keeps whatever password CUnRar holds after extraction, so the next page reuses it.
            m_sPasswordRar = unrar.Password;
            unrar.Close();
            // A null buffer means no header matched the name, and null is returned.
            if (buffer != null)
            {
                Bitmap img = (Bitmap)Bitmap.FromStream(new MemoryStream(buffer));
                // Conversion de buffer en image
                return img;
            }
            return null;
        }

        public Bitmap ExtractImageRarFile(int pInd_E)
        {
            try
            {
                CUnRar unrar = new CUnRar();
                // Pages are extracted into a lireBD folder under the user's temp path.
                unrar.DestinationPath = Path.Combine(Path.GetTempPath(), "lireBD");
                string sFichier = Path.Combine(unrar.DestinationPath, m_ListFile[pInd_E]);
                // The entry name is joined to the temp folder and must resolve inside it before
                // anything is extracted.
                if (!IsInsideFolder(unrar.DestinationPath, sFichier))
                    return null;
                unrar.Open(m_sFileName, CUnRar.OpenMode.Extract);
                while (unrar.ReadHeader())
                {
                    if (unrar.CurrentFile.FileName == m_ListFile[pInd_E])
                    {
                        unrar.Extract();
                        break;
                    }
                    else
                        unrar.Skip();
                }
                Bitmap img = null;

                // The page is copied into a second Bitmap and the first is disposed, because a
                // Bitmap built from a file keeps that file locked until disposal, which would
                // block the deletion below.
                if (File.Exists(sFichier))
                {
                    Bitmap tmp = new Bitmap(sFichier);
                    img = new Bitmap(tmp);
                    tmp.Dispose();
                }
                unrar.Close();
                try
                {
                    if (File.Exists(sFichier)) File.Delete(sFichier);
                    // For an entry in a subfolder, only its own folder is removed: for
                    // vol1\pages\01.jpg that is lireBD\vol1\pages, and lireBD\vol1 stays.
                    if (Path.GetDirectoryName(m_ListFile[pInd_E]).Length > 0)
                    {
                        string sDossier = unrar.DestinationPath + "\\" + Path.GetDirectoryName(m_ListFile[pInd_E]);
                        if (IsInsideFolder(unrar.DestinationPath, sDossier))
                            Directory.Delete(sDossier, true);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return img;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return null;
        }

        private static bool IsInsideFolder(string pBase_E, string pPath_E)
        {
            // Both paths are made absolute and the base gets one trailing separator. So
            // C:\Temp\lireBD\..\x.jpg resolves to C:\Temp\x.jpg and fails, and
            // C:\Temp\lireBD2\x.jpg fails because the prefix ends with the separator. The
            // comparison ignores case.
            string sBase = Path.GetFullPath(pBase_E).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(pPath_E).StartsWith(sBase, StringComparison.OrdinalIgnoreCase);
        }

        public override string VolumeSuivant()
        {
            // retourne le volume suivant du fichier sur le disque
            if (m_sVolumeSuivant != null) return m_sVolumeSuivant;

            // The file's path is wrapped in a DirectoryInfo so that Parent gives the folder
            // holding the archive.
            DirectoryInfo di = new DirectoryInfo(m_sFileName);

            // recupère la liste des fichiers BD + Image
            var fi = di.Parent.GetFiles().Where<FileInfo>(w => CUtil.FileIsCompatible(w.FullName) && (StringLogicalComparer.Compare(w.FullName, m_sFileName) > 0)).ToArray<FileInfo>();

            // Si pas de fichiers on explore les sous-répertoires
            if (fi.Length == 0)
            {
                // With no later file, the search moves to the first sibling folder that sorts
                // after the current folder, one level only, and takes all its compatible files.
                var dl = (di.Parent.Parent == null ? new DirectoryInfo[0] : di.Parent.Parent.GetDirectories()).Where<DirectoryInfo>(w => StringLogicalComparer.Compare(w.FullName, Path.GetDirectoryName(m_sFileName)) > 0).ToArray<DirectoryInfo>();
                Array.Sort(dl, StringLogicalComparer.Default);

                if (dl.Length > 0)
                    fi = dl[0].GetFiles().Where<FileInfo>(w => CUtil.FileIsCompatible(w.FullName)).ToArray<FileInfo>();
            }
            // Tri des fichiers sur le numero
            int j = 0;
            // Natural sorting makes the closest following volume come first.
            Array.Sort(fi, StringLogicalComparer.Default);

            // An archive is accepted only if it opens and lists at least one image, and opening a
            // protected ZIP may prompt for a password. A plain image file is accepted directly.
            for (; j < fi.Length; j++)
            {
                if (CUtil.FileIsArchive(fi[j].FullName))
                {
                    CZipFile zf = new CZipFile(fi[j].FullName);

                    if (zf.Count > 0)
                    {
                        m_sVolumeSuivant = fi[j].FullName;
                        zf.Close();
                        return m_sVolumeSuivant;
                    }
                    else
                    {
                        zf.Close();
                        zf = null;
                        GC.Collect();
                    }
                }

                if (CUtil.FileIsArchivePdf(fi[j].FullName))
                {
                    CPdfFile pdf = new CPdfFile(fi[j].FullName);
                    if (pdf.Count > 0)
                    {
                        m_sVolumeSuivant = fi[j].FullName;
                        pdf.Close();
                        return m_sVolumeSuivant;
                    }
                    else
                    {
                        pdf.Close();
                        pdf = null;
                        GC.Collect();
                    }
                }
                if (CUtil.FileIsImage(fi[j].FullName))
                {
                    m_sVolumeSuivant = fi[j].FullName;
                    return m_sVolumeSuivant;
                }
            }
            // The empty result is cached too, so later calls return it without scanning again.
            m_sVolumeSuivant = "";
            return "";
        }

        public override Image Image(int pIndice_E)
        {
            // Reads a page without moving the current index.
            return ExtractImage(pIndice_E);
        }

        public long getLength(int pIndex)
        {
            // There is no bounds check, so an index outside the list throws.
            return m_Length[m_ListFile[pIndex]];
        }
        public override long LengthImage(int pIndex)
        {
            return m_Length[m_ListFile[pIndex]];
        }
            #endregion
    }
}
