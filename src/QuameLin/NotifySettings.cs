/*
 * Edits one user's notification filters, stored as one head record per combination of offer side,
 * product, colour and Generic or Varietal page, plus origin/variety rows linked to that head.
 * Before Shown runs, the caller must set button6nofifilter, Programobjekty, Seller, Buyer and
 * ProgramCONNECTED, and for an admin session also SessionIDuser and SessionIDusersettings.
 * Rerfresh_Data rebuilds both grids and ticks the cells stored for the current selection. Each
 * cell's Tag keeps the value last loaded or saved. SaveBody, called from Leave, GotFocus, tab
 * change and close handlers, calls SaveHead for the head id and then sends the cells whose Value
 * differs from their Tag as writes or deletes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Data.SQLite;
using StructuriesObjects;

namespace QuameLin
{
    public partial class NotifySettings : Form
    {
        /// <summary>
        /// Must be set before the form is shown, because Shown reads its Tag. The Tag holds "1"
        /// when Offers was last selected and "0" for Inquiries, and Rerfresh_Data updates it, so
        /// the caller's button keeps the side between openings.
        /// </summary>
        public Button button6nofifilter { get; set; }
        /// <summary>
        /// Shown uses Seller and Buyer only to set the visibility of the Inquiries and Offers radio
        /// buttons. When Buyer is false and the Tag is still null, the Tag defaults to "0" and
        /// Inquiries gets checked.
        /// </summary>
        public bool Seller { get; set; }
        public bool Buyer { get; set; }
        /// <summary>
        /// Shown reads only its _ORIGIN dictionary, copying each origin into the _ORIGIN list
        /// below.
        /// </summary>
        public PredefinedListResponse Programobjekty { get; set; }
        /// <summary>
        /// When false, Shown skips loading user settings and SaveBody sends no delete requests;
        /// SaveHead and the write requests do not check it.
        /// </summary>
        public bool ProgramCONNECTED { get; set; }
        /// <summary>
        /// SessionIDuser and SessionIDusersettings are read only when isuser is false; in that case
        /// they must be non-null before Shown.
        /// </summary>
        public User SessionIDuser { get; set; }
        public UserSettings SessionIDusersettings { get; set; }
        /// <summary>
        /// The varietal grid reads one of these three lists, chosen by the White, Red or Rose
        /// radio. Entry 0 of each list is never shown, because the loop in Rerfresh_Data starts at
        /// index 1.
        /// </summary>
        public List<Glist> _VARIETYW = new List<Glist>();
        public List<Glist> _VARIETYR = new List<Glist>();
        public List<Glist> _VARIETYO = new List<Glist>();
        /// <summary>
        /// Filled and sorted in Shown. Each origin becomes one row of the generic grid and one
        /// checkbox column of the varietal grid.
        /// </summary>
        public List<Gcombo2> _ORIGIN = new List<Gcombo2>();
        public int dataGridViewVarietalwineyo = 0;
        /// <summary>
        /// Index of the varietal grid column under the mouse, which
        /// dataGridViewVarietalwine_CellFormatting paints light blue; -1 when the pointer is
        /// outside any column.
        /// </summary>
        public int dataGridViewVarietalwiney = 0;
        /// <summary>
        /// Row under the mouse as reported by HitTest. MouseLeave sets it to -2, which makes
        /// CellFormatting paint every cell white; the next MouseMove overwrites it again.
        /// </summary>
        public int dataGridViewVarietalwinex = 0;

        /// <summary>
        /// Evaluated once, when the form is constructed. True when the session has no user or its
        /// user is not an admin; then settings are read from and written to ServerIO.SessionID.
        /// Otherwise the injected SessionIDuser and SessionIDusersettings are used, which lets an
        /// admin edit another user's filters.
        /// </summary>
        bool isuser = ServerIO.SessionID.user == null || !ServerIO.SessionID.user.admin ? true : false;

        public NotifySettings()
        {
            InitializeComponent();
            // Builds the window icon from the handle of the ProgramProp.Icon bitmap.
            Icon = Icon.FromHandle(ProgramProp.Icon.GetHicon());
            // label1 sits on the Generic page, beside the grid, and explains how its two checkbox
            // columns combine.
            label1.Text = "If you click „GENERIC“ and also „BASIC FOR SPARKLING“, you’ll get notified ONLY about offers, which are marked as „BASIC WINE FOR SPARKLING“. It means, if you want to get notified about each generic wine from some country, let the checkbox „BASIC FOR SPARKLING“ empty. Click this checkbox only in case you want to get notified ONLY about basic wine for sparkling.";
        }
        /// <summary>
        /// Runs each time the form is shown. The origin list is appended, not cleared, so showing
        /// the same instance twice would list each origin twice.
        /// </summary>
        private void NotifySettings_Shown(object sender, EventArgs e)
        {
            foreach (KeyValuePair<int, Origin> it in Programobjekty._ORIGIN)
            {
                _ORIGIN.Add(new Gcombo2 { key = it.Value.id, value = it.Value.name.ToString(), por = it.Value.por, country_code = it.Value.country_code, eu = it.Value.eu, concentrates = it.Value.concentrates });
            }
            // Uses the default comparer of Gcombo2, so column and row order follow that type's
            // ordering.
            _ORIGIN.Sort();
            // A click normally gives a control focus before it changes Checked. This wiring
            // therefore lets SaveBody store the current grid before the CheckedChanged handlers
            // rebuild the grids through Rerfresh_Data and drop any unsaved ticks.
            radiow.GotFocus += new EventHandler(all_GotFocus);
            radior.GotFocus += new EventHandler(all_GotFocus);
            radioo.GotFocus += new EventHandler(all_GotFocus);
            radioButtonSeller.GotFocus += new EventHandler(all_GotFocus);
            radioButtonBuyer.GotFocus += new EventHandler(all_GotFocus);
            checkactive.GotFocus += new EventHandler(all_GotFocus);

            // Both grids repaint on every mouse move because of the column highlight; double
            // buffering keeps that repaint from flickering.
            DoubleBufferedDataGridView(dataGridViewGenerig);
            DoubleBufferedDataGridView(dataGridViewVarietalwine);

            radioButtonSeller.Visible = Seller;
            radioButtonBuyer.Visible = Buyer;

            // The Tag is null only on the first opening. It then defaults to the Offers side when
            // that radio is visible.
            if (button6nofifilter.Tag==null) button6nofifilter.Tag = radioButtonBuyer.Visible ? "1" : "0";

            // Checking Inquiries raises the CheckedChanged handlers, so Rerfresh_Data can run here
            // before the settings below are loaded. Checking Offers when it is already checked
            // raises nothing.
            if (button6nofifilter.Tag.Equals("1")) radioButtonBuyer.Checked = true;
            else
                radioButtonSeller.Checked = true;

            // When only Inquiries is visible, it moves from x 66 into the Offers slot at x 7, so
            // no gap is left where the hidden button was.
            if (Buyer) { }
            else
            if (Seller) {
                radioButtonSeller.Location = radioButtonBuyer.Location;
            }

            var o = new UserSettingsRead();

            if (ProgramCONNECTED)
            {
                // For a non-admin session the user settings are fetched again from the server. On
                // success they are cached as JSON under "UserSettings_" and replace
                // ServerIO.SessionID.usersettings. On failure the session keeps its earlier
                // settings, which must then be non-null for the lines below.
                if (isuser)
                {
                    var o2 = new QuameLin.ObjectRead();
                    o2.trieda = "UserSettings";
                    var r3 = new ServerIO.ServerIO<ObjectReadResponse<UserSettings>>().sendRequest(o2, null, null);
                    if (r3.result)
                    {
                        var args = JsonConvert.SerializeObject(r3.objekt);
                        ClientIO.Util_Tables.SetParam("UserSettings_", args);
                        ServerIO.SessionID.usersettings = r3.objekt;
                    }

                    // Copies the server's enabled flag onto the user object so the two agree
                    // before the checkboxes are filled.
                    ServerIO.SessionID.user.notifications_enabled = ServerIO.SessionID.usersettings.notifications_enabled;
                    checksnchat.Checked = ServerIO.SessionID.usersettings.send_notifications_to_chat;
                    checksnemail.Checked = ServerIO.SessionID.usersettings.send_notifications_to_email;
                }
                else
                { 
                
                    // For an admin session, the injected user and settings objects supply the same
                    // three values.
                    SessionIDuser.notifications_enabled = SessionIDusersettings.notifications_enabled;
                    checksnchat.Checked = SessionIDusersettings.send_notifications_to_chat;
                    checksnemail.Checked = SessionIDusersettings.send_notifications_to_email;
                }
            }

            // Builds the grids for the selection made above: side, Wine page, White and Generic by
            // default.
            Rerfresh_Data();
        }

        /// <summary>
        /// Rebuilds both grids from scratch, then loads the ticks of the head record that matches
        /// the current selection. Only the grid of the selected Generic/Varietal page gets ticks
        /// from storage. Any grid edit not yet saved by SaveBody is lost.
        /// </summary>
        private void Rerfresh_Data()
        {
            // Records the current side on the caller's button so the next opening starts on it.
            button6nofifilter.Tag = radioButtonBuyer.Checked ? "1" : "0";

            // Detaching first keeps the Checked assignments below from raising
            // checkactive_CheckedChanged. That handler would post the settings to the server and
            // call this method again. Removing a handler that is not attached does nothing, so the
            // detach and reattach pair keeps at most one subscription per checkbox.
            checkactive.CheckedChanged -= new System.EventHandler(checkactive_CheckedChanged);
            checksnemail.CheckedChanged -= new System.EventHandler(checkactive_CheckedChanged);
            checksnchat.CheckedChanged -= new System.EventHandler(checkactive_CheckedChanged);

            if (isuser)
            {
                checkactive.Checked = ServerIO.SessionID.usersettings.notifications_enabled;
                // With notifications off, the whole Wine/Concentrate area is disabled.
                tabControlWC.Enabled = ServerIO.SessionID.usersettings.notifications_enabled;
            }
            else {
                checkactive.Checked = SessionIDusersettings.notifications_enabled;
                tabControlWC.Enabled = SessionIDusersettings.notifications_enabled;
            }

            if (isuser)
            {
                checksnchat.Checked = ServerIO.SessionID.usersettings.send_notifications_to_chat;
                checksnemail.Checked = ServerIO.SessionID.usersettings.send_notifications_to_email;
            }
            else
            {
                checksnchat.Checked = SessionIDusersettings.send_notifications_to_chat;
                checksnemail.Checked = SessionIDusersettings.send_notifications_to_email;
            }

            // All three checkboxes share one handler, so toggling chat or email also posts the
            // full settings object.
            checkactive.CheckedChanged += new System.EventHandler(checkactive_CheckedChanged);
            checksnemail.CheckedChanged += new System.EventHandler(checkactive_CheckedChanged);
            checksnchat.CheckedChanged += new System.EventHandler(checkactive_CheckedChanged);

            // The data source, rows and columns are cleared, so the columns below are rebuilt on
            // every call. Their indices are fixed: 0 is the origin name, 1 is Generic and 2 is
            // Basic for sparkling. SaveBody and the loading loops rely on these positions.
            dataGridViewGenerig.DataSource = null;
            dataGridViewGenerig.Rows.Clear();
            dataGridViewGenerig.Columns.Clear();
            dataGridViewGenerig.Refresh();
            DataGridViewColumn column0 = new DataGridViewTextBoxColumn();
            column0.Name = "Origin";
            column0.ReadOnly = true;
            column0.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewGenerig.Columns.Add(column0);
            DataGridViewCheckBoxColumn column = new DataGridViewCheckBoxColumn();
            column.Name = "ch";
            column.HeaderText = "Generic";
            column.Width = 50;
            column.ReadOnly = false;
            column.FillWeight = 10;
            dataGridViewGenerig.Columns.Add(column);

            DataGridViewCheckBoxColumn column1 = new DataGridViewCheckBoxColumn();
            column1.Name = "ch1";
            column1.HeaderText = "Basic for sparkling";
            column1.Width = 100;
            column1.ReadOnly = false;
            column1.FillWeight = 10;
            dataGridViewGenerig.Columns.Add(column1);

            // Column 0 of the varietal grid holds variety names; every column after it is one
            // origin.
            dataGridViewVarietalwine.DataSource = null;
            dataGridViewVarietalwine.Rows.Clear();
            dataGridViewVarietalwine.Columns.Clear();
            dataGridViewVarietalwine.Refresh();
            DataGridViewColumn column0a = new DataGridViewTextBoxColumn();
            column0a.Name = "Origin/Variety";
            column0a.ReadOnly = true;
            column0a.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewVarietalwine.Columns.Add(column0a);


            //adding country columns
            foreach (Gcombo2 it in _ORIGIN)
            {

                DataGridViewCheckBoxColumn column1a = new DataGridViewCheckBoxColumn();
                // The name is "EU" or "__" followed by the country code, and the prefix tells the
                // EU click cascade which columns are EU members. The lookups of "EUEU" and "__AN"
                // at the end of this method need origins that produce exactly those names.
                column1a.Name = (it.eu ? "EU" : "__") + it.country_code.ToString();
                column1a.ToolTipText = it.value.ToString();
                column1a.HeaderText = it.country_code.ToString();
                // The origin key is stored on the header cell. It matches loaded records to
                // columns and becomes id_origin when SaveBody writes a record.
                column1a.HeaderCell.Tag = it.key;
                // The origin valued "ANY" gets a 35-pixel column headed with its full value
                // instead of a country code; other origins get 25 pixels.
                if(it.value.Equals("ANY")) 
                {
                    column1a.Width = 35;
                    column1a.HeaderText = it.value.ToString();
                }
                else
                    column1a.Width = 25;

                column1a.ReadOnly = false;
                column1a.FillWeight = 10;
                // The ANY and EU columns are inserted at index 1, right after the names, instead
                // of being appended. Each insert pushes the earlier one right, so whichever of the
                // two comes later in _ORIGIN ends up at index 1.
                if(it.value.Equals("ANY")|| it.value.Equals("EU"))
                    dataGridViewVarietalwine.Columns.Insert(1,column1a);
                else
                    dataGridViewVarietalwine.Columns.Add(column1a);

                // The same loop adds one generic-grid row per origin, with the origin key kept in
                // the Tag of the name cell.
                dataGridViewGenerig.Rows.Add(new object[] { it.value.ToString() });
                dataGridViewGenerig.Rows[dataGridViewGenerig.RowCount - 1].Cells[0].Tag = it.key;//id_origin
            }

            // The colour radios pick the list: White, else Red, else Rose. For example, a red list
            // of 5 entries gives rows for indices 1 to 4, minus any whose name contains GENERIC.
            for (int i = 1; i < (radiow.Checked ? _VARIETYW.Count : radior.Checked ? _VARIETYR.Count : _VARIETYO.Count); i++)
            {
                int j = radiow.Checked ? _VARIETYW[i].key : radior.Checked ? _VARIETYR[i].key : _VARIETYO[i].key;
                string n = radiow.Checked ? _VARIETYW[i].value.ToString() : radior.Checked ? _VARIETYR[i].value.ToString() : _VARIETYO[i].value.ToString();
                // The test is case-insensitive because the name is upper-cased first. Generic
                // entries are handled on the Generic page instead.
                if (n.ToUpper().Contains("GENERIC")) continue;
                dataGridViewVarietalwine.Rows.Add(new object[] { n });
                // The variety key is stored in the Tag of the name cell; loading and SaveBody
                // match id_variety against it.
                dataGridViewVarietalwine.Rows[dataGridViewVarietalwine.RowCount - 1].Cells[0].Tag = j;
                dataGridViewVarietalwine.Rows[dataGridViewVarietalwine.RowCount - 1].Cells[0].ToolTipText = n;
            }

            // Finds the head record whose flags match the screen. For example, Offers, Wine page,
            // White and Generic gives buyer = 1, wine = 1, concentrate = 0, white = 1, red = 0,
            // rose = 0, generic = 1, varietal = 0. SaveHead builds the same filter, so both
            // methods always look at the same record.
            var b=ClientIO.Util_Tables.GetJson("json", "UserNotificationSettings", " where id_user = " + (isuser ? ServerIO.SessionID.user.id.ToString() : SessionIDuser.id.ToString()) + " and buyer = " + (radioButtonBuyer.Checked ? "1" : "0") + " and wine = " + (tabControlWC.SelectedIndex == 0 ? "1" : "0") + " and concentrate = " + (tabControlWC.SelectedIndex == 1 ? "1" : "0") + " and white = " + (radiow.Checked ? "1" : "0") + " and red = " + (radior.Checked ? "1" : "0") + " and rose = " + (radioo.Checked ? "1" : "0") + " and generic = " + (tabControlGV.SelectedIndex == 0 ? "1" : "0") + " and varietal = " + (tabControlGV.SelectedIndex == 1 ? "1" : "0") + ";");
            // When no head exists, p stays a new instance. Its id is then used in the queries
            // below, and the concentrate checkboxes keep their previous state.
            UserNotificationSettings p = new UserNotificationSettings();
            if (!string.IsNullOrEmpty(b))
            {
                p = JsonConvert.DeserializeObject<UserNotificationSettings>(b);

                checkBoxNsellerconcentrateWhite.Checked = p.concentrate_white;
                checkBoxNsellerconcentrateRed.Checked = p.concentrate_red;
                checkBoxNsellerconcentrateRecitified.Checked = p.concentrate_rectified;
            }

            // Every Generic and Basic cell starts as false, with its Tag set to that same object.
            // SaveBody compares Value and Tag with !=, which compares the boxed objects by
            // reference. A cell therefore counts as changed once its Value object has been
            // replaced, and stays unchanged while Tag and Value are the same object.
            foreach (DataGridViewRow row in dataGridViewGenerig.Rows)
            {
                row.Cells[1].Value = false;
                row.Cells[2].Value = false;
                row.Cells[1].Tag = row.Cells[1].Value;
                row.Cells[2].Tag = row.Cells[2].Value;
            }

            UserNotificationSettingsOV j1 = null;
            string r1;
            // Generic page: each linked record ticks the Generic and Basic cells of the row whose
            // origin matches its id_origin.
            if (tabControlWC.SelectedIndex == 0 && tabControlGV.SelectedIndex == 0)
            {
                r1 = "";
                using (var command = Db.ConC.CreateCommand())
                {
                    command.CommandText = "SELECT json FROM UserNotificationSettingsOV  where id_user_notification_settings = "+p.id.ToString()+";";
                    var reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        // A row with empty JSON leaves j1 as it was, either null or the record
                        // from the previous row.
                        r1 = reader["json"].ToString();
                        if (!string.IsNullOrEmpty(r1))
                            j1 = JsonConvert.DeserializeObject<UserNotificationSettingsOV>(r1);

                         foreach (DataGridViewRow row in dataGridViewGenerig.Rows)
                         {
                            if ((int)row.Cells[0].Tag == j1.id_origin)
                            {
                                row.Cells[1].Value = j1.generic;
                                row.Cells[1].Tag = row.Cells[1].Value;
                                row.Cells[2].Value = j1.basic_for_sparkling;
                                row.Cells[2].Tag = row.Cells[2].Value;
                            }
                        }
                    }
                    reader.Close();
                }
            }

            j1 = null;
            r1 = "";
            // Varietal page: each linked record ticks exactly one cell, the one where the row
            // matching its id_variety meets the column whose header tag equals its id_origin.
            if (tabControlWC.SelectedIndex == 0 && tabControlGV.SelectedIndex == 1)
            {
                using (var command = Db.ConC.CreateCommand())
                {
                    command.CommandText = "SELECT json FROM UserNotificationSettingsOV  where id_user_notification_settings = " + p.id.ToString() + ";";
                    var reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        r1 = reader["json"].ToString();
                        if (!string.IsNullOrEmpty(r1))
                            j1 = JsonConvert.DeserializeObject<UserNotificationSettingsOV>(r1);

                        foreach (DataGridViewRow row in dataGridViewVarietalwine.Rows)
                        {
                            if ((int)row.Cells[0].Tag == j1.id_variety)
                            {
                                // The loop starts at 1 to skip the names column, whose header cell
                                // has no tag to cast.
                                for (int j = 1; j < dataGridViewVarietalwine.ColumnCount; j++)
                                {
                                    if ((int)dataGridViewVarietalwine.Columns[j].HeaderCell.Tag == j1.id_origin)
                                    {
                                        row.Cells[j].Value = true;
                                        row.Cells[j].Tag = row.Cells[j].Value;
                                    }
                                }
                            }
                        }
                    }
                    reader.Close();
                }
            }

            // For rows where EU or ANY was loaded as ticked, the click handler is called directly
            // to tick and lock the member columns again. Those cascaded cells get new Values after
            // their Tags were set, so the next SaveBody sees them as changed. Both column names
            // must exist, or the indexer throws.
            foreach (DataGridViewRow row in dataGridViewVarietalwine.Rows)
            {
                if (row.Cells["EUEU"].Value != null)
                    if ((bool)row.Cells["EUEU"].Value)
                        dataGridViewVarietalwine_CellContentClick(dataGridViewVarietalwine, new DataGridViewCellEventArgs(row.Cells["EUEU"].ColumnIndex, row.Index));
                if (row.Cells["__AN"].Value != null)
                    if ((bool)row.Cells["__AN"].Value)
                        dataGridViewVarietalwine_CellContentClick(dataGridViewVarietalwine, new DataGridViewCellEventArgs(row.Cells["__AN"].ColumnIndex, row.Index));
            }


        }

        /// <summary>
        /// Sizes follow the form by fixed offsets. For example, a form 885 wide gives tabControlWC
        /// 855, tabControlGV 830 and the varietal grid 805.
        /// </summary>
        private void NotifySettings_SizeChanged(object sender, EventArgs e)
        {
            tabControlWC.Width = this.Width - 30;
            tabControlWC.Height = this.Height - 55 - 24;
            tabControlGV.Width = this.Width - 55;
            tabControlGV.Height = this.Height - 145;
            dataGridViewGenerig.Height = this.Height - 195;
            dataGridViewVarietalwine.Width = this.Width - 80;
            dataGridViewVarietalwine.Height = this.Height - 195;
        }
        /// <summary>
        /// DoubleBuffered is a protected property of Control, so it is set through reflection with
        /// the NonPublic, Instance and SetProperty flags.
        /// </summary>
        public void DoubleBufferedDataGridView(DataGridView dgw)
        {
            typeof(DataGridView).InvokeMember("DoubleBuffered",
                System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.SetProperty, null,
                dgw, new object[] { true });
        }

        /// <summary>
        /// Changing the colour raises CheckedChanged on both the radio that turns on and the one
        /// that turns off, so Rerfresh_Data runs twice for a single click.
        /// </summary>
        private void radiow_CheckedChanged(object sender, EventArgs e)
        {
            Rerfresh_Data();
        }
        /// <summary>
        /// Shared by the radios and the Active checkbox (see Shown), so the grid is saved before a
        /// click on them changes the selection.
        /// </summary>
        private void all_GotFocus(object sender, EventArgs e)
        {
            SaveBody();
        }

        private void radior_CheckedChanged(object sender, EventArgs e)
        {
            Rerfresh_Data();
        }

        private void radioo_CheckedChanged(object sender, EventArgs e)
        {
            Rerfresh_Data();
        }

        private void radioButtonSeller_CheckedChanged(object sender, EventArgs e)
        {
            Rerfresh_Data();
        }

        private void radioButtonBuyer_CheckedChanged(object sender, EventArgs e)
        {
            Rerfresh_Data();
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Also raised by the chat and email checkboxes. Unchecking Active turns all four tab pages
        /// dark gray.
        /// </summary>
        private void checkactive_CheckedChanged(object sender, EventArgs e)
        {
            tabPageW.BackColor = checkactive.Checked ? Color.White : Color.DarkGray;
            tabPageC.BackColor = checkactive.Checked ? Color.White : Color.DarkGray;
            tabPageG.BackColor = checkactive.Checked ? Color.White : Color.DarkGray;
            tabPageV.BackColor = checkactive.Checked ? Color.White : Color.DarkGray;

            if (isuser)
            {
                // Copies all three checkbox states into the settings object that isuser selects.
                // That same object is then sent whole.
                ServerIO.SessionID.usersettings.notifications_enabled = checkactive.Checked;
                // send to server UserSettings
                ServerIO.SessionID.usersettings.send_notifications_to_chat = checksnchat.Checked;
                ServerIO.SessionID.usersettings.send_notifications_to_email = checksnemail.Checked;
            }
            else
            {
                SessionIDusersettings.notifications_enabled = checkactive.Checked;
                // send to server UserSettings
                SessionIDusersettings.send_notifications_to_chat = checksnchat.Checked;
                SessionIDusersettings.send_notifications_to_email = checksnemail.Checked;
            }

            // Sent as an ObjectWrite of class "UserSettings" for the chosen user id. The response
            // is not read, and a WebException is only reported.
            var o = new ObjectWrite<QuameLin.UserSettings>();
            o.objekt = isuser ? ServerIO.SessionID.usersettings : SessionIDusersettings;
            o.trieda = "UserSettings";
            o.id_user = isuser ? ServerIO.SessionID.user.id : SessionIDuser.id;
            try
            {
                var r = new ServerIO.ServerIO<ServerResponse>();
                QuameLin.ServerResponse a = r.sendRequest(o,null,null);
            }
            catch (System.Net.WebException ex)
            {
                Exeptions.Msg("Error Server IO  ObjectWriteFavoriteState ",ex);
            }
            // Reloads the checkboxes from the settings just written and rebuilds both grids from
            // stored records.
            Rerfresh_Data();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            SaveHead();
        }

        private void button5_Click(object sender, EventArgs e)
        {
            DateTimeUtc.usernotificationsettings = null;
            new ServerIO.BagerAll<UserNotificationSettings,ObjectList, ObjectResponse<UserNotificationSettings>>().run();

        }

        /// <summary>
        /// Writes the head record for the current selection and returns its local id. The user id
        /// travels on the request wrapper while o.id_user stays 0. The concentrate checkboxes are
        /// sent with every head, whichever tab is selected.
        /// </summary>
        private int SaveHead()
        {
            UserNotificationSettings o = new UserNotificationSettings();
            o.id_user = 0;
            o.buyer = radioButtonBuyer.Checked;
            o.wine = tabControlWC.SelectedIndex == 0;
            o.concentrate = tabControlWC.SelectedIndex == 1;
            o.white = radiow.Checked;
            o.red = radior.Checked;
            o.rose = radioo.Checked;
            o.generic = tabControlGV.SelectedIndex == 0;
            o.varietal = tabControlGV.SelectedIndex == 1;
            o.concentrate_rectified = checkBoxNsellerconcentrateRecitified.Checked;
            o.concentrate_white = checkBoxNsellerconcentrateWhite.Checked;
            o.concentrate_red = checkBoxNsellerconcentrateRed.Checked;

            int idwrite = 0;
            var o2 = new ObjectWrite<UserNotificationSettings>();
            o2.objekt = o;
            o2.trieda = "UserNotificationSettings";
            o2.id_user = isuser ?  ServerIO.SessionID.user.id : SessionIDuser.id;
            try
            {
                var r = new ServerIO.ServerIO<UserNotificationSettingsWriteResponse>();
                QuameLin.UserNotificationSettingsWriteResponse a = r.sendRequest(o2, null, null);
                // On success, the server's changed map is handed to ServerBager to update the
                // local store. A failure shows a message box unless the error code is 9.
                if (a.result)
                {
                    // Keeps the key of the last entry only; the value is replaced below anyway.
                    foreach (KeyValuePair<int, UserNotificationSettings> it in a.changed)
                        idwrite = it.Key;
                    ServerIO.ServerBager<UserNotificationSettings> f = new ServerIO.ServerBager<UserNotificationSettings>();
                    f.run(a);//update DB
                }
                else
                if (a.error_code != 9)
                    MessageBox.Show(a.error_code.ToString() + " " + a.error_message);
            }
            catch (System.Net.WebException ex)
            {
                Exeptions.Msg("Error Server IO  ObjectWriteFavoriteState ",ex);
            }

            // The returned id comes from the local table, using the same filter as Rerfresh_Data,
            // so it depends on ServerBager having stored the head. When no row matches, the id of
            // a new instance is returned.
            var b = ClientIO.Util_Tables.GetJson("json", "UserNotificationSettings", " where id_user = " + (isuser ? ServerIO.SessionID.user.id.ToString() : SessionIDuser.id.ToString()) + " and buyer = " + (radioButtonBuyer.Checked ? "1" : "0") + " and wine = " + (tabControlWC.SelectedIndex == 0 ? "1" : "0") + " and concentrate = " + (tabControlWC.SelectedIndex == 1 ? "1" : "0") + " and white = " + (radiow.Checked ? "1" : "0") + " and red = " + (radior.Checked ? "1" : "0") + " and rose = " + (radioo.Checked ? "1" : "0") + " and generic = " + (tabControlGV.SelectedIndex == 0 ? "1" : "0") + " and varietal = " + (tabControlGV.SelectedIndex == 1 ? "1" : "0") + ";");
            UserNotificationSettings h = new UserNotificationSettings();
            if (!string.IsNullOrEmpty(b))
            {
                h = JsonConvert.DeserializeObject<UserNotificationSettings>(b);
            }
            idwrite = h.id;

            return idwrite;
        }
        private void buttonConfirmV_Click(object sender, EventArgs e)
        {
        }

        private void buttonConfirmG_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Changing between Wine and Concentrate resets the colour to White and the inner page to
        /// Generic. The handlers of radiow, tabControlGV and tabPageV are detached meanwhile so
        /// they do not save or reload halfway through, and Rerfresh_Data then runs once. The
        /// handlers of radior and radioo stay attached, so if one of them was checked, its turning
        /// off also runs Rerfresh_Data.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            radiow.CheckedChanged -= new System.EventHandler(radiow_CheckedChanged);
            tabControlGV.SelectedIndexChanged -= new System.EventHandler(tabControl3_SelectedIndexChanged);
            tabPageV.Leave -= new System.EventHandler(tabPageV_Leave);
            radiow.Checked = true;
            tabControlGV.SelectedIndex = 0;
            tabPageV.Leave += new System.EventHandler(tabPageV_Leave);
            tabControlGV.SelectedIndexChanged += new System.EventHandler(tabControl3_SelectedIndexChanged);
            radiow.CheckedChanged += new System.EventHandler(radiow_CheckedChanged);
            Rerfresh_Data();
        }

        /// <summary>
        /// SelectedIndex already holds the new page when this runs, so SaveBody and SaveHead work
        /// with the newly selected Generic/Varietal flag.
        /// </summary>
        private void tabControl3_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveBody();
            Rerfresh_Data();
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
            SaveBody();
        }
        /// <summary>
        /// Saves the grid of the visible page under the head returned by SaveHead. The Concentrate
        /// tab has no grid, so it saves only the head. Cells count as changed only when their Value
        /// differs from their Tag; saved cells get Tag set to Value, so each change is sent once.
        /// </summary>
        private void SaveBody()
        {

            if (tabControlWC.SelectedIndex == 0)
                if (tabControlGV.SelectedIndex == 0)
                {
                    List<UserNotificationSettingsOV> l = new List<UserNotificationSettingsOV>();
                    List<int> ldel = new List<int>();
                    // The head is written first because its id becomes
                    // id_user_notification_settings of every record sent below.
                    int idwrite = SaveHead();
                    //DOLU vlastny zapis
                    foreach (DataGridViewRow row in dataGridViewGenerig.Rows)
                    {
                        if (row.Cells[1].Value != row.Cells[1].Tag || row.Cells[2].Value != row.Cells[2].Tag)
                        {
                            // A row with either box ticked is written with both flags. When both
                            // are unticked, the row's stored record is looked up by head, origin
                            // and variety 0, and its id is queued for deletion.
                            if ((bool)row.Cells[1].Value || (bool)row.Cells[2].Value)
                            {
                                l.Add(new UserNotificationSettingsOV { id_user_notification_settings = idwrite, id_origin = (int)row.Cells[0].Tag, id_variety = 0, generic = (bool)row.Cells[1].Value, basic_for_sparkling = (bool)row.Cells[2].Value });
                            }
                            else
                            {
                                string rj = ClientIO.Util_Tables.GetJson("json", "UserNotificationSettingsOV", " where id_user_notification_settings = " + idwrite.ToString() + " and id_origin = " + row.Cells[0].Tag.ToString() + " and id_variety = 0 ;");
                                UserNotificationSettingsOV p = new UserNotificationSettingsOV();
                                if (!string.IsNullOrEmpty(rj)) p = JsonConvert.DeserializeObject<UserNotificationSettingsOV>(rj);

                                ldel.Add(p.id);
                            }
                            // The cell is marked as saved here, before any request below is sent.
                            row.Cells[1].Tag = row.Cells[1].Value;
                            row.Cells[2].Tag = row.Cells[2].Value;
                        }
                    }
                    // All changed rows go out in one ObjectWrite through objekty; a successful
                    // BagerResponse is applied locally by ServerBager.
                    if (l.Count>0)
                    {
                        QuameLin.ObjectWrite<StructuriesObjects.UserNotificationSettingsOV> o = new QuameLin.ObjectWrite<StructuriesObjects.UserNotificationSettingsOV>();
                        o.objekty = l;
                        o.trieda = "UserNotificationSettingsOV";
                        o.id_user = isuser ? ServerIO.SessionID.user.id : SessionIDuser.id;
                        try
                        {
                            var r = new ServerIO.ServerIO<BagerResponse<UserNotificationSettingsOV>>();
                            QuameLin.BagerResponse<UserNotificationSettingsOV> a = r.sendRequest(o, null, null);
                            if (a.result)
                            {
                                ServerIO.ServerBager<UserNotificationSettingsOV> f = new ServerIO.ServerBager<UserNotificationSettingsOV>();
                                f.run(a);//update DB
                            }
                         else
                         if (a.error_code != 9)
                             MessageBox.Show(a.error_code.ToString() + " " + a.error_message);
                        }
                        catch (System.Net.WebException ex)
                        {
                            Exeptions.Msg("Error Server IO  ObjectWriteFavoriteState ",ex);
                        }
                       
                    }

                    // The deletions are sent as one ObjectDelete holding the list of ids, and only
                    // when ProgramCONNECTED is true.
                    if (ldel.Count > 0)
                    {
                        var e = new ObjectDelete();
                        e.trieda = "UserNotificationSettingsOV";
                        e.objekt = ldel;

                        if (ProgramCONNECTED)
                        try
                        {
                            var r = new ServerIO.ServerIO<BagerResponse<UserNotificationSettingsOV>>();
                            QuameLin.BagerResponse<UserNotificationSettingsOV> a = r.sendRequest(e, null, null);
                            if (a.result)
                            {
                                ServerIO.ServerBager<UserNotificationSettingsOV> f = new ServerIO.ServerBager<UserNotificationSettingsOV>();
                                f.run(a);//update DB
                            }
                        }
                        catch (System.Net.WebException ex)
                        {
                            Exeptions.Msg("Error Server IO  ObjectDelete ",ex);
                        }

                    }
                }
                else
                {
                    List<UserNotificationSettingsOV> l = new List<UserNotificationSettingsOV>();
                    List<int> ldel = new List<int>();
                    int idwrite = SaveHead();
                    //DOLU vlastny zapis
                    foreach (DataGridViewRow row in dataGridViewVarietalwine.Rows)
                    {
                        // Every origin column of every row is checked, starting at 1 to skip the
                        // names column.
                        for (int j = 1; j < dataGridViewVarietalwine.ColumnCount; j++)
                        {
                            if (row.Cells[j].Value != row.Cells[j].Tag)
                            {
                                if ((bool)row.Cells[j].Value)
                                {
                                    // An editable ticked cell becomes a record with only origin
                                    // and variety set. A ticked cell that is ReadOnly was locked
                                    // by the EU or ANY cascade, so its own record is deleted
                                    // instead; the ticked EU or ANY cell stays as the stored
                                    // record for that row.
                                    if (!row.Cells[j].ReadOnly)
                                        l.Add(new UserNotificationSettingsOV { id_user_notification_settings = idwrite, id_origin = (int)dataGridViewVarietalwine.Columns[j].HeaderCell.Tag, id_variety = (int)row.Cells[0].Tag});
                                    else
                                    {//delete
                                        string rj = ClientIO.Util_Tables.GetJson("json", "UserNotificationSettingsOV", " where id_user_notification_settings = " + idwrite.ToString() + " and id_origin = " + dataGridViewVarietalwine.Columns[j].HeaderCell.Tag.ToString() + " and id_variety = " + row.Cells[0].Tag.ToString() + ";");
                                        UserNotificationSettingsOV p = new UserNotificationSettingsOV();
                                        if (!string.IsNullOrEmpty(rj)) p = JsonConvert.DeserializeObject<UserNotificationSettingsOV>(rj);

                                        ldel.Add(p.id);
                                    }
                                }
                                else {
                                    //delete
                                    string rj = ClientIO.Util_Tables.GetJson("json", "UserNotificationSettingsOV", " where id_user_notification_settings = " + idwrite.ToString() + " and id_origin = " + dataGridViewVarietalwine.Columns[j].HeaderCell.Tag.ToString() + " and id_variety = " + row.Cells[0].Tag.ToString() + ";");
                                    // An unticked cell removes the record for its variety and
                                    // origin. When no record is found, the id of a new instance is
                                    // queued.
                                    UserNotificationSettingsOV p = new UserNotificationSettingsOV();
                                    if (!string.IsNullOrEmpty(rj)) p = JsonConvert.DeserializeObject<UserNotificationSettingsOV>(rj);

                                    ldel.Add(p.id);
                                }
                                row.Cells[j].Tag = row.Cells[j].Value;
                            }
                        }
                    }
                    // The write and delete requests below follow the same rules as on the Generic
                    // page.
                    if (l.Count > 0)
                    {
                        QuameLin.ObjectWrite<StructuriesObjects.UserNotificationSettingsOV> o = new QuameLin.ObjectWrite<StructuriesObjects.UserNotificationSettingsOV>();
                        o.objekty = l;
                        o.trieda = "UserNotificationSettingsOV";
                        o.id_user = isuser ? ServerIO.SessionID.user.id : SessionIDuser.id;
                        try
                        {
                            var r = new ServerIO.ServerIO<BagerResponse<UserNotificationSettingsOV>>();
                            QuameLin.BagerResponse<UserNotificationSettingsOV> a = r.sendRequest(o, null, null);
                            if (a.result)
                            {
                                ServerIO.ServerBager<UserNotificationSettingsOV> f = new ServerIO.ServerBager<UserNotificationSettingsOV>();
                                f.run(a);//update DB
                            }
                            else
                            if (a.error_code != 9)
                                MessageBox.Show(a.error_code.ToString() + " " + a.error_message);
                        }
                        catch (System.Net.WebException ex)
                        {
                            Exeptions.Msg("Error Server IO  ObjectWriteFavoriteState ",ex);
                        }

                    }

                    if (ldel.Count > 0)
                    {
                        var e = new ObjectDelete();
                        e.trieda = "UserNotificationSettingsOV";
                        e.objekt = ldel;

                        if (ProgramCONNECTED)
                        try
                        {
                            var r = new ServerIO.ServerIO<BagerResponse<UserNotificationSettingsOV>>();
                            QuameLin.BagerResponse<UserNotificationSettingsOV> a = r.sendRequest(e, null, null);
                            if (a.result)
                            {
                                ServerIO.ServerBager<UserNotificationSettingsOV> f = new ServerIO.ServerBager<UserNotificationSettingsOV>();
                                f.run(a);//update DB
                            }
                        }
                        catch (System.Net.WebException ex)
                        {
                            Exeptions.Msg("Error Server IO  ObjectDelete ",ex);
                        }

                    }
                }
            else
                SaveHead();

        }

        private void tabPage7_Leave(object sender, EventArgs e)
        {
            SaveBody();
        }

        private void tabPage6_Leave(object sender, EventArgs e)
        {
            SaveBody();
        }

        private void tabControlGV_Leave(object sender, EventArgs e)
        {
            SaveBody();
        }

        /// <summary>
        /// SaveBody runs once more on close, so edits that no Leave or GotFocus handler has saved
        /// yet are still sent. Focus moves to tabControlWC first, out of the grids.
        /// </summary>
        private void NotifySettings_FormClosed(object sender, FormClosedEventArgs e)
        {
            tabControlWC.Focus();
            SaveBody();
        }

        /// <summary>
        /// Each tab page's Leave handler saves before focus moves away from that page.
        /// </summary>
        private void tabPageW_Leave(object sender, EventArgs e)
        {
            SaveBody();
        }

        private void tabPageC_Leave(object sender, EventArgs e)
        {
            SaveBody();
        }

        private void tabPageG_Leave(object sender, EventArgs e)
        {
            SaveBody();
        }

        private void tabPageV_Leave(object sender, EventArgs e)
        {
            SaveBody();
        }

        /// <summary>
        /// Handles both the single and the double click on a varietal cell, and Rerfresh_Data also
        /// calls it directly to apply the cascades again.
        /// </summary>
        private void dataGridViewVarietalwine_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // A click on the header row has RowIndex -1 and is ignored.
            if (e.RowIndex < 0) return;
            DataGridView dgv = (DataGridView)sender;
            // A checkbox cell keeps a click in its edit state until committed, so the commit makes
            // Value show the new tick before it is read below and compared with Tag in SaveBody.
            dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
            // zaskrtavanie ANY = vsetky zaskrtava
            if (dgv.Columns[e.ColumnIndex].HeaderText == "EU")
            {
                bool b = false;
                if (dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null)
                {
                    b = (bool)dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                }
                foreach (DataGridViewColumn it in dgv.Columns)
                {
                    // Member columns have names starting with "EU" while their header is a country
                    // code; the EU column itself is left out because its header starts with "EU".
                    // Ticking EU on a row ticks and locks each EU member cell of that row, and
                    // unticking clears and unlocks them.
                    if (it.Name.Substring(0, 2).Equals("EU") && !it.HeaderText.Substring(0, 2).Equals("EU"))
                    {
                        dgv.Rows[e.RowIndex].Cells[it.Index].Value = b;
                        dgv.Rows[e.RowIndex].Cells[it.Index].ReadOnly = b;
                    }
                }
            }
            if (dgv.Columns[e.ColumnIndex].HeaderText == "ANY")
            {
                bool b = false;
                if (dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null)
                {
                    b = (bool)dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                }
                foreach (DataGridViewColumn it in dgv.Columns)
                {
                    // ANY affects every column after index 1 except itself. The column at index 1,
                    // which is EU or ANY, and the names column are left untouched.
                    if (!it.HeaderText.Equals("ANY") && it.Index>1)
                    {
                        dgv.Rows[e.RowIndex].Cells[it.Index].Value = b;
                        dgv.Rows[e.RowIndex].Cells[it.Index].ReadOnly = b;
                    }
                }

            }
        }

        /// <summary>
        /// Stores the row and column under the pointer for the highlight and moves the current cell
        /// to the hovered cell. Over a column header, the current cell moves to row 0 of that
        /// column.
        /// </summary>
        private void dataGridViewVarietalwine_MouseMove(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo info = dataGridViewVarietalwine.HitTest(e.X, e.Y);
            dataGridViewVarietalwinex = info.RowIndex;
            if (info.ColumnIndex != dataGridViewVarietalwiney)
            {
                dataGridViewVarietalwiney = info.ColumnIndex;

            }

            if (info.Type == DataGridViewHitTestType.Cell)
                dataGridViewVarietalwine.CurrentCell = dataGridViewVarietalwine[info.ColumnIndex, info.RowIndex];
            else
                if (info.ColumnIndex > -1)
                dataGridViewVarietalwine.CurrentCell = dataGridViewVarietalwine[info.ColumnIndex > -1 ? info.ColumnIndex : 0, 0];



        }

        /// <summary>
        /// Paints the hovered column light blue and every other cell white. After MouseLeave, when
        /// the row marker is -2, every cell is painted white.
        /// </summary>
        private void dataGridViewVarietalwine_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (dataGridViewVarietalwinex == -2)
            {//mouse_leave
                dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.White;
            }
            else
            if (e.ColumnIndex == dataGridViewVarietalwiney)
            {
                dgv.Rows[e.RowIndex].Cells[dataGridViewVarietalwiney].Style.BackColor = Color.LightBlue;
            }
            else
            {

                dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Refresh repaints the whole grid, so CellFormatting sees the -2 marker and removes the
        /// column highlight from every cell.
        /// </summary>
        private void dataGridViewVarietalwine_MouseLeave(object sender, EventArgs e)
        {
            dataGridViewVarietalwine.ClearSelection();
            dataGridViewVarietalwinex = -2;
            dataGridViewVarietalwine.Refresh();
        }

        /// <summary>
        /// Commits the click at once, so the Generic and Basic cells hold their new Value when
        /// SaveBody compares it with the Tag.
        /// </summary>
        private void dataGridViewGenerig_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            dataGridViewGenerig.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }
    }
}
