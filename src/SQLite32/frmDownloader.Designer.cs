namespace SQLite32
{
    partial class frmDownloader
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

        private void InitializeComponent()
        {
            this.lblInfo = new System.Windows.Forms.Label();
            this.lblDone = new System.Windows.Forms.Label();
            this.imgError = new System.Windows.Forms.PictureBox();
            this.imgDone = new System.Windows.Forms.PictureBox();
            this.imgLoader = new System.Windows.Forms.PictureBox();
            this.lblError = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.imgError)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgDone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgLoader)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(275, 47);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(207, 18);
            this.lblInfo.TabIndex = 1;
            this.lblInfo.Text = "در حال دانلود نسخه جدید (0%)";
            // 
            // lblDone
            // 
            this.lblDone.AutoSize = true;
            this.lblDone.Location = new System.Drawing.Point(39, 47);
            this.lblDone.Name = "lblDone";
            this.lblDone.Size = new System.Drawing.Size(448, 18);
            this.lblDone.TabIndex = 3;
            this.lblDone.Text = "نسخه جدید دانلود گردید. جهت تکمیل آپدیت مجددا وارد نرم افزار شوید.";
            this.lblDone.Visible = false;
            // 
            // imgError
            // 
            this.imgError.Image = global::TstJWS.Properties.Resources.orange_error_icon_1;
            this.imgError.Location = new System.Drawing.Point(489, 12);
            this.imgError.Name = "imgError";
            this.imgError.Size = new System.Drawing.Size(104, 97);
            this.imgError.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgError.TabIndex = 4;
            this.imgError.TabStop = false;
            this.imgError.Visible = false;
            // 
            // imgDone
            // 
            this.imgDone.Image = global::TstJWS.Properties.Resources.Solnoren_CheckMark;
            this.imgDone.Location = new System.Drawing.Point(486, 12);
            this.imgDone.Name = "imgDone";
            this.imgDone.Size = new System.Drawing.Size(100, 97);
            this.imgDone.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgDone.TabIndex = 2;
            this.imgDone.TabStop = false;
            this.imgDone.Visible = false;
            // 
            // imgLoader
            // 
            this.imgLoader.BackColor = System.Drawing.Color.Transparent;
            this.imgLoader.Image = global::TstJWS.Properties.Resources.solnoren_loader;
            this.imgLoader.Location = new System.Drawing.Point(495, 12);
            this.imgLoader.Name = "imgLoader";
            this.imgLoader.Size = new System.Drawing.Size(95, 97);
            this.imgLoader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgLoader.TabIndex = 0;
            this.imgLoader.TabStop = false;
            // 
            // lblError
            // 
            this.lblError.Location = new System.Drawing.Point(12, 48);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(465, 29);
            this.lblError.TabIndex = 5;
            this.lblError.Text = "خطا";
            this.lblError.Visible = false;
            this.lblError.Click += new System.EventHandler(this.lblError_Click);
            // 
            // frmDownloader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightBlue;
            this.ClientSize = new System.Drawing.Size(605, 129);
            this.Controls.Add(this.imgError);
            this.Controls.Add(this.imgDone);
            this.Controls.Add(this.imgLoader);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lblDone);
            this.Controls.Add(this.lblError);
            this.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDownloader";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "بروز رسانی";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDownloader_FormClosing);
            this.Load += new System.EventHandler(this.frmDownloader_Load);
            ((System.ComponentModel.ISupportInitialize)(this.imgError)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgDone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgLoader)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox imgLoader;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.PictureBox imgDone;
        private System.Windows.Forms.Label lblDone;
        private System.Windows.Forms.PictureBox imgError;
        private System.Windows.Forms.Label lblError;
    }
}
