/*
 * A date in the Persian calendar held as year, month and day, converted to and from DateTime
 * through .NET's PersianCalendar. The validating constructor rejects impossible dates, and the
 * string forms read fixed character positions. Day arithmetic goes through DateTime and back,
 * while diff counts days by stepping one at a time and comparing yyyyMMdd strings.
 */
using System;
using System.Globalization;
using TstJWS.MoadianLib.ErrorHandling;
namespace TstJWS.MoadianLib.Utils
{
    class PersianDate
    {
        /// <summary>
        /// Normally a valid Persian date: the validating constructor checks it, and subDays fills
        /// it from PersianCalendar results.
        /// </summary>
        private int d;
        private int m;
        private int y;

        /// <summary>
        /// Takes today's local date.
        /// </summary>
        public PersianDate()
        {
            DateTime currDate = DateTime.Now;
            System.Globalization.PersianCalendar pc = new System.Globalization.PersianCalendar();
            y = pc.GetYear(currDate);
            m = pc.GetMonth(currDate);
            d = pc.GetDayOfMonth(currDate);
        }
        /// <summary>
        /// The DateTime is built only to validate. A month of 13, day 31 in months 7–12, or any
        /// other error becomes DateException, and the original exception is discarded.
        /// </summary>
        public PersianDate(int year, int month, int day)
        {
            try
            {
                System.Globalization.PersianCalendar pc = new System.Globalization.PersianCalendar();
                DateTime dt = new DateTime(year, month, day, pc);
                y = year;
                m = month;
                d = day;
            }
            catch
            {
                throw new DateException();
            }
        }
        /// <summary>
        /// int.Parse runs in the chained call before the validating try block, so non-numeric text
        /// raises FormatException rather than DateException.
        /// </summary>
        public PersianDate(string year, string month, string day) :
            this(int.Parse(year), int.Parse(month), int.Parse(day))
        { }
        /// <summary>
        /// Expects yyyy?MM?dd with any single separator at positions 4 and 7. A shorter string
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public PersianDate(string aDate) :
            this(aDate.Substring(0, 4), aDate.Substring(5, 2), aDate.Substring(8, 2))
        { }

        /// <summary>
        /// Returns the Gregorian DateTime at midnight of this date.
        /// </summary>
        public DateTime getDateTime()
        {
            PersianCalendar pc = new PersianCalendar();
            return new DateTime(y, m, d, pc);
        }
        /// <summary>
        /// Returns a new instance and leaves this one unchanged. The default constructor is used
        /// only to allocate; its fields are overwritten. A negative count moves forward, which
        /// addDays relies on.
        /// </summary>
        public PersianDate subDays(int days)
        {
            PersianDate date;
            PersianCalendar pc = new PersianCalendar();
            DateTime dt = new DateTime(y, m, d, pc);
            dt = pc.AddDays(dt, -1 * days);
            date = new PersianDate();
            date.y = pc.GetYear(dt);
            date.m = pc.GetMonth(dt);
            date.d = pc.GetDayOfMonth(dt);
            return date;
        }
        public int getD() { return d; }
        public int getM() { return m; }
        public int getY()
        {
            return y;
        }

        public String getStrD()
        {
            String strD = getD().ToString();
            if (strD.Length == 1)
            {
                strD = "0" + strD;
            }
            return strD;
        }

        public String getStrM()
        {
            String strM = getM().ToString();
            if (strM.Length == 1)
            {
                strM = "0" + strM;
            }
            return strM;
        }

        /// <summary>
        /// Pads only a single-digit year, so a four-digit year is returned as is.
        /// </summary>
        public String getStrY()
        {
            String strY = getY().ToString();
            if (strY.Length == 1)
            {
                strY = "0" + strY;
            }
            return strY;
        }
        public override string ToString()
        {
            string year = getY().ToString();
            if (year.Length == 1)
                year = "0" + year;
            string month = getM().ToString();
            if (month.Length == 1)
                month = "0" + month;
            string day = getD().ToString();
            if (day.Length == 1)
                day = "0" + day;
            string separator = "/";
            return year + separator + month + separator + day;
        }
        /// <summary>
        /// Gives yyyyMMdd with no separators. For four-digit years, ordinal string comparison then
        /// orders dates correctly, which diff depends on.
        /// </summary>
        public string simpleStr()
        {
            string year = getY().ToString();
            if (year.Length == 1)
                year = "0" + year;
            string month = getM().ToString();
            if (month.Length == 1)
                month = "0" + month;
            string day = getD().ToString();
            if (day.Length == 1)
                day = "0" + day;
            return year + month + day;
        }

        /// <summary>
        /// The time part is the current clock time, not a time belonging to this date.
        /// </summary>
        public string ToPersianDateTime()
        {
            return this.ToString() + "-" + System.DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public PersianDate addDays(int days)
        {
            return this.subDays(-days);
        }
        /// <summary>
        /// Months 1–6 have 31 days and 7–11 have 30. Month 12 has 30 in a leap year and 29
        /// otherwise.
        /// </summary>
        private int getMonthDuration(int m)
        {
            if ((m >= 1) && (m <= 6)) return 31;
            if ((m >= 7) && (m <= 11)) return 30;
            if (this.isLeapYear()) return 30; else return 29;
        }
        public bool isLeapYear()
        {
            return new PersianCalendar().IsLeapYear(this.y);
        }

        /// <summary>
        /// Counts the days from olderDate up to this date. It returns 0 when olderDate is the same
        /// or later, and 3 when it is three days earlier. The loop runs once per day of the gap.
        /// The caller's object is untouched because addDays returns new instances.
        /// </summary>
        public int diff(PersianDate olderDate)
        {
            int i = 0;
            while (this.simpleStr().CompareTo(olderDate.simpleStr()) > 0)
            {
                olderDate = olderDate.addDays(1);
                i++;
            }
            return i;
        }

        public static System.DateTime persianToDateTime(int year, int month, int day, int hour,
                int minute, int second)
        {
            System.Globalization.PersianCalendar pc = new PersianCalendar();
            return new DateTime(year, month, day, hour, minute, second, pc);
        }

        /// <summary>
        /// Reads year, month, day, hour, minute and second at offsets 0, 5, 8, 11, 14 and 17,
        /// whatever the separators are.
        /// </summary>
        public static System.DateTime persianToDateTime(String persianDate)
        {
            int year = Int32.Parse(persianDate.Substring(0, 4));
            int month = Int32.Parse(persianDate.Substring(5, 2));
            int day = Int32.Parse(persianDate.Substring(8, 2));
            int hour = Int32.Parse(persianDate.Substring(11, 2));
            int min = Int32.Parse(persianDate.Substring(14, 2));
            int sec = Int32.Parse(persianDate.Substring(17, 2));
            return persianToDateTime(year, month, day, hour, min, sec);
        }
        /// <summary>
        /// Inserts slashes into an eight-character yyyyMMdd string, turning simpleStr output into
        /// ToString form.
        /// </summary>
        public static string addSeparator(string aDate)
        {
            return aDate.Substring(0, 4) + "/" + aDate.Substring(4, 2) + "/" + aDate.Substring(6, 2);
        }
    }
}
