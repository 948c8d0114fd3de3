/*
 * Resolves paths relative to the executable's folder. GetAppPath always ends with a backslash, so
 * callers append file names directly. GetGridSizesFolder creates its subfolder on first use.
 */
using System.IO;
using System.Windows.Forms;

namespace TstJWS.MoadianLib.Utils
{
    class DirectoryMng
    {
        public static string GetAppInstallationDrive()
        {
            // Returns the first character of the application path, which is the drive letter for
            // paths of the form "C:\...".
            return DirectoryMng.GetAppPath().Substring(0, 1);
        }

        public static string GetAppPath()
        {
            return Path.GetDirectoryName(Application.ExecutablePath) + "\\";
        }

        internal static string GetGridSizesFolder()
        {
            string gridSizeFilePath = DirectoryMng.GetAppPath() + "GridSizes\\";
            if (!Directory.Exists(gridSizeFilePath))
            {
                Directory.CreateDirectory(gridSizeFilePath);
            }
            return gridSizeFilePath;
        }
    }
}
