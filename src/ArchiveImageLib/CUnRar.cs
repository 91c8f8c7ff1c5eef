/*
 * The RAR reader of CZipFile and CUtil: lists an archive's entries, or walks them one header at a
 * time to extract the current one to memory or under DestinationPath. The decoding is done by
 * SharpCompress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SharpCompress.Common;
using SharpCompress.Readers;
using SharpCompress.Readers.Rar;

namespace ArchiveImageLib
{
    public class CUnRar
    {
        public enum OpenMode
        {
            List,
            Extract
        }

        private string m_sFileName;
        private Stream m_oStream;
        private IReader m_oReader;

        public string Password = "";
        public string DestinationPath = "";
        public RARFileInfo CurrentFile;

        public CUnRar()
        {
        }

        public CUnRar(string pFileName_E)
        {
            m_sFileName = pFileName_E;
        }

        /// <summary>
        /// Version du décodeur RAR
        /// </summary>
        public static int RARGetDllVersion()
        {
            return typeof(RarReader).Assembly.GetName().Version.Major;
        }

        public void Open(OpenMode pMode_E)
        {
            Open(m_sFileName, pMode_E);
        }

        public void Open(string pFileName_E, OpenMode pMode_E)
        {
            Close();
            m_sFileName = pFileName_E;
            m_oStream = File.OpenRead(pFileName_E);
            ReaderOptions options = new ReaderOptions();
            if (!string.IsNullOrEmpty(Password))
                options.Password = Password;
            m_oReader = RarReader.Open(m_oStream, options);
        }

        public RARFileInfo[] ListFilesRar()
        {
            List<RARFileInfo> files = new List<RARFileInfo>();
            while (ReadHeader())
                files.Add(CurrentFile);
            return files.ToArray();
        }

        /// <summary>
        /// Passe à l'entrée suivante : faux à la fin de l'archive
        /// </summary>
        public bool ReadHeader()
        {
            if (!m_oReader.MoveToNextEntry())
            {
                CurrentFile = null;
                return false;
            }
            CurrentFile = new RARFileInfo { FileName = m_oReader.Entry.Key, IsDirectory = m_oReader.Entry.IsDirectory, UnpackedSize = m_oReader.Entry.Size };
            return true;
        }

        public void Skip()
        {
            // MoveToNextEntry passes over the data of an entry that wasn't read.
        }

        public void Extract()
        {
            m_oReader.WriteEntryToDirectory(DestinationPath, new ExtractionOptions { ExtractFullPath = true, Overwrite = true });
        }

        public byte[] ExtractToBuffer()
        {
            MemoryStream buffer = new MemoryStream();
            m_oReader.WriteEntryTo(buffer);
            return buffer.ToArray();
        }

        public void Close()
        {
            if (m_oReader != null)
                m_oReader.Dispose();
            if (m_oStream != null)
                m_oStream.Dispose();
            m_oReader = null;
            m_oStream = null;
        }
    }
}
