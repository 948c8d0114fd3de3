/*
 * Writes debug messages to log.txt in the application folder. When debug mode is on, each message
 * is also shown first in a modal dialog; the byte overload decodes UTF-8 before doing the same.
 * CleanDebugFile deletes the whole log once it passes 5,000,000 bytes, so size is controlled only
 * when a caller invokes it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using TstJWS.UI;

namespace TstJWS.MoadianLib.Utils
{
    class DebugMng
    {
        /// <summary>
        /// Computed once, the first time the class is used, from the executable's folder.
        /// </summary>
        static String LOG_FILE = DirectoryMng.GetAppPath() + "log.txt";

        public static void debug(string message)
        {
            if (Pref.DoDebug())
            {
                // ShowDialog blocks, so the entry is written to the log only after the dialog
                // closes.
                new FrmDialog(message, false).ShowDialog();
            }
            LogMessage(message);
        }

        public static void debug(byte[] messageBytes)
        {
            string message = Encoding.UTF8.GetString(messageBytes);
            if (Pref.DoDebug())
            {
                new FrmDialog(message, false).ShowDialog();
            }
            LogMessage(message);
        }

        internal static void CleanDebugFile()
        {
            FileInfo fInfo = new FileInfo(LOG_FILE);
            if (fInfo.Exists && fInfo.Length > 5000000)
            {
                File.Delete(LOG_FILE);
            }
        }

        private static void LogMessage(string message)
        {
            // Each entry is framed by a local-time stamp line in invariant culture and followed by
            // a blank line.
            File.AppendAllText(LOG_FILE, "---" + DateTime.Now.ToString("yyyy/MM/dd-HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "---" + Environment.NewLine + message + Environment.NewLine + Environment.NewLine);
        }
    }
}
