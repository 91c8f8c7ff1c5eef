/*
 * Presents the images of one directory, or of an explicit set of files, as an ordered page list
 * with a cursor. A constructor filters entries through CUtil.FileIsImage, sorts them with
 * StringLogicalComparer and totals their byte sizes. The navigation methods then move
 * m_iCurrentImage and load that page through Image and CUtil.LoadImage. ImageCouverture guesses
 * the cover from file names, and VolumeSuivant finds the next sibling directory that holds files,
 * caching its answer for the life of the object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;

namespace ArchiveImageLib
{
    public class CDirFile : CListFile
    {
        /// <summary>
        /// Holds bare names when built from a directory but full paths when built from an array.
        /// Path.Combine returns its second argument unchanged when that argument is rooted, so both
        /// forms resolve against m_sRepertoire.
        /// </summary>
        private List<String> m_ListFile = new List<string>();
        private int m_iCurrentImage = 0;

        private long m_iLength = 0;
        private String m_sRepertoire;
        /// <summary>
        /// Null means not searched yet; the empty string means searched and nothing found.
        /// </summary>
        private String m_sVolumeSuivant = null;

        public CDirFile(String pFilestart_E)
        {
            if (Directory.Exists(pFilestart_E))
            {
                m_sRepertoire = pFilestart_E;
            }
            else
            {
                m_sRepertoire = Path.GetDirectoryName(pFilestart_E);
            }
            DirectoryInfo repertoire = new DirectoryInfo(m_sRepertoire);
            FileInfo[] listFichiers = repertoire.GetFiles();
            if (listFichiers.Length > 0 )
            {
                Int32 pos = 0;
                m_iLength = 0;
                m_ListFile.Clear();
                m_iCurrentImage = 0;
                Array.Sort(listFichiers, StringLogicalComparer.Default);
                foreach (FileInfo file in listFichiers)
                {
                    if (CUtil.FileIsImage(file.Name))
                    {
                        m_ListFile.Add(file.Name);
                        // pos counts only kept images, so it indexes m_ListFile. The exact string
                        // match leaves the cursor at 0 for a directory argument or when no name
                        // matches.
                        if(file.FullName == pFilestart_E)
                            m_iCurrentImage = pos;
                        m_iLength += file.Length;
                        pos++;
                    }
                }
            }
        }

        public CDirFile(String[] pFilestart_E)
        {
            if (pFilestart_E.Length > 0)
            {
                // The directory comes from the first element as passed, before Array.Sort reorders
                // the caller's array in place. An empty array leaves the list empty and
                // m_sRepertoire null.
                m_sRepertoire = Path.GetDirectoryName(pFilestart_E[0]);
                m_iLength = 0;
                m_ListFile.Clear();
                m_iCurrentImage = 0;
                Array.Sort(pFilestart_E, StringLogicalComparer.Default);
                foreach (String file in pFilestart_E)
                {
                    if (CUtil.FileIsImage(file))
                    {
                        m_ListFile.Add(file);
                        m_iLength += (new FileInfo(file)).Length;
                    }
                }
            }
        }

        public override void Clear()
        {
            if(m_ListFile != null)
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

        /// <summary>
        /// The setter is unchecked. Outside 0..Count-1, Name, FullName and Image throw from the
        /// list indexer, while ImageCourante returns null.
        /// </summary>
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
                return Path.Combine(m_sRepertoire,m_ListFile[m_iCurrentImage]);
            }
        }

        /// <summary>
        /// Every failure, including an empty list or an unreadable file, becomes null, so callers
        /// must test for it.
        /// </summary>
        public override Image ImageCourante()
        {
            try
            {
                return this.Image(m_iCurrentImage);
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
            m_iCurrentImage = m_ListFile.Count - 1;
            return ImageCourante();
        }

        public override Image ImageSuivante()
        {
            // Both moves clamp at the ends, so ImageSuivante on the last page reloads that same
            // page.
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

            // Index 0 is never tested. The first front match wins and stops the scan; otherwise
            // the last cover or couverture match is kept, and posCover steps forward while its
            // entry contains banner. For banner.jpg, p1.jpg, p2.jpg the step gives 1, then p1
            // stops it, so the result is 1.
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

            // With no name match, page 1 is used if page 0 mentions banner or credit, or if it is
            // wide. Because of integer division, 1800x600 gives 3 and skips, while 1500x600 gives
            // 2 and stays on page 0. The bitmap is disposed right after measuring.
            if ((pos == 0) && (posCover == 0) && (m_ListFile.Count > 1))
            {
                Bitmap bmp = new Bitmap(Path.Combine(m_sRepertoire, m_ListFile[0]));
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
            if (m_sVolumeSuivant != null)
                return m_sVolumeSuivant;

            DirectoryInfo repertoire = new DirectoryInfo(m_sRepertoire);
            DirectoryInfo[] listRepertoire = repertoire.Parent == null ? new DirectoryInfo[0] : repertoire.Parent.GetDirectories();
            int pos = 0;
            bool lFindPosCourant = false;

            Array.Sort(listRepertoire, StringLogicalComparer.Default);

            // Leaves pos one past the current directory. If the exact FullName isn't among the
            // siblings, pos reaches the end and the method returns the empty string.
            while (pos<listRepertoire.Length)
            {
                if (listRepertoire[pos].FullName == m_sRepertoire)
                    lFindPosCourant = true;
                pos++;
                if(lFindPosCourant)
                    break;
            }
            // System-flagged siblings are skipped. A sibling with files wins; failing that, its
            // first subdirectory in natural order is accepted if it holds files.
            while (pos < listRepertoire.Length)
            {
                //Test si on a pas affaire a des fichiers systemes !
                if ((File.GetAttributes(listRepertoire[pos].FullName) & FileAttributes.System) != FileAttributes.System)
                {
                    if(CUtil.FileExistsInDir(listRepertoire[pos].FullName))
                    {
                        m_sVolumeSuivant = listRepertoire[pos].FullName;
                        return m_sVolumeSuivant;
                    }
                    //Si on ne trouve pas d'image !!! 
                    DirectoryInfo[] listSousRepertoire = listRepertoire[pos].GetDirectories();
                    Array.Sort(listSousRepertoire, StringLogicalComparer.Default);
                    if (
                        (listSousRepertoire.Length > 0) && 
                        CUtil.FileExistsInDir(listSousRepertoire[0].FullName)
                       )
                    {
                        m_sVolumeSuivant = listSousRepertoire[0].FullName;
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
            // Errors here propagate to the caller; only ImageCourante catches them.
            return CUtil.LoadImage(Path.Combine(m_sRepertoire,m_ListFile[pIndice_E]), UseFreeImage);
        }

        public override long LengthImage(int pIndex)
        {
            return new FileInfo(Path.Combine(m_sRepertoire, m_ListFile[pIndex])).Length;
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
