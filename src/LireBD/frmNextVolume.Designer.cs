namespace LireBD
{
    partial class frmNextVolume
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
            this.picCouverture = new System.Windows.Forms.PictureBox();
            this.lblVolume = new System.Windows.Forms.Label();
            this.btnOui = new System.Windows.Forms.Button();
            this.btnNon = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picCouverture)).BeginInit();
            this.SuspendLayout();
            // 
            // picCouverture
            // 
            this.picCouverture.Location = new System.Drawing.Point(12, 12);
            this.picCouverture.Size = new System.Drawing.Size(200, 260);
            this.picCouverture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picCouverture.TabStop = false;
            this.picCouverture.Name = "picCouverture";
            // 
            // lblVolume
            // 
            this.lblVolume.Location = new System.Drawing.Point(12, 280);
            this.lblVolume.Size = new System.Drawing.Size(200, 40);
            this.lblVolume.Name = "lblVolume";
            // 
            // btnOui
            // 
            this.btnOui.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnOui.Location = new System.Drawing.Point(56, 326);
            this.btnOui.Size = new System.Drawing.Size(75, 23);
            this.btnOui.TabIndex = 0;
            this.btnOui.Name = "btnOui";
            // 
            // btnNon
            // 
            this.btnNon.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnNon.Location = new System.Drawing.Point(137, 326);
            this.btnNon.Size = new System.Drawing.Size(75, 23);
            this.btnNon.TabIndex = 1;
            this.btnNon.Name = "btnNon";
            // 
            // frmNextVolume
            // 
            this.AcceptButton = this.btnOui;
            this.CancelButton = this.btnNon;
            this.ClientSize = new System.Drawing.Size(224, 361);
            this.Controls.Add(this.picCouverture);
            this.Controls.Add(this.lblVolume);
            this.Controls.Add(this.btnOui);
            this.Controls.Add(this.btnNon);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNextVolume";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.picCouverture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox picCouverture;
        private System.Windows.Forms.Label lblVolume;
        private System.Windows.Forms.Button btnOui;
        private System.Windows.Forms.Button btnNon;
    }
}
