namespace LireBD
{
    partial class frmLireBD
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLireBD));
            this.MenuContextuel = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ouvrirToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RecentStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PleinEcranToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.MarquerStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.repriseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.gotoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gotoCmbToolStripMenuItem = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.quitterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlImage = new System.Windows.Forms.Panel();
            this.lblBottom = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblSuite = new System.Windows.Forms.Label();
            this.ImageBD = new PictureBoxExt();
            this.lblIndex = new System.Windows.Forms.Label();
            this.dlgOpen = new System.Windows.Forms.OpenFileDialog();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.MenuContextuel.SuspendLayout();
            this.pnlImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImageBD)).BeginInit();
            this.SuspendLayout();
            // 
            // MenuContextuel
            // 
            this.MenuContextuel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ouvrirToolStripMenuItem,
            this.RecentStripMenuItem,
            this.PleinEcranToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.toolStripSeparator2,
            this.MarquerStripMenuItem,
            this.repriseToolStripMenuItem,
            this.toolStripSeparator3,
            this.gotoToolStripMenuItem,
            this.gotoCmbToolStripMenuItem,
            this.toolStripSeparator1,
            this.quitterToolStripMenuItem});
            this.MenuContextuel.Name = "contextMenuStrip1";
            this.MenuContextuel.Size = new System.Drawing.Size(182, 225);
            this.MenuContextuel.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.MenuContextuel_Closing);
            this.MenuContextuel.Opening += new System.ComponentModel.CancelEventHandler(this.MenuContextuel_Opening);
            // 
            // ouvrirToolStripMenuItem
            // 
            this.ouvrirToolStripMenuItem.Name = "ouvrirToolStripMenuItem";
            this.ouvrirToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.ouvrirToolStripMenuItem.Text = "Ouvrir...";
            this.ouvrirToolStripMenuItem.Click += new System.EventHandler(this.ouvrirToolStripMenuItem_Click);
            // 
            // RecentStripMenuItem
            // 
            this.RecentStripMenuItem.Name = "RecentStripMenuItem";
            this.RecentStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.RecentStripMenuItem.Text = "Derniers ouverts";
            this.RecentStripMenuItem.Click += new System.EventHandler(this.ouvrirToolStripMenuItem_Click);
            // 
            // PleinEcranToolStripMenuItem
            // 
            this.PleinEcranToolStripMenuItem.Name = "PleinEcranToolStripMenuItem";
            this.PleinEcranToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.PleinEcranToolStripMenuItem.Text = "Plein écran";
            this.PleinEcranToolStripMenuItem.Click += new System.EventHandler(this.PleinEcranToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.optionsToolStripMenuItem.Text = "Préférences...";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(178, 6);
            // 
            // MarquerStripMenuItem
            // 
            this.MarquerStripMenuItem.Name = "MarquerStripMenuItem";
            this.MarquerStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.MarquerStripMenuItem.Text = "Marquer la page";
            this.MarquerStripMenuItem.Click += new System.EventHandler(this.MarquerStripMenuItem_Click);
            // 
            // repriseToolStripMenuItem
            // 
            this.repriseToolStripMenuItem.Name = "repriseToolStripMenuItem";
            this.repriseToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.repriseToolStripMenuItem.Text = "Reprise...";
            this.repriseToolStripMenuItem.Click += new System.EventHandler(this.repriseToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(178, 6);
            // 
            // gotoToolStripMenuItem
            // 
            this.gotoToolStripMenuItem.Name = "gotoToolStripMenuItem";
            this.gotoToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.gotoToolStripMenuItem.Text = "Aller à...";
            this.gotoToolStripMenuItem.Click += new System.EventHandler(this.gotoToolStripMenuItem_Click);
            // 
            // gotoCmbToolStripMenuItem
            // 
            this.gotoCmbToolStripMenuItem.Name = "gotoCmbToolStripMenuItem";
            this.gotoCmbToolStripMenuItem.Size = new System.Drawing.Size(121, 23);
            this.gotoCmbToolStripMenuItem.SelectedIndexChanged += new System.EventHandler(this.gotoCmbToolStripMenuItem_SelectedIndexChanged);
            this.gotoCmbToolStripMenuItem.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gotoCmbToolStripMenuItem_KeyPress);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(178, 6);
            // 
            // quitterToolStripMenuItem
            // 
            this.quitterToolStripMenuItem.Name = "quitterToolStripMenuItem";
            this.quitterToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.quitterToolStripMenuItem.Text = "Quitter";
            this.quitterToolStripMenuItem.Click += new System.EventHandler(this.quitterToolStripMenuItem_Click);
            // 
            // pnlImage
            // 
            this.pnlImage.AllowDrop = true;
            this.pnlImage.BackColor = System.Drawing.Color.Black;
            this.pnlImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlImage.Controls.Add(this.lblBottom);
            this.pnlImage.Controls.Add(this.pictureBox1);
            this.pnlImage.Controls.Add(this.lblSuite);
            this.pnlImage.Controls.Add(this.ImageBD);
            this.pnlImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlImage.Location = new System.Drawing.Point(0, 0);
            this.pnlImage.Name = "pnlImage";
            this.pnlImage.Size = new System.Drawing.Size(488, 375);
            this.pnlImage.TabIndex = 4;
            this.pnlImage.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
            this.pnlImage.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
            this.pnlImage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmLireBD_MouseMove);
            this.pnlImage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            // 
            // lblBottom
            // 
            this.lblBottom.BackColor = System.Drawing.Color.DarkRed;
            this.lblBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBottom.ForeColor = System.Drawing.Color.White;
            this.lblBottom.Location = new System.Drawing.Point(0, 371);
            this.lblBottom.Name = "lblBottom";
            this.lblBottom.Size = new System.Drawing.Size(488, 4);
            this.lblBottom.TabIndex = 3;
            this.lblBottom.Text = ">>";
            this.lblBottom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblBottom.Visible = false;
            this.lblBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.lblBottom_Paint);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::LireBD.Properties.Resources.Trans;
            this.pictureBox1.Location = new System.Drawing.Point(63, 56);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(264, 82);
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // lblSuite
            // 
            this.lblSuite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSuite.AutoSize = true;
            this.lblSuite.BackColor = System.Drawing.Color.Black;
            this.lblSuite.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSuite.ForeColor = System.Drawing.Color.White;
            this.lblSuite.Location = new System.Drawing.Point(455, 352);
            this.lblSuite.Name = "lblSuite";
            this.lblSuite.Size = new System.Drawing.Size(34, 24);
            this.lblSuite.TabIndex = 2;
            this.lblSuite.Text = ">>";
            this.lblSuite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblSuite.Visible = false;
            // 
            // ImageBD
            // 
            this.ImageBD.BackColor = System.Drawing.Color.Transparent;
            this.ImageBD.Image = global::LireBD.Properties.Resources.TotoroBlack;
            this.ImageBD.InitialImage = null;
            this.ImageBD.Location = new System.Drawing.Point(0, 0);
            this.ImageBD.Name = "ImageBD";
            this.ImageBD.Size = new System.Drawing.Size(488, 375);
            this.ImageBD.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ImageBD.TabIndex = 1;
            this.ImageBD.TabStop = false;
            this.ImageBD.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
            this.ImageBD.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
            this.ImageBD.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.ImageBD.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.ImageBD.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            // 
            // lblIndex
            // 
            this.lblIndex.AutoSize = true;
            this.lblIndex.BackColor = System.Drawing.Color.White;
            this.lblIndex.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIndex.Location = new System.Drawing.Point(1, 1);
            this.lblIndex.Name = "lblIndex";
            this.lblIndex.Size = new System.Drawing.Size(0, 24);
            this.lblIndex.TabIndex = 5;
            // 
            // dlgOpen
            // 
            this.dlgOpen.FileName = "openFileDialog1";
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // frmLireBD
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(488, 375);
            this.ContextMenuStrip = this.MenuContextuel;
            this.Controls.Add(this.lblIndex);
            this.Controls.Add(this.pnlImage);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmLireBD";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LireBD";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLireBD_FormClosing);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmLireBD_Paint);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmLireBD_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.Resize += new System.EventHandler(this.OnResize);
            this.MenuContextuel.ResumeLayout(false);
            this.pnlImage.ResumeLayout(false);
            this.pnlImage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImageBD)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStripMenuItem ouvrirToolStripMenuItem;
        public System.Windows.Forms.ContextMenuStrip MenuContextuel;
        private System.Windows.Forms.Panel pnlImage;
        private PictureBoxExt ImageBD;
        private System.Windows.Forms.Label lblIndex;
        private System.Windows.Forms.Label lblSuite;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quitterToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.OpenFileDialog dlgOpen;
        private System.Windows.Forms.ToolStripMenuItem PleinEcranToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem repriseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MarquerStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem gotoToolStripMenuItem;
        private System.Windows.Forms.ToolStripComboBox gotoCmbToolStripMenuItem;
        private System.Windows.Forms.Label lblBottom;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolStripMenuItem RecentStripMenuItem;
    }
}
