/*
 * The options dialog: a control for each option of COptions that CLanguage names, set from the
 * COptions it is given; GetOptions hands the values back.
 */
using System;
using System.Windows.Forms;

namespace LireBD
{
    internal partial class frmOptions : Form
    {
        /// <summary>
        /// Sets every caption through CLanguage, then fills the combo boxes and copies each option
        /// of pOptions_E into its control. InitializeComponent must run first because every line
        /// below uses the controls it creates.
        /// </summary>
        internal frmOptions(COptions pOptions_E)
        {
            InitializeComponent();
            // TrimEnd removes any trailing dots from the translated label, so "X..." becomes the
            // title "X".
            Text = L(CLanguage.eLanguageLabel.eOptions).TrimEnd('.');
            lblDefilement.Text = L(CLanguage.eLanguageLabel.eDefilement);
            lblSautPage.Text = L(CLanguage.eLanguageLabel.eSautPage);
            lblPas.Text = L(CLanguage.eLanguageLabel.ePas);
            lblAlignement.Text = L(CLanguage.eLanguageLabel.eAlignement);
            lblBoutonMilieu.Text = L(CLanguage.eLanguageLabel.eBoutonMilieu);
            lblZoom.Text = L(CLanguage.eLanguageLabel.eZoom);
            lblTransition.Text = L(CLanguage.eLanguageLabel.eTransitionImage);
            lblCouleur.Text = L(CLanguage.eLanguageLabel.eCouleur);
            chkAutocrop.Text = L(CLanguage.eLanguageLabel.eAutocrop);
            chkCurseurPE.Text = L(CLanguage.eLanguageLabel.eCursorPE);
            chkTrans.Text = L(CLanguage.eLanguageLabel.eTrans);
            chkIndex.Text = L(CLanguage.eLanguageLabel.eIndex);
            chkModeSimple.Text = L(CLanguage.eLanguageLabel.eModeSimple);
            chkRepriseAuto.Text = L(CLanguage.eLanguageLabel.eRepriseAuto);
            chkCentreV.Text = L(CLanguage.eLanguageLabel.eCentreV);
            chkInvMol.Text = L(CLanguage.eLanguageLabel.eInvMol);
            chkColorImg.Text = L(CLanguage.eLanguageLabel.eColorImg);
            chkFade.Text = L(CLanguage.eLanguageLabel.eFade);
            chkSave.Text = L(CLanguage.eLanguageLabel.eSave);
            btnOK.Text = L(CLanguage.eLanguageLabel.eOK);
            btnAnnuler.Text = L(CLanguage.eLanguageLabel.eAnnuler);

            // Each option value is used as the combo's item index, so the labels must be passed in
            // value order: a stored 0 selects eDef0, 2 selects eDef2. WinForms throws
            // ArgumentOutOfRangeException for a value above the last index or below -1.
            Remplir(cboDefilement, pOptions_E.m_iVitesseDef, CLanguage.eLanguageLabel.eDef0, CLanguage.eLanguageLabel.eDef1, CLanguage.eLanguageLabel.eDef2);
            Remplir(cboPas, pOptions_E.m_iPasDef, CLanguage.eLanguageLabel.ePas0, CLanguage.eLanguageLabel.ePas1, CLanguage.eLanguageLabel.ePas2);
            Remplir(cboAlignement, pOptions_E.m_iCentrage, CLanguage.eLanguageLabel.eAlig0, CLanguage.eLanguageLabel.eAlig1, CLanguage.eLanguageLabel.eAlig2);
            // The enum goes in as its int value, and GetOptions casts the selected index back. The
            // three labels must follow the enum's value order.
            Remplir(cboBoutonMilieu, (int)pOptions_E.m_eBoutonMilieu, CLanguage.eLanguageLabel.eBoutonMilieu0, CLanguage.eLanguageLabel.eBoutonMilieu1, CLanguage.eLanguageLabel.eBoutonMilieu2);
            Remplir(cboTransition, pOptions_E.m_iTransitionImage, CLanguage.eLanguageLabel.eTrans0, CLanguage.eLanguageLabel.eTrans1, CLanguage.eLanguageLabel.eTrans2, CLanguage.eLanguageLabel.eTrans3);
            // Enum.GetValues returns the zoom values sorted by their underlying value. The item
            // index therefore equals the stored m_eZoomType only while teZoom runs 0, 1, 2... with
            // no gaps.
            foreach (CUtil.teZoom lZoom in Enum.GetValues(typeof(CUtil.teZoom)))
                cboZoom.Items.Add(CUtil.Zoom_txt(lZoom));
            cboZoom.SelectedIndex = (int)pOptions_E.m_eZoomType;

            // NumericUpDown.Value throws ArgumentOutOfRangeException when the stored number lies
            // outside the control's Minimum and Maximum.
            numSautPage.Value = pOptions_E.m_iSautImages;
            numZoomFacteur.Value = pOptions_E.m_iZoomFacteur;
            // Maximum is raised to CAutoCrop.Size() before Value is set, so a stored autocrop up
            // to that size is accepted. Setting Value first could throw.
            numAutocrop.Maximum = CAutoCrop.Size();
            numAutocrop.Value = pOptions_E.m_iAutocrop;
            // The button's back colour holds the chosen colour for the life of the dialog:
            // btnCouleur_Click changes it and GetOptions reads it back.
            btnCouleur.BackColor = pOptions_E.m_oColor;
            chkAutocrop.Checked = pOptions_E.m_bAutocrop;
            chkCurseurPE.Checked = pOptions_E.m_bCurseurPE;
            chkTrans.Checked = pOptions_E.m_bTransparence;
            chkIndex.Checked = pOptions_E.m_bVoirIndex;
            chkModeSimple.Checked = pOptions_E.m_bModeSimple;
            chkRepriseAuto.Checked = pOptions_E.m_bLastImage;
            chkCentreV.Checked = pOptions_E.m_bCentreV;
            chkInvMol.Checked = pOptions_E.m_bInverserDefil;
            chkColorImg.Checked = pOptions_E.m_bColorImg;
            chkFade.Checked = pOptions_E.m_bFade;
            chkSave.Checked = pOptions_E.m_bSave;
        }

        private static string L(CLanguage.eLanguageLabel pLabel_E)
        {
            return CLanguage.GetLabel(pLabel_E);
        }

        /// <summary>
        /// Appends the translated labels in the given order and then selects pIndex_E. The items
        /// are appended, not replaced, so a second call on the same combo would add duplicate
        /// entries.
        /// </summary>
        private static void Remplir(ComboBox pCombo_E, int pIndex_E, params CLanguage.eLanguageLabel[] pLabels_E)
        {
            foreach (CLanguage.eLanguageLabel lLabel in pLabels_E)
                pCombo_E.Items.Add(L(lLabel));
            pCombo_E.SelectedIndex = pIndex_E;
        }

        /// <summary>
        /// Writes back exactly the fields the constructor displayed. Any other field of pOptions_S
        /// keeps its value. Combo indexes become option values as they stand, so an empty selection
        /// gives -1.
        /// </summary>
        internal void GetOptions(ref COptions pOptions_S)
        {
            pOptions_S.m_iVitesseDef = cboDefilement.SelectedIndex;
            pOptions_S.m_iPasDef = cboPas.SelectedIndex;
            pOptions_S.m_iCentrage = cboAlignement.SelectedIndex;
            // The cast has no range check: index n becomes the teActionBouton whose value is n.
            pOptions_S.m_eBoutonMilieu = (CUtil.teActionBouton)cboBoutonMilieu.SelectedIndex;
            pOptions_S.m_iTransitionImage = cboTransition.SelectedIndex;
            pOptions_S.m_eZoomType = (CUtil.teZoom)cboZoom.SelectedIndex;
            // NumericUpDown.Value is a decimal, and the int cast drops any fraction.
            pOptions_S.m_iSautImages = (int)numSautPage.Value;
            pOptions_S.m_iZoomFacteur = (int)numZoomFacteur.Value;
            pOptions_S.m_iAutocrop = (int)numAutocrop.Value;
            pOptions_S.m_oColor = btnCouleur.BackColor;
            pOptions_S.m_bAutocrop = chkAutocrop.Checked;
            pOptions_S.m_bCurseurPE = chkCurseurPE.Checked;
            pOptions_S.m_bTransparence = chkTrans.Checked;
            pOptions_S.m_bVoirIndex = chkIndex.Checked;
            pOptions_S.m_bModeSimple = chkModeSimple.Checked;
            pOptions_S.m_bLastImage = chkRepriseAuto.Checked;
            pOptions_S.m_bCentreV = chkCentreV.Checked;
            pOptions_S.m_bInverserDefil = chkInvMol.Checked;
            pOptions_S.m_bColorImg = chkColorImg.Checked;
            pOptions_S.m_bFade = chkFade.Checked;
            pOptions_S.m_bSave = chkSave.Checked;
        }

        /// <summary>
        /// The colour dialog opens on the current colour. On Cancel the button keeps its colour, so
        /// GetOptions returns the old value.
        /// </summary>
        private void btnCouleur_Click(object sender, EventArgs e)
        {
            dlgCouleur.Color = btnCouleur.BackColor;
            if (dlgCouleur.ShowDialog() == DialogResult.OK)
                btnCouleur.BackColor = dlgCouleur.Color;
        }
    }
}
