using System;
using System.Globalization;
using System.Windows.Forms;
using TstJWS.MoadianLib.Utils;

namespace TstJWS.UI
{
    /// <summary>
    /// The user picks the Persian start and end days of an inquiry. The last range chosen is kept
    /// for the inquiry request; before any, it is the last seven days.
    /// </summary>
    public partial class FrmInquiryRange : Form
    {
        private static DateTime? chosenStart;
        private static DateTime? chosenEnd;

        private static DateTime Start { get => chosenStart ?? DateTime.Today.AddDays(-7); }
        private static DateTime End { get => chosenEnd ?? DateTime.Today.AddDays(1); }

        public FrmInquiryRange()
        {
            InitializeComponent();
            this.TxtStart.RealText = ToPersian(Start);
            this.TxtEnd.RealText = ToPersian(End.AddDays(-1));
        }

        private static string ToPersian(DateTime date)
        {
            PersianCalendar pc = new PersianCalendar();
            return new PersianDate(pc.GetYear(date), pc.GetMonth(date), pc.GetDayOfMonth(date)).ToString();
        }

        /// <summary>
        /// The range in UTC as the service reads it, from the start of the first day to the end of
        /// the last. It has no '+', so it can be appended to a URL as it is.
        /// </summary>
        public static void GetStartEnd(out string start, out string end)
        {
            start = Start.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);
            end = End.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            try
            {
                DateTime start = new PersianDate(TxtStart.RealText).getDateTime();
                DateTime end = new PersianDate(TxtEnd.RealText).getDateTime().AddDays(1);
                if (start >= end)
                {
                    MessageBox.Show("تاریخ شروع بایستی قبل از تاریخ پایان باشد.");
                    return;
                }
                chosenStart = start;
                chosenEnd = end;
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception)
            {
                MessageBox.Show(new MoadianLib.ErrorHandling.DateException().Message);
            }
        }
    }
}
