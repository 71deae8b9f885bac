using ClientIO;
using Newtonsoft.Json;
using ServerIO;
using StructuriesObjects;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace QuameLin
{
    /// <summary>
    /// The Menu's fields and handlers that the designer and the other Menu parts wire up: start
    /// and close, the ADD / DEL buttons of the offer tabs, the OPTIONS buttons, log-out and the
    /// registration / profile page, grid formatting and sorting.
    /// </summary>
    public partial class Menu : Form
    {
        private List<GOffers> loffers0 = new List<GOffers>();
        private List<GOffers> loffers1 = new List<GOffers>();
        private List<GOffers> loffers2 = new List<GOffers>();
        private List<GOffersC> loffersc3 = new List<GOffersC>();
        private List<GOffers> loffers4 = new List<GOffers>();
        private List<GFavorites> lfavorites5 = new List<GFavorites>();
        private List<GRequests> lrequests6 = new List<GRequests>();
        private List<GRequestsC> lrequestsC63 = new List<GRequestsC>();
        /// <summary>The grid shown before the last tab switch, whose layout is saved on the next one.</summary>
        private DataGridView ogrid;
        private MenuT MenuTransport;
        private Control theActiveControl;
        private Control thePreviousControl;
        private Thread treadRerfreshRunBager;
        private TabPage page11;
        private TabPage TabPage1;
        private int tcSelectedIndex;

        #region start and close
        private void Menu_Load(object sender, EventArgs e)
        {
            ProgramProp.Gmenu = this;
            ProgramProp.GmenuTC = tabcontrol1;
            // Tab icons: 0 a new chat message, 1 an answer or an action required.
            ImageList icons = new ImageList();
            // The order of these Add calls fixes the icon indices 0 and 1 used on the tabs.
            icons.Images.Add((Image)ProgramProp.RSM.GetObject("noread"));
            icons.Images.Add((Image)ProgramProp.RSM.GetObject("inoread"));
            tabcontrol1.ImageList = icons;
            // The grid to start from, so the first tab switch has a layout to save.
            ogrid = dataGridView0;
            // The form was scaled after its controls were placed (Mono scales inside
            // InitializeComponent): place them again for the final size.
            Menu_SizeChanged(this, EventArgs.Empty);
            // Under Mono the tab control covers the counters below it and the buttons at the top
            // (the designer's order puts them above it) until a control of the form is brought to
            // the front.
            buttLogin0.BringToFront();

            checkautobager_onoff.Checked = Global.autobager_onoff;
            // Stored as text: only "true" turns this on, and a missing parameter reads as off.
            Global.checkAutoRefreshWindow = Util_Tables.GetParamB("checkAutoRefreshWindow") == "true";
            checkcheckAutoRefreshWindow.Checked = Global.checkAutoRefreshWindow;

            ShowLogin();
            // The privacy prompt appears only online, for a logged-in user who has not accepted
            // the policy.
            if (SessionID.user != null && !SessionID.user.privacy_policy && Program.CONNECTED) new jobPrompt().set_privacy_policy();
        }

        /// <summary>The user's name and profile on the form, then setlogin (called after every log-in and log-out).</summary>
        public void ShowLogin()
        {
            labelname.Text = SessionID.session_id == null ? "" : SessionID.session_name;
            bool logged = SessionID.session_id != null && SessionID.user != null;
            // Logged out, an empty User blanks every profile field.
            User u = logged ? SessionID.user : new User();
            textCompanyname.Text = u.company_name;
            textweb.Text = u.web;
            textaddress.Text = u.address;
            textname.Text = u.contact_name;
            textemail.Text = u.email;
            textphone.Text = u.phone;
            textvat.Text = u.vat;
            textaccisenumber.Text = u.excise_number;
            textstatutar.Text = u.statutory;
            texttw_reg_no.Text = u.tw_reg_no;
            textac_no.Text = u.ac_no;
            textpassword.Text = "";
            textpasswordconfirm.Text = "";
            textoldpassword.Text = "";
            checksupplier.Checked = u.supplier;
            checkcustomer.Checked = u.customer;
            checkforwarder.Checked = u.forwarder;
            checkPolicy.Checked = u.privacy_policy;
            // The country is set only when logged in. Logged out, the combo keeps its current
            // entry.
            if (logged) combo09Contry.SelectedValue = u.id_country;
            buttregister.Text = logged ? "CONFIRM CHANGES" : "REGISTER";
            textoldpassword.Visible = labeloldpassword.Visible = logged;
            // Re-enabled on every call, whatever an earlier state disabled.
            textemail.Enabled = checksupplier.Enabled = checkcustomer.Enabled = checkforwarder.Enabled = true;
            if (logged) setlogin();
            else
            {
                buttlogout.Enabled = false;
                button6print.Enabled = false;
                buttonChat.Text = "REGISTER";
                Rerfresh_dataGridView(tabcontrol1.SelectedIndex);
            }
        }

        private void Menu_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Automatic syncing is switched off first, before the layouts are saved and the
            // threads stopped.
            Global.autobager_onoff = false;
            Util_Tables.SaveLayoutDatagrids(tabcontrol1);
            if (MenuTransport != null) MenuTransport.MenuTDeactivate();
            // Interrupt wakes a thread blocked in Sleep, Wait or Join before ThreadStop.Abort is
            // applied.
            foreach (Thread t in ltread)
                if (t != null && t.IsAlive) { t.Interrupt(); ThreadStop.Abort(t); }
            if (treadRerfreshRunBager != null && treadRerfreshRunBager.IsAlive) { treadRerfreshRunBager.Interrupt(); ThreadStop.Abort(treadRerfreshRunBager); }
        }
        #endregion start and close

        #region log-in, log-out, registration
        /// <summary>After a log-in: the user's tables, code lists and a sync, then the menu for the user.</summary>
        public void AfterLogin()
        {
            Util_Tables util = new Util_Tables();
            util.SetUtcnull();
            Program.LoadData();
            // The menu is built and shown only after the sync, so it reflects the synced tables.
            if (Program.CONNECTED) new RunBager().run();
            InitializeMenu();
            ShowLogin();
            if (SessionID.user != null && !SessionID.user.privacy_policy && Program.CONNECTED) new jobPrompt().set_privacy_policy();
        }

        private void buttlogout_Click(object sender, EventArgs e)
        {
            // The session is cleared before SetAutoLogin, which is also called after a password
            // change and so writes the session as it stands.
            SessionID.session_id = null;
            SessionID.session_name = null;
            SessionID.session_password = null;
            SessionID.user = null;
            Util_Tables util = new Util_Tables();
            util.SetAutoLogin();
            util.SetUtcnull();
            // The local tables are recreated and reloaded for the logged-out state before the menu
            // is rebuilt.
            util.CreateTables();
            util.LoadTablesToDictionaryAndUTC(Program.objekty);
            InitializeMenu();
            ShowLogin();
        }

        /// <summary>Colours an empty required field with ValidColor.error; true when it is filled.</summary>
        private bool EmptyField(object sender, string kind)
        {
            Control c = (Control)sender;
            // Index 0 of a combo is its blank entry, so a combo counts as filled from index 1 or
            // from an int SelectedValue above 0.
            bool filled = c is ComboBox ? ((ComboBox)c).SelectedIndex > 0 || (((ComboBox)c).SelectedValue is int && (int)((ComboBox)c).SelectedValue > 0) : c.Text.Trim().Length > 0;
            c.BackColor = filled ? ValidColor.normal : ValidColor.error;
            return filled;
        }

        /// <summary>Colours an unticked policy box with ValidColor.error; true when it is ticked.</summary>
        private bool EmptyCheckBox(object sender)
        {
            CheckBox c = (CheckBox)sender;
            // Transparent restores the box's normal look.
            c.BackColor = c.Checked ? Color.Transparent : ValidColor.error;
            return c.Checked;
        }

        private void textemail_KeyUp(object sender, KeyEventArgs e)
        {
            EmptyField(sender, "C");
        }

        private void buttregister_Click(object sender, EventArgs e)
        {
            // The mode comes from the button text that ShowLogin sets, so renaming "REGISTER"
            // breaks this test.
            bool register = buttregister.Text == "REGISTER";
            bool ok = true;
            foreach (Control c in new Control[] { textCompanyname, textweb, combo09Contry, textaddress, textname, textemail, textphone })
                ok &= EmptyField(c, "C");
            if (register)
            {
                // Passwords and the policy are required only when registering. On an update, empty
                // password boxes pass this check and the mismatch check.
                ok &= EmptyField(textpassword, "C");
                ok &= EmptyField(textpasswordconfirm, "C");
                ok &= EmptyCheckBox(checkPolicy);
            }
            if (!ok)
            {
                MessageBox.Show("Fill in the fields marked *.", "REGISTER");
                return;
            }
            if (textpassword.Text != textpasswordconfirm.Text)
            {
                textpasswordconfirm.BackColor = ValidColor.error;
                MessageBox.Show("The password and its confirmation differ.", "REGISTER");
                return;
            }
            // Validation runs before this check, so fields are coloured offline as well.
            if (!Program.CONNECTED)
            {
                MessageBox.Show("In offline mode is not supported");
                return;
            }

            // The update works on a JSON copy of the session user, so SessionID.user changes only
            // when the server confirms. Fields not on the form carry over.
            User user = register ? new User() : JsonConvert.DeserializeObject<User>(JsonConvert.SerializeObject(SessionID.user));
            user.company_name = textCompanyname.Text;
            user.web = textweb.Text;
            // Logged out, the list bound to the combo lost its blank first entry after binding, so
            // SelectedValue reads the entry below the one shown; the shown entry is the item.
            user.id_country = combo09Contry.SelectedItem is Gcombo ? ((Gcombo)combo09Contry.SelectedItem).key : 0;
            user.address = textaddress.Text;
            user.contact_name = textname.Text;
            user.email = textemail.Text;
            user.phone = textphone.Text;
            user.vat = textvat.Text;
            user.excise_number = textaccisenumber.Text;
            user.statutory = textstatutar.Text;
            user.tw_reg_no = texttw_reg_no.Text;
            user.ac_no = textac_no.Text;
            user.supplier = checksupplier.Checked;
            user.customer = checkcustomer.Checked;
            user.forwarder = checkforwarder.Checked;
            // On an update the policy keeps its stored value, whatever the box shows.
            user.privacy_policy = register ? checkPolicy.Checked : user.privacy_policy;
            user.password = textpassword.Text;

            try
            {
                if (register)
                {
                    UserRegisterResponse r = new A_Users().UserRegister(new UserRegister { user = user });
                    // Registering does not log the user in. With a false result no message is
                    // shown.
                    if (r.result) MessageBox.Show("Thank you for your registration. The exchange is available after your registration has been approved by the administrator.", "REGISTER");
                }
                else
                {
                    UserUpdateResponse r = new A_Users().UserUpdate(new UserUpdate { user = user, old_password = textoldpassword.Text });
                    if (r.result)
                    {
                        // The session user is replaced only when the server returns the changed
                        // user under its id.
                        if (r.changed.ContainsKey(user.id)) SessionID.user = r.changed[user.id];
                        // The stored password changes only when a new one was typed.
                        if (textpassword.Text.Length > 0) SessionID.session_password = textpassword.Text;
                        new Util_Tables().SetAutoLogin();
                        MessageBox.Show("Your changes were saved.", "CONFIRM CHANGES");
                        ShowLogin();
                    }
                }
            }
            catch (WebException ex)
            {
                Exeptions.Msg("Error ServerIO  ", ex);
            }
        }
        #endregion log-in, log-out, registration

        #region offer tabs
        private void butt01ADD_Click(object sender, EventArgs e)
        {
            OfferWAdd(1, 2);
        }

        private void butt02ADD_Click(object sender, EventArgs e)
        {
            OfferWAdd(2, 3);
        }

        /// <summary>butt00ADD_Click for red (2) and rosé (3) wine: a new offer with the first variety of the colour.</summary>
        private void OfferWAdd(int tab, int white_red_rose)
        {
            if (string.IsNullOrEmpty(SessionID.session_id)) MessageBox.Show(Msgs.AvailableLoginText, Msgs.AvailableLoginTitle);
            else
            {
                OfferW_Detail OfferW_Detail = new OfferW_Detail();
                OfferW_Detail.mnu = this;
                OfferW_Detail.tab = tab;
                OfferW_Detail.wrr = white_red_rose;
                OfferW OfferW = new OfferW();
                // The first variety of the colour in the dictionary's order is used. With none,
                // id_variety keeps its default.
                foreach (KeyValuePair<int, Variety> kvp in Program.objekty._VARIETY)
                {
                    if (kvp.Value.white_red_rose == white_red_rose)
                    {
                        OfferW.id_variety = kvp.Value.id;
                        break;
                    }
                }
                OfferW_Detail.SetOfferW(OfferW, 0);
                OfferW_Detail.ShowDialog((IWin32Window)this);
                OfferW_Detail.Dispose();
            }
        }

        private void butt03ADD_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(SessionID.session_id)) MessageBox.Show(Msgs.AvailableLoginText, Msgs.AvailableLoginTitle);
            else
            {
                OfferC_Detail OfferC_Detail = new OfferC_Detail();
                OfferC_Detail.mnu = this;
                OfferC_Detail.tab = 3;
                OfferC_Detail.SetOfferC(new OfferC(), 0);
                OfferC_Detail.ShowDialog((IWin32Window)this);
                OfferC_Detail.Dispose();
            }
        }

        private void butt00DEL_Click(object sender, EventArgs e)
        {
            OffersDEL(dataGridView0, 0);
        }

        private void butt01DEL_Click(object sender, EventArgs e)
        {
            OffersDEL(dataGridView1, 1);
        }

        private void butt02DEL_Click(object sender, EventArgs e)
        {
            OffersDEL(dataGridView2, 2);
        }

        private void butt03DEL_Click(object sender, EventArgs e)
        {
            OffersDEL(dataGridView3, 3);
        }

        /// <summary>butt06DEL_Click for the offer tabs: the login check, then OffersHidden / OffersCHidden.</summary>
        private void OffersDEL(DataGridView dataGrid, int tab)
        {
            if (string.IsNullOrEmpty(SessionID.session_id))
            {
                MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                MessageBox.Show(Msgs.AvailableLoginText, Msgs.AvailableLoginTitle);
            }
            else if (tab == 3)
                OffersCHidden(dataGrid, tab);
            else
                OffersHidden(dataGrid, tab);
        }

        /// <summary>Removes the favourite mark of the selected rows of the FAVORITES tab (queued on the stack offline).</summary>
        private void butt05DEL_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(SessionID.session_id))
            {
                MessageBox.Show(Msgs.AvailableLoginText, Msgs.AvailableLoginTitle);
                return;
            }
            FavoriteDelete fd = new FavoriteDelete();
            foreach (DataGridViewRow row in dataGridView5.SelectedRows)
                fd.id_offer_wine.Add((int)row.Cells["ID"].Value);
            MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
            if (fd.id_offer_wine.Count == 0)
            {
                MessageBox.Show("Select the items you want to delete", "", MessageBoxButtons.OK);
                return;
            }
            if (MessageBox.Show("Remove from favorites?", "", MessageBoxButtons.OKCancel) != DialogResult.OK) return;
            if (Program.CONNECTED)
            {
                // The local favourite mark is cleared only when the server confirms. A failed
                // result leaves the rows marked.
                if (new C_Favorites().FavoriteDelete(fd).result)
                    foreach (int id in fd.id_offer_wine)
                        new Util_Tables().SQLExeTable("update Offerw set favorite_state = 0 WHERE id= @param", id);
            }
            else
                foreach (int id in fd.id_offer_wine)
                    new Util_Stack().Stack_Add("FavoriteDelete", new FavoriteDelete { id_offer_wine = new List<int> { id } });
            Rerfresh_dataGridView(5);
        }

        private void dataGridView3_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            OfferCDetail(sender, e, 3);
        }

        private void dataGridView5_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            OfferDetail(sender, e, 5);
        }

        /// <summary>
        /// Own rows get the my_row background; the VALIDITY column is coloured by the days left
        /// (Valid_Until.warning / error, ValidColor.Valid_Until_*).
        /// </summary>
        private void dataGridView0123456_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView go = (DataGridView)sender;
            // Header rows (-1) and column indices beyond the grid's columns are skipped.
            if (e.RowIndex < 0 || e.ColumnIndex >= go.ColumnCount) return;
            if (go.Rows[e.RowIndex].Tag != null && go.Rows[e.RowIndex].Tag.Equals("M"))
                e.CellStyle.BackColor = ValidColor.my_row;
            // The tests run in order, so Valid_Until.error must be below Valid_Until.warning for
            // the warning colour to appear.
            if (go.Columns[e.ColumnIndex].Name == "V" && e.Value is int)
            {
                int days = (int)e.Value;
                if (days < 0) e.CellStyle.BackColor = ValidColor.Valid_Until_error_out;
                else if (days <= Valid_Until.error) e.CellStyle.BackColor = ValidColor.Valid_Until_error;
                else if (days <= Valid_Until.warning) e.CellStyle.BackColor = ValidColor.Valid_Until_warning;
            }
        }

        /// <summary>Sorts the grid by the double-clicked column with RowComparer, the other way on each double-click.</summary>
        private void dataGridView0_ColumnHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView go = (DataGridView)sender;
            DataGridViewColumn col = go.Columns[e.ColumnIndex];
            if (col.SortMode == DataGridViewColumnSortMode.NotSortable || go.RowCount == 0) return;
            // A column with no glyph yet sorts ascending on its first double-click.
            SortOrder order = col.HeaderCell.SortGlyphDirection == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            foreach (DataGridViewRow row in go.Rows)
                row.Cells[e.ColumnIndex].Tag = row.Cells[e.ColumnIndex].Value == null ? "" : row.Cells[e.ColumnIndex].Value.ToString();
            object sample = go.Rows[0].Cells[e.ColumnIndex].Value;
            // The comparison type comes from the first row only. A null first value sorts the
            // column as text.
            string type = sample is int || sample is decimal || sample is float || sample is double ? "N" : sample is bool ? "B" : "S";
            go.Sort(new RowComparer(order, col.Name, type));
            col.HeaderCell.SortGlyphDirection = order;
        }
        #endregion offer tabs

        #region search tab
        private void button10_MouseUp(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    // When the list was the previous active control, the click that just closed it
                    // through its Leave must not reopen it.
                    if (thePreviousControl != checkedListBox04cVarietyW)
                    {
                        checkedListBox04cVarietyW.Visible = !checkedListBox04cVarietyW.Visible;
                        if (checkedListBox04cVarietyW.Visible) checkedListBox04cVarietyW.Height = 400;
                        checkedListBox04cVarietyW.Focus();
                    }
                    thePreviousControl = theActiveControl;
                    break;
                case MouseButtons.Right:
                    // Index 0 is taken each time because unchecking shrinks CheckedIndices.
                    while (checkedListBox04cVarietyW.CheckedIndices.Count > 0)
                        checkedListBox04cVarietyW.SetItemChecked(checkedListBox04cVarietyW.CheckedIndices[0], false);
                    button10.Text = checkedListBox04cVarietyW.CheckedIndices.Count.ToString() + "                v";
                    checkedListBox04cVarietyW.Visible = false;
                    thePreviousControl = theActiveControl;
                    Rerfresh_dataGridView(4);
                    break;
            }
        }

        private void checkedListBox04cVariety_Leave(object sender, EventArgs e)
        {
            checkedListBox04cVarietyW.Visible = false;
        }

        private void Enter_Enter(object sender, EventArgs e)
        {
            thePreviousControl = theActiveControl;
            theActiveControl = sender as Control;
        }
        #endregion search tab

        #region inquiries
        /// <summary>The wine twin of RequestCDetail: opens a wine inquiry, with the read mark or CanUpdate.</summary>
        public void RequestDetail(object sender, DataGridViewCellEventArgs e, int tab)
        {
            DataGridView dataGridView = (DataGridView)sender;
            // Header rows (-1) are ignored.
            if (e.RowIndex > -1)
            {
                InquiryW_Detail IDetail = new InquiryW_Detail();
                IDetail.mnu = this;
                IDetail.tab = tab;
                IDetail.IsChat = dataGridView.Rows[e.RowIndex].Cells["CHAT"].Tag != null && dataGridView.Rows[e.RowIndex].Cells["CHAT"].Tag.Equals("BUTTON");
                string id = dataGridView.Rows[e.RowIndex].Cells["ID"].Value.ToString();
                int _idd = (int)dataGridView.Rows[e.RowIndex].Cells["ID"].Value;

                // Own rows ask the server whether the inquiry can be updated. Offline it cannot.
                // Other rows get the read mark.
                if (dataGridView.Rows[e.RowIndex].Tag.Equals("M"))
                {
                    try
                    {
                        if (Program.CONNECTED)
                        {
                            CanUpdateResponse durs = new ServerIO<CanUpdateResponse>().sendRequest(new CanUpdate { class_name = "RequestW", id_object = _idd }, null, null);
                            // With a false result, can_update keeps the dialog's own value.
                            if (durs.result) IDetail.can_update = durs.can_update;
                        }
                        else IDetail.can_update = false;
                    }
                    catch (WebException webEx)
                    {
                        Exeptions.Msg("Error Server IO   ", webEx);
                    }
                }
                else if (SessionID.user != null)
                {
                    DateTime? w = null;
                    ObjectWasRead _obj = new ObjectWasRead();
                    _obj.trieda = "InquiryW";
                    _obj.objekt.Add(_idd);
                    Stack_WasRead stack = new Stack_WasRead();
                    stack.key = _idd;
                    stack.value = new WasRead(DateTime.UtcNow, false);
                    // Online the server supplies the read time. Offline the mark is queued on the
                    // stack and the local UTC time is used.
                    if (Program.CONNECTED && SessionID.session_id != null)
                    {
                        try
                        {
                            ObjectWasReadResponse _dur = new C_ObjectWasRead<RequestW>().ObjectWasRead(_obj);
                            if (_dur.result) w = _dur.was_read;
                            else Refresh();
                        }
                        catch (WebException webEx)
                        {
                            Exeptions.Msg("Error Server IO   ", webEx);
                        }
                    }
                    else
                    {
                        new Util_Stack().Stack_Add("ObjectWasReadRequestW", stack);
                        w = DateTime.UtcNow;
                    }
                    if (dataGridView.Rows[e.RowIndex].Cells[1].Value != "D") dataGridView.Rows[e.RowIndex].Cells[1].Value = "";
                    if (dataGridView.Rows[e.RowIndex].Cells[0].Value != "") dataGridView.Rows[e.RowIndex].Cells[0].Value = new Util_State().GetPictureState(dataGridView.Rows[e.RowIndex].Cells[1].Value.ToString());
                    // The local was_read changes only when a read time is known. A failed server
                    // call leaves it as it was.
                    if (w.HasValue) new Util_Tables().SQLExeTable("update RequestW set was_read = @param1 WHERE id= @param2", w, _idd);
                }
                try
                {
                    // The inquiry comes from the local table. Without a row the dialog opens with
                    // no data and its default title.
                    using (SQLiteCommand sqlite_cmd = Db.ConC.CreateCommand())
                    {
                        sqlite_cmd.CommandText = "SELECT DISTINCT id, json FROM requestw Where ID = @id";
                        sqlite_cmd.Parameters.AddWithValue("@id", _idd);
                        using (SQLiteDataReader sqlite_datareader = sqlite_cmd.ExecuteReader())
                        while (sqlite_datareader.Read())
                        {
                            RequestW _RequestW = JsonConvert.DeserializeObject<RequestW>((string)sqlite_datareader["json"]);
                            IDetail.Text = (_RequestW.my ? "MY " : "") + "WINE INQUIRY ID:" + id;
                            IDetail.SetRequestW(_RequestW);
                        }
                    }
                }
                catch (SQLiteException ex)
                {
                    // SQLite errors go only to the console, and the dialog still opens.
                    Console.WriteLine(ex.ToString());
                }
                IDetail.ShowDialog(this);
                IDetail.Dispose();
            }
        }
        #endregion inquiries

        #region news
        private void listView8_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (!Program.CONNECTED) MessageBox.Show("In offline mode is not supported");
            else new _Newsletters().Show(listView8);
        }
        #endregion news

        #region OPTIONS
        /// <summary>Drops every table of the current local database.</summary>
        private void buttOptionszrus_Click(object sender, EventArgs e)
        {
            // Right after the drop, the system tables are recreated and SetUtcnull runs.
            new Util_Tables().DropTables();
            new Util_Tables().CreateSytemTables();
            new Util_Tables().SetUtcnull();
        }

        /// <summary>Creates the tables of the current local database.</summary>
        private void buttbuttOptionsvytvor_Click(object sender, EventArgs e)
        {
            new Util_Tables().CreateTables();
        }

        /// <summary>Loads the code lists from the server.</summary>
        private void buttOptionsnahraj_Click(object sender, EventArgs e)
        {
            // Offline nothing is loaded.
            if (Program.CONNECTED) new Util_Tables().LoadCTablesFromServer(Program.objekty);
        }

        /// <summary>Loads the code lists and the sync times into the dictionaries.</summary>
        private void buttOptionsnatianhi_Click(object sender, EventArgs e)
        {
            new Util_Tables().LoadTablesToDictionaryAndUTC(Program.objekty);
        }

        /// <summary>Syncs with the server.</summary>
        private void buttOptionsbager_Click(object sender, EventArgs e)
        {
            // Offline no sync runs.
            if (Program.CONNECTED) new RunBager().run();
        }
        #endregion OPTIONS
    }
}
