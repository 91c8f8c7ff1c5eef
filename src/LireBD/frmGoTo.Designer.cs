namespace LireBD
{
    partial class frmGoTo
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
            this.imlPages = new System.Windows.Forms.ImageList();
            this.lvwPages = new System.Windows.Forms.ListView();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnAnnuler = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // imlPages
            // 
            this.imlPages.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imlPages.ImageSize = new System.Drawing.Size(64, 96);
            // 
            // lvwPages
            // 
            this.lvwPages.Location = new System.Drawing.Point(12, 12);
            this.lvwPages.Size = new System.Drawing.Size(560, 380);
            this.lvwPages.LargeImageList = this.imlPages;
            this.lvwPages.MultiSelect = false;
            this.lvwPages.HideSelection = false;
            this.lvwPages.TabIndex = 0;
            this.lvwPages.Name = "lvwPages";
            this.lvwPages.DoubleClick += new System.EventHandler(this.lvwPages_DoubleClick);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(416, 400);
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Name = "btnOK";
            // 
            // btnAnnuler
            // 
            this.btnAnnuler.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnnuler.Location = new System.Drawing.Point(497, 400);
            this.btnAnnuler.Size = new System.Drawing.Size(75, 23);
            this.btnAnnuler.TabIndex = 2;
            this.btnAnnuler.Name = "btnAnnuler";
            // 
            // frmGoTo
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnAnnuler;
            this.ClientSize = new System.Drawing.Size(584, 435);
            this.Controls.Add(this.lvwPages);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnAnnuler);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGoTo";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmGoTo_FormClosing);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ImageList imlPages;
        private System.Windows.Forms.ListView lvwPages;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnAnnuler;
    }
}
