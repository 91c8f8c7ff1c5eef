namespace LireBD
{
    partial class frmGoTo2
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
            this.picPage = new System.Windows.Forms.PictureBox();
            this.trkPage = new System.Windows.Forms.TrackBar();
            this.lblPage = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnAnnuler = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkPage)).BeginInit();
            this.SuspendLayout();
            // 
            // picPage
            // 
            this.picPage.Location = new System.Drawing.Point(12, 12);
            this.picPage.Size = new System.Drawing.Size(300, 360);
            this.picPage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picPage.TabStop = false;
            this.picPage.Name = "picPage";
            // 
            // trkPage
            // 
            this.trkPage.Location = new System.Drawing.Point(12, 378);
            this.trkPage.Size = new System.Drawing.Size(250, 45);
            this.trkPage.TabIndex = 0;
            this.trkPage.Name = "trkPage";
            this.trkPage.ValueChanged += new System.EventHandler(this.trkPage_ValueChanged);
            // 
            // lblPage
            // 
            this.lblPage.AutoSize = true;
            this.lblPage.Location = new System.Drawing.Point(268, 384);
            this.lblPage.Name = "lblPage";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(156, 426);
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Name = "btnOK";
            // 
            // btnAnnuler
            // 
            this.btnAnnuler.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnnuler.Location = new System.Drawing.Point(237, 426);
            this.btnAnnuler.Size = new System.Drawing.Size(75, 23);
            this.btnAnnuler.TabIndex = 2;
            this.btnAnnuler.Name = "btnAnnuler";
            // 
            // frmGoTo2
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnAnnuler;
            this.ClientSize = new System.Drawing.Size(324, 461);
            this.Controls.Add(this.picPage);
            this.Controls.Add(this.trkPage);
            this.Controls.Add(this.lblPage);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnAnnuler);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGoTo2";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmGoTo2_FormClosing);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.trkPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox picPage;
        private System.Windows.Forms.TrackBar trkPage;
        private System.Windows.Forms.Label lblPage;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnAnnuler;
    }
}
