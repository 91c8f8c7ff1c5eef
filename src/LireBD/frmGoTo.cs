/*
 * Go to a page: the book's pages as thumbnails in a list, to pick one from. Page is the chosen
 * index, -1 when none; Clear lets go of the thumbnails.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ArchiveImageLib;

namespace LireBD
{
    internal partial class frmGoTo : Form
    {
        /// <summary>
        /// Stays -1 until the form closes; the caller reads it afterwards to learn which 0-based
        /// page was picked.
        /// </summary>
        internal int Page = -1;

        internal frmGoTo(CListFile pListImage_E)
        {
            InitializeComponent();
            Text = CLanguage.GetLabel(CLanguage.eLanguageLabel.eGoto).TrimEnd('.');
            btnOK.Text = CLanguage.GetLabel(CLanguage.eLanguageLabel.eOK);
            btnAnnuler.Text = CLanguage.GetLabel(CLanguage.eLanguageLabel.eAnnuler);
            for (int i = 0; i < pListImage_E.Count; i++)
            {
                try
                {
                    // GetThumbnailImage makes a separate 64×96 image, so the full page can be
                    // disposed right away.
                    using (Image lImage = pListImage_E.Image(i))
                        imlPages.Images.Add(lImage.GetThumbnailImage(imlPages.ImageSize.Width, imlPages.ImageSize.Height, null, IntPtr.Zero));
                }
                catch (Exception)
                {
                    // When a page can't be read, a blank image of the same size keeps image index
                    // i lined up with item i.
                    imlPages.Images.Add(new Bitmap(imlPages.ImageSize.Width, imlPages.ImageSize.Height));
                }
                // The label is the 1-based page number, so index 0 shows "1".
                lvwPages.Items.Add((i + 1).ToString(), i);
            }
        }

        internal void Clear()
        {
            lvwPages.Items.Clear();
            imlPages.Images.Clear();
        }

        private void frmGoTo_FormClosing(object sender, FormClosingEventArgs e)
        {
            // OK with nothing selected also gives -1.
            Page = (DialogResult == DialogResult.OK && lvwPages.SelectedIndices.Count > 0) ? lvwPages.SelectedIndices[0] : -1;
        }

        private void lvwPages_DoubleClick(object sender, EventArgs e)
        {
            // On a modal form, setting DialogResult closes it, which runs FormClosing.
            DialogResult = DialogResult.OK;
        }
    }
}
