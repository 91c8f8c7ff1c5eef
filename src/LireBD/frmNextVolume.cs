/*
 * Offers the next volume: its name and cover, and the question whether to open it (Yes or No).
 * bOK is false when that volume can't be read.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ArchiveImageLib;

namespace LireBD
{
    internal partial class frmNextVolume : Form
    {
        internal bool bOK = false;

        internal frmNextVolume(string pVolume_E, bool pLastSerie_E)
        {
            InitializeComponent();
            Text = CLanguage.GetLabel(CLanguage.eLanguageLabel.eOuvrir).TrimEnd('.');
            btnOui.Text = CLanguage.GetLabel(CLanguage.eLanguageLabel.eOK);
            btnNon.Text = CLanguage.GetLabel(CLanguage.eLanguageLabel.eAnnuler);
            // Changement de série : le nom du répertoire parent précède celui du volume
            lblVolume.Text = (pLastSerie_E ? Path.GetFileName(Path.GetDirectoryName(pVolume_E)) + " / " : "") + Path.GetFileName(pVolume_E) + " ?";
            try
            {
                CListFile lVolume;
                if (Directory.Exists(pVolume_E))
                    lVolume = new CDirFile(pVolume_E);
                else if (ArchiveImageLib.CUtil.FileIsArchivePdf(pVolume_E))
                    lVolume = new CPdfFile(pVolume_E);
                else
                    lVolume = new CZipFile(pVolume_E);
                if (lVolume.Count > 0)
                {
                    picCouverture.Image = lVolume.ImageCouverture();
                    bOK = picCouverture.Image != null;
                }
                lVolume.Close();
            }
            catch (Exception)
            {
                bOK = false;
            }
        }
    }
}
