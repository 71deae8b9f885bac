using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ClientIO;
using Microsoft.Win32;
using ServerIO;
using StructuriesObjects;

namespace QuameLin
{
    /// <summary>
    /// The start: resources, local folders, the server address from the config file, the version
    /// checks, Identify, the local databases with the saved session, then the Menu and the
    /// automatic refresh.
    /// </summary>
    public static class Program
    {
        public static PredefinedListResponse objekty = new PredefinedListResponse();
        public static bool CONNECTED = true;
        /// <summary>False while a sync runs; the automatic refresh waits for it.</summary>
        public static bool StartBager = true;
        /// <summary>A refresh was asked for while a sync ran: the automatic refresh runs once more.</summary>
        public static bool Rerfresh_dataGridView;
        /// <summary>The installation id that Identify gave at start, sent with every login.</summary>
        public static int id_installation;

        public const string DbVersionText = "1/2026-12-14";
        private const int client_type = 1;
        private const int AutoBagerSeconds = 60;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Mono ends the program on an exception in an event handler (for example when no
            // viewer takes a Process.Start); as on .NET the message is shown and the program goes on.
            Application.ThreadException += (s, e) => MessageBox.Show(e.Exception.Message, "Error");

            SetPaths(ConfigurationManager.AppSettings, ProgramProp.Homedir);
            Util_Tables util = new Util_Tables();
            if (!util.ProgVersion(ProgramPathWeb.Download, ProgramPathName.Name, "", false, null)) return;
            util.DbVersion(DbVersionText, "");

            EnsureOsName();
            id_installation = util.Identify(Assembly.GetExecutingAssembly().GetName().Version.ToString(), ref CONNECTED, client_type);

            RestoreSession();
            LoadData();
            if (CONNECTED)
            {
                // Actions queued offline in an earlier run are still in _USTACK.
                Global.Stack_OnOff = Global.Stack_OnOff || Util_Tables.GetCount("_USTACK", "_USTACK") > 0;
                if (Global.Stack_OnOff) new Util_Stack().Stack_Run();
                new RunBager().run();
                util.DownloadCDB(ProgramPathWeb.Download);
            }

            Menu menu = new Menu();
            ProgramProp.Gmenu = menu;
            new Thread(AutoBager) { IsBackground = true, Name = "AutoBager" }.Start();
            Application.Run(menu);

            if (Db.ConC != null) Db.ConC.Close();
            if (Db.ConB != null) Db.ConB.Close();
        }

        /// <summary>
        /// Resources, the local folders and the server address. The environment marker folder
        /// (VYVOJ, TEST, PRODUKT) under home picks the server database: Database.V, .T or .P.
        /// </summary>
        public static void SetPaths(System.Collections.Specialized.NameValueCollection settings, string home)
        {
            ProgramProp.RSM = Properties.Resources.ResourceManager;
            ProgramProp.Icon = (Bitmap)ProgramProp.RSM.GetObject("icon");
            PdfImg.UseFonts();

            string env = Directory.Exists(Path.Combine(home, "VYVOJ")) ? "V" : Directory.Exists(Path.Combine(home, "TEST")) ? "T" : "P";
            ProgramPathWeb.Path = settings["ServerPath"];
            ProgramPathWeb.Database = settings["Database." + env];
            ProgramPathWeb.Download = settings["Download"];

            DatabasePathName.Path = home;
            ProgramPathName.Path = home + Path.DirectorySeparatorChar;
            foreach (string folder in new[] { "Pdf", "PdfZdroj", "CHATATTACH" })
                Directory.CreateDirectory(Path.Combine(home, folder));
        }

        /// <summary>
        /// Identify reports the system's product name from the registry; Mono keeps a registry of
        /// its own, where the value is written once when it is missing.
        /// </summary>
        public static void EnsureOsName()
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows NT\CurrentVersion"))
                    if (key.GetValue("productName") == null) key.SetValue("productName", Environment.OSVersion.ToString());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// The saved session of _SESSION: online it logs in again with the saved e-mail and
        /// password, offline it opens the user's local database.
        /// </summary>
        public static void RestoreSession()
        {
            Util_Tables util = new Util_Tables();
            util.CreateSytemTables();
            util.GetAutoLogin();
            if (string.IsNullOrEmpty(SessionID.session_id))
            {
                SessionID.session_id = null;
                SessionID.user = null;
                return;
            }
            string name = SessionID.session_name;
            string password = SessionID.session_password;
            if (CONNECTED && new _Login().AuthLogin(new AuthLogin { email = name, password = password, id_installation = id_installation }))
                util.SetAutoLogin();
            else
                util.OfflineLogin(name, password);
        }

        /// <summary>
        /// The tables of the current local database, the code lists (from the server when they are
        /// missing) and the last sync times. A new database version rebuilds the tables once.
        /// </summary>
        public static void LoadData()
        {
            Util_Tables util = new Util_Tables();
            if (Global.IsSafety)
            {
                util.DropTables();
                // Logged out, the data tables lie in the base database beside _SESSION.
                util.CreateSytemTables();
                util.SetUtcnull();
                Global.IsSafety = false;
            }
            util.CreateTables();
            if (CONNECTED) util.LoadCTablesFromServer(objekty);
            util.LoadTablesToDictionaryAndUTC(objekty);
        }

        /// <summary>
        /// The automatic refresh: with "Refresh data" ticked (Global.autobager_onoff) it syncs every
        /// AutoBagerSeconds, and at once when REFRESH was pressed during a sync. With "Refresh
        /// window" ticked (Global.checkAutoRefreshWindow) the current tab is reloaded too, else only
        /// the tab icons and the chat button.
        /// </summary>
        private static void AutoBager()
        {
            DateTime last = DateTime.Now;
            while (true)
            {
                Thread.Sleep(1000);
                Menu menu = ProgramProp.Gmenu as Menu;
                if (!CONNECTED || !StartBager || menu == null || !menu.IsHandleCreated || menu.IsDisposed) continue;
                if (!Rerfresh_dataGridView && !(Global.autobager_onoff && (DateTime.Now - last).TotalSeconds >= AutoBagerSeconds)) continue;
                Rerfresh_dataGridView = false;
                last = DateTime.Now;
                try
                {
                    if (Global.checkAutoRefreshWindow) menu.RerfreshRunBager();
                    else
                    {
                        StartBager = false;
                        new RunBager().run();
                        StartBager = true;
                        menu.Invoke((MethodInvoker)(() => menu.buttrefresh_settext("REFRESH")));
                    }
                }
                catch (Exception ex)
                {
                    StartBager = true;
                    Console.WriteLine(ex.Message);
                }
            }
        }
    }
}
