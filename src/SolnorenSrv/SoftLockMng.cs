/*
 * Builds a machine-bound license id from the processor id and a drive's volume serial. It does so
 * only when the shared INI file exists, a "genact" marker file sits in the configured app folder,
 * and the main/gen key reads "true". Otherwise it returns an empty string, which HardLockMng
 * passes on as the serial.
 */
using System;
using System.IO;
using System.Management;
using System.Windows.Forms;
using TstJWS.MoadianLib.Utils;

namespace TstJWS.SolnorenSrv
{
    class SoftLockMng : LockMng
    {
        public override String GetSerial()
        {
            return ReadSerialNumber();
        }

        private String ReadSerialNumber() {

            // The checks run in order and stop at the first one that fails, each returning "".
            if (!File.Exists(IniFile.SHARED_FILE))
                return "";

            // The app folder value is used as a prefix with nothing added, so it needs a trailing
            // separator to form a path inside the folder.
            if (!File.Exists(IniFile.ReadString(IniFile.SHARED_FILE, "app_folder", "gen") + "genact"))
                return "";

            if (IniFile.ReadString(IniFile.SHARED_FILE, "main", "gen") != "true")
                return "";

            return PCID();
        }


        //License ID = PCID = CPU ./Arm ID + "-" + Disk Serial ID
        public String PCID()
        {
            String pcid = "";


            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            try {

                String id = String.Empty;
                ManagementClass mc = new ManagementClass("win32_processor");
                ManagementObjectCollection moc = mc.GetInstances();
                // Only the first processor instance is read. With none, id stays empty and the
                // result starts with "-".
                foreach (ManagementObject mo in moc)
                {
                    id = mo.Properties["processorID"].Value.ToString();
                    break;
                }

                String dir;
                // A "sman" marker file selects the first fixed drive that is not the system drive.
                // Without the marker, or when no such drive exists, the installation drive is
                // used.
                if (File.Exists(IniFile.ReadString(IniFile.SHARED_FILE, "app_folder", "gen") + "sman"))
                    dir = GetEligibleDrive();
                else
                    dir = DirectoryMng.GetAppInstallationDrive();

                if (dir =="")
                    dir = DirectoryMng.GetAppInstallationDrive();

                // dir is a bare letter. For example, "D" gives the WMI path
                // win32_logicaldisk.deviceid="D:".
                ManagementObject d = new ManagementObject(@"win32_logicaldisk.deviceid=""" + dir + ":" + @"""");
                d.Get();
                String cpid = d["VolumeSerialNumber"].ToString();

                pcid = id + "-" + cpid;
                // Example: a processor id "AB CD" and a volume serial "1234" give "ABCD-1234".
                pcid = pcid.Replace(" ", "");
            } finally{
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            
            return pcid;
        }

        /// <summary>
        /// Retrieves the first fixed drive that is not the system drive.
        /// </summary>
        /// <returns>
        /// The letter of that drive, or an empty string if there is none.
        /// </returns>
        private string GetEligibleDrive() {
            string systemDrive = System.IO.Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.Windows));
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.DriveType == DriveType.Fixed &&
                    !string.Equals(drive.Name, systemDrive, StringComparison.OrdinalIgnoreCase))
                {
                        // A drive name has the form "D:\", the same form as systemDrive, so the
                        // first character is the drive letter.
                        return drive.Name.Substring(0,1);
                }
            }
            return "";
        }
    }
}
