/*
 * Downloads an update archive in the background, unpacks it into a folder under the application's
 * updates directory and records the version and folder through Pref. The Load handler places the
 * form near the bottom-right of the primary screen, wires the progress and completion callbacks,
 * then starts the download. On completion either the error controls or the done controls replace
 * the progress label and loader image. Closing is refused while the progress label is still
 * visible, so the form stays open until a download ends with either outcome.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Windows.Forms;
using TstJWS.MoadianLib.Utils;

namespace SQLite32
{
    public partial class frmDownloader : Form
    {
        private string dlLink;
        private double version;
        /// <summary>
        /// Left null until Load sets it, just before the download starts; the completion handler
        /// reads it to find the archive.
        /// </summary>
        private string dlPath = null;

        public frmDownloader(string dlLink, double version)
        {
            InitializeComponent();
            this.dlLink = dlLink;
            this.version = version;
        }

        private void frmDownloader_Load(object sender, EventArgs e)
        {
            // Positions the window 25 pixels from the right edge and 70 from the bottom of the
            // primary screen's bounds.
            Left = Screen.PrimaryScreen.Bounds.Width - Width - 25;
            Top = Screen.PrimaryScreen.Bounds.Height - Height - 70;
            using (WebClient wc = new WebClient())
            {
                wc.DownloadProgressChanged += (_, ev) =>
                {
                    lblInfo.Text = "در حال دانلود نسخه جدید (" + ev.ProgressPercentage + "%)";

                };
                wc.DownloadFileCompleted += (_, ev) =>
                {

                    if (ev.Error != null)
                    {
                        lblInfo.Hide();
                        imgLoader.Hide();
                        lblError.Text = "خطا: " + ev.Error.Message;
                        lblError.Show();
                        imgError.Show();

                    }
                    else
                    {
                        try
                        {
                            // For a link whose last segment is pkg.zip, the archive is
                            // updates\pkg.zip and it is extracted into updates\pkg.
                            string extractDir = DirectoryMng.GetAppPath() + @"updates\" + Path.GetFileNameWithoutExtension(dlPath);
                            if (Directory.Exists(extractDir))
                            {
                                // An earlier folder of the same name is removed first, because
                                // ZipFile.ExtractToDirectory throws when a file it would write
                                // already exists.
                                Directory.Delete(extractDir, true);
                            }
                            Directory.CreateDirectory(extractDir);
                            ZipFile.ExtractToDirectory(dlPath, extractDir);
                            lblInfo.Hide();
                            imgLoader.Hide();
                            imgDone.Show();
                            lblDone.Show();
                            // Runs only after a successful extraction, so a failed unpack does not
                            // record the version or the folder.
                            Pref.SaveLastDownloadedVer(version);
                            Pref.SaveLastExtractFolder(extractDir);

                        }
                        catch (Exception ex)
                        {
                            lblInfo.Hide();
                            imgLoader.Hide();
                            lblError.Text = "خطا در بازگشایی: " + ex.Message;
                            lblError.Show();
                            imgError.Show();
                        }
                    }
                };

                string dir = DirectoryMng.GetAppPath() + @"updates\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                // The saved file name is the last segment of the link.
                dlPath = dir + Path.GetFileName(dlLink);
                wc.DownloadFileAsync(new Uri(dlLink), dlPath);
            }
        }

        private void lblError_Click(object sender, EventArgs e)
        {
            // The label has a fixed size, so the full error text is shown in a message box.
            MessageBox.Show(lblError.Text);
        }

        private void frmDownloader_FormClosing(object sender, FormClosingEventArgs e)
        {
            // lblInfo is hidden by both completion outcomes, so its visibility tells whether a
            // download is still running.
            e.Cancel = lblInfo.Visible;
            if (e.Cancel)
            {
                MessageBox.Show("لطفا تا اتمام دانلود صبر نمایید", "بروز رسانی", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
