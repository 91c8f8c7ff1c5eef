/*
 * Follows the same page-list and cursor model as CDirFile, but starts from an address and an
 * OnlineTag. The constructor looks up the tag's COnlineElement, navigates a WebBrowser to the
 * address, and then lists images with the address treated as a local path. Unlike CDirFile it
 * keeps files in GetFiles order, joins paths with a backslash, and loads pages with Image.FromFile
 * whatever UseFreeImage says. Its VolumeSuivant checks sibling directories only.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO;

namespace ArchiveImageLib
{
    public class COnline : CListFile
    {
        private List<String> m_ListFile = new List<string>();
        private int m_iCurrentImage = 0;

        private long m_iLength = 0;
        private String m_sRepertoire;
        private String m_sVolumeSuivant = null;

        COnlineElement onlineTag;

        /// <summary>
        /// The address must parse as an absolute Uri, or the constructor throws before it touches
        /// the file system.
        /// </summary>
        internal COnline(String pAdress_E, COnlineElement.OnlineTag aOnlinetag)
        {
            onlineTag = COnlineElement.getOnlineElement(aOnlinetag);

            Uri url = new Uri(pAdress_E, UriKind.Absolute);
            using (System.Windows.Forms.WebBrowser wb = new System.Windows.Forms.WebBrowser())
                wb.Navigate(url);

            if (Directory.Exists(pAdress_E))
            {
                m_sRepertoire = pAdress_E;
            }
            else
            {
                m_sRepertoire = Path.GetDirectoryName(pAdress_E);
            }
            DirectoryInfo repertoire = new DirectoryInfo(m_sRepertoire);
            FileInfo[] listFichiers = repertoire.GetFiles();
            // With no sort, page order is whatever GetFiles returns. As in CDirFile, the starting
            // page is the image whose FullName equals the address exactly, and 0 otherwise.
            if (listFichiers.Length > 0)
            {
                Int32 pos = 0;
                m_iLength = 0;
                m_ListFile.Clear();
                m_iCurrentImage = 0;
                foreach (FileInfo file in listFichiers)
                {
                    if (CUtil.FileIsImage(file.Name))
                    {
                        m_ListFile.Add(file.Name);
                        if (file.FullName == pAdress_E)
                            m_iCurrentImage = pos;
                        m_iLength += file.Length;
                        pos++;
                    }
                }
            }
        }

        public override void Clear()
        {
            if (m_ListFile != null)
                m_ListFile.Clear();
        }

        public override void Close()
        {
            Clear();
        }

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
            get
            {
                return m_ListFile[m_iCurrentImage];
            }
        }
        public override string FullName
        {
            get
            {
                // A literal backslash join; a directory path that already ends in a separator
                // yields a doubled backslash.
                return (m_sRepertoire +"\\"+ m_ListFile[m_iCurrentImage]);
            }
        }

        /// <summary>
        /// Image.FromFile keeps the file open while the returned Image lives. Any failure, such as
        /// an empty list or a bad index, returns null.
        /// </summary>
        public override Image ImageCourante()
        {
            try
            {
                return System.Drawing.Image.FromFile(m_sRepertoire + "\\" + m_ListFile[m_iCurrentImage]);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public override Image ImageDebut()
        {
            m_iCurrentImage = 0;
            return ImageCourante();
        }

        public override Image ImageFin()
        {
            // An empty list gives -1 here, and ImageCourante then returns null.
            m_iCurrentImage = m_ListFile.Count - 1;
            return ImageCourante();
        }

        public override Image ImageSuivante()
        {
            // Both moves clamp, so the first and last pages come back again when the cursor can't
            // move.
            if (m_iCurrentImage < (m_ListFile.Count - 1))
                m_iCurrentImage++;
            return ImageCourante();
        }

        public override Image ImagePrecedente()
        {
            if (m_iCurrentImage > 0)
                m_iCurrentImage--;
            return ImageCourante();
        }

        public override Image ImageCouverture()
        {
            int pos = 0, posCover = 0;

            // Same cover rules as CDirFile: index 0 is skipped, front stops the scan, and the last
            // cover or couverture match is kept. For cover.jpg at 1 and front.jpg at 3, the result
            // is 3.
            for (int i = 1; i < m_ListFile.Count; i++)
            {
                if (m_ListFile[i].ToLower().Contains("front"))
                {
                    pos = i;
                    break;
                }
                else if (m_ListFile[i].ToLower().Contains("cover"))
                {
                    posCover = i;
                }
                else if (m_ListFile[i].ToLower().Contains("couverture"))
                {
                    posCover = i;
                }
                else if (m_ListFile[posCover].ToLower().Contains("banner"))
                {
                    posCover++;
                }
            }

            // An integer ratio above 2 means width is at least three times height, so 1800x600
            // moves to page 1, as does a first name with banner or credit.
            if ((pos == 0) && (posCover == 0) && (m_ListFile.Count > 1))
            {
                Bitmap bmp = new Bitmap(m_sRepertoire + "\\" + m_ListFile[0]);
                if ((bmp.Size.Width / bmp.Size.Height > 2) || m_ListFile[0].ToLower().Contains("banner") || m_ListFile[0].ToLower().Contains("credit") || m_ListFile[0].ToLower().Contains("crédit"))
                    posCover = 1;
                bmp.Dispose();
            }
            if (pos > 0)
                m_iCurrentImage = pos;
            else if (posCover < m_ListFile.Count)
                m_iCurrentImage = posCover;
            else
                m_iCurrentImage = 0;

            return ImageCourante();
        }

        public override string VolumeSuivant()
        {
            // A cached empty string also short-circuits, so a failed search never reruns.
            if (m_sVolumeSuivant != null)
                return m_sVolumeSuivant;

            DirectoryInfo repertoire = new DirectoryInfo(m_sRepertoire);
            DirectoryInfo[] listRepertoire = repertoire.Parent.GetDirectories();
            int pos = 0;
            bool lFindPosCourant = false;
            // Next here means next in GetDirectories order. pos ends one past the current
            // directory, or at the end if that directory isn't listed.
            while (pos < listRepertoire.Length)
            {
                if (listRepertoire[pos].FullName == m_sRepertoire)
                    lFindPosCourant = true;
                pos++;
                if (lFindPosCourant)
                    break;
            }
            // Returns the first sibling that isn't System-flagged and has files; when none
            // qualifies, the empty answer is cached.
            while (pos < listRepertoire.Length)
            {
                //Test si on a pas affaire a des fichiers systemes !
                if ((File.GetAttributes(listRepertoire[pos].FullName) & FileAttributes.System) != FileAttributes.System)
                {
                    //contrairement a DirFile, on verifie l'existance de fichiers uniquement
                    //pas d'autres repertoires par encore possible !!!
                    if (CUtil.FileExistsInDir(listRepertoire[pos].FullName))
                    {
                        m_sVolumeSuivant = listRepertoire[pos].FullName;
                        return m_sVolumeSuivant;
                    }
                }
                pos++;
            }

            m_sVolumeSuivant = "";
            return "";
        }

        public override Image Image(int pIndice_E)
        {
            // Unlike ImageCourante, this lets a missing file or a bad index throw to the caller.
            return System.Drawing.Image.FromFile(m_sRepertoire + "\\" + m_ListFile[pIndice_E]);
        }

        public override long LengthImage(int pIndex)
        {
            return 1;
        }


        public override string VolumeName
        {
            get
            {
                return Path.GetFileName(m_sRepertoire);
            }
        }
    }
}
