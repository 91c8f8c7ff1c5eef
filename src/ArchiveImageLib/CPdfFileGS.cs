/*
 * Reads a PDF through a Cyotek GhostScript Pdf2Image converter and presents its pages as images
 * for the CListFile reader interface. When RemoveSpecialChars would change the path, the file is
 * copied under a cleaned name into the Temp folder. That copy is what the converter reads, what
 * FullName reports and what Close deletes. The constructor takes the converter's default DPI, sets
 * PNG output and builds zero-padded page labels whose count bounds navigation. VolumeSuivant
 * searches next to the original file, not the copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using Cyotek.GhostScript.PdfConversion;

namespace ArchiveImageLib
{
    /// <summary>
    /// Classe de gestion des fichiers PDF.
    /// </summary>
    public class CPdfFileGS : CListFile
    {
        //******************************************************
        //
        //
        //******************************************************
        public string RemoveSpecialChars(string input)
        {
            // Same filter as in CPdfFile plus forward slash; e.g. "C:\My Books\été.pdf" becomes
            // "C:\MyBooks\t.pdf".
            return Regex.Replace(input, @"[^0-9a-zA-Z\.\\/_\-\:\(\)\[\]]", string.Empty);
        }

        //******************************************************
        //
        //******************************************************
        private List<string> m_ListPage = new List<string>();

        private string m_sFileName;
        /// <summary>
        /// Path exactly as given; m_sFileName may instead point to the Temp copy.
        /// </summary>
        private string m_sSourceFileName;
        private string m_sVolumeName;
        private int m_iCurrentImage;
        private long m_iLength;
        private string m_sVolumeSuivant;
        /// <summary>
        /// True only when a Temp copy was made; Close and the finalizer delete m_sFileName only in
        /// that case.
        /// </summary>
        private bool m_bTempFile= false;

        // DPI de l'image
        private int m_iDPI = 150;

        /// <summary>
        /// Created in the constructor; every page count and page image comes from it.
        /// </summary>
        Pdf2Image m_oPdf;

        //******************************************************
        //
        //******************************************************
        public CPdfFileGS(string pFileName_E)
        {
            string TmpStr;

            // Suppression des caractères non cgarable en base


            TmpStr = RemoveSpecialChars(pFileName_E);
            m_sVolumeName = Path.GetFileNameWithoutExtension(pFileName_E);

            // A changed string means the path holds characters outside the kept set, so the
            // converter is given a copy instead. Otherwise TmpStr equals the original path and the
            // original file is read.
            if (TmpStr != pFileName_E)
            {
                // Only the file name is filtered; the Temp folder comes from the environment
                // unfiltered. Example: "D:\BD\Tome 1.pdf" is copied to Temp as "Tome1.pdf".
                TmpStr = Path.Combine(Environment.GetEnvironmentVariable("Temp"), RemoveSpecialChars(Path.GetFileName(pFileName_E)));
                // Deleting any earlier copy first lets File.Copy succeed, since it does not
                // overwrite by default.
                if (File.Exists(TmpStr)) File.Delete(TmpStr);
                File.Copy(pFileName_E, TmpStr);
                m_bTempFile = true;
            }

           


            //
            m_oPdf = new Pdf2Image(TmpStr);
            // Replaces the initial 150 with the converter's default, which setHDQuality then
            // doubles or restores.
            m_iDPI = m_oPdf.Settings.Dpi;
            m_oPdf.Settings.ImageFormat = Cyotek.GhostScript.ImageFormat.Png24;
            
            
            // Set before InitPdfList, which reads this file's length.
            m_sFileName = TmpStr;
            m_sSourceFileName = pFileName_E;

            InitPdfList();

           
        }
         //******************************************************
        //
        //******************************************************
        ~CPdfFileGS()
        {
            try {
                m_ListPage.Clear();
                // Deletes only a Temp copy whose path contains "Temp", a case-sensitive test.
                if (m_bTempFile)
                    if (m_sFileName.Contains("Temp")) File.Delete(m_sFileName);
                m_oPdf = null;
            } catch { }
        }

        //******************************************************
        //
        //******************************************************
        public override void Close()
        {
            try {
                m_ListPage.Clear();

                if (m_bTempFile)
                    if (m_sFileName.Contains("Temp")) File.Delete(m_sFileName);
                // Only the reference is dropped. Finalization is not suppressed, so the finalizer
                // repeats the deletion later; File.Delete does not throw for a file that is
                // already gone.
                m_oPdf = null;

            }
            catch { }
        }
        
        //******************************************************
        //
        //******************************************************
        public override void Clear() 
        { 
            if(m_ListPage != null)
                m_ListPage.Clear(); 
        }

        //******************************************************
        //
        //******************************************************
        private bool InitPdfList()
        {
            m_ListPage.Clear();

            try
            {
                // Size of the file actually read, which is the Temp copy when one was made; the
                // copy has the original's size.
                m_iLength = new FileInfo(m_sFileName).Length;
                int iCount = m_oPdf.PageCount;

                string dec;

                // Same width rule as in CPdfFile: over 999 pages gives four digits, over 99 gives
                // three, otherwise two.
                if (iCount > 999)
                {
                    dec = "0000";
                }
                else if (iCount > 99)
                {
                    dec = "000";
                }
                else
                {
                    dec = "00";
                }

                for(int i = 1; i <= iCount; i++)
                {
                    m_ListPage.Add(i.ToString(dec));
                }

                
            }
            catch (Exception ex)
            {
                // Error and stack trace are shown and the list is emptied, so Count becomes 0.
                MessageBox.Show(ex.Message + Environment.NewLine + Environment.NewLine + ex.StackTrace, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_ListPage.Clear();
                return(false);
            }
            finally
            {
                // Runs on both the success path and the failure path.
                m_ListPage.Sort(StringLogicalComparer.Compare);
            }

            return (true);
        }

        #region Interface lecteur

        //******************************************************
        /// <summary>
        /// Rend l'image suivante
        /// </summary>
        /// <returns></returns>
        //******************************************************
        public override System.Drawing.Image ImageSuivante()
        {
            // Stops on the last page; with no pages the index does not move.
            if (m_iCurrentImage < m_ListPage.Count - 1)
                m_iCurrentImage++;

            return (ImageCourante());
        }

        //******************************************************
        /// <summary>
        /// Rend l'image précédente
        /// </summary>
        /// <returns></returns>
        //******************************************************
        public override System.Drawing.Image ImagePrecedente()
        {
            if (m_iCurrentImage > 0)
                m_iCurrentImage--;

            return (ImageCourante());
        }

        //******************************************************
        /// <summary>
        /// Rend l'image de début du livre
        /// </summary>
        /// <returns></returns>
        //******************************************************
        public override System.Drawing.Image ImageDebut()
        {
            m_iCurrentImage = 0;
            return (ImageCourante());
        }

        //******************************************************
        /// <summary>
        /// Rend l'image de fin du livre
        /// </summary>
        /// <returns></returns>
        //******************************************************
        public override System.Drawing.Image ImageFin()
        {
            // With no pages this sets the index to -1.
            m_iCurrentImage = m_ListPage.Count - 1;
            return (ImageCourante());
        }

        //******************************************************
        /// <summary>
        /// Rend l'image de Couverture a la bonne taille
        /// </summary>
        /// <returns></returns>
        //******************************************************
        public override System.Drawing.Image ImageCouverture()
        {
            try
            {
                m_iCurrentImage = 0;
                return (ImageCourante());
            }
            catch (Exception)
            {
                return (null);
            }
        }

        //******************************************************
        /// <summary>
        /// Rend l'image courante
        /// </summary>
        /// <returns></returns>
        //******************************************************
        public override System.Drawing.Image ImageCourante()
        {
            try
            {
                // ExtractImage catches its own exceptions and returns null, so this handler covers
                // only what escapes it.
                return (ExtractImage(m_iCurrentImage));
            }
            catch (Exception)
            {
                return (null);
            }
        }

        public bool setHDQuality
        {
            set {
                // Doubles the base DPI held in m_iDPI, e.g. 150 gives 300; false restores the
                // base. m_iDPI itself never changes here.
                if (value) m_oPdf.Settings.Dpi = m_iDPI * 2;
                else m_oPdf.Settings.Dpi = m_iDPI;
            }
        }

        //******************************************************
        //
        //******************************************************
        public System.Drawing.Bitmap ExtractImage(int pInd_E)
        {
            try
            {
                // The converter numbers pages from 1, so index 0 asks for page 1.
                return m_oPdf.GetImage(pInd_E+1);
            }
            catch (Exception ex)
            {
                // The error is shown and execution falls through to return null.
                MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return (null);
        }
        
        public static bool VersionPdf
        {
            get
            {
                try
                {
                    // Constructing and disposing GhostScriptAPI succeeds only if the native
                    // GhostScript library can be used. If it throws, gsdll32.dll is extracted from
                    // the resources and loaded, and the result is true when a non-empty path comes
                    // back.
                    using (new Cyotek.GhostScript.GhostScriptAPI())
                    {
                        return(true);
                    }
                }
                catch (Exception)
                {
                    try
                    {
                        string resource = @"ArchiveImageLib.Resources.gsdll32.dll";
                        string libraryName = "gsdll32.dll";
                        string tempFileName = CommonUtils.LoadUnmanagedLibraryFromResource(System.Reflection.Assembly.GetExecutingAssembly(), resource, libraryName);
                        return (tempFileName != string.Empty);
                    }
                    catch (Exception)
                    {

                        return (false);
                    }
                }
            }
        }
        
        public override string VolumeName
        {
            get { return m_sVolumeName; }
        }

        public override int Count
        {
            get { return m_ListPage.Count; }
        }

        public override long Length
        {
            get { return m_iLength; }
        }

        public override int Index
        {
            get
            {
                return m_iCurrentImage;
            }
            set
            {
                m_iCurrentImage = value;
            }
        }
        
        public override string Name
        {
            get
            {
                return (m_iCurrentImage.ToString("000") + "  (p" + m_ListPage[m_iCurrentImage] + ")");
            }
        }

        /// <summary>
        /// Returns the path in use, which is the Temp copy when one was made.
        /// </summary>
        public override string FullName
        {
            get { return m_sFileName; }
        }

        
        public override string VolumeSuivant()
        {
            if (m_sVolumeSuivant != null)
                return (m_sVolumeSuivant);

            // Searches beside the original file, since a Temp copy would sit in an unrelated
            // folder.
            DirectoryInfo _dicInfo = new DirectoryInfo(m_sSourceFileName);
            FileInfo[] _filArray = _dicInfo.Parent.GetFiles();
            // All files in the folder, sorted, so "after the current file" means later in this
            // order.
            Array.Sort(_filArray, StringLogicalComparer.Default);

            int _i = 0;
            bool _find = false;
            // On cherche le fichier courant
            for (; _i < _filArray.Length && !_find; _i++)
            {
                // Exact, case-sensitive comparison with the original path.
                if (_filArray[_i].FullName == m_sSourceFileName)
                {
                    _find = true;
                }
            }
            // a partir du fichier courant,
            // on cherche la 1ère archive qui est valide
            for (; _i < _filArray.Length; _i++)
            {
                if (CUtil.FileIsArchive(_filArray[_i].FullName))
                {
                    // An archive qualifies only if it opens with at least one entry; the probe is
                    // closed either way.
                    CZipFile zipF = new CZipFile(_filArray[_i].FullName);
                    if (zipF.Count > 0)
                    {
                        m_sVolumeSuivant = _filArray[_i].FullName;
                        zipF.Close();
                        return (m_sVolumeSuivant);
                    }

                    zipF.Close();
                    zipF = null;
                    GC.Collect();

                }

                // Images qualify without being opened; PDFs are not checked in this loop.
                if (CUtil.FileIsImage(_filArray[_i].FullName))
                {
                    m_sVolumeSuivant = _filArray[_i].FullName;
                    return (m_sVolumeSuivant);
                }
            }
            // The empty result is cached, so later calls do not rescan.
            m_sVolumeSuivant = "";

            return (m_sVolumeSuivant);
        }

        public override Image Image(int pIndice_E)
        {
            return ExtractImage(pIndice_E);
        }

        public override long LengthImage(int pIndex)
        {
            // Even split of the file size over the pages, with 0 when there are none so the
            // division never runs on zero.
            return (m_ListPage.Count == 0 ? 0 : m_iLength / m_ListPage.Count);
        }
        
        #endregion
    }
}
