/*
 * Opens a PDF through MupdfSharp native handles (context, file stream, document) that stay open
 * for the object's lifetime, and presents its pages as a navigable sequence of images for the
 * CListFile reader interface. The constructor creates the three handles in that order and then
 * fills m_ListPage with zero-padded page labels; the size of that list bounds all navigation.
 * Navigation methods move m_iCurrentImage and render that page through ExtractImage, which loads,
 * bounds and renders one page at m_iDPI and frees it before returning. Close or the finalizer
 * release document, stream and context in reverse order of creation. VolumeSuivant scans the disk
 * for the next readable file and caches the answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using MupdfSharp;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Drawing.Imaging;
using System.Reflection;

namespace ArchiveImageLib
{
    /// <summary>
    /// Classe de gestion des fichiers PDF.
    /// </summary>
    public partial class CPdfFile : CListFile
    {
        //******************************************************
        //
        //
        //******************************************************
        public string RemoveSpecialChars(string input)
        {
            // Keeps only ASCII digits and letters, dot, backslash, underscore, hyphen, colon,
            // parentheses and square brackets; every other character, spaces and accented letters
            // included, is dropped. Example: "C:\My Book.pdf" becomes "C:\MyBook.pdf".
            return Regex.Replace(input, @"[^0-9a-zA-Z\.\\_\-\:\(\)\[\]]", string.Empty);
        }

        //******************************************************
        //
        //******************************************************

        private List<string> m_ListPage = new List<string>();

        /// <summary>
        /// Path the native handles were opened from; FullName returns it and VolumeSuivant starts
        /// its search from it.
        /// </summary>
        private string m_sFileName;
        private string m_sVolumeName;
        /// <summary>
        /// Zero-based index of the displayed page, meaningful in 0..Count-1.
        /// </summary>
        private int m_iCurrentImage;
        /// <summary>
        /// Size of the whole PDF in bytes, read once in the constructor; LengthImage spreads it
        /// evenly over the pages.
        /// </summary>
        private long m_iLength;
        /// <summary>
        /// Cache for VolumeSuivant: null means not searched yet, an empty string means searched
        /// with nothing found.
        /// </summary>
        private string m_sVolumeSuivant;

        // DPI de l'image
        private int m_iDPI = 144;

        private const float DPI_REF = 72.0f;

        /// <summary>
        /// Stream and document are both opened through this context, so they must be closed before
        /// it is freed.
        /// </summary>
        private IntPtr m_oCtx;
        private IntPtr m_oStm;
        private IntPtr m_oDoc;
        
        //******************************************************
        //
        //******************************************************
        public CPdfFile(string pFileName_E)
        {
            // File name without folder or extension, e.g. "D:\Books\Tome 01.pdf" gives "Tome 01".
            m_sVolumeName = Path.GetFileNameWithoutExtension(pFileName_E);

            // Reading the length throws for a missing file, so that case fails here before any
            // native handle is created.
            m_iLength = new FileInfo(pFileName_E).Length;


            // Each call takes the handle made by the previous one, so this order (context, stream,
            // document) cannot change.
            m_oCtx = NativeMethodsPdf.NewContext();
            m_oStm = NativeMethodsPdf.OpenFile(m_oCtx, pFileName_E);
            m_oDoc = NativeMethodsPdf.OpenDocumentStream(m_oCtx, m_oStm);

            m_sFileName = pFileName_E;

            // Runs last because it asks m_oDoc for the page count.
            InitPdfList();
        }
         //******************************************************
        //
        //******************************************************
        ~CPdfFile()
        {
            // Releases in reverse order of creation; exceptions are swallowed so the finalizer
            // thread never sees them.
            try {
                m_ListPage.Clear();
                NativeMethodsPdf.CloseDocument(m_oDoc);
                NativeMethodsPdf.CloseStream(m_oStm);
                NativeMethodsPdf.FreeContext(m_oCtx);
            } catch { }
        }

        //******************************************************
        //
        //******************************************************
        public override void Close()
        {
            try {
                m_ListPage.Clear();
                NativeMethodsPdf.CloseDocument(m_oDoc);
                NativeMethodsPdf.CloseStream(m_oStm);
                NativeMethodsPdf.FreeContext(m_oCtx);
                // Called after the handles are freed so the finalizer does not release them a
                // second time.
                GC.SuppressFinalize(this);
            }
            catch { }
        }
        
        //******************************************************
        //
        //******************************************************
        public override void Clear() 
        { 
            // Only the label list is emptied; the native handles stay open, so Count drops to 0
            // while the document is still loaded.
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
                // Récupération du nombre de pages
                int iCount = NativeMethodsPdf.CountPages(m_oDoc) ;

                string dec;

                // Label width follows the page count: 50 pages give "01".."50", 150 pages give
                // "001".."150", 1200 pages give "0001".."1200".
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
                    // Labels are 1-based while m_iCurrentImage and ExtractImage are 0-based, so
                    // m_ListPage[i] names page i+1.
                    m_ListPage.Add(i.ToString(dec));
                }
                
            }
            catch (Exception ex)
            {
                // On failure the error and stack trace are shown and the list is left empty, so
                // Count is 0.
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
            // Stops on the last page instead of wrapping; with no pages Count-1 is -1, so the
            // index is not moved.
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
            // Stops on the first page instead of wrapping.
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
                // The cover is page 0; the current position is reset to it as a side effect.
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

        /// <summary>
        /// Write-only switch: true renders at 288 DPI and false at 144. It affects only pages
        /// rendered after it is set.
        /// </summary>
        public bool setHDQuality
        {
            set {
                if (value) m_iDPI = 288; // 72 * 4
                else m_iDPI = 144; // 72 * 2 
            }
        }
        //******************************************************
        //
        //******************************************************
        public Image ExtractImage(int pInd_E)
        {
            IntPtr page = IntPtr.Zero;
            try
            {
                // pInd_E is 0-based; the finally block frees the page handle on both paths, and
                // only if one was loaded.
                page = NativeMethodsPdf.LoadPage(m_oDoc, pInd_E);
                MupdfSharp.Rectangle bnds = new MupdfSharp.Rectangle();

                // Fills bnds with the page rectangle, which is passed to RenderPage together with
                // m_iDPI.
                NativeMethodsPdf.BoundPage(m_oDoc, page, ref bnds);
                // -1 is outside 0..360, so, per the comment above, no rotation is applied.
                int rotate = -1; // rotate is degrees,  > 360 or < 0 means no rotation

                return RenderPage(m_oCtx, m_oDoc, page, bnds, m_iDPI, rotate);
            }
            catch (Exception ex)
            {
                // The error is shown in a message box and execution falls through to return null.
                MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (page != IntPtr.Zero)
                    NativeMethodsPdf.FreePage(m_oDoc, page);
            }
            return (null);
        }
        
        /// <summary>
        /// Creates and frees a throwaway context to test whether the native PDF library can be
        /// called. If that throws, libmupdf.dll is extracted from the embedded resources and
        /// loaded. The result is true only when CommonUtils returns a non-empty path. The probe is
        /// repeated on every read because nothing is cached.
        /// </summary>
        public static bool VersionPdf
        {
            get
            {
                try
                {
                    NativeMethodsPdf.FreeContext(NativeMethodsPdf.NewContext());
                    return (true);
                }
                catch (Exception)
                {
                    try
                    {
                        string resource = @"ArchiveImageLib.Resources.libmupdf.dll";
                        string libraryName = "libmupdf.dll";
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

        /// <summary>
        /// Comes from the label list, so it is 0 after Clear, Close or a failed InitPdfList.
        /// </summary>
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
            // No range check; callers must keep the value in 0..Count-1.
            set
            {
                m_iCurrentImage = value;
            }
        }
        
        public override string Name
        {
            get
            {
                // Combines the 0-based index with its 1-based label; index 4 of a 150-page file
                // gives "004  (p005)".
                return (m_iCurrentImage.ToString("000") + "  (p" + m_ListPage[m_iCurrentImage] + ")");
            }
        }

        public override string FullName
        {
            get { return m_sFileName; }
        }

        
        /// <summary>
        /// Answers from the cache when one is set, so the disk is scanned once per instance.
        /// </summary>
        public override string VolumeSuivant()
        {
            if (m_sVolumeSuivant != null)
                return (m_sVolumeSuivant);

            // Built on a file path; Parent is therefore the folder that holds the current file.
            DirectoryInfo _dicInfo = new DirectoryInfo(m_sFileName);

            FileInfo[] _filArray = _dicInfo.Parent.GetFiles();
            FileInfo[] _filCompatibleArray;
            // on cherche tous les fichiers reconnus placés après le fichier courant (C311_001, C311_002)

            _filCompatibleArray = _filArray.Where(w => ((CUtil.FileIsCompatible(w.FullName)) && 
                (StringLogicalComparer.Compare(w.FullName, m_sFileName) > 0))).ToArray();

            // s'il n'y en a pas, on prend le dossier suivant...
            if (_filCompatibleArray.Length == 0)
            {
                // At a drive root there is no grandparent, so no sibling folders are searched.
                DirectoryInfo[] _dirArray = _dicInfo.Parent.Parent == null ? new DirectoryInfo[0] : _dicInfo.Parent.Parent.GetDirectories();
                // Keeps only sibling folders whose path sorts after the current file's folder; the
                // first of these in sorted order supplies the candidates.
                _dirArray = _dirArray.Where(w => StringLogicalComparer.Compare(w.FullName, Path.GetDirectoryName(m_sFileName))> 0).ToArray();
                
                // on trie les dossiers et on traite le 1er
                Array.Sort(_dirArray, StringLogicalComparer.Default);
                if (_dirArray.Length > 0)
                {
                    _filCompatibleArray = _dirArray[0].GetFiles().Where(w => (CUtil.FileIsCompatible(w.FullName))).ToArray();
                }
            }

            int _i = 0;
            // Candidates are tested in sorted order, so the first one that qualifies wins.
            Array.Sort(_filCompatibleArray, StringLogicalComparer.Default);

            // a partir du fichier courant,
            // on cherche la 1ère archive qui est valide
            for (; _i < _filCompatibleArray.Length; _i++)
            {
                if (CUtil.FileIsArchive(_filCompatibleArray[_i].FullName))
                {
                    // A ZIP or RAR candidate qualifies only if it opens with at least one entry;
                    // the probe is closed either way.
                    CZipFile zipF = new CZipFile(_filCompatibleArray[_i].FullName);
                    if (zipF.Count > 0)
                    {
                        m_sVolumeSuivant = _filCompatibleArray[_i].FullName;
                        zipF.Close();
                        return (m_sVolumeSuivant);
                    }

                    zipF.Close();
                    zipF = null;
                    GC.Collect();

                }

                if (CUtil.FileIsArchivePdf(_filCompatibleArray[_i].FullName))
                {
                    // A PDF candidate qualifies only if it has at least one page.
                    CPdfFile pdfF = new CPdfFile(_filCompatibleArray[_i].FullName);
                    if (pdfF.Count > 0)
                    {
                        m_sVolumeSuivant = _filCompatibleArray[_i].FullName;
                        pdfF.Close();
                        return (m_sVolumeSuivant);
                    }

                    pdfF.Close();
                    pdfF = null;
                    GC.Collect();
                }
                
                // Images qualify without being opened.
                if (CUtil.FileIsImage(_filCompatibleArray[_i].FullName))
                {
                    m_sVolumeSuivant = _filCompatibleArray[_i].FullName;
                    return (m_sVolumeSuivant);
                }
            }
            // The empty result is cached too, so later calls return at once without rescanning.
            m_sVolumeSuivant = "";

            return (m_sVolumeSuivant);
        }

        public override Image Image(int pIndice_E)
        {
            // Random access by 0-based index; m_iCurrentImage is left unchanged.
            return ExtractImage(pIndice_E);
        }

        public override long LengthImage(int pIndex)
        {
            // Even split used as an estimate: 3,000,000 bytes over 150 pages gives 20,000 for each
            // page. Returns 0 when there are no pages, so the division never runs on zero.
            return (m_ListPage.Count == 0 ? 0 : m_iLength / m_ListPage.Count);
        }
        
        #endregion
    }
}
