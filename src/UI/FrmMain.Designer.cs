namespace TstJWS.UI
{
    partial class FrmMain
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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.MnuSend = new System.Windows.Forms.ToolStripMenuItem();
            this.MnuInquiry = new System.Windows.Forms.ToolStripMenuItem();
            this.MnuCancel = new System.Windows.Forms.ToolStripMenuItem();
            this.MnuManualCancel = new System.Windows.Forms.ToolStripMenuItem();
            this.MnuLinkReturn = new System.Windows.Forms.ToolStripMenuItem();
            this.MnuUnlinkReturn = new System.Windows.Forms.ToolStripMenuItem();
            this.MnuBillType = new System.Windows.Forms.ToolStripMenuItem();
            this.MnuSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.MnuActivation = new System.Windows.Forms.ToolStripMenuItem();
            this.MnuDebug = new System.Windows.Forms.ToolStripMenuItem();
            this.CmbBillType = new System.Windows.Forms.ToolStripComboBox();
            this.ChipSell = new TstJWS.Components.ChipButton();
            this.ChipReturn = new TstJWS.Components.ChipButton();
            this.DgvInvoices = new System.Windows.Forms.DataGridView();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvInvoices)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MnuSend,
            this.MnuInquiry,
            this.MnuCancel,
            this.MnuManualCancel,
            this.MnuLinkReturn,
            this.MnuUnlinkReturn,
            this.MnuBillType,
            this.CmbBillType,
            this.MnuSettings,
            this.MnuActivation,
            this.MnuDebug});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1000, 28);
            this.menuStrip1.TabIndex = 0;
            // 
            // MnuSend
            // 
            this.MnuSend.Name = "MnuSend";
            this.MnuSend.Text = "ارسال";
            this.MnuSend.Click += new System.EventHandler(this.MnuSend_Click);
            // 
            // MnuInquiry
            // 
            this.MnuInquiry.Name = "MnuInquiry";
            this.MnuInquiry.Text = "استعلام";
            this.MnuInquiry.Click += new System.EventHandler(this.MnuInquiry_Click);
            // 
            // MnuCancel
            // 
            this.MnuCancel.Name = "MnuCancel";
            this.MnuCancel.Text = "ابطال";
            this.MnuCancel.Click += new System.EventHandler(this.MnuCancel_Click);
            // 
            // MnuManualCancel
            // 
            this.MnuManualCancel.Name = "MnuManualCancel";
            this.MnuManualCancel.Text = "ابطال سند انتخاب شده";
            this.MnuManualCancel.Click += new System.EventHandler(this.MnuManualCancel_Click);
            // 
            // MnuLinkReturn
            // 
            this.MnuLinkReturn.Name = "MnuLinkReturn";
            this.MnuLinkReturn.Text = "اتصال مرجوعی به فروش";
            this.MnuLinkReturn.Click += new System.EventHandler(this.MnuLinkReturn_Click);
            // 
            // MnuUnlinkReturn
            // 
            this.MnuUnlinkReturn.Name = "MnuUnlinkReturn";
            this.MnuUnlinkReturn.Text = "لغو اتصال مرجوعی";
            this.MnuUnlinkReturn.Click += new System.EventHandler(this.MnuUnlinkReturn_Click);
            // 
            // MnuBillType
            // 
            this.MnuBillType.Name = "MnuBillType";
            this.MnuBillType.Text = "تعیین نوع صورتحساب";
            this.MnuBillType.Click += new System.EventHandler(this.MnuBillType_Click);
            // 
            // MnuSettings
            // 
            this.MnuSettings.Name = "MnuSettings";
            this.MnuSettings.Text = "تنظیمات";
            this.MnuSettings.Click += new System.EventHandler(this.MnuSettings_Click);
            // 
            // MnuActivation
            // 
            this.MnuActivation.Name = "MnuActivation";
            this.MnuActivation.Text = "فعالسازی";
            this.MnuActivation.Click += new System.EventHandler(this.MnuActivation_Click);
            // 
            // MnuDebug
            // 
            this.MnuDebug.Name = "MnuDebug";
            this.MnuDebug.Text = "دیباگ";
            this.MnuDebug.CheckOnClick = true;
            this.MnuDebug.Click += new System.EventHandler(this.MnuDebug_Click);
            // 
            // CmbBillType
            // 
            this.CmbBillType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbBillType.Name = "CmbBillType";
            this.CmbBillType.Size = new System.Drawing.Size(110, 28);
            // 
            // ChipSell
            // 
            this.ChipSell.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ChipSell.Location = new System.Drawing.Point(870, 36);
            this.ChipSell.Name = "ChipSell";
            this.ChipSell.Size = new System.Drawing.Size(118, 32);
            this.ChipSell.TabIndex = 1;
            this.ChipSell.Text = "فروش";
            this.ChipSell.Click += new System.EventHandler(this.Chip_Click);
            // 
            // ChipReturn
            // 
            this.ChipReturn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ChipReturn.Location = new System.Drawing.Point(740, 36);
            this.ChipReturn.Name = "ChipReturn";
            this.ChipReturn.Size = new System.Drawing.Size(118, 32);
            this.ChipReturn.TabIndex = 2;
            this.ChipReturn.Text = "مرجوعی";
            this.ChipReturn.Click += new System.EventHandler(this.Chip_Click);
            // 
            // DgvInvoices
            // 
            this.DgvInvoices.AllowUserToAddRows = false;
            this.DgvInvoices.AllowUserToDeleteRows = false;
            this.DgvInvoices.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DgvInvoices.Location = new System.Drawing.Point(12, 76);
            this.DgvInvoices.Name = "DgvInvoices";
            this.DgvInvoices.ReadOnly = true;
            this.DgvInvoices.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DgvInvoices.Size = new System.Drawing.Size(976, 532);
            this.DgvInvoices.TabIndex = 3;
            this.DgvInvoices.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.DgvInvoices_CellFormatting);
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 620);
            this.Controls.Add(this.DgvInvoices);
            this.Controls.Add(this.ChipReturn);
            this.Controls.Add(this.ChipSell);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FrmMain";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ارسال فاکتور به سامانه مودیان";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvInvoices)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem MnuSend;
        private System.Windows.Forms.ToolStripMenuItem MnuInquiry;
        private System.Windows.Forms.ToolStripMenuItem MnuCancel;
        private System.Windows.Forms.ToolStripMenuItem MnuManualCancel;
        private System.Windows.Forms.ToolStripMenuItem MnuLinkReturn;
        private System.Windows.Forms.ToolStripMenuItem MnuUnlinkReturn;
        private System.Windows.Forms.ToolStripMenuItem MnuBillType;
        private System.Windows.Forms.ToolStripMenuItem MnuSettings;
        private System.Windows.Forms.ToolStripMenuItem MnuActivation;
        private System.Windows.Forms.ToolStripMenuItem MnuDebug;
        private System.Windows.Forms.ToolStripComboBox CmbBillType;
        private TstJWS.Components.ChipButton ChipSell;
        private TstJWS.Components.ChipButton ChipReturn;
        private System.Windows.Forms.DataGridView DgvInvoices;
    }
}
