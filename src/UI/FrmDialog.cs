using System;
using System.Windows.Forms;

namespace TstJWS.UI
{
    /// <summary>
    /// A modal dialog for a text that may be long, such as a reply body or an invoice's JSON.
    /// </summary>
    public partial class FrmDialog : Form
    {
        public FrmDialog(string message) : this(message, true)
        {
        }

        /// <summary>
        /// isError marks the text as a problem; debug texts pass false.
        /// </summary>
        public FrmDialog(string message, bool isError)
        {
            InitializeComponent();
            this.TxtMessage.Text = message?.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
            this.Text = isError ? "خطا" : "پیام";
            this.PicError.Visible = isError;
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
