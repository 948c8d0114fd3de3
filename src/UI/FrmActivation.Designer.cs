namespace TstJWS.UI
{
    partial class FrmActivation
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
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.PnlLogin = new System.Windows.Forms.Panel();
            this.TxtEmail = new HintTextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.PicLoaderLogin = new System.Windows.Forms.PictureBox();
            this.TxtLockDevId = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.BtnCloseForm = new System.Windows.Forms.Button();
            this.BtnLoginRequest = new System.Windows.Forms.Button();
            this.TxtPersonName = new HintTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.TxtMobile = new HintTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.PnlPass = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.PicLoaderPass = new System.Windows.Forms.PictureBox();
            this.label8 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.BtnVerifyPass = new System.Windows.Forms.Button();
            this.TxtVerifyPass = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.PnlBuy = new System.Windows.Forms.Panel();
            this.PicError = new System.Windows.Forms.PictureBox();
            this.PicSuccess = new System.Windows.Forms.PictureBox();
            this.label10 = new System.Windows.Forms.Label();
            this.LblBuyDesc = new System.Windows.Forms.Label();
            this.BtnBuySubs = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.LoaderInit = new System.Windows.Forms.PictureBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.logout = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblCurentAccount = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.PnlLogin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicLoaderLogin)).BeginInit();
            this.PnlPass.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicLoaderPass)).BeginInit();
            this.PnlBuy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicError)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicSuccess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LoaderInit)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(826, 228);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(185, 19);
            this.label1.TabIndex = 1;
            this.label1.Text = "شناسه قفل سخت افزاری/کامپیوتر";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pictureBox1.Image = global::TstJWS.Properties.Resources.activation;
            this.pictureBox1.Location = new System.Drawing.Point(492, 34);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(96, 96);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // PnlLogin
            // 
            this.PnlLogin.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.PnlLogin.BackColor = System.Drawing.SystemColors.Control;
            this.PnlLogin.Controls.Add(this.TxtEmail);
            this.PnlLogin.Controls.Add(this.label11);
            this.PnlLogin.Controls.Add(this.PicLoaderLogin);
            this.PnlLogin.Controls.Add(this.TxtLockDevId);
            this.PnlLogin.Controls.Add(this.label5);
            this.PnlLogin.Controls.Add(this.BtnCloseForm);
            this.PnlLogin.Controls.Add(this.label1);
            this.PnlLogin.Controls.Add(this.BtnLoginRequest);
            this.PnlLogin.Controls.Add(this.TxtPersonName);
            this.PnlLogin.Controls.Add(this.label4);
            this.PnlLogin.Controls.Add(this.TxtMobile);
            this.PnlLogin.Controls.Add(this.label3);
            this.PnlLogin.Controls.Add(this.label2);
            this.PnlLogin.Location = new System.Drawing.Point(12, 136);
            this.PnlLogin.Name = "PnlLogin";
            this.PnlLogin.Size = new System.Drawing.Size(1026, 390);
            this.PnlLogin.TabIndex = 4;
            this.PnlLogin.Visible = false;
            // 
            // TxtEmail
            // 
            this.TxtEmail.ForeColor = System.Drawing.Color.Gray;
            this.TxtEmail.HintText = "جهت دریافت فاکتور";
            this.TxtEmail.Location = new System.Drawing.Point(166, 183);
            this.TxtEmail.MaxLength = 50;
            this.TxtEmail.Name = "TxtEmail";
            this.TxtEmail.RealText = "";
            this.TxtEmail.Size = new System.Drawing.Size(659, 26);
            this.TxtEmail.TabIndex = 2;
            this.TxtEmail.Text = "جهت دریافت فاکتور";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(829, 186);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(35, 19);
            this.label11.TabIndex = 19;
            this.label11.Text = "ایمیل";
            // 
            // PicLoaderLogin
            // 
            this.PicLoaderLogin.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.PicLoaderLogin.Image = global::TstJWS.Properties.Resources.loader_linear;
            this.PicLoaderLogin.Location = new System.Drawing.Point(366, 264);
            this.PicLoaderLogin.Name = "PicLoaderLogin";
            this.PicLoaderLogin.Size = new System.Drawing.Size(175, 5);
            this.PicLoaderLogin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.PicLoaderLogin.TabIndex = 18;
            this.PicLoaderLogin.TabStop = false;
            this.PicLoaderLogin.Visible = false;
            // 
            // TxtLockDevId
            // 
            this.TxtLockDevId.ForeColor = System.Drawing.Color.Gray;
            this.TxtLockDevId.Location = new System.Drawing.Point(165, 224);
            this.TxtLockDevId.Name = "TxtLockDevId";
            this.TxtLockDevId.ReadOnly = true;
            this.TxtLockDevId.Size = new System.Drawing.Size(659, 26);
            this.TxtLockDevId.TabIndex = 13;
            this.TxtLockDevId.Text = "123-4568";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.Gray;
            this.label5.Location = new System.Drawing.Point(317, 59);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(406, 19);
            this.label5.TabIndex = 12;
            this.label5.Text = "* برای فعالسازی افزونه سامانه مودیان ابتدا وارد حساب کاربری خود شوید.";
            // 
            // BtnCloseForm
            // 
            this.BtnCloseForm.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BtnCloseForm.BackColor = System.Drawing.SystemColors.Control;
            this.BtnCloseForm.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.BtnCloseForm.FlatAppearance.BorderSize = 2;
            this.BtnCloseForm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(215, 126, 10);
            this.BtnCloseForm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(215, 126, 10);
            this.BtnCloseForm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnCloseForm.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.BtnCloseForm.ForeColor = System.Drawing.Color.Black;
            this.BtnCloseForm.Location = new System.Drawing.Point(166, 274);
            this.BtnCloseForm.Margin = new System.Windows.Forms.Padding(4);
            this.BtnCloseForm.Name = "BtnCloseForm";
            this.BtnCloseForm.Size = new System.Drawing.Size(144, 102);
            this.BtnCloseForm.TabIndex = 4;
            this.BtnCloseForm.Text = "بازگشت";
            this.BtnCloseForm.UseVisualStyleBackColor = false;
            this.BtnCloseForm.Click += new System.EventHandler(this.BtnCloseForm_Click);
            // 
            // BtnLoginRequest
            // 
            this.BtnLoginRequest.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BtnLoginRequest.BackColor = System.Drawing.Color.FromArgb(49, 179, 79);
            this.BtnLoginRequest.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.BtnLoginRequest.FlatAppearance.BorderSize = 2;
            this.BtnLoginRequest.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(215, 126, 10);
            this.BtnLoginRequest.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(215, 126, 10);
            this.BtnLoginRequest.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnLoginRequest.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.BtnLoginRequest.ForeColor = System.Drawing.Color.White;
            this.BtnLoginRequest.Location = new System.Drawing.Point(318, 274);
            this.BtnLoginRequest.Margin = new System.Windows.Forms.Padding(4);
            this.BtnLoginRequest.Name = "BtnLoginRequest";
            this.BtnLoginRequest.Size = new System.Drawing.Size(223, 102);
            this.BtnLoginRequest.TabIndex = 3;
            this.BtnLoginRequest.Text = "ایجاد/ورود به حساب کاربری";
            this.BtnLoginRequest.UseVisualStyleBackColor = false;
            this.BtnLoginRequest.Click += new System.EventHandler(this.BtnLoginRequest_Click);
            // 
            // TxtPersonName
            // 
            this.TxtPersonName.ForeColor = System.Drawing.Color.Gray;
            this.TxtPersonName.HintText = "نام و نام خانوادگی";
            this.TxtPersonName.Location = new System.Drawing.Point(165, 143);
            this.TxtPersonName.MaxLength = 60;
            this.TxtPersonName.Name = "TxtPersonName";
            this.TxtPersonName.RealText = "";
            this.TxtPersonName.Size = new System.Drawing.Size(659, 26);
            this.TxtPersonName.TabIndex = 1;
            this.TxtPersonName.Text = "نام و نام خانوادگی";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(826, 146);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 19);
            this.label4.TabIndex = 5;
            this.label4.Text = "نام مستعار";
            // 
            // TxtMobile
            // 
            this.TxtMobile.ForeColor = System.Drawing.Color.Gray;
            this.TxtMobile.HintText = "شماره موبایلی که می خواهید با آن وارد شوید یا قبلا با آن فعالسازی را انجام داده اید";
            this.TxtMobile.Location = new System.Drawing.Point(165, 101);
            this.TxtMobile.MaxLength = 11;
            this.TxtMobile.Name = "TxtMobile";
            this.TxtMobile.RealText = "";
            this.TxtMobile.Size = new System.Drawing.Size(659, 26);
            this.TxtMobile.TabIndex = 0;
            this.TxtMobile.Text = "شماره موبایلی که می خواهید با آن وارد شوید یا قبلا با آن فعالسازی را انجام داده اید";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Times New Roman", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label3.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label3.Location = new System.Drawing.Point(464, 31);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(128, 19);
            this.label3.TabIndex = 3;
            this.label3.Text = "ورود به حساب کاربری";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(826, 104);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 19);
            this.label2.TabIndex = 2;
            this.label2.Text = "شماره موبایل";
            // 
            // PnlPass
            // 
            this.PnlPass.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.PnlPass.Controls.Add(this.label9);
            this.PnlPass.Controls.Add(this.PicLoaderPass);
            this.PnlPass.Controls.Add(this.label8);
            this.PnlPass.Controls.Add(this.button2);
            this.PnlPass.Controls.Add(this.BtnVerifyPass);
            this.PnlPass.Controls.Add(this.TxtVerifyPass);
            this.PnlPass.Controls.Add(this.label7);
            this.PnlPass.Controls.Add(this.label6);
            this.PnlPass.Location = new System.Drawing.Point(12, 34);
            this.PnlPass.Name = "PnlPass";
            this.PnlPass.Size = new System.Drawing.Size(1026, 296);
            this.PnlPass.TabIndex = 5;
            this.PnlPass.Visible = false;
            this.PnlPass.VisibleChanged += new System.EventHandler(this.PnlPass_VisibleChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Times New Roman", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label9.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label9.Location = new System.Drawing.Point(464, 29);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(128, 19);
            this.label9.TabIndex = 20;
            this.label9.Text = "ورود به حساب کاربری";
            // 
            // PicLoaderPass
            // 
            this.PicLoaderPass.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.PicLoaderPass.Image = global::TstJWS.Properties.Resources.loader_linear;
            this.PicLoaderPass.Location = new System.Drawing.Point(364, 180);
            this.PicLoaderPass.Name = "PicLoaderPass";
            this.PicLoaderPass.Size = new System.Drawing.Size(175, 5);
            this.PicLoaderPass.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.PicLoaderPass.TabIndex = 19;
            this.PicLoaderPass.TabStop = false;
            this.PicLoaderPass.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.Gray;
            this.label8.Location = new System.Drawing.Point(347, 81);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(321, 19);
            this.label8.TabIndex = 13;
            this.label8.Text = "* دریافت کد ورود می تواند زمان بر باشد، لطفا صبور باشید.";
            // 
            // button2
            // 
            this.button2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.button2.BackColor = System.Drawing.SystemColors.Control;
            this.button2.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.button2.FlatAppearance.BorderSize = 2;
            this.button2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(215, 126, 10);
            this.button2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(215, 126, 10);
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.button2.ForeColor = System.Drawing.Color.Black;
            this.button2.Location = new System.Drawing.Point(164, 191);
            this.button2.Margin = new System.Windows.Forms.Padding(4);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(144, 102);
            this.button2.TabIndex = 12;
            this.button2.Text = "مرحله قبل";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // BtnVerifyPass
            // 
            this.BtnVerifyPass.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BtnVerifyPass.BackColor = System.Drawing.Color.FromArgb(49, 179, 79);
            this.BtnVerifyPass.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.BtnVerifyPass.FlatAppearance.BorderSize = 2;
            this.BtnVerifyPass.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(215, 126, 10);
            this.BtnVerifyPass.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(215, 126, 10);
            this.BtnVerifyPass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnVerifyPass.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.BtnVerifyPass.ForeColor = System.Drawing.Color.White;
            this.BtnVerifyPass.Location = new System.Drawing.Point(316, 191);
            this.BtnVerifyPass.Margin = new System.Windows.Forms.Padding(4);
            this.BtnVerifyPass.Name = "BtnVerifyPass";
            this.BtnVerifyPass.Size = new System.Drawing.Size(223, 102);
            this.BtnVerifyPass.TabIndex = 11;
            this.BtnVerifyPass.Text = "تایید کد و ورود";
            this.BtnVerifyPass.UseVisualStyleBackColor = false;
            this.BtnVerifyPass.Click += new System.EventHandler(this.BtnVerifyPass_Click);
            // 
            // TxtVerifyPass
            // 
            this.TxtVerifyPass.Location = new System.Drawing.Point(165, 134);
            this.TxtVerifyPass.Name = "TxtVerifyPass";
            this.TxtVerifyPass.Size = new System.Drawing.Size(659, 26);
            this.TxtVerifyPass.TabIndex = 2;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(828, 138);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(50, 19);
            this.label7.TabIndex = 1;
            this.label7.Text = "کد ورود";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(298, 57);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(439, 19);
            this.label6.TabIndex = 0;
            this.label6.Text = "کد ورود به شماره موبایل شما ارسال شده است. لطفا آنرا در قسمت ذیل وارد نمایید.";
            // 
            // PnlBuy
            // 
            this.PnlBuy.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.PnlBuy.Controls.Add(this.PicError);
            this.PnlBuy.Controls.Add(this.PicSuccess);
            this.PnlBuy.Controls.Add(this.label10);
            this.PnlBuy.Controls.Add(this.LblBuyDesc);
            this.PnlBuy.Controls.Add(this.BtnBuySubs);
            this.PnlBuy.Controls.Add(this.label13);
            this.PnlBuy.Location = new System.Drawing.Point(12, 532);
            this.PnlBuy.Name = "PnlBuy";
            this.PnlBuy.Size = new System.Drawing.Size(1026, 320);
            this.PnlBuy.TabIndex = 6;
            this.PnlBuy.Visible = false;
            // 
            // PicError
            // 
            this.PicError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PicError.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PicError.Image = global::TstJWS.Properties.Resources.error64;
            this.PicError.Location = new System.Drawing.Point(488, 122);
            this.PicError.Name = "PicError";
            this.PicError.Size = new System.Drawing.Size(66, 66);
            this.PicError.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.PicError.TabIndex = 22;
            this.PicError.TabStop = false;
            this.PicError.Visible = false;
            this.PicError.WaitOnLoad = true;
            // 
            // PicSuccess
            // 
            this.PicSuccess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PicSuccess.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PicSuccess.Image = global::TstJWS.Properties.Resources.ok64_2;
            this.PicSuccess.Location = new System.Drawing.Point(488, 122);
            this.PicSuccess.Name = "PicSuccess";
            this.PicSuccess.Size = new System.Drawing.Size(66, 66);
            this.PicSuccess.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.PicSuccess.TabIndex = 21;
            this.PicSuccess.TabStop = false;
            this.PicSuccess.Visible = false;
            this.PicSuccess.WaitOnLoad = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Times New Roman", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label10.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label10.Location = new System.Drawing.Point(464, 29);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(137, 19);
            this.label10.TabIndex = 20;
            this.label10.Text = "فعالسازی افزونه مودیان";
            // 
            // LblBuyDesc
            // 
            this.LblBuyDesc.ForeColor = System.Drawing.Color.Gray;
            this.LblBuyDesc.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.LblBuyDesc.Location = new System.Drawing.Point(3, 87);
            this.LblBuyDesc.Name = "LblBuyDesc";
            this.LblBuyDesc.Size = new System.Drawing.Size(1015, 19);
            this.LblBuyDesc.TabIndex = 13;
            this.LblBuyDesc.Text = "* شما هنوز اشتراکی خریداری نکرده اید";
            this.LblBuyDesc.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnBuySubs
            // 
            this.BtnBuySubs.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BtnBuySubs.BackColor = System.Drawing.Color.FromArgb(49, 179, 79);
            this.BtnBuySubs.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.BtnBuySubs.FlatAppearance.BorderSize = 2;
            this.BtnBuySubs.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(215, 126, 10);
            this.BtnBuySubs.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(215, 126, 10);
            this.BtnBuySubs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnBuySubs.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.BtnBuySubs.ForeColor = System.Drawing.Color.White;
            this.BtnBuySubs.Location = new System.Drawing.Point(410, 195);
            this.BtnBuySubs.Margin = new System.Windows.Forms.Padding(4);
            this.BtnBuySubs.Name = "BtnBuySubs";
            this.BtnBuySubs.Size = new System.Drawing.Size(223, 102);
            this.BtnBuySubs.TabIndex = 11;
            this.BtnBuySubs.Text = "خرید یا تمدید اشتراک";
            this.BtnBuySubs.UseVisualStyleBackColor = false;
            this.BtnBuySubs.Click += new System.EventHandler(this.button3_Click);
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(3, 59);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(1019, 19);
            this.label13.TabIndex = 0;
            this.label13.Text = "جهت استفاده از نرم افزار و ارسال فاکتور به سامانه مودیان با استفاده از دکمه ذیل اقدام به خرید اشتراک نمایید.";
            this.label13.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // LoaderInit
            // 
            this.LoaderInit.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.LoaderInit.Image = global::TstJWS.Properties.Resources.loader_linear;
            this.LoaderInit.Location = new System.Drawing.Point(451, 134);
            this.LoaderInit.Name = "LoaderInit";
            this.LoaderInit.Size = new System.Drawing.Size(175, 5);
            this.LoaderInit.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.LoaderInit.TabIndex = 19;
            this.LoaderInit.TabStop = false;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.logout});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1054, 24);
            this.menuStrip1.TabIndex = 20;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // logout
            // 
            this.logout.Name = "logout";
            this.logout.Size = new System.Drawing.Size(123, 20);
            this.logout.Text = "خروج از حساب کاربری";
            this.logout.Click += new System.EventHandler(this.logout_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblCurentAccount});
            this.statusStrip1.Location = new System.Drawing.Point(0, 683);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1054, 22);
            this.statusStrip1.TabIndex = 21;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // lblCurentAccount
            // 
            this.lblCurentAccount.Name = "lblCurentAccount";
            this.lblCurentAccount.Size = new System.Drawing.Size(99, 17);
            this.lblCurentAccount.Text = "حساب کاربری فعال";
            // 
            // FrmActivation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1054, 705);
            this.Controls.Add(this.PnlBuy);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.PnlLogin);
            this.Controls.Add(this.LoaderInit);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.PnlPass);
            this.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FrmActivation";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "فعالسازی";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmActivation_FormClosed);
            this.Load += new System.EventHandler(this.FrmActivation_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.PnlLogin.ResumeLayout(false);
            this.PnlLogin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicLoaderLogin)).EndInit();
            this.PnlPass.ResumeLayout(false);
            this.PnlPass.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicLoaderPass)).EndInit();
            this.PnlBuy.ResumeLayout(false);
            this.PnlBuy.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicError)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicSuccess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LoaderInit)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel PnlLogin;
        private HintTextBox TxtPersonName;
        private System.Windows.Forms.Label label4;
        private HintTextBox TxtMobile;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button BtnCloseForm;
        private System.Windows.Forms.Button BtnLoginRequest;
        private System.Windows.Forms.TextBox TxtLockDevId;
        private System.Windows.Forms.Panel PnlPass;
        private System.Windows.Forms.TextBox TxtVerifyPass;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.PictureBox PicLoaderLogin;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button BtnVerifyPass;
        private System.Windows.Forms.PictureBox PicLoaderPass;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel PnlBuy;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label LblBuyDesc;
        private System.Windows.Forms.Button BtnBuySubs;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.PictureBox LoaderInit;
        private System.Windows.Forms.PictureBox PicSuccess;
        private System.Windows.Forms.PictureBox PicError;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem logout;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblCurentAccount;
        private HintTextBox TxtEmail;
        private System.Windows.Forms.Label label11;
    }
}
