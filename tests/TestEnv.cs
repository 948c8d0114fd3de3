using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TstJWS.MoadianLib.API;
using TstJWS.MoadianLib.DB;
using TstJWS.MoadianLib.Utils;
using TstJWS.UI;

namespace TstJWS.Tests
{
    /// <summary>
    /// The run folder of the stand-ins (stubs/start.sh), a fresh database per test class, the
    /// main window's rows and the closing of the modal dialogs that an action opens.
    /// </summary>
    static class TestEnv
    {
        public static readonly string Run = Path.GetFullPath(Environment.GetEnvironmentVariable("TSTJWS_RUN") ?? "/tmp/tstjws-run");
        public static readonly string Root = FindRoot(AppDomain.CurrentDomain.BaseDirectory);

        static TestEnv()
        {
            Environment.CurrentDirectory = Run;
            TaxAPI.SetAPIURL(TaxAPI.SERVER_LOCAL);
            // Mono reads application settings from the running exe's config, here the test host's;
            // the program's own config is beside the tests, so its values are applied.
            ClientSettingsSection section = (ClientSettingsSection)ConfigurationManager.GetSection("applicationSettings/TstJWS.Properties.Settings");
            foreach (SettingElement setting in section.Settings)
                Properties.Settings.Default[setting.Name] = setting.Value.ValueXml.InnerText;
        }

        private static string FindRoot(string dir)
        {
            return File.Exists(Path.Combine(dir, "stubs/sqlserver/schema.sql")) ? dir : FindRoot(Path.GetDirectoryName(dir.TrimEnd('/')));
        }

        /// <summary>
        /// The sample database again, with the tax settings that stubs/start.sh writes.
        /// </summary>
        public static void ResetDb()
        {
            DBConn.GetInstance().GetCommand(File.ReadAllText(Path.Combine(Root, "stubs/sqlserver/schema.sql"))).ExecuteNonQuery();
            // The tax service keeps what it accepted, so each test's tax ids are its own.
            PrefMngTbl.Write(PrefMngTbl.CLIENT_ID_KEY, "A" + Guid.NewGuid().ToString("N").Substring(0, 5).ToUpperInvariant());
            PrefMngTbl.Write(PrefMngTbl.ECONOMIC_KEY, "10101010101");
            PrefMngTbl.Write(PrefMngTbl.PRIVATE_KEY, Run + "/keys/private.pem");
            PrefMngTbl.Write(PrefMngTbl.CERTIFICATE, Run + "/keys/certificate.crt");
            Pref.SaveCurrencyMulti(1);
        }

        /// <summary>
        /// The invoice's newest tax record joined with the invoice, as the database holds it.
        /// </summary>
        public static System.Data.DataRow TaxRow(int invIden)
        {
            return DBUtils.SelectTop("select * from vFaktor01Tax where invIden = " + invIden + " order by sn desc");
        }

        public static FrmMain ShowMain()
        {
            FrmMain main = new FrmMain();
            main.Show();
            return main;
        }

        public static DataGridView Grid(Form form)
        {
            return (DataGridView)form.Controls.Find("DgvInvoices", true)[0];
        }

        /// <summary>
        /// The newest tax record row of each invoice, in the list read again.
        /// </summary>
        public static List<DataGridViewRow> Rows(FrmMain main, params int[] invIdens)
        {
            main.LoadList();
            return invIdens.Select(i => Grid(main).Rows.Cast<DataGridViewRow>().First(r => (int)r.Cells["invIden"].Value == i)).ToList();
        }

        public static DataGridViewRow Row(FrmMain main, int invIden)
        {
            return Rows(main, invIden)[0];
        }

        public static void Select(FrmMain main, params int[] invIdens)
        {
            List<DataGridViewRow> rows = Rows(main, invIdens);
            Grid(main).ClearSelection();
            rows.ForEach(r => r.Selected = true);
        }

        public static T Control<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Runs the action, answering each modal dialog it opens; gives the dialogs' texts.
        /// </summary>
        public static List<string> Dialogs(Action action, DialogResult answer = DialogResult.Cancel)
        {
            List<string> texts = new List<string>();
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        FieldInfo message = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        texts.Add(message != null ? (string)message.GetValue(f) : string.Join("\n", f.Controls.Cast<Control>().Select(c => c.Text)));
                        f.DialogResult = answer;
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        public static void Pump(Func<bool> done)
        {
            for (int i = 0; i < 300 && !done(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
        }
    }

    public class DbFixture
    {
        public DbFixture()
        {
            TestEnv.ResetDb();
        }
    }
}
