using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using ClientIO;
using ServerIO;
using StructuriesObjects;
using Xunit;

namespace QuameLin.Tests
{
    /// <summary>
    /// The stub server on a free port with a fresh data folder, and the program set up against it
    /// as Program.Main does (paths, Identify, the local databases), in a fresh home folder.
    /// </summary>
    public class Exchange : IDisposable
    {
        public readonly int Port;
        public readonly string Home;
        private readonly Process stub;
        private Menu menu;

        /// <summary>The main window, made and shown once (Menu_Load runs).</summary>
        public Menu Menu
        {
            get
            {
                if (menu == null)
                {
                    menu = new Menu();
                    using (new MessageBoxes("privacy policy", "Ok"))
                        menu.Show();
                }
                return menu;
            }
        }

        public Exchange()
        {
            Port = FreePort();
            string root = Path.Combine(Path.GetTempPath(), "quamelin-tests-" + Guid.NewGuid().ToString("N"));
            Home = Path.Combine(root, "home");
            Directory.CreateDirectory(Home);
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "ExchangeStub", "bin", "ExchangeStub.exe");
            stub = Process.Start(new ProcessStartInfo("mono", "\"" + Path.GetFullPath(exe) + "\" --port " + Port + " --data \"" + Path.Combine(root, "data") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            try
            {
                stub.StandardOutput.ReadLine();

                Environment.SetEnvironmentVariable("SystemRoot", "/");
                Program.SetPaths(Settings(Port), Home);
                Program.CONNECTED = true;
                Program.EnsureOsName();
                Program.id_installation = new Util_Tables().Identify("1.0.0.0", ref Program.CONNECTED, 1);
                Program.RestoreSession();
                Program.LoadData();
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public static NameValueCollection Settings(int port)
        {
            return new NameValueCollection
            {
                { "ServerPath", "//127.0.0.1:" + port + "/" },
                { "Database.P", "wineP/" },
                { "Download", "http://127.0.0.1:" + port + "/download/" }
            };
        }

        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>Logs out and in again as this user, as the Login dialog and the Menu do, and syncs.</summary>
        public void LogInAs(string email, string password)
        {
            LogOut();
            Assert.Null(new Login().LogIn(email, password));
            new Util_Tables().SetUtcnull();
            Program.LoadData();
            new RunBager().run();
        }

        /// <summary>What buttlogout_Click does to the session and the local database.</summary>
        public void LogOut()
        {
            // The Menu's fill and tab-icon threads read the database that is about to be switched.
            if (menu != null)
            {
                OfferListTests.Pump(menu);
                var icons = MessageBoxes.Field<System.Threading.Thread>(menu, "treadRerfreshRunBager");
                DateTime until = DateTime.Now.AddSeconds(20);
                while (icons != null && icons.IsAlive && DateTime.Now < until) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
            }
            SessionID.session_id = null;
            SessionID.session_name = null;
            SessionID.session_password = null;
            SessionID.user = null;
            var util = new Util_Tables();
            util.SetAutoLogin();
            util.SetUtcnull();
            Program.LoadData();
        }

        public void Dispose()
        {
            try { stub.Kill(); } catch (InvalidOperationException) { }
        }
    }

    [CollectionDefinition("exchange")]
    public class ExchangeCollection : ICollectionFixture<Exchange>
    {
    }

    /// <summary>
    /// Answers the program's message boxes while a call runs (they would wait for a click): a
    /// WinForms timer, which ticks inside a modal loop, answers each one and keeps its text. A
    /// dialog whose caption starts with <c>dialog</c> is answered by pressing its button <c>button</c>.
    /// </summary>
    public sealed class MessageBoxes : IDisposable
    {
        public readonly System.Collections.Generic.List<string> Texts = new System.Collections.Generic.List<string>();
        private readonly Timer timer = new Timer { Interval = 50 };

        public MessageBoxes(string dialog = null, string button = null, DialogResult answer = DialogResult.Cancel)
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (dialog != null && f.Text.StartsWith(dialog) && f.Visible)
                    {
                        Button b = Find(f, button);
                        if (b != null) { Texts.Add(f.Text); b.PerformClick(); return; }
                    }
                    else if (f.GetType().Name.Contains("MessageBox"))
                    {
                        var text = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                        Texts.Add(f.Text + ": " + (text == null ? "" : text.GetValue(f)));
                        f.DialogResult = answer;
                        return;
                    }
            };
            timer.Start();
        }

        private static Button Find(Control parent, string text)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is Button && c.Text == text) return (Button)c;
                Button inner = Find(c, text);
                if (inner != null) return inner;
            }
            return null;
        }

        /// <summary>A private member of a form (its controls are private fields).</summary>
        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);
        }

        /// <summary>Calls a private handler of a form.</summary>
        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).Invoke(o, args);
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
