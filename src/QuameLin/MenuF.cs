/*
 * Builds and drives the main menu form. InitializeMenu fills the filter combo boxes and variety
 * check lists from the lookup dictionaries in Program.objekty, each with a placeholder entry at
 * key 0. Tab changes, filter commits and refresh buttons all go through Rerfresh_dataGridView,
 * which records the current grid in ogrid. Before switching, that method stops every loader thread
 * held in ltread and can start a new one for the chosen tab. The GRerfresh_iconlist flag decides
 * whether a background thread also refreshes the tab icons, and Rerfresh_chat updates the chat
 * button from the signed-in user's chat state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Deployment.Application;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using StructuriesObjects;
using ClientIO;
using ServerIO;
using ChatIO;
using Newtonsoft.Json;
using System.Data.SQLite;
using System.Data.SqlClient;
using QuameLin;


namespace QuameLin
{
    public partial class Menu : Form
    {
        /// <summary>
        /// Meant to run after Program.objekty is filled, because every list here is built from its
        /// dictionaries. The form fields _CATEGORY, _COUNTRY, _ORIGIN and the others are cleared
        /// first, so a repeat call rebuilds them and does not append duplicates.
        /// </summary>
        public void InitializeMenu()
        {
            comboCDatabase.DropDownStyle = ComboBoxStyle.DropDownList;
            // The fifth character of ProgramPathWeb.Database picks the entry: "v" or "V" gives
            // index 0, "t" or "T" gives 1, and anything else gives 2. The string must have at
            // least five characters, or Substring throws ArgumentOutOfRangeException.
            comboCDatabase.SelectedIndex = ProgramPathWeb.Database.Substring(4, 1).ToUpper().Equals("V") ? 0 : ProgramPathWeb.Database.Substring(4, 1).ToUpper().Equals("T") ? 1 : 2;
            // Uses the same fifth-character test as the line above, so the text box always agrees
            // with the combo: V, T, or P for any other letter.
            textDatabase.Text = ProgramPathWeb.Database.Substring(4, 1).ToUpper().Equals("V") ? "V" : ProgramPathWeb.Database.Substring(4, 1).ToUpper().Equals("T") ? "T" : "P";

            combo00Action.DropDownStyle = ComboBoxStyle.DropDownList;
            combo00Action.SelectedIndex = 0;
            combo01Action.DropDownStyle = ComboBoxStyle.DropDownList;
            combo01Action.SelectedIndex = 0;
            combo02Action.DropDownStyle = ComboBoxStyle.DropDownList;
            combo02Action.SelectedIndex = 0;
            combo03Action.DropDownStyle = ComboBoxStyle.DropDownList;
            combo03Action.SelectedIndex = 0;
            combo06Action.DropDownStyle = ComboBoxStyle.DropDownList;
            combo06Action.SelectedIndex = 0;

            // Only shows the folder path under the user's roaming application data; nothing is
            // created here.
            textDir.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "miratra");

            lversion.Text = "";
            lversion.Tag = "";
            // Version text and update location are filled only for a ClickOnce network deployment.
            // Otherwise both stay empty, so code that reads lversion.Tag gets an empty string.
            if (ApplicationDeployment.IsNetworkDeployed)
            {
                ApplicationDeployment ad = System.Deployment.Application.ApplicationDeployment.CurrentDeployment;
                lversion.Text = ad.CurrentVersion.ToString();
                lversion.Tag = ad.UpdateLocation;
            }

            // The detailed options group appears only while a debugger is attached.
            groupBoxOptionDetail.Visible = Debugger.IsAttached;

            this.Icon = Icon.FromHandle(ProgramProp.Icon.GetHicon());

            vyvojtest.Text = ProgramPathWeb.Database.Substring(4, 1).ToUpper();

            wineconc06.DropDownStyle = ComboBoxStyle.DropDownList;

            // Each lookup list follows one pattern: clear it, add a placeholder with key 0, copy
            // the dictionary entries, sort, then bind with SetCombo. A key of 0 therefore means
            // that nothing was chosen.
            _CATEGORY.Clear();
            _CATEGORY.Add(new Gcombo() { value = "<CATEGORY>", key = 0, por = 0 });
            foreach (KeyValuePair<int, Category> kvp in Program.objekty._CATEGORY)
            {
                _CATEGORY.Add(new Gcombo() { value = kvp.Value.name.ToString(), key = kvp.Value.id, por = kvp.Value.por });
            }
            _CATEGORY.Sort();
            SetCombo(combo00Category, _CATEGORY);
            SetCombo(combo01Category, _CATEGORY);
            SetCombo(combo02Category, _CATEGORY);
            SetCombo(combo06Category, _CATEGORY);

            _COUNTRY.Clear();
            // A blank first entry is added only when there is no session, so an anonymous user
            // starts with no country chosen.
            if (string.IsNullOrEmpty(SessionID.session_id)) _COUNTRY.Add(new Gcombo() { value = " ", key = 0, por = 0 });
            foreach (KeyValuePair<int, Country> kvp in Program.objekty._COUNTRY)
            {
                _COUNTRY.Add(new Gcombo() { value = kvp.Value.country_code.ToString() + " - " + kvp.Value.name.ToString(), key = kvp.Value.id, por = kvp.Value.por });
            }
            _COUNTRY.Sort();
            SetCombo(combo09Contry, _COUNTRY);
            // The blank entry is removed again after binding, so _COUNTRY itself keeps only real
            // countries for later code.
            if (string.IsNullOrEmpty(SessionID.session_id)) _COUNTRY.RemoveAt(0);

            _ORIGIN.Clear();
            _ORIGINI.Clear();
            _ORIGIN.Add(new Gcombo1() { value = "<ORIGIN>", key = 0, por = 0 });
            _ORIGINI.Add(new Gcombo1() { value = "<ORIGIN>", key = 0, por = 0 });
            // _ORIGIN leaves out the origin with id 100, while _ORIGINI keeps every origin. Only
            // combo06Origin is bound to the full list.
            foreach (KeyValuePair<int, Origin> kvp in Program.objekty._ORIGIN)
            {
                if (kvp.Value.id != 100) _ORIGIN.Add(new Gcombo1() { value = kvp.Value.name.ToString(), key = kvp.Value.id, por = kvp.Value.por });
                _ORIGINI.Add(new Gcombo1() { value = kvp.Value.name.ToString(), key = kvp.Value.id, por = kvp.Value.por });
            }
            _ORIGIN.Sort();
            _ORIGINI.Sort();
            SetCombo(combo00Origin, _ORIGIN);
            SetCombo(combo01Origin, _ORIGIN);
            SetCombo(combo02Origin, _ORIGIN);
            SetCombo(combo03Origin, _ORIGIN);
            SetCombo(combo04Origin, _ORIGIN);
            SetCombo(combo06Origin, _ORIGINI);

            _ALCOHOL_CONTENT.Clear();
            _ALCOHOL_CONTENT.Add(new Gcombo() { value = "<ALCOHOL>", key = 0, por = 0 });
            foreach (KeyValuePair<int, AlcoholContent> kvp in Program.objekty._ALCOHOL_CONTENT)
            {
                // Each alcohol label is "min-max", built from the two bounds of that range.
                _ALCOHOL_CONTENT.Add(new Gcombo() { value = kvp.Value.min.ToString() + "-" + kvp.Value.max.ToString(), key = kvp.Value.id, por = kvp.Value.por });
            }
            _ALCOHOL_CONTENT.Sort();
            // After sorting, index 1 is the first real range, since index 0 should hold the
            // placeholder. Its hyphen becomes "<", so a range with min 0 and max 8 is shown as
            // "0<8".
            if (_ALCOHOL_CONTENT.Count() > 1) _ALCOHOL_CONTENT[1].value = _ALCOHOL_CONTENT[1].value.Replace("-", "<");
            // The last entry loses its hyphen and gets a leading ">". When the dictionary is
            // empty, the only entry is the placeholder, and it gets the ">" prefix instead.
            _ALCOHOL_CONTENT[_ALCOHOL_CONTENT.Count() - 1].value = ">" + _ALCOHOL_CONTENT[_ALCOHOL_CONTENT.Count() - 1].value.Replace("-", "");
            SetCombo(combo00AlcoholContent, _ALCOHOL_CONTENT);
            SetCombo(combo01AlcoholContent, _ALCOHOL_CONTENT);
            SetCombo(combo02AlcoholContent, _ALCOHOL_CONTENT);
            SetCombo(combo04AlcoholContent, _ALCOHOL_CONTENT);
            SetCombo(combo06AlcoholContent, _ALCOHOL_CONTENT);


            _VARIETYW.Clear();
            _VARIETYR.Clear();
            _VARIETYO.Clear();
            // Varieties are split by white_red_rose: 1 goes to the W list, 2 to R and 3 to O. Any
            // other value is left out of all three.
            foreach (KeyValuePair<int, Variety> kvp in Program.objekty._VARIETY)
            {
                if (kvp.Value.white_red_rose == 1) _VARIETYW.Add(new Glist() { value = kvp.Value.name.ToString(), key = kvp.Value.id, por = kvp.Value.por, wrr = kvp.Value.white_red_rose });
                if (kvp.Value.white_red_rose == 2) _VARIETYR.Add(new Glist() { value = kvp.Value.name.ToString(), key = kvp.Value.id, por = kvp.Value.por, wrr = kvp.Value.white_red_rose });
                if (kvp.Value.white_red_rose == 3) _VARIETYO.Add(new Glist() { value = kvp.Value.name.ToString(), key = kvp.Value.id, por = kvp.Value.por, wrr = kvp.Value.white_red_rose });
            }
            _VARIETYW.Sort();
            // The checked list box is bound before the placeholder is inserted at index 0 below.
            // The placeholder is meant only for the combo boxes that are bound after it.
            checkedListBox04cVarietyW.DataSource = new System.Windows.Forms.BindingSource(_VARIETYW, null);
            checkedListBox04cVarietyW.DisplayMember = "value";
            checkedListBox04cVarietyW.ValueMember = "key";
            checkedListBox04cVarietyW.SelectedIndex = -1;
            // The placeholder goes in at index 0 after sorting, so it stays first no matter how
            // Sort orders the varieties.
            _VARIETYW.Insert(0, new Glist() { value = "<VARIETY>", key = 0, por = 0 });
            SetCombo(combo00Variety, _VARIETYW);
            SetCombo(combo06Variety, _VARIETYW);

            checkedListBox04cVarietyR.DataSource = new System.Windows.Forms.BindingSource(_VARIETYR, null);
            checkedListBox04cVarietyR.DisplayMember = "value";
            checkedListBox04cVarietyR.ValueMember = "key";
            checkedListBox04cVarietyR.SelectedIndex = -1;
            _VARIETYR.Insert(0, new Glist() { value = "<VARIETY>", key = 0, por = 0 });
            SetCombo(combo01Variety, _VARIETYR);

            checkedListBox04cVarietyO.DataSource = new System.Windows.Forms.BindingSource(_VARIETYO, null);
            checkedListBox04cVarietyO.DisplayMember = "value";
            checkedListBox04cVarietyO.ValueMember = "key";
            checkedListBox04cVarietyO.SelectedIndex = -1;
            _VARIETYO.Insert(0, new Glist() { value = "<VARIETY>", key = 0, por = 0 });
            SetCombo(combo02Variety, _VARIETYO);


            _PRODUCT_CONCENTRATE.Clear();
            _PRODUCT_CONCENTRATE.Add(new Gcombo() { value = "<PRODUCT_CONCENTRATE>", key = 0, por = 0 });
            foreach (KeyValuePair<int, Concentrate> kvp in Program.objekty._PRODUCT_CONCENTRATE)
            {
                _PRODUCT_CONCENTRATE.Add(new Gcombo() { value = kvp.Value.name.ToString(), key = kvp.Value.id, por = kvp.Value.por });
            }
            _PRODUCT_CONCENTRATE.Sort();
            SetCombo(combo03Product_Concentrate, _PRODUCT_CONCENTRATE);


            _PACKAGING.Clear();
            _PACKAGING.Add(new Gcombo() { value = "<PACKAGING>", key = 0, por = 0 });
            foreach (KeyValuePair<int, Pakaging> kvp in Program.objekty._PACKAGING)
            {
                _PACKAGING.Add(new Gcombo() { value = kvp.Value.type.ToString(), key = kvp.Value.id, por = kvp.Value.por });
            }
            _PACKAGING.Sort();
            SetCombo(combo03Packaging, _PACKAGING);
        }

        /// <summary>
        /// Runs Util_Tables.CreateTables on a new Util_Tables instance each time the button is
        /// clicked.
        /// </summary>
        private void buttonOptiosUserCreate_Click(object sender, EventArgs e)
        {
            Util_Tables Util_Tables = new Util_Tables();
            Util_Tables.CreateTables();
        }

        private void button4_Click(object sender, EventArgs e)
        {
        }

        private void button5_Click(object sender, EventArgs e)
        {
        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Ignore clicks that are not on button cells. 
            if (!((sender as DataGridView).Columns[e.ColumnIndex] is DataGridViewButtonColumn) || e.RowIndex < 0) return;
            // The row index is zero-based, so it is raised by one before display; a click on the
            // first row shows "1".
            int i = e.RowIndex;
            i++;
            MessageBox.Show(i.ToString());
        }

        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        private void button18_Click_1(object sender, EventArgs e)
        {
        }

        private void Menu_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// Shows "REGISTER" when no user is signed in. Font weight and colour are changed only for
        /// a signed-in user.
        /// </summary>
        public void Rerfresh_chat()
        {
            if (SessionID.user != null)
            {
                buttonChat.Text = "Chat Admin";
                DateTime? chat_read = null;
                // The boolean result picks a bold or regular font, and the same call fills
                // chat_read through its ref parameter.
                if (Util_Chats.GetChatWasRead1(0, false, ref chat_read, SessionID.user.id, null, null, null, false))
                {
                    buttonChat.Font = new Font(buttonChat.Font, FontStyle.Bold);
                }
                else
                {
                    buttonChat.Font = new Font(buttonChat.Font, FontStyle.Regular);
                }
                // A chat_read time earlier than now paints the button with ValidColor.expiration.
                // A null time or a later one resets BackColor to an empty Color.
                if (chat_read != null && chat_read < DateTime.Now)
                    buttonChat.BackColor = ValidColor.expiration;
                else
                    buttonChat.BackColor = new Color();
            }
            else
                buttonChat.Text = "REGISTER";

        }

        /// <summary>
        /// Runs RerfreshIconlist on a background thread, so the form does not block while the five
        /// list calls run. The thread is kept in treadRerfreshRunBager, and IsBackground stops it
        /// from keeping the process alive at exit.
        /// </summary>
        public void Rerfresh_iconlist()
        {
            this.treadRerfreshRunBager = new System.Threading.Thread(this.RerfreshIconlist);
            this.treadRerfreshRunBager.Name = "myThreadR";
            this.treadRerfreshRunBager.IsBackground = true;
            this.treadRerfreshRunBager.Start();
        }
        /// <summary>
        /// Each call gets a tab page instead of a grid, and null for every filter combo. Only the
        /// tab page, the mode value 1 and the final number change between the calls.
        /// </summary>
        public void RerfreshIconlist()
        {
            Thread t = null;

            (new C_OffersW()).OffersWList(ref t, tabPage01, Program.objekty, null, null, null, null, null, null, null, 1, 1);
            (new C_OffersW()).OffersWList(ref t, tabPage2, Program.objekty, null, null, null, null, null, null, null, 1, 2);
            (new C_OffersW()).OffersWList(ref t, tabPage3, Program.objekty, null, null, null, null, null, null, null, 1, 3);
            (new C_OffersC()).C_OffersCList(ref t, tabPage4, Program.objekty, null, null, null, null, null, null, 1, 4);
            (new C_InquiryesW()).RequestsWList(ref t, tabPage7, Program.objekty, null, null, null, null, null, null, null, 1, 0);
            // The concentrate request call runs only when tabPage7's ImageIndex is below 1 after
            // the wine request call above.
            if (tabPage7.ImageIndex < 1)
                (new C_InquiryesC()).RequestsCList(ref t, tabPage7, Program.objekty, null, null, null, null, null, null, 1, 4);
        }


        /// <summary>
        /// Central reload for both tab controls. Values 0 to 14 come from tabcontrol1, and 60 to 63
        /// come from tabcontrol2, whose index is offset by 60.
        /// </summary>
        public void Rerfresh_dataGridView(int t)
        {
            // "Protocol:" stays bare until the first connection. After it, the label shows
            // "Protocol: HTTP", or "Protocol: HTTPS" when ProgramProp.Https is set.
            labelProtocol.Text = ProgramProp.WasFirstConnect ? "Protocol: HTTP" + (ProgramProp.Https ? "S" : "") : "Protocol:";
            // Shows only the part of Global.DbVersion before the first "/", so "12/3" is shown as
            // "DbVersion: 12". A value with no "/" makes IndexOf return -1, and Substring then
            // throws.
            labelDbVersion.Text = "DbVersion: " + Global.DbVersion.Substring(0, Global.DbVersion.IndexOf("/"));
            Util_Tables.SetCounts(t, lbloffers, lblrequests, laboffers, labrequests, menulogo);

            // Saves the layout of the grid shown before this call, since ogrid still points to it
            // here. The switch below then sets ogrid to the new grid.
            ClientIO.Util_Tables.SaveLayoutDatagrid(ogrid);

            Rerfresh_chat();

            // A tab change sets GRerfresh_iconlist to true only the first time and to false after
            // that. Direct calls, such as a filter commit or the refresh button, find it true from
            // the previous call. So icons are refreshed on the first tab switch and on direct
            // reloads, but not on later tab switches.
            if ((GRerfresh_iconlist == true)) Rerfresh_iconlist();
            GRerfresh_iconlist = true;

            // Any NotifySettings panel is dropped from the notifications tab on every call. Case 8
            // therefore normally finds the page empty and builds a new panel with the current
            // settings.
            if (this.tabcontrol1.TabPages["tabNOTIFICATIONS"].HasChildren)
            {
                tabcontrol1.TabPages["tabNOTIFICATIONS"].Controls.Remove(this.tabcontrol1.TabPages["tabNOTIFICATIONS"].Controls[0]);
            }

            // Every running loader thread is stopped and waited for before the switch, so the case
            // below loads afresh.
            for (int i = 0; i < 8; i++)
            {
                // Each of the 8 slots, 0 to 7, is handled by calling Interrupt, then
                // ThreadStop.Abort, then ThreadStop.Wait on the thread in that slot.
                if (ltread[i] != null)
                {
                    ltread[i].Interrupt();
                    ThreadStop.Abort(ltread[i]);
                    ThreadStop.Wait(ltread[i]);
                }
            }

            switch (t)
            {
                case 0:
                    // If the slot's thread is still alive at this point, the call cancels instead
                    // of reloading: it clears the grid, shows both scrollbars and returns. Cases 1
                    // to 6 follow the same pattern.
                    if (ltread[0] != null) { if (ltread[0].IsAlive) { ltread[0].Interrupt(); ThreadStop.Abort(ltread[0]); dataGridView0.Rows.Clear(); dataGridView0.ScrollBars = ScrollBars.Both; return; } }
                    (new C_OffersW()).OffersWList(ref ltread[0], null, Program.objekty, dataGridView0, loffers0, combo00Action, combo00Category, combo00Variety, combo00Origin, combo00AlcoholContent, 1, 1);
                    // Only the grid for tab 0 gets automatic sorting on its first column here.
                    dataGridView0.Columns[0].SortMode = DataGridViewColumnSortMode.Automatic;
                    ogrid = dataGridView0;
                    // Calls the selection handler directly with null event arguments, so views
                    // that depend on the selected row update for the new list.
                    dataGridView012346_SelectionChanged(dataGridView0, null);
                    break;
                case 1:
                    if (ltread[1] != null) { if (ltread[1].IsAlive) { ltread[1].Interrupt(); ThreadStop.Abort(ltread[1]); dataGridView1.Rows.Clear(); dataGridView1.ScrollBars = ScrollBars.Both; return; } }
                    (new C_OffersW()).OffersWList(ref ltread[1], null, Program.objekty, dataGridView1, loffers1, combo01Action, combo01Category, combo01Variety, combo01Origin, combo01AlcoholContent, 1, 2);
                    ogrid = dataGridView1;
                    dataGridView012346_SelectionChanged(dataGridView1, null);
                    break;
                case 2:
                    if (ltread[2] != null) { if (ltread[2].IsAlive) { ltread[2].Interrupt(); ThreadStop.Abort(ltread[2]); dataGridView2.Rows.Clear(); dataGridView2.ScrollBars = ScrollBars.Both; return; } }
                    (new C_OffersW()).OffersWList(ref ltread[2], null, Program.objekty, dataGridView2, loffers2, combo02Action, combo02Category, combo02Variety, combo02Origin, combo02AlcoholContent, 1, 3);
                    ogrid = dataGridView2;
                    dataGridView012346_SelectionChanged(dataGridView2, null);
                    break;
                case 3:
                    if (ltread[3] != null) { if (ltread[3].IsAlive) { ltread[3].Interrupt(); ThreadStop.Abort(ltread[3]); dataGridView3.Rows.Clear(); dataGridView3.ScrollBars = ScrollBars.Both; return; } }
                    (new C_OffersC()).C_OffersCList(ref ltread[3], null, Program.objekty, dataGridView3, loffersc3, combo03Action, combo03Product_Concentrate, combo03Origin, combo03Packaging, 1, 4);
                    Util_Tables.LoadLayoutDatagrid(this.dataGridView3);
                    ogrid = dataGridView3;
                    dataGridView012346_SelectionChanged(dataGridView3, null);
                    break;
                case 4:

                    if (ltread[4] != null) { if (ltread[4].IsAlive) { ltread[4].Interrupt(); ThreadStop.Abort(ltread[4]); dataGridView4.Rows.Clear(); dataGridView4.ScrollBars = ScrollBars.Both; return; } }
                    (new C_OffersW()).OffersWSearch(ref ltread[4], Program.objekty, (DataGridView)dataGridView4, loffers4, combo04Origin, combo04AlcoholContent, 1, checkedListBox04cVarietyW, checkedListBox04cVarietyR, checkedListBox04cVarietyO, checkBasicForSparkling);
                    Util_Tables.LoadLayoutDatagrid(this.dataGridView4);
                    ogrid = dataGridView4;
                    break;
                case 5:
                    if (ltread[5] != null) { if (ltread[5].IsAlive) { ltread[5].Interrupt(); ThreadStop.Abort(ltread[5]); dataGridView5.Rows.Clear(); dataGridView5.ScrollBars = ScrollBars.Both; return; } }
                    (new C_Favorites()).FavoritesList(ref ltread[5], Program.objekty, dataGridView5, lfavorites5);
                    Util_Tables.LoadLayoutDatagrid(this.dataGridView5);
                    ogrid = dataGridView5;
                    break;
                case 6:
                    // Entries 0 to 3 of wineconc06 load wine requests, tracked in slot 6. Entries
                    // from 4 up load concentrate requests, tracked in slot 7. Both fill
                    // dataGridView6.
                    if (wineconc06.SelectedIndex < 4)
                    {
                        if (ltread[6] != null)
                        {
                            if (ltread[6].IsAlive) { ltread[6].Interrupt(); ThreadStop.Abort(ltread[6]); dataGridView6.Rows.Clear(); dataGridView6.ScrollBars = ScrollBars.Both; return; }
                        }
                        (new C_InquiryesW()).RequestsWList(ref ltread[6], null, Program.objekty, dataGridView6, lrequests6, combo06Action, combo06Category, combo06Variety, combo06Origin, combo06AlcoholContent, 1, wineconc06.SelectedIndex);
                    }
                    else
                    {
                        if (ltread[7] != null)
                        {
                            if (ltread[7].IsAlive) { ltread[7].Interrupt(); ThreadStop.Abort(ltread[7]); dataGridView6.Rows.Clear(); dataGridView6.ScrollBars = ScrollBars.Both; return; }
                        }
                        (new C_InquiryesC()).RequestsCList(ref ltread[7], null, Program.objekty, dataGridView6, lrequestsC63, combo06Action, combo06Category, combo06AlcoholContent, combo06Origin, 1, wineconc06.SelectedIndex + 1);
                    }
                    Util_Tables.LoadLayoutDatagrid(this.dataGridView6);
                    ogrid = dataGridView6;
                    dataGridView012346_SelectionChanged(dataGridView6, null);
                    break;
                case 7:
                    // Case 7 needs a session. Without one it shows only the login message.
                    if (string.IsNullOrEmpty(SessionID.session_id)) MessageBox.Show("Available only for registered users after login!", Msgs.AvailableLoginTitle);
                    else
                    {
                        // The transport form is created only the first time, embedded as a
                        // borderless child that fills the tab. Later visits call Show on the
                        // stored MenuTransport.
                        if (!tabcontrol1.TabPages["tabTRANSPORT"].HasChildren)
                        {
                            MenuTransport = new MenuT();
                            MenuTransport.TopLevel = false;
                            MenuTransport.FormBorderStyle = FormBorderStyle.None;
                            MenuTransport.Dock = DockStyle.Fill;
                            // Gives the embedded form a reference back to this menu and the tab
                            // number 7.
                            MenuTransport.mnu = this;
                            MenuTransport.tab = 7;

                            tabcontrol1.TabPages["tabTRANSPORT"].Controls.Add(MenuTransport);
                            ((MenuT)tabcontrol1.TabPages["tabTRANSPORT"].Controls[0]).Visible = true;
                        }
                        else
                        {
                            MenuTransport.Show();
                        }
                    }
                    break;
                case 8:
                    if (string.IsNullOrEmpty(SessionID.session_id)) MessageBox.Show("Available only for registered users after login!", Msgs.AvailableLoginTitle);
                    else
                    {

                        if (!tabcontrol1.TabPages["tabNOTIFICATIONS"].HasChildren)
                        {
                            NotifySettings NotifySettings = new NotifySettings();
                            NotifySettings.ProgramCONNECTED = Program.CONNECTED;
                            NotifySettings.Programobjekty = Program.objekty;
                            NotifySettings.TopLevel = false;
                            NotifySettings.FormBorderStyle = FormBorderStyle.None;
                            NotifySettings.Dock = DockStyle.Fill;
                            tabcontrol1.TabPages["tabNOTIFICATIONS"].Controls.Add(NotifySettings);
                        }
                        ((NotifySettings)tabcontrol1.TabPages["tabNOTIFICATIONS"].Controls[0]).button6nofifilter = this.button6nofifilter;
                        ((NotifySettings)tabcontrol1.TabPages["tabNOTIFICATIONS"].Controls[0]).Seller = this.checksupplier.Checked;
                        ((NotifySettings)tabcontrol1.TabPages["tabNOTIFICATIONS"].Controls[0]).Buyer = this.checkcustomer.Checked;
                        ((NotifySettings)tabcontrol1.TabPages["tabNOTIFICATIONS"].Controls[0])._VARIETYW = this._VARIETYW;
                        ((NotifySettings)tabcontrol1.TabPages["tabNOTIFICATIONS"].Controls[0])._VARIETYR = this._VARIETYR;
                        ((NotifySettings)tabcontrol1.TabPages["tabNOTIFICATIONS"].Controls[0])._VARIETYO = this._VARIETYO;
                        ((NotifySettings)tabcontrol1.TabPages["tabNOTIFICATIONS"].Controls[0]).Visible = true;

                    }
                    break;
                case 9:
                    _Newsletters _Newsletters = new _Newsletters();
                    _Newsletters.NewsletterList(listView8, Program.CONNECTED);
                    break;
                case 10:
                    // Tag is set to "OK" after the first visit, so the cockpit control is added
                    // only once. The offline warning below still shows on every visit while not
                    // connected.
                    if (tabcontrol1.SelectedTab.Tag != "OK")
                    {
                        UserControlCockpit cockpit = new UserControlCockpit();
                        cockpit.objekty = Program.objekty;
                        cockpit.ProgramCONNECTED = Program.CONNECTED;
                        tabcontrol1.SelectedTab.Controls.Add(cockpit);
                    }
                    // The message appears only when Program.CONNECTED is false. The cockpit is
                    // still added, and the tag is still set.
                    if (!Program.CONNECTED) { MessageBox.Show("In offline mode is not supported"); }
                    tabcontrol1.SelectedTab.Tag = "OK";
                    break;
                case 11:
                    Contact contat = new Contact();
                    contat.Refresh(Program.CONNECTED, this.webBrowser1);
                    break;
                case 12:
                    break;
                case 13:
                    break;
                case 14:
                    // Copies the four timestamps from DateTimeUtc into the text boxes for display.
                    textUTCoffer.Text = DateTimeUtc.offerw.ToString();
                    textUTCofferC.Text = DateTimeUtc.offerc.ToString();
                    textUTCrequest.Text = DateTimeUtc.requestw.ToString();
                    textUTCrequestC.Text = DateTimeUtc.requestc.ToString();
                    break;
                // Cases 60 to 63 are reached from tabcontrol2 and do nothing here.
                case 60: //wherehouse
                    break;
                case 61: //priceblance
                    break;
                case 62: //toptrend
                    break;
                case 63: //weather
                    break;
                default:
                    Console.WriteLine("Default case");
                    break;
            }
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // supressclick becomes false when it is still null, which is the first tab change, and
            // true on every later change.
            supressclick = (supressclick == null) ? false : true;
            var DatabaseCom = (TabControl)sender;
            // GRerfresh_iconlist is true only when it is still null, which is the first tab
            // change. After that it is false, so later tab switches skip the icon refresh
            // described in Rerfresh_dataGridView.
            GRerfresh_iconlist = (GRerfresh_iconlist == null) ? true : false;
            // Records the selected index in tcSelectedIndex. Indexes 0 to 14 all reload the same
            // way, and any other index only writes to the console.
            switch (tcSelectedIndex = DatabaseCom.SelectedIndex)
            {
                case 0: Rerfresh_dataGridView(DatabaseCom.SelectedIndex); break;
                case 1: Rerfresh_dataGridView(DatabaseCom.SelectedIndex); break;
                case 2: Rerfresh_dataGridView(DatabaseCom.SelectedIndex); break;
                case 3: Rerfresh_dataGridView(DatabaseCom.SelectedIndex); break;
                case 4: Rerfresh_dataGridView(DatabaseCom.SelectedIndex); break;
                case 5: Rerfresh_dataGridView(DatabaseCom.SelectedIndex); break;
                case 6: Rerfresh_dataGridView(DatabaseCom.SelectedIndex); break;
                case 7: Rerfresh_dataGridView(DatabaseCom.SelectedIndex); break;
                case 8: Rerfresh_dataGridView(DatabaseCom.SelectedIndex); break;
                case 9: Rerfresh_dataGridView(DatabaseCom.SelectedIndex); break;
                case 10: Rerfresh_dataGridView(DatabaseCom.SelectedIndex); break;
                case 11: Rerfresh_dataGridView(DatabaseCom.SelectedIndex); break;
                case 12: Rerfresh_dataGridView(DatabaseCom.SelectedIndex); break;
                case 13: Rerfresh_dataGridView(DatabaseCom.SelectedIndex); break;
                case 14: Rerfresh_dataGridView(DatabaseCom.SelectedIndex); break;
                default: Console.WriteLine("Default case"); break;
            }
        }

        private void tabcontrol2_SelectedIndexChanged(object sender, EventArgs e)
        {
            var DatabaseCom = (TabControl)sender;
            switch (DatabaseCom.SelectedIndex)
            {
                // Adds 60 to the index, so index 2 reaches Rerfresh_dataGridView as 62.
                case 0: Rerfresh_dataGridView(60 + DatabaseCom.SelectedIndex); break;
                case 1: Rerfresh_dataGridView(60 + DatabaseCom.SelectedIndex); break;
                case 2: Rerfresh_dataGridView(60 + DatabaseCom.SelectedIndex); break;
                case 3: Rerfresh_dataGridView(60 + DatabaseCom.SelectedIndex); break;
                default: Console.WriteLine("Default case"); break;
            }
        }

        private void button35_Click(object sender, EventArgs e)
        {
        }

        private void button34_Click(object sender, EventArgs e)
        {
        }


        private void butt00RFRSH_Click(object sender, EventArgs e)
        {
            Rerfresh_dataGridView(0);
        }

        private void tabPage14_Click(object sender, EventArgs e)
        {
            // Setting Parent to null takes tab page 14 out of tabcontrol1.
            tabcontrol1.TabPages[14].Parent = null;
        }

        /// <summary>
        /// Toggles the tab captioned "WHITE WINE". If it is present, it is stored in TabPage1 and
        /// removed. If not, TabPage1 is put back as the first tab. That re-insertion uses whatever
        /// page TabPage1 last held.
        /// </summary>
        private void buttonOptions24_Click(object sender, EventArgs e)
        {
            bool zde = false;
            foreach (TabPage tp in tabcontrol1.TabPages)
            {
                if (tp.Text == "WHITE WINE")
                {
                    TabPage1 = tp;
                    zde = true;
                    break;
                }
            }

            if (zde)
                this.tabcontrol1.TabPages.Remove(TabPage1);
            else
                this.tabcontrol1.TabPages.Insert(0, TabPage1);
        }

        private void butt00ADD_Click(object sender, EventArgs e)
        {
            // Adding an offer needs a session. Without one, only the login message is shown.
            if (string.IsNullOrEmpty(SessionID.session_id)) MessageBox.Show(Msgs.AvailableLoginText, Msgs.AvailableLoginTitle);
            else
            {
                OfferW_Detail OfferW_Detail = new OfferW_Detail();
                OfferW_Detail.mnu = this;
                OfferW_Detail.tab = 0;
                OfferW OfferW = new OfferW();
                // The new offer gets the id of the first variety with white_red_rose 1, in
                // dictionary order. With no white variety, id_variety keeps its default value.
                foreach (KeyValuePair<int, Variety> kvp in Program.objekty._VARIETY)
                {
                    if (kvp.Value.white_red_rose == 1)
                    {
                        OfferW.id_variety = kvp.Value.id;
                        break;
                    }
                }
                OfferW_Detail.SetOfferW(OfferW, 0);
                // Opened as a modal dialog, so the form is disposed only after the user closes it.
                OfferW_Detail.ShowDialog((IWin32Window)this);
                OfferW_Detail.Dispose();
            }
        }

        private void dataGridView012_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // The currently selected tab index is passed on, so OfferDetail knows which list the
            // clicked row came from.
            OfferDetail(sender, e, tabcontrol1.SelectedIndex);
        }

        private void dataGridView0_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void button25_Click(object sender, EventArgs e)
        {
        }

        private void button26_Click(object sender, EventArgs e)
        {
            // Stops the loader in slot 0, then starts a load into dataGridView1 using the tab-1
            // filters. The new thread is also stored in slot 0.
            if (ltread[0] != null) { ltread[0].Interrupt(); ThreadStop.Abort(ltread[0]); }
            (new C_OffersW()).OffersWList(ref ltread[0], null, Program.objekty, dataGridView1, loffers1, combo01Action, combo01Category, combo01Variety, combo01Origin, combo01AlcoholContent, 1, 2);
        }

        private void button27_Click(object sender, EventArgs e)
        {
        }

        private void dataGridView4_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            var GB0 = (DataGridView)sender;
            // Row index -1 is the header row, so header double-clicks are ignored.
            if (e.RowIndex > -1)
            {
                OfferW_Detail offersW_Detail = new OfferW_Detail();
                // The first cell of the clicked row is used only to build the dialog title, for
                // example "YOUR OFFER ID:42". No offer is passed to the dialog here.
                string id_offerW = Convert.ToString(GB0.Rows[e.RowIndex].Cells[0].Value);
                offersW_Detail.Text = "YOUR OFFER ID:" + id_offerW;
                offersW_Detail.ShowDialog((IWin32Window)this);
                offersW_Detail.Dispose();
            }
        }

        private void button32_Click(object sender, EventArgs e)
        {
        }

        private void button33_Click(object sender, EventArgs e)
        {
        }

        private void button37_Click(object sender, EventArgs e)
        {
        }

        private void button38_Click(object sender, EventArgs e)
        {
        }

        private void button39_Click(object sender, EventArgs e)
        {
        }

        private void tabPage1_Click(object sender, EventArgs e)
        {
        }

        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            var DatabaseCom = (ComboBox)sender;
            // The selected index is read into a local but not used anywhere after that.
            int selVal = DatabaseCom.SelectedIndex;
        }

        private void dataGridView0_CellDoubleClick_1(object sender, DataGridViewCellEventArgs e)
        {
            // Header double-clicks are ignored. Otherwise an empty offer detail dialog opens
            // modally and is disposed when closed.
            if (e.RowIndex > -1)
            {
                OfferW_Detail offersW_Detail = new OfferW_Detail();
                offersW_Detail.ShowDialog((IWin32Window)this);
                offersW_Detail.Dispose();
            }
        }

        /// <summary>
        /// Committing any filter combo of tab 0 reloads that grid. Because this is a direct call,
        /// the icon list is refreshed as well.
        /// </summary>
        private void combo00_SelectionChangeCommitted(object sender, EventArgs e)
        {
            Rerfresh_dataGridView(0);
        }

        private void combo01_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Reloads tab 1 with its current filters when one of its combos is committed.
            Rerfresh_dataGridView(1);
        }

        private void combo02_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Reloads tab 2 with its current filters when one of its combos is committed.
            Rerfresh_dataGridView(2);
        }


    }
}
