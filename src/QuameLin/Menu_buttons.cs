/*
 * Event handlers of the main form: resizing that repositions controls, notification and login
 * dialogs, column resetting, toggling a hidden tab, option check boxes, a database switch by
 * marker directories, and a version check against a download server. Resizing keeps the previous
 * width in the form's Tag so that the change can be spread over grid columns. Several handlers
 * read shared state from SessionID, Global and Program. The database switch runs the closing
 * handler itself before closing the form.
 */
using ClientIO;
using Newtonsoft.Json;
using ServerIO;
using StructuriesObjects;
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Windows.Forms;
using static ClientIO.Util_Tables;

namespace QuameLin
{
    public partial class Menu : Form
    {
        private void Menu_SizeChanged(object sender, EventArgs e)
        {
            // Tag must already hold the previous width as an int, or the cast throws. It is read
            // before being overwritten, so diffWidth is the change since the last resize; for
            // example, going from 1000 to 1060 gives 60.
            int diffWidth = Width - (int)Tag; Tag = Width;
            // Controls are placed at fixed offsets from the form's right and bottom edges, so each
            // keeps its distance from those edges at any size.
            tabcontrol1.Width = Width - 40;
            tabcontrol1.Height = Height - 79;
            buttrefresh.Location = new Point(Width - 152, buttrefresh.Location.Y);
            buttonChat.Location = new Point(Width - 225, buttonChat.Location.Y);
            buttLogin0.Location = new Point(Width - (226 + buttLogin0.Width), buttonChat.Location.Y);
            labelname.Location = new Point(buttLogin0.Location.X - (7 + labelname.Width), labelname.Location.Y);

            menulogo.Location = new Point(menulogo.Location.X, Height - 140);
            laboffers.Location = new Point(laboffers.Location.X, Height - 85);
            lbloffers.Location = new Point(lbloffers.Location.X, Height - 91);
            labrequests.Location = new Point(labrequests.Location.X, Height - 85);
            lblrequests.Location = new Point(lblrequests.Location.X, Height - 91);
            lversion.Location = new Point(Width - 81, Height - 56);
            vyvojtest.Location = new Point(Width - 34, Height - 56);
            CheckUpdate.Location = new Point(Width - 179, Height - 58);

            butt00reset.Location = new Point(Width - 168, butt00reset.Location.Y);
            butt00DEL.Location = new Point(Width - 158, Height - 204);
            butt00P.Location = new Point(Width - 229, Height - 204);
            butt00ADD.Location = new Point(Width - 300, Height - 204);
            button00Hide.Location = new Point(Width - 371, Height - 204);
            dataGridView0.Width = Width - 91;
            dataGridView0.Height = Height - 281;

            butt01reset.Location = new Point(Width - 168, butt01reset.Location.Y);
            button01Hide.Location = new Point(Width - 371, Height - 204);
            butt01ADD.Location = new Point(Width - 300, Height - 204);
            butt01P.Location = new Point(Width - 229, Height - 204);
            butt01DEL.Location = new Point(Width - 158, Height - 204);
            dataGridView1.Width = Width - 91;
            dataGridView1.Height = Height - 281;

            butt02reset.Location = new Point(Width - 168, butt02reset.Location.Y);
            button02Hide.Location = new Point(Width - 371, Height - 204);
            butt02ADD.Location = new Point(Width - 300, Height - 204);
            butt02P.Location = new Point(Width - 229, Height - 204);
            butt02DEL.Location = new Point(Width - 158, Height - 204);
            dataGridView2.Width = Width - 91;
            dataGridView2.Height = Height - 281;
            // Only columns 3 to Count-4 grow, which is Count-6 columns sharing the change by
            // integer division. With 10 columns and a change of 50, columns 3 to 6 each gain 12
            // and 2 pixels are dropped. With 6 or fewer columns the loop body never runs, so the
            // divisor is never evaluated.
            for (int i = 3; i < dataGridView2.Columns.Count - 3; i++) dataGridView2.Columns[i].Width = dataGridView2.Columns[i].Width + (diffWidth / (dataGridView2.Columns.Count - 6));

            butt03reset.Location = new Point(Width - 168, butt03reset.Location.Y);
            button03Hide.Location = new Point(Width - 371, Height - 204);
            butt03ADD.Location = new Point(Width - 300, Height - 204);
            butt03P.Location = new Point(Width - 229, Height - 204);
            butt03DEL.Location = new Point(Width - 158, Height - 204);
            dataGridView3.Width = Width - 91;
            dataGridView3.Height = Height - 281;

            butt04reset.Location = new Point(Width - 168, butt04reset.Location.Y);
            butt04P.Location = new Point(Width - 160, Height - 203);
            dataGridView4.Width = Width - 91;
            dataGridView4.Height = Height - 281;

            butt05reset.Location = new Point(Width - 168, butt05reset.Location.Y);
            butt05P.Location = new Point(Width - 241, Height - 204);
            butt05DEL.Location = new Point(Width - 160, Height - 204);
            dataGridView5.Width = Width - 91;
            dataGridView5.Height = Height - 252;

            butt06reset.Location = new Point(Width - 168, butt06reset.Location.Y);
            button06Hide.Location = new Point(Width - 371, Height - 204);
            butt06ADD.Location = new Point(Width - 300, Height - 204);
            butt06P.Location = new Point(Width - 229, Height - 204);
            butt06DEL.Location = new Point(Width - 158, Height - 204);
            dataGridView6.Width = Width - 91;
            dataGridView6.Height = Height - 281;
        }

        private void button4_Click_1(object sender, EventArgs e)
        {
            // Without a session id the dialog is refused with a message; an empty id counts the
            // same as null.
            if (string.IsNullOrEmpty(SessionID.session_id))
                MessageBox.Show("Notification settings is available only after your registration has been approved by the administrator. Please sett your notification after the finished registration process.", Msgs.AvailableLoginTitle);
            else
            {
                NotifySettings notifySettings = new NotifySettings();
                // The dialog gets the filter button, the connection flag, the object list, the
                // seller and buyer roles and the three variety lists before it is shown modally
                // over this form.
                notifySettings.button6nofifilter = button6nofifilter;
                notifySettings.ProgramCONNECTED = Program.CONNECTED;
                notifySettings.Programobjekty = Program.objekty;

                notifySettings.Seller = checksupplier.Checked;
                notifySettings.Buyer = checkcustomer.Checked;
                notifySettings._VARIETYW = _VARIETYW;
                notifySettings._VARIETYR = _VARIETYR;
                notifySettings._VARIETYO = _VARIETYO;
                notifySettings.ShowDialog(this);
                notifySettings.Dispose();
            }
        }

        private void combo01236Action_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ComboBox cob = (ComboBox)sender;
            // Any committed combo change reloads the grid of the currently selected tab, whichever
            // combo raised the event.
            Rerfresh_dataGridView(tabcontrol1.SelectedIndex);
        }

        private void butt012346reset_Click(object sender, MouseEventArgs e)
        {
            object dg = null;
            // The grid is the first DataGridView among the button's siblings. One must be there,
            // since a null dg makes the casts below throw.
            foreach (var ctrl in ((Button)sender).Parent.Controls)
                if (ctrl.GetType() == typeof(DataGridView)) { dg = ctrl; break; }

            // The left button fits each column to all its cells; any other button shrinks every
            // column to its minimum width.
            if (e.Button == MouseButtons.Left) foreach (DataGridViewColumn c in ((DataGridView)dg).Columns)
                {
                    ((DataGridView)dg).AutoResizeColumn(c.Index, DataGridViewAutoSizeColumnMode.AllCells);
                }
            else foreach (DataGridViewColumn c in ((DataGridView)dg).Columns)
                {
                    c.Width = c.MinimumWidth;
                }
        }

        private void button0123456V_Click(object sender, EventArgs e)
        {
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // The lines are drawn straight onto the form's surface outside Paint, so these two
            // 30-pixel red lines are not redrawn after the form repaints.
            Graphics graobj = CreateGraphics();
            Pen mPen = new System.Drawing.Pen(System.Drawing.Color.Red);
            mPen.Width = 30;
            graobj.DrawLine(
                mPen,
                30, 30,
                45, 65);
            graobj.DrawLine(
                mPen,
                1, 1,
                45, 65);
        }

        private void buttLogin0_Click(object sender, EventArgs e)
        {
            Login login = new Login();
            // The login dialog gets this form and the stored session name and password, and is
            // disposed after it closes.
            login.menu = this;
            login.name = SessionID.session_name;
            login.password = SessionID.session_password;
            login.ShowDialog();
            login.Dispose();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Unlike button4_Click_1, this path checks for no session. It first reads the user
            // settings from the server and stores them both as JSON under "UserSettings_" and in
            // SessionID, and only then opens the same settings dialog.
            ServerIO<UserSettingsReadResponse> svios = new ServerIO<UserSettingsReadResponse>();
            UserSettingsReadResponse rs = svios.sendRequest(new UserSettingsRead());
            string tmpjson = JsonConvert.SerializeObject(rs.usersettings);
            SetParam("UserSettings_", tmpjson);
            SessionID.usersettings = rs.usersettings;

            NotifySettings notifySettings = new NotifySettings();
            notifySettings.button6nofifilter = button6nofifilter;
            notifySettings.ProgramCONNECTED = Program.CONNECTED;
            notifySettings.Programobjekty = Program.objekty;

            notifySettings.Seller = checksupplier.Checked;
            notifySettings.Buyer = checkcustomer.Checked;
            notifySettings._VARIETYW = _VARIETYW;
            notifySettings._VARIETYR = _VARIETYR;
            notifySettings._VARIETYO = _VARIETYO;
            notifySettings.ShowDialog(this);
            notifySettings.Dispose();
        }

        private void pictureBox1_DoubleClick(object sender, EventArgs e)
        {
            // A TabPage without a parent is not shown. Setting the parent appends it as the last
            // tab, which is why it is looked up at TabCount - 1 after DoEvents.
            if (this.page11.Parent == null)
            {
                this.page11.Parent = tabcontrol1;
                Application.DoEvents();
                TabPage tp = tabcontrol1.TabPages[tabcontrol1.TabCount - 1];
                tabcontrol1.SelectedTab = tp;
            }
            else
                this.page11.Parent = null;

        }

        private void checkcheckAutoRefreshWindow_CheckedChanged(object sender, EventArgs e)
        {
            Global.checkAutoRefreshWindow = ((CheckBox)sender).Checked;
            // The flag is also handed to SetParamB as the text "true" or "false", unlike
            // autobager_onoff below, which only sets Global.
            SetParamB("checkAutoRefreshWindow", Global.checkAutoRefreshWindow ? "true" : "false");
        }

        private void checkautobager_onoff_CheckedChanged(object sender, EventArgs e)
        {
            Global.autobager_onoff = ((CheckBox)sender).Checked;
        }

        private void comboCDatabase_SelectionChangeCommitted(object sender, EventArgs e)
        {
            Application.DoEvents();
            // The three directories act as markers: all are removed, and only the one matching the
            // selected index 0, 1 or 2 is recreated. Delete is non-recursive, so it throws if a
            // marker directory holds any entry.
            if (Directory.Exists(ProgramProp.Homedir + "\\VYVOJ")) Directory.Delete(ProgramProp.Homedir + "\\VYVOJ", false);
            if (Directory.Exists(ProgramProp.Homedir + "\\TEST")) Directory.Delete(ProgramProp.Homedir + "\\TEST", false);
            if (Directory.Exists(ProgramProp.Homedir + "\\PRODUKT")) Directory.Delete(ProgramProp.Homedir + "\\PRODUKT", false);
            if (((ComboBox)sender).SelectedIndex == 0) Directory.CreateDirectory(ProgramProp.Homedir + "\\VYVOJ");
            if (((ComboBox)sender).SelectedIndex == 1) Directory.CreateDirectory(ProgramProp.Homedir + "\\TEST");
            if (((ComboBox)sender).SelectedIndex == 2) Directory.CreateDirectory(ProgramProp.Homedir + "\\PRODUKT");

            // autobager_onoff is cleared, and a full collection with pending finalizers runs
            // before the form shuts down.
            Global.autobager_onoff = false;
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            // The closing handler is run directly and then detached, so Close does not run it a
            // second time.
            this.Menu_FormClosing(null, null);
            this.FormClosing -= new FormClosingEventHandler(this.Menu_FormClosing);
            this.Close();
        }

        private void CheckUpdate_Click(object sender, EventArgs e)
        {
            string programDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string dstPath = Path.Combine(programDataPath, "evino") + "\\";
            string tmpfoldername = ProgramPathName.Name;
            string website = ProgramPathWeb.Download;

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(website + tmpfoldername);
            request.Method = "HEAD";
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            // The server signature is the Last-Modified text joined with the content length from a
            // HEAD request, so no body is downloaded. GetResponse throws on a network or HTTP
            // error, and nothing here catches it.
            string _serverModified = response.LastModified.ToString() + response.ContentLength.ToString();
            response.Close();

            FileInfo myFile = new System.IO.FileInfo(dstPath.ToString() + tmpfoldername);
            // A missing local copy writes the marker text "Reinstall", which cannot equal a
            // signature built from a date and a length, so the prompt below appears.
            if (!myFile.Exists)
            {
                File.WriteAllText(DatabasePathName.Path + "\\PrgVersion.txt", "Reinstall");
            }

            // A saved PrgVersion.txt takes precedence. Only without it is the local signature
            // built from the file's write time and length, in the same shape as the server's, and
            // then saved.
            if (File.Exists(DatabasePathName.Path + "\\PrgVersion.txt")) Global.PrgVersion = File.ReadAllText(DatabasePathName.Path + "\\PrgVersion.txt").ToString();
            else
            {
                if (myFile.Exists)
                {
                    Global.PrgVersion = myFile.LastWriteTime.ToString() + myFile.Length.ToString();
                    File.WriteAllText(DatabasePathName.Path + "\\PrgVersion.txt", Global.PrgVersion.ToString());
                }
            }
            if (!Global.PrgVersion.Equals(_serverModified))
            {
                DialogResult dr = MessageBox.Show("There is a new e-Vino version available. Do you want to install it now?", "New Version", MessageBoxButtons.YesNo);
                if (dr == DialogResult.Yes)
                {
                    // Yes writes the Reinstall marker and restarts the application. No leaves the
                    // stored version as it is, so the same mismatch prompts again on the next
                    // check.
                    File.WriteAllText(DatabasePathName.Path + "\\PrgVersion.txt", "Reinstall");
                    Application.Restart();
                }
            }
        }

        private void label4_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a middle-button double click swaps the database text box for the database
            // combo.
            if (e.Button == MouseButtons.Middle && e.Clicks == 2)
            {
                textDatabase.Visible = false;
                comboCDatabase.Visible = true;
                comboCDatabase.Enabled = true;
                comboCDatabase.Refresh();
            }
        }
    }
}
