/*
 * Shows transport offers and transport inquiries on two tabs, each with a grid and a row of filter
 * combo boxes, and fills the grid through a loader class that is handed that tab's slot in ltread.
 * ComboSelect builds the filter lists for the current tab from distinct column values in the local
 * SQLite table OfferT or InquiryT. tabTransport_SelectedIndexChanged reloads the grid and rebuilds
 * the filters only when the tab really changed, and every filter commit is routed through that
 * same handler. Double-clicks open a detail dialog from the row's stored JSON, CHAT cells open a
 * chat dialog, and ADD, DELETE SELECTED and PRINT act on whichever tab is selected. Column layouts
 * go through Util_Tables around each reload and when the form closes or MenuTDeactivate is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using StructuriesObjects;
using System.Data.SQLite;
using System.Threading;
using ServerIO;
using Newtonsoft.Json;
using System.Net;
using ClientIO;
using System.IO;
using System.Runtime.InteropServices;

namespace QuameLin
{
    public class MenuT : Form
    {
        /// <summary>
        /// Passed unchanged to every detail and chat dialog opened here; after a delete,
        /// mnu.Rerfresh_dataGridView(tab) is what reloads the grid.
        /// </summary>
        public int tab { get; set; }
        public Menu mnu { get; set; }
        /// <summary>
        /// Set by Rerfresh_dataGridView to whichever grid it reloaded last.
        /// </summary>
        DataGridView ogrid;
        /// <summary>
        /// DoubleBuffered is a protected Control property, so it is set through reflection with
        /// NonPublic | Instance | SetProperty; turning it on makes the grid paint off-screen and
        /// cuts flicker while rows are added.
        /// </summary>
        public void DoubleBufferedDataGridView(DataGridView dgw)
        {
            typeof(DataGridView).InvokeMember(
            "DoubleBuffered",
            BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty,
            null,
            dgw,
            new object[] { true });
        }

        /// <summary>
        /// Binds a list through a BindingSource, so the item type must expose members named value
        /// (shown text) and key (SelectedValue). Every list ComboSelect passes in starts with a
        /// placeholder entry, so SelectedIndex 0 always has an item to select, and it picks the
        /// first entry after sorting.
        /// </summary>
        public void SetCombo(ComboBox cbx, object oo)
        {
            cbx.DropDownStyle = ComboBoxStyle.DropDownList;
            cbx.DataSource = new BindingSource(oo, null);
            cbx.DisplayMember = "value";
            cbx.ValueMember = "key";
            // Setting the index from code raises SelectedIndexChanged but not
            // SelectionChangeCommitted, so rebuilding a filter does not fire
            // combo_SelectionChangeCommitted and start another reload.
            cbx.SelectedIndex = 0;
        }

        /// <summary>
        /// Used on combos that already hold items; the designer gives each location combo its
        /// placeholder line, so index 0 exists on the first call.
        /// </summary>
        public void SetC(ComboBox cbx)
        {
            cbx.DropDownStyle = ComboBoxStyle.DropDownList;
            cbx.SelectedIndex = 0;
        }

        #region Combbos
        /// <summary>
        /// Backing lists for the bound combos; ComboSelect clears and refills the same list objects
        /// each time rather than creating new ones.
        /// </summary>
        List<Gcombo> _TRANSPORT_TYPE = new List<Gcombo>();
        /// <summary>
        /// Filled once in the constructor with a placeholder and one entry per transport unit, then
        /// sorted.
        /// </summary>
        List<Gcombo> _TRANSPORT_UNIT= new List<Gcombo>();
        List<Gcombo> _COUNTRYS = new List<Gcombo>();
        List<Gcombo> _COUNTRYD = new List<Gcombo>();
        #endregion

        /// <summary>
        /// Handed to the offer and inquiry loaders for their tab; being static, every MenuT
        /// instance shares these two lists.
        /// </summary>
        public static List<GTransportOffer> lTransportOffer = new List<GTransportOffer>();
        public static List<GTransportOffer> lTransportInquiry = new List<GTransportOffer>();

        /// <summary>
        /// InitializeComponent must run first because every control used below is created there.
        /// </summary>
        public MenuT()
        {
            InitializeComponent();
            DoubleBufferedDataGridView(dataGridViewOffer);
            DoubleBufferedDataGridView(dataGridViewInquiry);
            // The designer stores the string "0" in Tag; it is replaced here with the int 0
            // because tabTransport_SelectedIndexChanged unboxes Tag with (int), which would throw
            // InvalidCastException on a string.
            tabTransport.Tag = 0;

            _TRANSPORT_UNIT.Clear();
            // Placeholder with key 0 and por 0 goes in before the units so the list is never
            // empty.
            _TRANSPORT_UNIT.Add(new Gcombo { value = ("<UNIT>"), key = 0, por = 0 });
            foreach (KeyValuePair<int, TransportUnit> tu in Program.objekty._TRANSPORT_UNIT)
            {
                _TRANSPORT_UNIT.Add(new Gcombo { value = (tu.Value.name.ToString()), key = tu.Value.id, por = tu.Value.por });
            }
            _TRANSPORT_UNIT.Sort();

            // Both action combos hold ALL, MY and NOT MY from the designer; index 0 selects ALL
            // and DropDownList stops typed text.
            comboOAction.DropDownStyle = ComboBoxStyle.DropDownList;
            comboOAction.SelectedIndex = 0;
            comboIAction.DropDownStyle = ComboBoxStyle.DropDownList;
            comboIAction.SelectedIndex = 0;

            // Fixes the style and selects the designer's placeholder on all sixteen location
            // filters, so they are usable before ComboSelect first runs.
            SetC(comboO_ContryS);
            SetC(comboO_RegionS);
            SetC(comboO_CityS);
            SetC(comboO_ZipS);
            SetC(comboO_ContryD);
            SetC(comboO_RegionD);
            SetC(comboO_CityD);
            SetC(comboO_ZipD);
            SetC(comboI_ContryS);
            SetC(comboI_RegionS);
            SetC(comboI_CityS);
            SetC(comboI_ZipS);
            SetC(comboI_ContryD);
            SetC(comboI_RegionD);
            SetC(comboI_CityD);
            SetC(comboI_ZipD);
        }

        /// <summary>
        /// Rebuilds only the current tab's filters: tab 0 reads from OfferT, any other index from
        /// InquiryT. Transport type and the two country lists are Gcombo lists bound through
        /// SetCombo, while region, city and ZIP are plain text items added by ComboAdd.
        /// </summary>
        public void ComboSelect()
        {
            int ts = tabTransport.SelectedIndex;

            string zd_table = (ts == 0) ? "OfferT" : "InquiryT";

            //TRANSPORT_TYPE
            using (var cmd = Db.ConC.CreateCommand())
            {
                // One command object is reused for the three id queries; each reader is closed
                // before the next ExecuteReader on it.
                _TRANSPORT_TYPE.Clear();
                _TRANSPORT_TYPE.Add(new Gcombo { value = ("<KIND OF TRANSPORT>"), key = 0 ,por=0});
                string sql1 = "SELECT DISTINCT " + zd_table + ".id_transport_type FROM " + zd_table + "  order by "+ zd_table + ".id_transport_type";
                cmd.CommandText = sql1;
                SQLiteDataReader rdr1 = cmd.ExecuteReader();
                while (rdr1.Read())
                {
                    int kod = rdr1.GetInt32(0);
                    // Ids of 0 or below are skipped because key 0 already belongs to the
                    // placeholder. For example, distinct rows 0, 2 and 5 give the placeholder plus
                    // the names for ids 2 and 5, then Sort orders them.
                    if (kod > 0) _TRANSPORT_TYPE.Add(new Gcombo { value = (Program.objekty._TRANSPORT_TYPE[kod].name.ToString()), key = Program.objekty._TRANSPORT_TYPE[kod].id, por = Program.objekty._TRANSPORT_TYPE[kod].por });
                }
                _TRANSPORT_TYPE.Sort();
                // Only the KOT combo of the selected tab is rebound; the other tab's combo keeps
                // its contents until that tab is selected.
                SetCombo((ts == 0) ? comboO_KOT : comboI_KOT, _TRANSPORT_TYPE);

                rdr1.Close();

                //_DZD_SOURCE_COUNTRY
                _COUNTRYS.Clear();
                _COUNTRYS.Add(new Gcombo { value = ("<COUNTRY>"), key = 0, por = 0 });
                sql1 = "SELECT DISTINCT " + zd_table + ".id_source_country FROM " + zd_table + "  order by " + zd_table + ".id_source_country";
                cmd.CommandText = sql1;
                rdr1 = cmd.ExecuteReader();
                while (rdr1.Read())
                {
                    int kod = rdr1.GetInt32(0);
                    // Unlike transport types, no id is skipped here, so each distinct source
                    // country id read, 0 included, is looked up in Program.objekty._COUNTRY.
                    _COUNTRYS.Add(new Gcombo { value = (Program.objekty._COUNTRY[kod].name.ToString()), key = Program.objekty._COUNTRY[kod].id, por = Program.objekty._COUNTRY[kod].por });
                }
                _COUNTRYS.Sort();
                SetCombo((ts == 0) ? comboO_ContryS : comboI_ContryS, _COUNTRYS);
                rdr1.Close();

                //_DZD_DESTINATION_COUNTRY
                _COUNTRYD.Clear();
                _COUNTRYD.Add(new Gcombo { value = ("<COUNTRY>"), key = 0, por = 0 });
                sql1 = "SELECT DISTINCT " + zd_table + ".id_destination_country FROM " + zd_table + "  order by " + zd_table + ".id_destination_country";
                cmd.CommandText = sql1;
                rdr1 = cmd.ExecuteReader();
                while (rdr1.Read())
                {
                    int kod = rdr1.GetInt32(0);
                    // Same lookup as the source countries, but over id_destination_country.
                    _COUNTRYD.Add(new Gcombo { value = (Program.objekty._COUNTRY[kod].name.ToString()), key = Program.objekty._COUNTRY[kod].id, por = Program.objekty._COUNTRY[kod].por });
                }
                _COUNTRYD.Sort();
                SetCombo((ts == 0) ? comboO_ContryD : comboI_ContryD, _COUNTRYD);

                //_SOURCE_REGION
                ComboAdd((ts == 0) ? comboO_RegionS : comboI_RegionS, zd_table, "source_region", "<REGION>");

                //_DESTINATION_REGION
                ComboAdd((ts == 0) ? comboO_RegionD : comboI_RegionD, zd_table, "destination_region", "<REGION>");

                //_SOURCE_CITY
                ComboAdd((ts == 0) ? comboO_CityS : comboI_CityS, zd_table, "source_city", "<CITY>");

                //_DESTINATION_CITY
                ComboAdd((ts == 0) ? comboO_CityD : comboI_CityD, zd_table, "destination_city", "<CITY>");

                //_SOURCE_ZIP
                ComboAdd((ts == 0) ? comboO_ZipS : comboI_ZipS, zd_table, "source_zip", "<ZIP>");

                //_DESTINATION_ZIP
                ComboAdd((ts == 0) ? comboO_ZipD : comboI_ZipD, zd_table, "destination_zip", "<ZIP>");
                

            }


        }


        //###################################################################
        public void ComboAdd(ComboBox _COMBO, string table, string field, string line0)
        {
            // Fills the combo through Items rather than data binding, so the entries are the raw
            // strings from the column. Because the rows are appended after line0 and nothing sorts
            // the list afterwards, index 0 is always the placeholder and the rest follow the ORDER
            // BY.
            using (var cmd = Db.ConC.CreateCommand())
            {
                _COMBO.Items.Clear();
                _COMBO.Items.Add(line0);
                string sql1 = "SELECT DISTINCT " + table + "." + field + " FROM " + table + "  order by "+ table + "." + field;
                cmd.CommandText = sql1;
                SQLiteDataReader rdr1 = cmd.ExecuteReader();
                while (rdr1.Read())
                {
                    // Each value is cast straight to string, so the column is read as text.
                    string zaznam = (string)rdr1[0];
                    _COMBO.Items.Add(zaznam);
                }
                _COMBO.SelectedIndex = 0;
            }
        }


        /// <summary>
        /// t is the tab index: 0 reloads the offer grid, 1 the inquiry grid, and any other value
        /// only writes to the console.
        /// </summary>
        public void Rerfresh_dataGridView(int t)
        {
            switch (t)
            {
                case 0:
                    // If the loader thread for this tab is still running, it is stopped and waited
                    // for, and the rows are cleared before the new load starts.
                    if (ltread[0] != null) { if (ltread[0].IsAlive) { ltread[0].Interrupt(); ThreadStop.Abort(ltread[0]); ThreadStop.Wait(ltread[0]); dataGridViewOffer.Rows.Clear(); dataGridViewOffer.ScrollBars = ScrollBars.Both; }}                                        
                    // The layout is saved before the loader runs and loaded again after it, so the
                    // columns the loader leaves behind get the stored widths and order back.
                    Util_Tables.SaveLayoutDatagrid(dataGridViewOffer);
                    C_OffersT co = new C_OffersT();
                    // ltread[0] is passed by ref so the loader can store its thread in the slot
                    // that the check above and MenuTransport_Shown test. The tab's combos are
                    // passed as the filter values. Layout calls and column 0 below assume the grid
                    // has columns after this call.
                    co.C_OffersTransportCList(ref ltread[0], Program.objekty, dataGridViewOffer, lTransportOffer, comboOAction, comboO_KOT, comboO_ContryS, comboO_RegionS, comboO_CityS, comboO_ZipS,  comboO_ContryD, comboO_RegionD, comboO_CityD, comboO_ZipD, 1, 1);
                    // Lets a header click sort the grid by its first column.
                    dataGridViewOffer.Columns[0].SortMode = DataGridViewColumnSortMode.Automatic;
                    Util_Tables.LoadLayoutDatagrid(dataGridViewOffer);
                    ogrid = dataGridViewOffer;
                    break;
                case 1:
                    // Same stop-and-clear sequence as the offer case, applied to the inquiry slot
                    // and grid.
                    if (ltread[1] != null) { if (ltread[1].IsAlive) { ltread[1].Interrupt(); ThreadStop.Abort(ltread[1]); ThreadStop.Wait(ltread[1]); dataGridViewInquiry.Rows.Clear(); dataGridViewInquiry.ScrollBars = ScrollBars.Both; } }                    
                    Util_Tables.SaveLayoutDatagrid(dataGridViewInquiry);
                    C_InquiryesT ci = new C_InquiryesT();
                    ci.C_InquiryesTransportCList(ref ltread[1], Program.objekty, dataGridViewInquiry, lTransportInquiry, comboIAction, comboI_KOT, comboI_ContryS, comboI_RegionS, comboI_CityS, comboI_ZipS,  comboI_ContryD, comboI_RegionD, comboI_CityD, comboI_ZipD, 1, 1);
                    dataGridViewInquiry.Columns[0].SortMode = DataGridViewColumnSortMode.Automatic;
                    Util_Tables.LoadLayoutDatagrid(dataGridViewInquiry);
                    ogrid = dataGridViewInquiry;
                    break;

                default:
                    Console.WriteLine("Default case");
                    break;
            }
        }

        /// <summary>
        /// Slot 0 belongs to the offer grid and slot 1 to the inquiry grid; each stays null until
        /// that tab is first loaded.
        /// </summary>
        Thread[] ltread = new Thread[2];

        /// <summary>
        /// Also called directly with a null EventArgs by Show, MenuTransport_Shown and every filter
        /// commit. Tag holds the index seen last, so filters are rebuilt only on a real tab change.
        /// Example: on Offers (Tag 0) a new country is committed, ts is 0, the filters keep their
        /// selection and only the grid reloads; switching to Inquiries gives ts 1, so ComboSelect
        /// runs and Tag becomes 1.
        /// </summary>
        private void tabTransport_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabControl c = (TabControl)sender;
            int ts = c.SelectedIndex;
            if ((int)tabTransport.Tag != ts) ComboSelect();
            tabTransport.Tag = ts;
            // The price notice label is shown only on the offer tab.
            labelOff.Visible = (ts == 0);
            switch (ts)
            {
                case 0:
                    Rerfresh_dataGridView(ts);
                    break;
                case 1:
                    Rerfresh_dataGridView(ts);
                    break;
                default:
                    Console.WriteLine("Default case");
                    break;
            }
        }
        /// <summary>
        /// Show has usually started a load already; if the selected tab's thread is still alive
        /// when the form first appears, this returns instead of starting a second load.
        /// </summary>
        private void MenuTransport_Shown(object sender, EventArgs e)
        {
            if (ltread[tabTransport.SelectedIndex] != null && ltread[tabTransport.SelectedIndex].IsAlive) return;
            ComboSelect();
            tabTransport_SelectedIndexChanged(tabTransport, null);
        }
        /// <summary>
        /// Declared with new, so it runs only when called through a MenuT reference; a call through
        /// a Form reference goes straight to Form.Show without filling the filters or loading the
        /// grid.
        /// </summary>
        public new void Show()
        {
            ComboSelect();
            tabTransport_SelectedIndexChanged(tabTransport, null);
            Util_Tables.LoadLayoutDatagrid(dataGridViewOffer);
            base.Show();
        }
        /// <summary>
        /// Every filter combo and both action combos are wired here, so any user choice reloads the
        /// current tab with the current filters.
        /// </summary>
        private void combo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            tabTransport_SelectedIndexChanged(tabTransport, null);
        }

        /// <summary>
        /// Row index -1 is the header row, so only data rows open a detail dialog.
        /// </summary>
        private void dataGridViewOffer_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView go = (DataGridView)sender;

            if (e.RowIndex > -1)
            {
                OfferT_Detail sf = new OfferT_Detail();
                sf.tab = tab;
                sf.mnu = mnu;
                // The dialog opens read-only unless the server check below grants editing.
                sf.can_update = false;

                string id_selected=go.Rows[e.RowIndex].Cells["ID"].Value.ToString();

                // Only rows the loader tagged "M" ask the server; all other rows stay read-only.
                if (go.Rows[e.RowIndex].Tag.Equals("M"))
                {
                    try
                    {
                        // With no connection the request is not sent and the dialog stays
                        // read-only.
                        if (Program.CONNECTED)
                        {
                            var so = new ObjectCanUpdate();
                            // The (int) cast unboxes the cell value, so the ID cell must hold a
                            // boxed int.
                            so.trieda = "OfferT"; so.object_id = (int)go.Rows[e.RowIndex].Cells["ID"].Value;
                            var c_cu = new QuameLin.ObjectCanUpdateResponse<OfferT>();
                            // can_update is copied only when the response reports success;
                            // otherwise it stays false.
                            c_cu = new ClientIO.C_ObjectCanUpdate<OfferT>().ObjectCanUpdate(so); if (c_cu.result) sf.can_update = c_cu.can_update;
                        }
                    }
                    catch (WebException esrv)
                    {
                        // A server error is shown to the user, and the dialog still opens
                        // read-only.
                        Exeptions.Msg("Error Server IO  Canupdate ", esrv);
                    }
                }
                else { sf.can_update = false; }

                try
                {
                    string table = "offert";
                    using (var cmd = Db.ConC.CreateCommand())
                    {
                        // The id is passed as a parameter; if no row matches, the loop body never
                        // runs and the dialog opens without SetOfferT being called.
                        cmd.CommandText = "SELECT DISTINCT id, json FROM " + table + " Where ID = @id";
                        cmd.Parameters.AddWithValue("@id", go.Rows[e.RowIndex].Cells["ID"].Value);
                        SQLiteDataReader rdr = cmd.ExecuteReader();
                        while (rdr.Read())
                        {
                            string json = (string)rdr["json"];
                            OfferT o1_d = JsonConvert.DeserializeObject<OfferT>(json);

                            // The title is prefixed with MY when the stored offer's my flag is
                            // set.
                            if (o1_d.my) sf.Text = "MY  OFFER TRANSPORT ID:" + id_selected;
                            else sf.Text = " OFFER TRANSPORT ID:" + id_selected;

                            sf.SetOfferT(o1_d);

                        }
                    }
                }
                catch (SQLiteException se)
                {
                    // A database error is only written to the console; the dialog is still shown.
                    Console.WriteLine(se.ToString());
                }

                // Shown modally over this form and disposed when it closes.
                sf.ShowDialog(this);
                sf.Dispose();
            }
        }

        /// <summary>
        /// Shared by both grids; rows tagged "M" get the my_row background on each cell as it is
        /// formatted.
        /// </summary>
        private void dataGridViewOI_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView go = (DataGridView)sender;
            if (go.Rows[e.RowIndex].Tag == "M" && e.ColumnIndex < go.ColumnCount)
                e.CellStyle.BackColor = ValidColor.my_row;
        }



        /// <summary>
        /// Same flow as the offer double-click, using the inquiryt table, InquiryT objects and the
        /// InquiryT class name for the server check.
        /// </summary>
        private void dataGridViewInquiry_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView go = (DataGridView)sender;

            if (e.RowIndex > -1)
            {
                InquiryT_Detai sf = new InquiryT_Detai();
                sf.tab = tab;
                sf.mnu = mnu;
                sf.can_update = false;

                string id_selected = go.Rows[e.RowIndex].Cells["ID"].Value.ToString();

                if (go.Rows[e.RowIndex].Tag.Equals("M"))
                {
                    try
                    {
                        if (Program.CONNECTED)
                        {
                            var si = new ObjectCanUpdate();
                            si.trieda = "InquiryT"; si.object_id = (int)go.Rows[e.RowIndex].Cells["ID"].Value;
                            var i_cu = new QuameLin.ObjectCanUpdateResponse<InquiryT>();
                            // can_update is copied only when the response reports success.
                            i_cu = new ClientIO.C_ObjectCanUpdate<InquiryT>().ObjectCanUpdate(si); if (i_cu.result) sf.can_update = i_cu.can_update;
                        }
                    }
                    catch (WebException esrv)
                    {
                        Exeptions.Msg("Error Server IO   ", esrv);
                    }
                }
                else { sf.can_update = false; }

                try
                {
                    string table = "inquiryt";
                    using (var cmd = Db.ConC.CreateCommand())
                    {
                        cmd.CommandText = "SELECT DISTINCT id, json FROM " + table + " Where ID = @id";
                        cmd.Parameters.AddWithValue("@id", go.Rows[e.RowIndex].Cells["ID"].Value);
                        SQLiteDataReader rdr = cmd.ExecuteReader();
                        while (rdr.Read())
                        {
                            string json = (string)rdr["json"];
                            InquiryT o1_d = JsonConvert.DeserializeObject<InquiryT>(json);

                            if (o1_d.my) sf.Text = "MY INQUIRY TRANSPORT ID:" + id_selected;
                            else sf.Text = " INQUIRY TRANSPORT ID:" + id_selected;

                            sf.SetInquiryT(o1_d);

                        }
                    }
                }
                catch (SQLiteException se)
                {
                    Console.WriteLine(se.ToString());
                }

                sf.ShowDialog(this);
                sf.Dispose();
            }
        }

        private void buttADD_Click(object sender, EventArgs e)
        {
            // Adding needs a logged-in session; without a session id only a message is shown.
            if (String.IsNullOrEmpty(SessionID.session_id))
            {
                MessageBox.Show(Msgs.AvailableLoginText, Msgs.AvailableLoginTitle);
            }
            else
            {
                // Tab 0 creates an offer and any other tab an inquiry; either way the dialog opens
                // editable with an object whose id is -1.
                if (tabTransport.SelectedIndex == 0)
                {
                    OfferT_Detail sf = new OfferT_Detail();
                    sf.can_update = true;
                    StructuriesObjects.OfferT ot = new StructuriesObjects.OfferT();
                    ot.id = -1;
                    sf.mnu = mnu;
                    sf.tab = tab;
                    sf.SetOfferT(ot);
                    sf.ShowDialog(this);
                    sf.Dispose();
                }
                else
                {
                    InquiryT_Detai sf = new InquiryT_Detai();
                    sf.can_update = true;
                    StructuriesObjects.InquiryT it = new StructuriesObjects.InquiryT();
                    // AddDays keeps the time of day, so opening this at 14:30 on one day proposes
                    // 14:30 ten days later as the loading time.
                    it.requested_loading = DateTime.Now.AddDays(10);
                    it.id = -1;
                    sf.mnu = mnu;
                    sf.tab = tab;
                    sf.SetInquiryT(it);
                    sf.ShowDialog(this);
                    sf.Dispose();
                }
            }
        }

        /// <summary>
        /// A click on the SELECT header toggles every checkbox in the last column. The first
        /// checkbox cell found sets the direction: if it is checked, all become unchecked, and the
        /// other way round. With no checkbox cells t stays true and nothing is changed.
        /// </summary>
        private void dataGridViewOffer_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView go = (DataGridView)sender;
            if (e.RowIndex.Equals(-1))
            {
                if (go.Columns[e.ColumnIndex].Name == "SELECT")
                {
                    bool t = true;
                    // Moving the current cell to column 0 takes it off the checkbox column before
                    // those values are overwritten.
                    if (go.CurrentRow != null)
                        go.CurrentCell = go.Rows[go.CurrentRow.Index].Cells[0];
                    foreach (DataGridViewRow r in go.Rows)
                        if (r.Cells[go.ColumnCount - 1].GetType() == typeof(DataGridViewCheckBoxCell))  //* Column
                        {
                            t = (bool)r.Cells[go.ColumnCount - 1].Value;
                            break;
                        }
                    foreach (DataGridViewRow r in go.Rows)
                        if (r.Cells[go.ColumnCount - 1].GetType() == typeof(DataGridViewCheckBoxCell))
                        {
                            ((DataGridViewCheckBoxCell)r.Cells[go.ColumnCount - 1]).Value = !t;
                        }
                }
                if (go.Columns[e.ColumnIndex].Name == "S") { return; }
            }
            else
            {
                if (e.RowIndex < 0) return;
                string idr = go.Rows[e.RowIndex].Cells["ID"].Value.ToString();
                string name = go.Columns[e.ColumnIndex].Name;
                // A chat opens only from a CHAT cell whose Tag reads "BUTTON"; other CHAT cells
                // and other columns do nothing.
                if (name == "CHAT") if (go.Rows[e.RowIndex].Cells["CHAT"].Tag != null) if (go.Rows[e.RowIndex].Cells["CHAT"].Tag.ToString() == "BUTTON")
                        {
                            ChatC chat = new ChatC();
                            chat.mnu = mnu;
                            chat.tab = tab;

                            // The branch follows the selected tab, not the grid that raised the
                            // event.
                            if (tabTransport.SelectedIndex.Equals(0))
                            {
                                string json = ClientIO.Util_Tables.GetJson("OfferT", Convert.ToInt32(idr)); 
                                OfferT ot = JsonConvert.DeserializeObject<OfferT>(json);
                                chat.My_Offer = ot.my;
                                // Offer_IsRequest is true when the offer is linked to an inquiry,
                                // that is when id_inquiry is not null.
                                chat.Offer_IsRequest = ot.id_inquiry != null;
                                chat.TType = 3;
                                chat.Two_chat = !ot.my;
                                // For someone else's offer, the question goes to the offer's owner
                                // and both sides chat; for the user's own offer id_client_question
                                // stays null.
                                chat.id_client_question = (ot.my) ? null : (int?)ot.id_user;
                                chat.IdOffer = int.Parse(idr);
                                chat.IdClient = SessionID.user.id;
                                chat.IdRequest = ot.id_inquiry;
                            }
                            else
                            {

                                idr = go.Rows[e.RowIndex].Cells["ID"].Value.ToString();

                                string json = ClientIO.Util_Tables.GetJson("InquiryT", Convert.ToInt32(idr));
                                InquiryT ot = JsonConvert.DeserializeObject<InquiryT>(json);

                                //** Os.svoja dopyt -> hlad. moju ponuku na dopyt
                                json = ClientIO.Util_Tables.GetJson("OfferT", " where id_inquiry = " + Convert.ToInt32(idr) + ((ot.my) ? "" : " and my = 1 "));
                                OfferT oot = JsonConvert.DeserializeObject<OfferT>(json);

                                chat.id_client_question = ot.id_user;
                                chat.My_Request = ot.my;
                                chat.TType = 3;

                                // The offer id is used only when GetJson returned text; with no
                                // matching offer IdOffer is null.
                                chat.IdOffer = (!String.IsNullOrEmpty(json)) ? (int?)oot.id : null; //** ponuka
                                chat.Two_chat = true;
                                chat.IdClient = SessionID.user.id;
                                chat.IdRequest = int.Parse(idr);

                                // fresh_menu takes the bold state of the CHAT cell's font, and
                                // stays unset when that cell has no font of its own.
                                if (go.Rows[e.RowIndex].Cells["CHAT"].Style.Font != null) chat.fresh_menu = go.Rows[e.RowIndex].Cells["CHAT"].Style.Font.Bold;
                                chat.ShowDialog(this);
                                chat.Dispose();

                            }

                            // The bold state of the CHAT cell is handed to the chat before it
                            // opens modally.
                            if (go.Rows[e.RowIndex].Cells["CHAT"].Style.Font != null) chat.fresh_menu = go.Rows[e.RowIndex].Cells["CHAT"].Style.Font.Bold;
                            chat.ShowDialog(this);
                            chat.Dispose();

                        }
            }
        }

        /// <summary>
        /// Same header toggle and CHAT cell test as the offer grid's click handler, with different
        /// chat settings in each branch.
        /// </summary>
        private void dataGridViewInquiry_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView go = (DataGridView)sender;
            if (e.RowIndex.Equals(-1))
            {
                if (go.Columns[e.ColumnIndex].Name == "SELECT")
                {
                    bool t = true;
                    if (go.CurrentRow != null)
                        go.CurrentCell = go.Rows[go.CurrentRow.Index].Cells[0];
                    foreach (DataGridViewRow r in go.Rows)
                        if (r.Cells[go.ColumnCount - 1].GetType() == typeof(DataGridViewCheckBoxCell))  //* Column
                        {
                            t = (bool)r.Cells[go.ColumnCount - 1].Value;
                            break;
                        }
                    foreach (DataGridViewRow r in go.Rows)
                        if (r.Cells[go.ColumnCount - 1].GetType() == typeof(DataGridViewCheckBoxCell))
                        {
                            ((DataGridViewCheckBoxCell)r.Cells[go.ColumnCount - 1]).Value = !t;
                        }
                }
                if (go.Columns[e.ColumnIndex].Name == "S") { return; }
            }
            else
            {
                if (e.RowIndex < 0) return;
                string idr = go.Rows[e.RowIndex].Cells["ID"].Value.ToString();
                string name = go.Columns[e.ColumnIndex].Name;
                if (name == "CHAT") if (go.Rows[e.RowIndex].Cells["CHAT"].Tag != null) if (go.Rows[e.RowIndex].Cells["CHAT"].Tag.ToString() == "BUTTON")
                        {
                            ChatC chat = new ChatC();
                            chat.mnu = mnu;
                            chat.tab = tab;
                            if (tabTransport.SelectedIndex.Equals(0))
                            {
                                string json = ClientIO.Util_Tables.GetJson("OfferT", Convert.ToInt32(idr));
                                OfferT ot = JsonConvert.DeserializeObject<OfferT>(json);
                                chat.My_Offer = ot.my;
                                chat.TType = 3;
                                chat.IdClient = SessionID.user.id;

                                // For the user's own offer id_client_question is left unset and
                                // IdRequest is cleared.
                                if (!ot.my) chat.id_client_question = ot.id_user;

                                chat.IdOffer = int.Parse(idr);
                                chat.IdRequest = null;
                            }
                            else
                            {
                                string json = ClientIO.Util_Tables.GetJson("InquiryT", Convert.ToInt32(idr));
                                InquiryT ot = JsonConvert.DeserializeObject<InquiryT>(json);

                                //** Ak som si dal ponuku a hlad. ponuku na dopyt moj 
                                json = ClientIO.Util_Tables.GetJson("OfferT", " where id_inquiry = " + Convert.ToInt32(idr) +" and my = 1 ");
                                OfferT oot = JsonConvert.DeserializeObject<OfferT>(json);
                                //********************************
                                json = ClientIO.Util_Tables.GetJson("InquiryT", " where id = " + Convert.ToInt32(idr));
                                InquiryT dot = JsonConvert.DeserializeObject<InquiryT>(json);
                                //****************
                                chat.My_Request = ot.my;
                                
                                chat.TType = 3;
                                chat.IdClient = SessionID.user.id; 
                                
                                //** Ak sa niekto opyta na moj dopyt tak id_client je ten co sa pyta
                                if (!dot.my) if(oot!=null) chat.id_client_question = dot.id_user;
                                else chat.id_client_question = dot.id_user; 
                                
                                // IdOffer is null for the user's own inquiry or when no own offer
                                // was found; otherwise it is that offer's id.
                                chat.IdOffer = (ot.my) ? null : (oot==null)? null: (int?)oot.id; //** ponuka
                                
                                chat.IdRequest = int.Parse(idr);
                                chat.Two_chat = true;

                            }
                            if (go.Rows[e.RowIndex].Cells["CHAT"].Style.Font != null) chat.fresh_menu = go.Rows[e.RowIndex].Cells["CHAT"].Style.Font.Bold;
                            chat.ShowDialog(this);
                            chat.Dispose();
                        }
            }
        }

        //######################################################
        // Obnova sirok stplcov
        private void buttIreset_Click(object sender, MouseEventArgs e)
        {
            // Wired to MouseUp of both reset buttons; the grid is the first DataGridView among the
            // controls of the button's tab page.
            object o = null; MouseEventArgs eb = e;
            foreach (var c in ((TabPage)((Button)sender).Parent).Controls) { if (c.GetType() == typeof(System.Windows.Forms.DataGridView)) { o = (DataGridView)c; break; } }
            
            // The left button sizes each column to fit all its cells; any other button shrinks
            // each column to its MinimumWidth.
            if (eb.Button == MouseButtons.Left) 
                foreach (DataGridViewColumn dgv_c in ((DataGridView)o).Columns) { ((DataGridView)o).AutoResizeColumn(dgv_c.Index, DataGridViewAutoSizeColumnMode.AllCells); }
                else
                foreach (DataGridViewColumn dgv_c in ((DataGridView)o).Columns) { dgv_c.Width = dgv_c.MinimumWidth; }
        }

        /// <summary>
        /// FormClosing, FormClosed and MenuTDeactivate all store the layouts of the grids inside
        /// tabTransport.
        /// </summary>
        private void MenuT_FormClosing(object sender, FormClosingEventArgs e)
        {
            Util_Tables.SaveLayoutDatagrids(tabTransport);
        }

        private void MenuT_Load(object sender, EventArgs e)
        {
            // Opens cities.db only when the file exists. Db.ConCities is a shared static
            // connection, so one already open is reused and a null or closed one is replaced by a
            // new open connection; Version=3 selects the SQLite 3 file format.
            Util_Tables.LoadLayoutDatagrids(tabTransport);
            string cspath = Path.Combine(DatabasePathName.Path, @"cities.db");
            if (File.Exists(cspath))
            {
                if (Db.ConCities == null || Db.ConCities.State != ConnectionState.Open)
                {
                    string cs = string.Format(@"Data Source={0};Version=3;", cspath);
                    Db.ConCities = new System.Data.SQLite.SQLiteConnection(cs);
                    Db.ConCities.Open();
                }
            }
            
        }
        
        /// <summary>
        /// Nothing is printed from an empty grid; otherwise PdfPrint gets the current tab's grid,
        /// an empty filter list and type 21 for offers or 22 for inquiries.
        /// </summary>
        private void buttPRINT_Click(object sender, EventArgs e)
        {
            if (tabTransport.SelectedIndex == 0)
            {
                if (dataGridViewOffer.RowCount < 1) return;
                PdfPrint r = new PdfPrint();
                List<String> lfil = new List<String>();
                r.FilterList = lfil;
                r.Gobject = dataGridViewOffer;
                r.Type = 21;
                r.ShowDialog();
                r.Dispose();
            }
            else
            {
                if (dataGridViewInquiry.RowCount < 1) return;
                PdfPrint r = new PdfPrint();
                List<String> lfil = new List<String>();
                r.FilterList = lfil;
                r.Gobject = dataGridViewInquiry;
                r.Type = 22;
                r.ShowDialog();
                r.Dispose();
            }
        }
        /// <summary>
        /// Deleting needs a logged-in session; the class name sent to the server follows the
        /// selected tab.
        /// </summary>
        private void buttDEL_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(SessionID.session_id))
            {
                MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                MessageBox.Show(Msgs.AvailableLoginText, Msgs.AvailableLoginTitle);
            }
            else
            {
                DataGridView go;
                ObjectDelete st = new ObjectDelete();
                if (tabTransport.SelectedIndex == 0)
                {
                    go = dataGridViewOffer;
                    st.trieda = "OfferT";
                }
                else
                {
                    go = dataGridViewInquiry;
                    st.trieda = "InquiryT";
                }

                foreach (DataGridViewRow r in go.Rows)
                {
                    if (r.Cells[go.ColumnCount - 1].GetType() == typeof(DataGridViewCheckBoxCell))
                    {
                        // Only rows whose last cell is a checkbox with a non-null value that
                        // formats as true are collected, and their ID cell is unboxed to int.
                        if (r.Cells[go.ColumnCount - 1].Value != null && (bool)((DataGridViewCheckBoxCell)r.Cells[go.ColumnCount - 1]).FormattedValue)
                        {
                            int row = r.Index;
                            st.objekt.Add((int)go.Rows[row].Cells["ID"].Value);
                        }
                    }
                }

                MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                // With nothing checked the user is asked to select rows and nothing is sent.
                if (st.objekt.Count > 0)
                {
                    DialogResult dr = MessageBox.Show("Deleted records?", "", MessageBoxButtons.OKCancel);
                    if (dr == DialogResult.OK)
                    {

                        // Deletion goes only through the server; offline, a message is shown and
                        // the method returns before any refresh.
                        if (Program.CONNECTED)
                        {
                            if (tabTransport.SelectedIndex == 0)
                            {
                                var bro = new ObjectResponse<OfferT>();
                                bro = new ClientIO.C_ObjectDelete<OfferT>().ObjectDelete(st);
                                if (bro.result) { };
                            }
                            else
                            {
                                var bro = new ObjectResponse<InquiryT>();
                                bro = new ClientIO.C_ObjectDelete<InquiryT>().ObjectDelete(st);
                                if (bro.result) { };
                            }
                        }
                        else { MessageBox.Show("In offline mode is not supported update"); return; }


                        // After the server call, the reload is requested through mnu for tab
                        // rather than through this form's own Rerfresh_dataGridView.
                        mnu.Rerfresh_dataGridView(tab);
                    }
                }
                else
                {
                    DialogResult drr = MessageBox.Show("Select the items you want to delete", "", MessageBoxButtons.OK);                    
                }

            }
        }

        private void MenuT_FormClosed(object sender, FormClosedEventArgs e)
        {
           // Same save as on FormClosing, run again once the form has closed.
           Util_Tables.SaveLayoutDatagrids(tabTransport);
            
        }

        public void MenuTDeactivate()
        {
            Util_Tables.SaveLayoutDatagrids(tabTransport);
        }

        /// <summary>
        /// Controls created and wired in InitializeComponent.
        /// </summary>
        private TabControl tabTransport;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private Button buttPRINT;
        private Button buttADD;
        private Button buttDEL;
        private DataGridView dataGridViewOffer;
        private DataGridView dataGridViewInquiry;
        private ComboBox comboO_KOT;
        private ComboBox comboI_KOT;
        private Label label1;
        private Label label2;
        private ComboBox comboO_RegionS;
        private ComboBox comboO_ContryS;
        private ComboBox comboO_CityS;
        private ComboBox comboO_ZipS;
        private ComboBox comboO_ZipD;
        private ComboBox comboO_CityD;
        private ComboBox comboO_RegionD;
        private ComboBox comboO_ContryD;
        private ComboBox comboI_ZipD;
        private ComboBox comboI_CityD;
        private ComboBox comboI_RegionD;
        private ComboBox comboI_ContryD;
        private ComboBox comboI_ZipS;
        private ComboBox comboI_CityS;
        private ComboBox comboI_RegionS;
        private ComboBox comboI_ContryS;
        private Label label3;
        private Label label4;
        private ComboBox comboOAction;
        private ComboBox comboIAction;
        private Button buttOreset;
        private Button buttIreset;
        private Label labelOff;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// components is never assigned in InitializeComponent, so in this class only base.Dispose
        /// releases resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds both tab pages. Every filter and action combo raises SelectionChangeCommitted to
        /// combo_SelectionChangeCommitted, both reset buttons send MouseUp to buttIreset_Click, and
        /// both grids share dataGridViewOI_CellFormatting. Grids start with ScrollBars.None, which
        /// Rerfresh_dataGridView changes to Both only when it stops a running loader.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabTransport = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.buttOreset = new System.Windows.Forms.Button();
            this.comboOAction = new System.Windows.Forms.ComboBox();
            this.comboO_CityD = new System.Windows.Forms.ComboBox();
            this.comboO_RegionD = new System.Windows.Forms.ComboBox();
            this.comboO_ContryD = new System.Windows.Forms.ComboBox();
            this.comboO_ZipS = new System.Windows.Forms.ComboBox();
            this.comboO_CityS = new System.Windows.Forms.ComboBox();
            this.comboO_RegionS = new System.Windows.Forms.ComboBox();
            this.comboO_ContryS = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.comboO_KOT = new System.Windows.Forms.ComboBox();
            this.dataGridViewOffer = new System.Windows.Forms.DataGridView();
            this.comboO_ZipD = new System.Windows.Forms.ComboBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.buttIreset = new System.Windows.Forms.Button();
            this.comboIAction = new System.Windows.Forms.ComboBox();
            this.comboI_ZipD = new System.Windows.Forms.ComboBox();
            this.comboI_CityD = new System.Windows.Forms.ComboBox();
            this.comboI_RegionD = new System.Windows.Forms.ComboBox();
            this.comboI_ContryD = new System.Windows.Forms.ComboBox();
            this.comboI_ZipS = new System.Windows.Forms.ComboBox();
            this.comboI_CityS = new System.Windows.Forms.ComboBox();
            this.comboI_RegionS = new System.Windows.Forms.ComboBox();
            this.comboI_ContryS = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.comboI_KOT = new System.Windows.Forms.ComboBox();
            this.dataGridViewInquiry = new System.Windows.Forms.DataGridView();
            this.buttPRINT = new System.Windows.Forms.Button();
            this.buttADD = new System.Windows.Forms.Button();
            this.buttDEL = new System.Windows.Forms.Button();
            this.labelOff = new System.Windows.Forms.Label();
            this.tabTransport.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOffer)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInquiry)).BeginInit();
            this.SuspendLayout();
            // 
            // tabTransport
            // 
            this.tabTransport.Controls.Add(this.tabPage1);
            this.tabTransport.Controls.Add(this.tabPage2);
            this.tabTransport.Location = new System.Drawing.Point(12, 12);
            this.tabTransport.Name = "tabTransport";
            this.tabTransport.SelectedIndex = 0;
            this.tabTransport.Size = new System.Drawing.Size(968, 404);
            this.tabTransport.TabIndex = 0;
            this.tabTransport.Tag = "0";
            this.tabTransport.SelectedIndexChanged += new System.EventHandler(this.tabTransport_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.buttOreset);
            this.tabPage1.Controls.Add(this.comboOAction);
            this.tabPage1.Controls.Add(this.comboO_CityD);
            this.tabPage1.Controls.Add(this.comboO_RegionD);
            this.tabPage1.Controls.Add(this.comboO_ContryD);
            this.tabPage1.Controls.Add(this.comboO_ZipS);
            this.tabPage1.Controls.Add(this.comboO_CityS);
            this.tabPage1.Controls.Add(this.comboO_RegionS);
            this.tabPage1.Controls.Add(this.comboO_ContryS);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.comboO_KOT);
            this.tabPage1.Controls.Add(this.dataGridViewOffer);
            this.tabPage1.Controls.Add(this.comboO_ZipD);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(960, 378);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "OFFERS";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // buttOreset
            // 
            this.buttOreset.FlatAppearance.BorderSize = 0;
            this.buttOreset.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttOreset.Location = new System.Drawing.Point(836, 43);
            this.buttOreset.Name = "buttOreset";
            this.buttOreset.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.buttOreset.Size = new System.Drawing.Size(94, 16);
            this.buttOreset.TabIndex = 98;
            this.buttOreset.TabStop = false;
            this.buttOreset.Text = "Column size reset";
            this.buttOreset.UseCompatibleTextRendering = true;
            this.buttOreset.UseVisualStyleBackColor = true;
            this.buttOreset.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttIreset_Click);
            // 
            // comboOAction
            // 
            this.comboOAction.FormattingEnabled = true;
            this.comboOAction.Items.AddRange(new object[] {
            "ALL",
            "MY",
            "NOT MY"});
            this.comboOAction.Location = new System.Drawing.Point(6, 15);
            this.comboOAction.Name = "comboOAction";
            this.comboOAction.Size = new System.Drawing.Size(52, 21);
            this.comboOAction.TabIndex = 97;
            this.comboOAction.Tag = "NEW CHAT";
            this.comboOAction.Text = "ALL";
            this.comboOAction.SelectionChangeCommitted += new System.EventHandler(this.combo_SelectionChangeCommitted);
            // 
            // comboO_CityD
            // 
            this.comboO_CityD.FormattingEnabled = true;
            this.comboO_CityD.Items.AddRange(new object[] {
            "<CITY>"});
            this.comboO_CityD.Location = new System.Drawing.Point(659, 28);
            this.comboO_CityD.Name = "comboO_CityD";
            this.comboO_CityD.Size = new System.Drawing.Size(162, 21);
            this.comboO_CityD.TabIndex = 95;
            this.comboO_CityD.Text = "<CITY>";
            this.comboO_CityD.SelectionChangeCommitted += new System.EventHandler(this.combo_SelectionChangeCommitted);
            // 
            // comboO_RegionD
            // 
            this.comboO_RegionD.FormattingEnabled = true;
            this.comboO_RegionD.Items.AddRange(new object[] {
            "<REGION>"});
            this.comboO_RegionD.Location = new System.Drawing.Point(480, 28);
            this.comboO_RegionD.Name = "comboO_RegionD";
            this.comboO_RegionD.Size = new System.Drawing.Size(173, 21);
            this.comboO_RegionD.TabIndex = 94;
            this.comboO_RegionD.Text = "<REGION>";
            this.comboO_RegionD.SelectionChangeCommitted += new System.EventHandler(this.combo_SelectionChangeCommitted);
            // 
            // comboO_ContryD
            // 
            this.comboO_ContryD.FormattingEnabled = true;
            this.comboO_ContryD.Items.AddRange(new object[] {
            "<COUNTRY>"});
            this.comboO_ContryD.Location = new System.Drawing.Point(319, 28);
            this.comboO_ContryD.Name = "comboO_ContryD";
            this.comboO_ContryD.Size = new System.Drawing.Size(156, 21);
            this.comboO_ContryD.TabIndex = 93;
            this.comboO_ContryD.Text = "<COUNTRY>";
            this.comboO_ContryD.SelectionChangeCommitted += new System.EventHandler(this.combo_SelectionChangeCommitted);
            // 
            // comboO_ZipS
            // 
            this.comboO_ZipS.FormattingEnabled = true;
            this.comboO_ZipS.Items.AddRange(new object[] {
            "<ZIP>"});
            this.comboO_ZipS.Location = new System.Drawing.Point(827, 4);
            this.comboO_ZipS.Name = "comboO_ZipS";
            this.comboO_ZipS.Size = new System.Drawing.Size(77, 21);
            this.comboO_ZipS.TabIndex = 92;
            this.comboO_ZipS.Text = "<ZIP>";
            this.comboO_ZipS.SelectionChangeCommitted += new System.EventHandler(this.combo_SelectionChangeCommitted);
            // 
            // comboO_CityS
            // 
            this.comboO_CityS.FormattingEnabled = true;
            this.comboO_CityS.Items.AddRange(new object[] {
            "<CITY>"});
            this.comboO_CityS.Location = new System.Drawing.Point(659, 4);
            this.comboO_CityS.Name = "comboO_CityS";
            this.comboO_CityS.Size = new System.Drawing.Size(162, 21);
            this.comboO_CityS.TabIndex = 91;
            this.comboO_CityS.Text = "<CITY>";
            this.comboO_CityS.SelectionChangeCommitted += new System.EventHandler(this.combo_SelectionChangeCommitted);
            // 
            // comboO_RegionS
            // 
            this.comboO_RegionS.FormattingEnabled = true;
            this.comboO_RegionS.Items.AddRange(new object[] {
            "<REGION>"});
            this.comboO_RegionS.Location = new System.Drawing.Point(480, 4);
            this.comboO_RegionS.Name = "comboO_RegionS";
            this.comboO_RegionS.Size = new System.Drawing.Size(173, 21);
            this.comboO_RegionS.TabIndex = 90;
            this.comboO_RegionS.Text = "<REGION>";
            this.comboO_RegionS.SelectionChangeCommitted += new System.EventHandler(this.combo_SelectionChangeCommitted);
            // 
            // comboO_ContryS
            // 
            this.comboO_ContryS.FormattingEnabled = true;
            this.comboO_ContryS.Items.AddRange(new object[] {
            "<COUNTRY>"});
            this.comboO_ContryS.Location = new System.Drawing.Point(319, 4);
            this.comboO_ContryS.Name = "comboO_ContryS";
            this.comboO_ContryS.Size = new System.Drawing.Size(156, 21);
            this.comboO_ContryS.TabIndex = 89;
            this.comboO_ContryS.Text = "<COUNTRY>";
            this.comboO_ContryS.SelectionChangeCommitted += new System.EventHandler(this.combo_SelectionChangeCommitted);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(225, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 88;
            this.label2.Text = "Destination";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(225, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 87;
            this.label1.Text = "Place of loading";
            // 
            // comboO_KOT
            // 
            this.comboO_KOT.FormattingEnabled = true;
            this.comboO_KOT.Location = new System.Drawing.Point(66, 15);
            this.comboO_KOT.Name = "comboO_KOT";
            this.comboO_KOT.Size = new System.Drawing.Size(151, 21);
            this.comboO_KOT.TabIndex = 86;
            this.comboO_KOT.Text = "<KIND OF TRANSPORT>";
            this.comboO_KOT.SelectionChangeCommitted += new System.EventHandler(this.combo_SelectionChangeCommitted);
            // 
            // dataGridViewOffer
            // 
            this.dataGridViewOffer.AllowUserToAddRows = false;
            this.dataGridViewOffer.AllowUserToDeleteRows = false;
            this.dataGridViewOffer.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.dataGridViewOffer.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.dataGridViewOffer.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewOffer.Location = new System.Drawing.Point(0, 52);
            this.dataGridViewOffer.MultiSelect = false;
            this.dataGridViewOffer.Name = "dataGridViewOffer";
            this.dataGridViewOffer.RowHeadersVisible = false;
            this.dataGridViewOffer.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dataGridViewOffer.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewOffer.Size = new System.Drawing.Size(930, 326);
            this.dataGridViewOffer.TabIndex = 2;
            this.dataGridViewOffer.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewOffer_CellClick);
            this.dataGridViewOffer.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewOI_CellFormatting);
            this.dataGridViewOffer.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewOffer_CellMouseDoubleClick);
            // 
            // comboO_ZipD
            // 
            this.comboO_ZipD.FormattingEnabled = true;
            this.comboO_ZipD.Items.AddRange(new object[] {
            "<ZIP>"});
            this.comboO_ZipD.Location = new System.Drawing.Point(827, 28);
            this.comboO_ZipD.Name = "comboO_ZipD";
            this.comboO_ZipD.Size = new System.Drawing.Size(77, 21);
            this.comboO_ZipD.TabIndex = 96;
            this.comboO_ZipD.Text = "<ZIP>";
            this.comboO_ZipD.SelectionChangeCommitted += new System.EventHandler(this.combo_SelectionChangeCommitted);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.buttIreset);
            this.tabPage2.Controls.Add(this.comboIAction);
            this.tabPage2.Controls.Add(this.comboI_ZipD);
            this.tabPage2.Controls.Add(this.comboI_CityD);
            this.tabPage2.Controls.Add(this.comboI_RegionD);
            this.tabPage2.Controls.Add(this.comboI_ContryD);
            this.tabPage2.Controls.Add(this.comboI_ZipS);
            this.tabPage2.Controls.Add(this.comboI_CityS);
            this.tabPage2.Controls.Add(this.comboI_RegionS);
            this.tabPage2.Controls.Add(this.comboI_ContryS);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Controls.Add(this.comboI_KOT);
            this.tabPage2.Controls.Add(this.dataGridViewInquiry);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(960, 378);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "INQUIRIES";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // buttIreset
            // 
            this.buttIreset.FlatAppearance.BorderSize = 0;
            this.buttIreset.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttIreset.Location = new System.Drawing.Point(836, 43);
            this.buttIreset.Name = "buttIreset";
            this.buttIreset.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.buttIreset.Size = new System.Drawing.Size(94, 16);
            this.buttIreset.TabIndex = 108;
            this.buttIreset.TabStop = false;
            this.buttIreset.Text = "Column size reset";
            this.buttIreset.UseCompatibleTextRendering = true;
            this.buttIreset.UseVisualStyleBackColor = true;
            this.buttIreset.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttIreset_Click);
            // 
            // comboIAction
            // 
            this.comboIAction.FormattingEnabled = true;
            this.comboIAction.Items.AddRange(new object[] {
            "ALL",
            "MY",
            "NOT MY"});
            this.comboIAction.Location = new System.Drawing.Point(6, 15);
            this.comboIAction.Name = "comboIAction";
            this.comboIAction.Size = new System.Drawing.Size(52, 21);
            this.comboIAction.TabIndex = 107;
            this.comboIAction.Tag = "NEW CHAT";
            this.comboIAction.Text = "ALL";
            this.comboIAction.SelectionChangeCommitted += new System.EventHandler(this.combo_SelectionChangeCommitted);
            // 
            // comboI_ZipD
            // 
            this.comboI_ZipD.FormattingEnabled = true;
            this.comboI_ZipD.Items.AddRange(new object[] {
            "<ZIP>"});
            this.comboI_ZipD.Location = new System.Drawing.Point(827, 28);
            this.comboI_ZipD.Name = "comboI_ZipD";
            this.comboI_ZipD.Size = new System.Drawing.Size(77, 21);
            this.comboI_ZipD.TabIndex = 106;
            this.comboI_ZipD.Text = "<ZIP>";
            this.comboI_ZipD.SelectionChangeCommitted += new System.EventHandler(this.combo_SelectionChangeCommitted);
            // 
            // comboI_CityD
            // 
            this.comboI_CityD.FormattingEnabled = true;
            this.comboI_CityD.Items.AddRange(new object[] {
            "<CITY>"});
            this.comboI_CityD.Location = new System.Drawing.Point(659, 28);
            this.comboI_CityD.Name = "comboI_CityD";
            this.comboI_CityD.Size = new System.Drawing.Size(162, 21);
            this.comboI_CityD.TabIndex = 105;
            this.comboI_CityD.Text = "<CITY>";
            this.comboI_CityD.SelectionChangeCommitted += new System.EventHandler(this.combo_SelectionChangeCommitted);
            // 
            // comboI_RegionD
            // 
            this.comboI_RegionD.FormattingEnabled = true;
            this.comboI_RegionD.Items.AddRange(new object[] {
            "<REGION>"});
            this.comboI_RegionD.Location = new System.Drawing.Point(480, 28);
            this.comboI_RegionD.Name = "comboI_RegionD";
            this.comboI_RegionD.Size = new System.Drawing.Size(173, 21);
            this.comboI_RegionD.TabIndex = 104;
            this.comboI_RegionD.Text = "<REGION>";
            this.comboI_RegionD.SelectionChangeCommitted += new System.EventHandler(this.combo_SelectionChangeCommitted);
            // 
            // comboI_ContryD
            // 
            this.comboI_ContryD.FormattingEnabled = true;
            this.comboI_ContryD.Items.AddRange(new object[] {
            "<COUNTRY>"});
            this.comboI_ContryD.Location = new System.Drawing.Point(319, 28);
            this.comboI_ContryD.Name = "comboI_ContryD";
            this.comboI_ContryD.Size = new System.Drawing.Size(156, 21);
            this.comboI_ContryD.TabIndex = 103;
            this.comboI_ContryD.Text = "<COUNTRY>";
            this.comboI_ContryD.SelectionChangeCommitted += new System.EventHandler(this.combo_SelectionChangeCommitted);
            // 
            // comboI_ZipS
            // 
            this.comboI_ZipS.FormattingEnabled = true;
            this.comboI_ZipS.Items.AddRange(new object[] {
            "<ZIP>"});
            this.comboI_ZipS.Location = new System.Drawing.Point(827, 4);
            this.comboI_ZipS.Name = "comboI_ZipS";
            this.comboI_ZipS.Size = new System.Drawing.Size(77, 21);
            this.comboI_ZipS.TabIndex = 102;
            this.comboI_ZipS.Text = "<ZIP>";
            this.comboI_ZipS.SelectionChangeCommitted += new System.EventHandler(this.combo_SelectionChangeCommitted);
            // 
            // comboI_CityS
            // 
            this.comboI_CityS.FormattingEnabled = true;
            this.comboI_CityS.Items.AddRange(new object[] {
            "<CITY>"});
            this.comboI_CityS.Location = new System.Drawing.Point(659, 4);
            this.comboI_CityS.Name = "comboI_CityS";
            this.comboI_CityS.Size = new System.Drawing.Size(162, 21);
            this.comboI_CityS.TabIndex = 101;
            this.comboI_CityS.Text = "<CITY>";
            this.comboI_CityS.SelectionChangeCommitted += new System.EventHandler(this.combo_SelectionChangeCommitted);
            // 
            // comboI_RegionS
            // 
            this.comboI_RegionS.FormattingEnabled = true;
            this.comboI_RegionS.Items.AddRange(new object[] {
            "<REGION>"});
            this.comboI_RegionS.Location = new System.Drawing.Point(480, 4);
            this.comboI_RegionS.Name = "comboI_RegionS";
            this.comboI_RegionS.Size = new System.Drawing.Size(173, 21);
            this.comboI_RegionS.TabIndex = 100;
            this.comboI_RegionS.Text = "<REGION>";
            this.comboI_RegionS.SelectionChangeCommitted += new System.EventHandler(this.combo_SelectionChangeCommitted);
            // 
            // comboI_ContryS
            // 
            this.comboI_ContryS.FormattingEnabled = true;
            this.comboI_ContryS.Items.AddRange(new object[] {
            "<COUNTRY>"});
            this.comboI_ContryS.Location = new System.Drawing.Point(319, 4);
            this.comboI_ContryS.Name = "comboI_ContryS";
            this.comboI_ContryS.Size = new System.Drawing.Size(156, 21);
            this.comboI_ContryS.TabIndex = 99;
            this.comboI_ContryS.Text = "<COUNTRY>";
            this.comboI_ContryS.SelectionChangeCommitted += new System.EventHandler(this.combo_SelectionChangeCommitted);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(225, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 13);
            this.label3.TabIndex = 98;
            this.label3.Text = "Destination";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(225, 6);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(83, 13);
            this.label4.TabIndex = 97;
            this.label4.Text = "Place of loading";
            // 
            // comboI_KOT
            // 
            this.comboI_KOT.FormattingEnabled = true;
            this.comboI_KOT.Location = new System.Drawing.Point(66, 15);
            this.comboI_KOT.Name = "comboI_KOT";
            this.comboI_KOT.Size = new System.Drawing.Size(151, 21);
            this.comboI_KOT.TabIndex = 87;
            this.comboI_KOT.Text = "<KIND OF TRANSPORT>";
            this.comboI_KOT.SelectionChangeCommitted += new System.EventHandler(this.combo_SelectionChangeCommitted);
            // 
            // dataGridViewInquiry
            // 
            this.dataGridViewInquiry.AllowUserToAddRows = false;
            this.dataGridViewInquiry.AllowUserToDeleteRows = false;
            this.dataGridViewInquiry.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.dataGridViewInquiry.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.dataGridViewInquiry.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewInquiry.Location = new System.Drawing.Point(0, 52);
            this.dataGridViewInquiry.MultiSelect = false;
            this.dataGridViewInquiry.Name = "dataGridViewInquiry";
            this.dataGridViewInquiry.RowHeadersVisible = false;
            this.dataGridViewInquiry.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dataGridViewInquiry.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewInquiry.Size = new System.Drawing.Size(930, 326);
            this.dataGridViewInquiry.TabIndex = 1;
            this.dataGridViewInquiry.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewInquiry_CellClick);
            this.dataGridViewInquiry.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewOI_CellFormatting);
            this.dataGridViewInquiry.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewInquiry_CellMouseDoubleClick);
            // 
            // buttPRINT
            // 
            this.buttPRINT.Location = new System.Drawing.Point(661, 432);
            this.buttPRINT.Name = "buttPRINT";
            this.buttPRINT.Size = new System.Drawing.Size(65, 40);
            this.buttPRINT.TabIndex = 101;
            this.buttPRINT.Text = "PRINT";
            this.buttPRINT.UseVisualStyleBackColor = true;
            this.buttPRINT.Click += new System.EventHandler(this.buttPRINT_Click);
            // 
            // buttADD
            // 
            this.buttADD.Location = new System.Drawing.Point(588, 432);
            this.buttADD.Name = "buttADD";
            this.buttADD.Size = new System.Drawing.Size(65, 40);
            this.buttADD.TabIndex = 100;
            this.buttADD.Text = "ADD";
            this.buttADD.UseVisualStyleBackColor = true;
            this.buttADD.Click += new System.EventHandler(this.buttADD_Click);
            // 
            // buttDEL
            // 
            this.buttDEL.Location = new System.Drawing.Point(732, 432);
            this.buttDEL.Name = "buttDEL";
            this.buttDEL.Size = new System.Drawing.Size(75, 40);
            this.buttDEL.TabIndex = 99;
            this.buttDEL.Text = "DELETE SELECTED";
            this.buttDEL.UseVisualStyleBackColor = true;
            this.buttDEL.Click += new System.EventHandler(this.buttDEL_Click);
            // 
            // labelOff
            // 
            this.labelOff.AutoSize = true;
            this.labelOff.Font = new System.Drawing.Font("Arial Narrow", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelOff.ForeColor = System.Drawing.Color.Red;
            this.labelOff.Location = new System.Drawing.Point(147, 14);
            this.labelOff.Name = "labelOff";
            this.labelOff.Size = new System.Drawing.Size(802, 16);
            this.labelOff.TabIndex = 102;
            this.labelOff.Text = "All transport prices bellow are only indicative prices! In case of your interest i" +
    "n final price contact the forwarder by CHAT, or place your concret inquiry!";
            // 
            // MenuT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(992, 495);
            this.Controls.Add(this.labelOff);
            this.Controls.Add(this.buttDEL);
            this.Controls.Add(this.buttPRINT);
            this.Controls.Add(this.buttADD);
            this.Controls.Add(this.tabTransport);
            this.MaximizeBox = false;
            this.Name = "MenuT";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MenuTransport";
            this.Load += new System.EventHandler(this.MenuT_Load);
            this.Shown += new System.EventHandler(this.MenuTransport_Shown);
            this.SizeChanged += new System.EventHandler(this.MenuTransport_SizeChanged);
            this.tabTransport.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOffer)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInquiry)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// Keeps the controls pinned to the right and bottom edges by subtracting fixed margins
        /// from the outer size. For a 1000 x 600 form: the tab control is 965 x 490, ADD, PRINT and
        /// DEL sit at x 752, 822 and 892 with y 526, and both grids are 955 x 410.
        /// </summary>
        private void MenuTransport_SizeChanged(object sender, EventArgs e)
        {
            tabTransport.Width = this.Width - 35;
            tabTransport.Height = this.Height - 110;

            buttADD.Location = new System.Drawing.Point(this.Width - 248, this.Height - 74);
            buttPRINT.Location = new System.Drawing.Point(this.Width - 178, this.Height - 74);
            buttDEL.Location = new System.Drawing.Point(this.Width - 108, this.Height - 74);

            // The reset buttons move only horizontally, to x = Width - 138, and keep their
            // designer Y.
            buttOreset.Location = new System.Drawing.Point(this.Width - 138, buttOreset.Location.Y);
            buttIreset.Location = new System.Drawing.Point(this.Width - 138, buttIreset.Location.Y);

                      
            dataGridViewOffer.Width = this.Width - 45;
            dataGridViewOffer.Height = this.Height - 190;


            dataGridViewInquiry.Width = this.Width - 45;
            dataGridViewInquiry.Height = this.Height - 190;            
        }
    }
}
