/*
 * Form helpers for login state and installer lookup. setlogin locks the account fields and brings
 * the first tab forward. FindByDisplayName searches registry subkeys for a display name.
 * removeClickOnceAuto waits for a window with a given title and sends it a fixed key sequence.
 */
using ClientIO;
using Microsoft.Win32;
using Newtonsoft.Json;
using ServerIO;
using StructuriesObjects;
using System;
using System.IO.Compression;
using System.Threading;
using System.Windows.Forms;
using static ClientIO.Util_Tables;

namespace QuameLin
{
    public partial class Menu : Form
    {
        public void setlogin()
        {
            textemail.Enabled = false;
            checksupplier.Enabled = false;
            checkcustomer.Enabled = false;
            checkforwarder.Enabled = false;
            // When the first tab is already active, its grid is refreshed here. Otherwise the
            // first tab is selected instead, after DoEvents processes pending messages.
            if (tabcontrol1.SelectedIndex == 0) Rerfresh_dataGridView(0);
            else { Application.DoEvents(); TabPage tp = tabcontrol1.TabPages[0]; tabcontrol1.SelectedTab = tp; }
            buttlogout.Enabled = SessionID.session_id != null;
            button6print.Enabled = SessionID.session_id != null;
            buttonChat.Text = SessionID.session_id == null ? "REGISTER" : "Chat Admin";
        }

        private string FindByDisplayName(RegistryKey parentKey, string name)
        {
            var nameList = parentKey.GetSubKeyNames();
            for (int i = 0; i < nameList.Length; i++)
            {
                RegistryKey regKey = parentKey.OpenSubKey(nameList[i]);
                try
                {
                    // A subkey that cannot be opened or lacks either value throws on ToString and
                    // is skipped by the empty catch. The first match wins, and an empty string
                    // comes back when nothing matches.
                    if (regKey.GetValue("DisplayName").ToString() == name)
                    {
                        return regKey.GetValue("UrlUpdateInfo").ToString();
                    }
                }
                catch { }
            }
            return "";
        }

        private void removeClickOnceAuto()
        {
            IntPtr ptrWnd = IntPtr.Zero;
            // Polls up to six times at 500 ms, giving the window about three seconds to appear. If
            // it never appears, no keys are sent.
            for (int i = 0; i < 6 && ptrWnd == IntPtr.Zero; i++)
            {
                Thread.Sleep(500);
                ptrWnd = FindWindow(null, "e-Vino Maintenance");
            }

            if (ptrWnd != IntPtr.Zero)
            {
                SetForegroundWindow(ptrWnd);
                SendKeys.Send("{TAB}");
                SendKeys.Send("{TAB}");
                SendKeys.Send("{DOWN}");
                SendKeys.Send("O");
                SendKeys.Flush();
            }
        }
    }
}
