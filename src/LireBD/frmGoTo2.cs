/*
 * Go to a page with a slider over the book's pages and a preview of the page under it. Page is
 * the chosen index on OK, -1 otherwise.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ArchiveImageLib;

namespace LireBD
{
    internal partial class frmGoTo2 : Form
    {
        internal int Page = -1;
        private CListFile m_oListImage;

        internal frmGoTo2(CListFile pListImage_E, int pIndex_E)
        {
            InitializeComponent();
            Text = CLanguage.GetLabel(CLanguage.eLanguageLabel.eGoto).TrimEnd('.');
            btnOK.Text = CLanguage.GetLabel(CLanguage.eLanguageLabel.eOK);
            btnAnnuler.Text = CLanguage.GetLabel(CLanguage.eLanguageLabel.eAnnuler);
            m_oListImage = pListImage_E;
            trkPage.Maximum = Math.Max(0, pListImage_E.Count - 1);
            int lIndex = Math.Max(0, Math.Min(pIndex_E, trkPage.Maximum));
            // ValueChanged, which draws the preview, fires only when the value changes
            if (trkPage.Value == lIndex)
                trkPage_ValueChanged(this, EventArgs.Empty);
            else
                trkPage.Value = lIndex;
        }

        private void trkPage_ValueChanged(object sender, EventArgs e)
        {
            lblPage.Text = (trkPage.Value + 1) + "/" + m_oListImage.Count;
            Image lOld = picPage.Image;
            try
            {
                picPage.Image = m_oListImage.Image(trkPage.Value);
            }
            catch (Exception)
            {
                picPage.Image = null;
            }
            if (lOld != null)
                lOld.Dispose();
        }

        private void frmGoTo2_FormClosing(object sender, FormClosingEventArgs e)
        {
            Page = DialogResult == DialogResult.OK ? trkPage.Value : -1;
        }
    }
}
