/*
 * The bookmarks, one a line ("file#index", or "file" alone), to pick one from. On OK,
 * GetFileName and GetFileIndex (-1 where the line has no #) give the chosen one.
 */
using System;
using System.Windows.Forms;

namespace LireBD
{
    internal partial class frmBookmark : Form
    {
        internal frmBookmark(string pReprise_E)
        {
            InitializeComponent();
            Text = CLanguage.GetLabel(CLanguage.eLanguageLabel.eReprise).TrimEnd('.');
            btnOK.Text = CLanguage.GetLabel(CLanguage.eLanguageLabel.eOK);
            btnAnnuler.Text = CLanguage.GetLabel(CLanguage.eLanguageLabel.eAnnuler);
            lstBookmark.Items.AddRange(pReprise_E.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
        }

        private string Selection
        {
            get { return lstBookmark.SelectedItem == null ? "" : (string)lstBookmark.SelectedItem; }
        }

        internal string GetFileName
        {
            get { return Selection.Split('#')[0]; }
        }

        internal int GetFileIndex
        {
            get { return Selection.Contains("#") ? int.Parse(Selection.Split('#')[1]) : -1; }
        }

        private void lstBookmark_DoubleClick(object sender, EventArgs e)
        {
            if (lstBookmark.SelectedItem != null)
                DialogResult = DialogResult.OK;
        }
    }
}
