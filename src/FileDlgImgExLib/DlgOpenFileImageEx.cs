/*
 * The open dialog of LireBD: lists a folder's subfolders and files through one of four filters,
 * previews the selected file's cover with its size and page count, and returns the chosen file's
 * full path in FileDlgFileName.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ArchiveImageLib;

namespace FileDlgImgExLib
{
    public partial class DlgOpenFileImageEx : Form
    {
        private string m_sFileName = "";
        private string m_sRepertoire;
        // Chemins complets des entrées de lstFiles, dans le même ordre
        private List<string> m_lPaths = new List<string>();

        public DlgOpenFileImageEx()
        {
            InitializeComponent();
            Text = CLanguage.GetLabel(CLanguage.eLanguageLabel.eSelectImage);
            grpPreview.Text = CLanguage.GetLabel(CLanguage.eLanguageLabel.ePreview);
            cboFilter.Items.Add(CLanguage.GetLabel(CLanguage.eLanguageLabel.eCompatible));
            cboFilter.Items.Add(CLanguage.GetLabel(CLanguage.eLanguageLabel.eImage));
            cboFilter.Items.Add(CLanguage.GetLabel(CLanguage.eLanguageLabel.eArchive));
            cboFilter.Items.Add(CLanguage.GetLabel(CLanguage.eLanguageLabel.eTousLesFichiers));
            cboFilter.SelectedIndex = 0;
        }

        /// <summary>
        /// Le fichier choisi ; à l'ouverture, un fichier ouvre son répertoire, "" le répertoire courant
        /// </summary>
        public string FileDlgFileName
        {
            get { return m_sFileName; }
            set { m_sFileName = value; }
        }

        private void DlgOpenFileImageEx_Load(object sender, EventArgs e)
        {
            if (File.Exists(m_sFileName))
                ShowFolder(Path.GetDirectoryName(Path.GetFullPath(m_sFileName)), Path.GetFullPath(m_sFileName));
            else
                ShowFolder(Directory.GetCurrentDirectory(), null);
        }

        private bool FileMatchFilter(string pFile_E)
        {
            switch (cboFilter.SelectedIndex)
            {
                case 0: return CUtil.FileIsCompatible(pFile_E) || CUtil.FileIsArchivePdf(pFile_E);
                case 1: return CUtil.FileIsImage(pFile_E);
                case 2: return CUtil.FileIsArchive(pFile_E);
                default: return true;
            }
        }

        //******************************************************
        /// <summary>
        /// Liste le répertoire : parent, sous-répertoires puis fichiers du filtre
        /// </summary>
        //******************************************************
        private void ShowFolder(string pDir_E, string pSelect_E)
        {
            DirectoryInfo repertoire = new DirectoryInfo(pDir_E);
            DirectoryInfo[] listRepertoire = repertoire.GetDirectories();
            FileInfo[] listFichiers = repertoire.GetFiles();
            Array.Sort(listRepertoire, StringLogicalComparer.Default);
            Array.Sort(listFichiers, StringLogicalComparer.Default);

            m_sRepertoire = repertoire.FullName;
            txtPath.Text = m_sRepertoire;
            m_lPaths.Clear();
            lstFiles.BeginUpdate();
            lstFiles.Items.Clear();
            if (repertoire.Parent != null)
            {
                m_lPaths.Add(repertoire.Parent.FullName);
                lstFiles.Items.Add("[..]");
            }
            foreach (DirectoryInfo dir in listRepertoire)
            {
                m_lPaths.Add(dir.FullName);
                lstFiles.Items.Add("[" + dir.Name + "]");
            }
            foreach (FileInfo file in listFichiers)
            {
                if (FileMatchFilter(file.Name))
                {
                    m_lPaths.Add(file.FullName);
                    lstFiles.Items.Add(file.Name);
                }
            }
            lstFiles.EndUpdate();
            if (pSelect_E != null)
                lstFiles.SelectedIndex = m_lPaths.IndexOf(pSelect_E);
        }

        private string SelectedPath
        {
            get { return lstFiles.SelectedIndex < 0 ? null : m_lPaths[lstFiles.SelectedIndex]; }
        }

        //******************************************************
        /// <summary>
        /// Un répertoire s'ouvre, un fichier ferme la boîte avec OK
        /// </summary>
        //******************************************************
        private void Choose(string pPath_E)
        {
            if (Directory.Exists(pPath_E))
            {
                ShowFolder(pPath_E, null);
            }
            else if (File.Exists(pPath_E))
            {
                m_sFileName = Path.GetFullPath(pPath_E);
                DialogResult = DialogResult.OK;
            }
        }

        private void lstFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            string path = SelectedPath;
            Image old = picPreview.Image;
            picPreview.Image = null;
            lblInfo.Text = "";
            if (old != null)
                old.Dispose();
            if (File.Exists(path))
                ShowPreview(path);
        }

        //******************************************************
        /// <summary>
        /// Aperçu : couverture, taille et nombre de pages du fichier
        /// </summary>
        //******************************************************
        private void ShowPreview(string pFile_E)
        {
            try
            {
                int count = 1;
                if (CUtil.FileIsImage(pFile_E))
                {
                    picPreview.Image = CUtil.LoadImage(pFile_E);
                }
                else if (CUtil.FileIsArchive(pFile_E) || CUtil.FileIsArchivePdf(pFile_E))
                {
                    CListFile book = CUtil.FileIsArchivePdf(pFile_E) ? (CListFile)new CPdfFile(pFile_E) : new CZipFile(pFile_E);
                    count = book.Count;
                    picPreview.Image = book.ImageCouverture();
                    book.Close();
                }
                else
                {
                    return;
                }
                lblInfo.Text = SizeText(new FileInfo(pFile_E).Length) + " - " + count + CLanguage.GetLabel(CLanguage.eLanguageLabel.ePages);
            }
            catch (Exception ex)
            {
                lblInfo.Text = CLanguage.GetLabel(CLanguage.eLanguageLabel.ePBimage) + ex.Message;
            }
        }

        private static string SizeText(long pLength_E)
        {
            if (pLength_E < 1024)
                return pLength_E + CLanguage.GetLabel(CLanguage.eLanguageLabel.eOctects);
            if (pLength_E < 1024 * 1024)
                return (pLength_E / 1024) + CLanguage.GetLabel(CLanguage.eLanguageLabel.eKiloOctects);
            return (pLength_E / (1024 * 1024.0)).ToString("0.0") + CLanguage.GetLabel(CLanguage.eLanguageLabel.eMegaOctects);
        }

        private void lstFiles_DoubleClick(object sender, EventArgs e)
        {
            if (SelectedPath != null)
                Choose(SelectedPath);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (SelectedPath != null)
                Choose(SelectedPath);
        }

        private void cboFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_sRepertoire != null)
                ShowFolder(m_sRepertoire, null);
        }

        private void txtPath_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Choose(txtPath.Text);
                e.SuppressKeyPress = true;
            }
        }
    }
}
