/*
 * UI guards that show a message and return false on failure. OnlyOneRowChosen requires exactly one
 * selected row. IsCompatibleWithMain compares the compatibility code stored in the preference
 * table with IConst.COMPATIBILITY_CODE.
 */
using System.Windows.Forms;
using TstJWS.UI;

namespace TstJWS.MoadianLib.Utils
{
    class Tools
    {
        public static bool OnlyOneRowChosen(DataGridView dataGridView)
        {
            if (dataGridView.SelectedRows.Count == 0)
            {
                MessageBox.Show("لطفا ردیف مورد نظر را انتخاب نمایید");
                return false;
            }
            else if (dataGridView.SelectedRows.Count > 1)
            {
                MessageBox.Show("بایستی فقط یک ردیف را انتخاب نمایید");
                return false;
            }
            return true;
        }

        public static bool IsCompatibleWithMain()
        {
            // A missing key reads as -1 and so counts as incompatible. A non-numeric stored value
            // throws FormatException.
            int compatibilityCode = PrefMngTbl.Read(PrefMngTbl.COMPATIBILITY_CODE_MOADIAN, -1);
            if (compatibilityCode != IConst.COMPATIBILITY_CODE)
            {
                // The last line shows the stored code and the expected code joined by an asterisk,
                // so the two can be compared from the dialog.
                new FrmDialog("نرم افزار حسابداری ترازان با این نسخه از افزونه مودیان سازگار نمی باشد." +
                    "\nبرای ارسال فاکتور به سامانه مودیان بایستی هردو نرم افزار را بروز نمایید." +
                    "\nلطفا هم نرم افزار حسابداری ترازان و هم افزونه مودیان را آپدیت نمایید." +
                    "\nبرای بروزرسانی افزونه مودیان از منوی «فعالسازی» استفاده نمایید.\n" +
                    string.Format("کد سازگاری: {0}*{1}", compatibilityCode, IConst.COMPATIBILITY_CODE)).ShowDialog();
                return false;
            }
            return true;
        }
    }
}
