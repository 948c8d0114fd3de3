/*
 * Loads the tax-memory id, economic code, key and certificate paths, currency and bill-type
 * detection into the form, and on save writes them back through PrefMngTbl and Pref. The combo
 * indexes map to stored values through CURRENCY_VALUES and an offset of one.
 */
using System;
using System.Windows.Forms;
using TstJWS.MoadianLib;
using TstJWS.MoadianLib.Utils;

namespace TstJWS.UI
{
    /// <summary>
    /// The settings that Pref's messages send the user to, kept in Pref_Mng.
    /// </summary>
    public partial class FrmSettings : Form
    {
        /// <summary>
        /// Indexed like CmbCurrency: rial, toman, dollar.
        /// </summary>
        private static readonly int[] CURRENCY_VALUES = { 1, 10, 10000 };

        public FrmSettings()
        {
            InitializeComponent();
        }

        private void FrmSettings_Load(object sender, EventArgs e)
        {
            this.TxtClientId.Text = PrefMngTbl.Read(PrefMngTbl.CLIENT_ID_KEY, "");
            this.TxtEconomic.Text = PrefMngTbl.Read(PrefMngTbl.ECONOMIC_KEY, "");
            this.TxtPrivateKey.Text = PrefMngTbl.Read(PrefMngTbl.PRIVATE_KEY, "");
            this.TxtCertificate.Text = PrefMngTbl.Read(PrefMngTbl.CERTIFICATE, "");
            // A stored multiplier missing from the table gives -1 and leaves nothing selected; 10
            // selects index 1.
            this.CmbCurrency.SelectedIndex = Array.IndexOf(CURRENCY_VALUES, Pref.CurrencyMulti(false));
            // Stored detection values start at 1 and the combo starts at 0, so a stored 3 selects
            // index 2.
            this.CmbBillType.SelectedIndex = PrefMngTbl.Read(PrefMngTbl.BILL_TYPE_DETECTION, PrefMngTbl.BILL_DETECTION_ALL_1) - 1;
        }

        internal void SaveSettings()
        {
            PrefMngTbl.Write(PrefMngTbl.CLIENT_ID_KEY, this.TxtClientId.Text.Trim());
            PrefMngTbl.Write(PrefMngTbl.ECONOMIC_KEY, this.TxtEconomic.Text.Trim());
            PrefMngTbl.Write(PrefMngTbl.PRIVATE_KEY, this.TxtPrivateKey.Text.Trim());
            PrefMngTbl.Write(PrefMngTbl.CERTIFICATE, this.TxtCertificate.Text.Trim());
            // With nothing selected, -1 is saved; index 1 saves 10.
            Pref.SaveCurrencyMulti(this.CmbCurrency.SelectedIndex < 0 ? -1 : CURRENCY_VALUES[this.CmbCurrency.SelectedIndex]);
            PrefMngTbl.Write(PrefMngTbl.BILL_TYPE_DETECTION, this.CmbBillType.SelectedIndex + 1);
        }

        private void BtnSave_Click(object sender, EventArgs e)
        {
            try
            {
                SaveSettings();
                this.Close();
            }
            catch (ExceptionMoadian ex)
            {
                // Only ExceptionMoadian is caught, and the form stays open. Settings written
                // before the throwing call are already stored.
                MessageBox.Show(ex.Message);
            }
        }

        private void BtnBrowse_Click(object sender, EventArgs e)
        {
            // Both browse buttons share this handler, and the sender decides which text box
            // receives the chosen path.
            TextBox target = sender == this.BtnBrowseKey ? this.TxtPrivateKey : this.TxtCertificate;
            using (OpenFileDialog dialog = new OpenFileDialog { FileName = target.Text })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    target.Text = dialog.FileName;
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
