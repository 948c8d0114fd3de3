namespace TstJWS.UI
{
    partial class FrmSettings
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
            this.label1 = new System.Windows.Forms.Label();
            this.TxtClientId = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.TxtEconomic = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.TxtPrivateKey = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.TxtCertificate = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.CmbCurrency = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.CmbBillType = new System.Windows.Forms.ComboBox();
            this.BtnBrowseKey = new System.Windows.Forms.Button();
            this.BtnBrowseCert = new System.Windows.Forms.Button();
            this.BtnSave = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(400, 23);
            this.label1.Name = "label1";
            this.label1.Text = "شناسه یکتای حافظه مالیاتی";
            // 
            // TxtClientId
            // 
            this.TxtClientId.Location = new System.Drawing.Point(100, 20);
            this.TxtClientId.Name = "TxtClientId";
            this.TxtClientId.Size = new System.Drawing.Size(290, 24);
            this.TxtClientId.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(400, 61);
            this.label2.Name = "label2";
            this.label2.Text = "کد اقتصادی";
            // 
            // TxtEconomic
            // 
            this.TxtEconomic.Location = new System.Drawing.Point(100, 58);
            this.TxtEconomic.Name = "TxtEconomic";
            this.TxtEconomic.Size = new System.Drawing.Size(290, 24);
            this.TxtEconomic.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(400, 99);
            this.label3.Name = "label3";
            this.label3.Text = "کلید خصوصی";
            // 
            // TxtPrivateKey
            // 
            this.TxtPrivateKey.Location = new System.Drawing.Point(100, 96);
            this.TxtPrivateKey.Name = "TxtPrivateKey";
            this.TxtPrivateKey.Size = new System.Drawing.Size(290, 24);
            this.TxtPrivateKey.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(400, 137);
            this.label4.Name = "label4";
            this.label4.Text = "گواهی دیجیتال";
            // 
            // TxtCertificate
            // 
            this.TxtCertificate.Location = new System.Drawing.Point(100, 134);
            this.TxtCertificate.Name = "TxtCertificate";
            this.TxtCertificate.Size = new System.Drawing.Size(290, 24);
            this.TxtCertificate.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(400, 175);
            this.label5.Name = "label5";
            this.label5.Text = "واحد پول";
            // 
            // CmbCurrency
            // 
            this.CmbCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbCurrency.Items.AddRange(new object[] { "ریال", "تومان", "دلار" });
            this.CmbCurrency.Location = new System.Drawing.Point(190, 172);
            this.CmbCurrency.Name = "CmbCurrency";
            this.CmbCurrency.Size = new System.Drawing.Size(200, 24);
            this.CmbCurrency.TabIndex = 4;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(400, 213);
            this.label6.Name = "label6";
            this.label6.Text = "تشخیص نوع صورتحساب";
            // 
            // CmbBillType
            // 
            this.CmbBillType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbBillType.Items.AddRange(new object[] { "همه نوع 1", "همه نوع 2", "بر اساس کد ملی خریدار" });
            this.CmbBillType.Location = new System.Drawing.Point(190, 210);
            this.CmbBillType.Name = "CmbBillType";
            this.CmbBillType.Size = new System.Drawing.Size(200, 24);
            this.CmbBillType.TabIndex = 5;
            // 
            // BtnBrowseKey
            // 
            this.BtnBrowseKey.Location = new System.Drawing.Point(20, 96);
            this.BtnBrowseKey.Name = "BtnBrowseKey";
            this.BtnBrowseKey.Size = new System.Drawing.Size(70, 26);
            this.BtnBrowseKey.TabIndex = 6;
            this.BtnBrowseKey.Text = "...";
            this.BtnBrowseKey.UseVisualStyleBackColor = true;
            this.BtnBrowseKey.Click += new System.EventHandler(this.BtnBrowse_Click);
            // 
            // BtnBrowseCert
            // 
            this.BtnBrowseCert.Location = new System.Drawing.Point(20, 134);
            this.BtnBrowseCert.Name = "BtnBrowseCert";
            this.BtnBrowseCert.Size = new System.Drawing.Size(70, 26);
            this.BtnBrowseCert.TabIndex = 7;
            this.BtnBrowseCert.Text = "...";
            this.BtnBrowseCert.UseVisualStyleBackColor = true;
            this.BtnBrowseCert.Click += new System.EventHandler(this.BtnBrowse_Click);
            // 
            // BtnSave
            // 
            this.BtnSave.Location = new System.Drawing.Point(300, 258);
            this.BtnSave.Name = "BtnSave";
            this.BtnSave.Size = new System.Drawing.Size(110, 34);
            this.BtnSave.TabIndex = 8;
            this.BtnSave.Text = "ذخیره";
            this.BtnSave.UseVisualStyleBackColor = true;
            this.BtnSave.Click += new System.EventHandler(this.BtnSave_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.Location = new System.Drawing.Point(180, 258);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(110, 34);
            this.BtnCancel.TabIndex = 9;
            this.BtnCancel.Text = "بازگشت";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // FrmSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 308);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnSave);
            this.Controls.Add(this.BtnBrowseCert);
            this.Controls.Add(this.BtnBrowseKey);
            this.Controls.Add(this.CmbBillType);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.CmbCurrency);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.TxtCertificate);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.TxtPrivateKey);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.TxtEconomic);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.TxtClientId);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSettings";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "تنظیمات";
            this.Load += new System.EventHandler(this.FrmSettings_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox TxtClientId;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox TxtEconomic;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox TxtPrivateKey;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox TxtCertificate;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox CmbCurrency;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox CmbBillType;
        private System.Windows.Forms.Button BtnBrowseKey;
        private System.Windows.Forms.Button BtnBrowseCert;
        private System.Windows.Forms.Button BtnSave;
        private System.Windows.Forms.Button BtnCancel;
    }
}
