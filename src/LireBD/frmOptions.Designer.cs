namespace LireBD
{
    partial class frmOptions
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblDefilement = new System.Windows.Forms.Label();
            this.cboDefilement = new System.Windows.Forms.ComboBox();
            this.lblSautPage = new System.Windows.Forms.Label();
            this.numSautPage = new System.Windows.Forms.NumericUpDown();
            this.lblPas = new System.Windows.Forms.Label();
            this.cboPas = new System.Windows.Forms.ComboBox();
            this.lblAlignement = new System.Windows.Forms.Label();
            this.cboAlignement = new System.Windows.Forms.ComboBox();
            this.lblBoutonMilieu = new System.Windows.Forms.Label();
            this.cboBoutonMilieu = new System.Windows.Forms.ComboBox();
            this.lblZoom = new System.Windows.Forms.Label();
            this.cboZoom = new System.Windows.Forms.ComboBox();
            this.numZoomFacteur = new System.Windows.Forms.NumericUpDown();
            this.lblTransition = new System.Windows.Forms.Label();
            this.cboTransition = new System.Windows.Forms.ComboBox();
            this.lblCouleur = new System.Windows.Forms.Label();
            this.btnCouleur = new System.Windows.Forms.Button();
            this.chkAutocrop = new System.Windows.Forms.CheckBox();
            this.numAutocrop = new System.Windows.Forms.NumericUpDown();
            this.chkCurseurPE = new System.Windows.Forms.CheckBox();
            this.chkTrans = new System.Windows.Forms.CheckBox();
            this.chkIndex = new System.Windows.Forms.CheckBox();
            this.chkModeSimple = new System.Windows.Forms.CheckBox();
            this.chkRepriseAuto = new System.Windows.Forms.CheckBox();
            this.chkCentreV = new System.Windows.Forms.CheckBox();
            this.chkInvMol = new System.Windows.Forms.CheckBox();
            this.chkColorImg = new System.Windows.Forms.CheckBox();
            this.chkFade = new System.Windows.Forms.CheckBox();
            this.chkSave = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnAnnuler = new System.Windows.Forms.Button();
            this.dlgCouleur = new System.Windows.Forms.ColorDialog();
            ((System.ComponentModel.ISupportInitialize)(this.numSautPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numZoomFacteur)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAutocrop)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDefilement
            // 
            this.lblDefilement.AutoSize = true;
            this.lblDefilement.Location = new System.Drawing.Point(12, 15);
            this.lblDefilement.Name = "lblDefilement";
            // 
            // cboDefilement
            // 
            this.cboDefilement.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDefilement.Location = new System.Drawing.Point(160, 12);
            this.cboDefilement.Size = new System.Drawing.Size(150, 21);
            this.cboDefilement.TabIndex = 0;
            this.cboDefilement.Name = "cboDefilement";
            // 
            // lblSautPage
            // 
            this.lblSautPage.AutoSize = true;
            this.lblSautPage.Location = new System.Drawing.Point(12, 43);
            this.lblSautPage.Name = "lblSautPage";
            // 
            // numSautPage
            // 
            this.numSautPage.Location = new System.Drawing.Point(160, 40);
            this.numSautPage.Size = new System.Drawing.Size(150, 21);
            this.numSautPage.TabIndex = 1;
            this.numSautPage.Minimum = 1;
            this.numSautPage.Maximum = 10000;
            this.numSautPage.Name = "numSautPage";
            // 
            // lblPas
            // 
            this.lblPas.AutoSize = true;
            this.lblPas.Location = new System.Drawing.Point(12, 71);
            this.lblPas.Name = "lblPas";
            // 
            // cboPas
            // 
            this.cboPas.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPas.Location = new System.Drawing.Point(160, 68);
            this.cboPas.Size = new System.Drawing.Size(150, 21);
            this.cboPas.TabIndex = 2;
            this.cboPas.Name = "cboPas";
            // 
            // lblAlignement
            // 
            this.lblAlignement.AutoSize = true;
            this.lblAlignement.Location = new System.Drawing.Point(12, 99);
            this.lblAlignement.Name = "lblAlignement";
            // 
            // cboAlignement
            // 
            this.cboAlignement.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAlignement.Location = new System.Drawing.Point(160, 96);
            this.cboAlignement.Size = new System.Drawing.Size(150, 21);
            this.cboAlignement.TabIndex = 3;
            this.cboAlignement.Name = "cboAlignement";
            // 
            // lblBoutonMilieu
            // 
            this.lblBoutonMilieu.AutoSize = true;
            this.lblBoutonMilieu.Location = new System.Drawing.Point(12, 127);
            this.lblBoutonMilieu.Name = "lblBoutonMilieu";
            // 
            // cboBoutonMilieu
            // 
            this.cboBoutonMilieu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBoutonMilieu.Location = new System.Drawing.Point(160, 124);
            this.cboBoutonMilieu.Size = new System.Drawing.Size(150, 21);
            this.cboBoutonMilieu.TabIndex = 4;
            this.cboBoutonMilieu.Name = "cboBoutonMilieu";
            // 
            // lblZoom
            // 
            this.lblZoom.AutoSize = true;
            this.lblZoom.Location = new System.Drawing.Point(12, 155);
            this.lblZoom.Name = "lblZoom";
            // 
            // cboZoom
            // 
            this.cboZoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboZoom.Location = new System.Drawing.Point(160, 152);
            this.cboZoom.Size = new System.Drawing.Size(90, 21);
            this.cboZoom.TabIndex = 5;
            this.cboZoom.Name = "cboZoom";
            // 
            // numZoomFacteur
            // 
            this.numZoomFacteur.Location = new System.Drawing.Point(256, 152);
            this.numZoomFacteur.Size = new System.Drawing.Size(54, 20);
            this.numZoomFacteur.Maximum = 10000;
            this.numZoomFacteur.TabIndex = 6;
            this.numZoomFacteur.Name = "numZoomFacteur";
            // 
            // lblTransition
            // 
            this.lblTransition.AutoSize = true;
            this.lblTransition.Location = new System.Drawing.Point(12, 183);
            this.lblTransition.Name = "lblTransition";
            // 
            // cboTransition
            // 
            this.cboTransition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTransition.Location = new System.Drawing.Point(160, 180);
            this.cboTransition.Size = new System.Drawing.Size(150, 21);
            this.cboTransition.TabIndex = 7;
            this.cboTransition.Name = "cboTransition";
            // 
            // lblCouleur
            // 
            this.lblCouleur.AutoSize = true;
            this.lblCouleur.Location = new System.Drawing.Point(12, 211);
            this.lblCouleur.Name = "lblCouleur";
            // 
            // btnCouleur
            // 
            this.btnCouleur.Location = new System.Drawing.Point(160, 208);
            this.btnCouleur.Size = new System.Drawing.Size(150, 23);
            this.btnCouleur.TabIndex = 8;
            this.btnCouleur.Name = "btnCouleur";
            this.btnCouleur.Click += new System.EventHandler(this.btnCouleur_Click);
            // 
            // chkAutocrop
            // 
            this.chkAutocrop.AutoSize = true;
            this.chkAutocrop.Location = new System.Drawing.Point(12, 238);
            this.chkAutocrop.TabIndex = 9;
            this.chkAutocrop.Name = "chkAutocrop";
            // 
            // numAutocrop
            // 
            this.numAutocrop.Location = new System.Drawing.Point(256, 236);
            this.numAutocrop.Size = new System.Drawing.Size(54, 20);
            this.numAutocrop.TabIndex = 10;
            this.numAutocrop.Name = "numAutocrop";
            // 
            // chkCurseurPE
            // 
            this.chkCurseurPE.AutoSize = true;
            this.chkCurseurPE.Location = new System.Drawing.Point(330, 12);
            this.chkCurseurPE.TabIndex = 11;
            this.chkCurseurPE.Name = "chkCurseurPE";
            // 
            // chkTrans
            // 
            this.chkTrans.AutoSize = true;
            this.chkTrans.Location = new System.Drawing.Point(330, 49);
            this.chkTrans.TabIndex = 12;
            this.chkTrans.Name = "chkTrans";
            // 
            // chkIndex
            // 
            this.chkIndex.AutoSize = true;
            this.chkIndex.Location = new System.Drawing.Point(330, 74);
            this.chkIndex.TabIndex = 13;
            this.chkIndex.Name = "chkIndex";
            // 
            // chkModeSimple
            // 
            this.chkModeSimple.AutoSize = true;
            this.chkModeSimple.Location = new System.Drawing.Point(330, 99);
            this.chkModeSimple.TabIndex = 14;
            this.chkModeSimple.Name = "chkModeSimple";
            // 
            // chkRepriseAuto
            // 
            this.chkRepriseAuto.AutoSize = true;
            this.chkRepriseAuto.Location = new System.Drawing.Point(330, 124);
            this.chkRepriseAuto.TabIndex = 15;
            this.chkRepriseAuto.Name = "chkRepriseAuto";
            // 
            // chkCentreV
            // 
            this.chkCentreV.AutoSize = true;
            this.chkCentreV.Location = new System.Drawing.Point(330, 149);
            this.chkCentreV.TabIndex = 16;
            this.chkCentreV.Name = "chkCentreV";
            // 
            // chkInvMol
            // 
            this.chkInvMol.AutoSize = true;
            this.chkInvMol.Location = new System.Drawing.Point(330, 174);
            this.chkInvMol.TabIndex = 17;
            this.chkInvMol.Name = "chkInvMol";
            // 
            // chkColorImg
            // 
            this.chkColorImg.AutoSize = true;
            this.chkColorImg.Location = new System.Drawing.Point(330, 199);
            this.chkColorImg.TabIndex = 18;
            this.chkColorImg.Name = "chkColorImg";
            // 
            // chkFade
            // 
            this.chkFade.AutoSize = true;
            this.chkFade.Location = new System.Drawing.Point(330, 224);
            this.chkFade.TabIndex = 19;
            this.chkFade.Name = "chkFade";
            // 
            // chkSave
            // 
            this.chkSave.AutoSize = true;
            this.chkSave.Location = new System.Drawing.Point(330, 249);
            this.chkSave.TabIndex = 20;
            this.chkSave.Name = "chkSave";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(424, 290);
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 21;
            this.btnOK.Name = "btnOK";
            // 
            // btnAnnuler
            // 
            this.btnAnnuler.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnnuler.Location = new System.Drawing.Point(505, 290);
            this.btnAnnuler.Size = new System.Drawing.Size(75, 23);
            this.btnAnnuler.TabIndex = 22;
            this.btnAnnuler.Name = "btnAnnuler";
            // 
            // dlgCouleur
            // 
            // 
            // frmOptions
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnAnnuler;
            this.ClientSize = new System.Drawing.Size(592, 325);
            this.Controls.Add(this.lblDefilement);
            this.Controls.Add(this.cboDefilement);
            this.Controls.Add(this.lblSautPage);
            this.Controls.Add(this.numSautPage);
            this.Controls.Add(this.lblPas);
            this.Controls.Add(this.cboPas);
            this.Controls.Add(this.lblAlignement);
            this.Controls.Add(this.cboAlignement);
            this.Controls.Add(this.lblBoutonMilieu);
            this.Controls.Add(this.cboBoutonMilieu);
            this.Controls.Add(this.lblZoom);
            this.Controls.Add(this.cboZoom);
            this.Controls.Add(this.numZoomFacteur);
            this.Controls.Add(this.lblTransition);
            this.Controls.Add(this.cboTransition);
            this.Controls.Add(this.lblCouleur);
            this.Controls.Add(this.btnCouleur);
            this.Controls.Add(this.chkAutocrop);
            this.Controls.Add(this.numAutocrop);
            this.Controls.Add(this.chkCurseurPE);
            this.Controls.Add(this.chkTrans);
            this.Controls.Add(this.chkIndex);
            this.Controls.Add(this.chkModeSimple);
            this.Controls.Add(this.chkRepriseAuto);
            this.Controls.Add(this.chkCentreV);
            this.Controls.Add(this.chkInvMol);
            this.Controls.Add(this.chkColorImg);
            this.Controls.Add(this.chkFade);
            this.Controls.Add(this.chkSave);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnAnnuler);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOptions";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.numAutocrop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numZoomFacteur)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSautPage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblDefilement;
        private System.Windows.Forms.ComboBox cboDefilement;
        private System.Windows.Forms.Label lblSautPage;
        private System.Windows.Forms.NumericUpDown numSautPage;
        private System.Windows.Forms.Label lblPas;
        private System.Windows.Forms.ComboBox cboPas;
        private System.Windows.Forms.Label lblAlignement;
        private System.Windows.Forms.ComboBox cboAlignement;
        private System.Windows.Forms.Label lblBoutonMilieu;
        private System.Windows.Forms.ComboBox cboBoutonMilieu;
        private System.Windows.Forms.Label lblZoom;
        private System.Windows.Forms.ComboBox cboZoom;
        private System.Windows.Forms.NumericUpDown numZoomFacteur;
        private System.Windows.Forms.Label lblTransition;
        private System.Windows.Forms.ComboBox cboTransition;
        private System.Windows.Forms.Label lblCouleur;
        private System.Windows.Forms.Button btnCouleur;
        private System.Windows.Forms.CheckBox chkAutocrop;
        private System.Windows.Forms.NumericUpDown numAutocrop;
        private System.Windows.Forms.CheckBox chkCurseurPE;
        private System.Windows.Forms.CheckBox chkTrans;
        private System.Windows.Forms.CheckBox chkIndex;
        private System.Windows.Forms.CheckBox chkModeSimple;
        private System.Windows.Forms.CheckBox chkRepriseAuto;
        private System.Windows.Forms.CheckBox chkCentreV;
        private System.Windows.Forms.CheckBox chkInvMol;
        private System.Windows.Forms.CheckBox chkColorImg;
        private System.Windows.Forms.CheckBox chkFade;
        private System.Windows.Forms.CheckBox chkSave;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnAnnuler;
        private System.Windows.Forms.ColorDialog dlgCouleur;
    }
}
