/*
 * Lets the main form open detail dialogs for concentrate inquiries, wine offers and concentrate
 * offers from grid rows, hide checked rows through the server, bind combo boxes and set up the
 * form. A detail method first looks at the clicked row's Tag. Rows tagged "M" ask the server
 * whether the object may be updated. Other rows are marked as read, either online or by queuing a
 * stack entry when offline, and the result is written to the local SQLite table. Every detail
 * method then reads the row's JSON from the local database, fills a modal dialog, shows it and
 * disposes it. The hide methods collect checked IDs, confirm with the user, then send each object
 * back with is_hidden set and refresh the grid tab on success.
 */
using ClientIO;
using ServerIO;
using StructuriesObjects;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Threading;
using System.Net;
using System;
namespace QuameLin
{
    public partial class Menu : Form
    {

        #region FormsInvitations

        #region RequestC
        /// <summary>
        /// Handles a cell event on a concentrate inquiry grid: prepares an InquiryC_Detail dialog,
        /// settles either its update right or the row's read state, loads the inquiry from the
        /// local requestc table and shows the dialog modally; tab is passed on so the dialog knows
        /// which tab it came from.
        /// </summary>
        public void RequestCDetail(object sender, DataGridViewCellEventArgs e, int tab)
        {
            DataGridView dataGridView = (DataGridView)sender;

            // RowIndex is -1 for a header click, so nothing opens in that case.
            if (e.RowIndex > -1)//not the header
            {
                InquiryC_Detail IDetail = new InquiryC_Detail();
                // The dialog gets this form and the tab number so it can call back into the menu.
                IDetail.mnu = this;
                IDetail.tab = tab;

                IDetail.IsChat = (dataGridView.Rows[e.RowIndex].Cells["CHAT"].Tag != null && dataGridView.Rows[e.RowIndex].Cells["CHAT"].Tag == ("BUTTON")) ? true : false;

                // The ID text is kept only for the dialog caption; the server request and the SQL
                // below read the same cell again as an int.
                string id = dataGridView.Rows[e.RowIndex].Cells["ID"].Value.ToString();

                // A row Tag of "M" selects the update-right branch; any other Tag takes the
                // read-marking branch, and the two are exclusive.
                if (dataGridView.Rows[e.RowIndex].Tag.Equals("M"))
                {
                    try
                    {
                        // The server decides can_update; offline it is forced to false, so the
                        // dialog opens read-only without a server round trip.
                        if (Program.CONNECTED)
                        {
                            CanUpdate cu = new CanUpdate();
                            cu.class_name = "RequestC";
                            cu.id_object = (int)dataGridView.Rows[e.RowIndex].Cells["ID"].Value;
                            ServerIO<CanUpdateResponse> tt = new ServerIO<CanUpdateResponse>();
                            CanUpdateResponse durs = tt.sendRequest(cu, null, null);
                            // When the server reports result false, can_update keeps whatever
                            // value the dialog already had.
                            if (durs.result)
                            {
                                IDetail.can_update = durs.can_update;
                            }
                        }
                        else IDetail.can_update = false;
                    }
                    catch (WebException webEx)
                    {
                        Exeptions.Msg("Error Server IO   " , webEx);
                    }

                }
                else
                {
                    //insert wasread 
                    if (SessionID.user != null)
                    {
                        int _idd = (int)dataGridView.Rows[e.RowIndex].Cells["ID"].Value;
                        // w carries the read time to store locally; it stays null when the server
                        // call fails or returns result false, so the local was_read column is then
                        // left alone.
                        DateTime? w;
                        w = null;

                        ObjectWasRead _obj = new ObjectWasRead();
                        _obj.trieda = "InquiryC";
                        // Converting the id to text and back yields the same number, e.g. 42
                        // becomes "42" and then 42 again.
                        int d = Convert.ToInt32(_idd.ToString());
                        _obj.objekt.Add(d);

                        //ulozeni do tabulky stack
                        Stack_WasRead stack = new Stack_WasRead();
                        stack.key = _idd;
                        stack.value = new WasRead(DateTime.UtcNow, false);

                        // The server call needs both a connection and a session; being connected
                        // without a session_id also takes the offline path and queues the entry.
                        if (Program.CONNECTED && SessionID.session_id != null)
                        {
                            try
                            {
                                C_ObjectWasRead<RequestC> _var = new C_ObjectWasRead<RequestC>();
                                ObjectWasReadResponse _dur = _var.ObjectWasRead(_obj);
                                // On success the server's was_read time is used for the local
                                // update; on failure Refresh only repaints this form and w stays
                                // null.
                                if (_dur.result)
                                {
                                    w = _dur.was_read;
                                }
                                else Refresh();
                            }
                            catch (WebException webEx)
                            {
                                Exeptions.Msg("Error Server IO   " , webEx);
                            }

                        }
                        else
                        {
                            // Offline, the entry goes to Util_Stack under the key
                            // "ObjectWasReadRequestC" for later handling, and the local row is
                            // marked read with the current UTC time.
                            Util_Stack _Sstack = new Util_Stack();
                            _Sstack.Stack_Add("ObjectWasReadRequestC", stack);

                            w = DateTime.UtcNow;
                        }

                        if (dataGridView.Rows[e.RowIndex].Cells[1].Value != "D") dataGridView.Rows[e.RowIndex].Cells[1].Value = "";
                        // Column 0 gets the picture that Util_State.GetPictureState picks from
                        // column 1's current text, so it reflects the column 1 value as changed on
                        // the line above.
                        if (dataGridView.Rows[e.RowIndex].Cells[0].Value != "") dataGridView.Rows[e.RowIndex].Cells[0].Value = new Util_State().GetPictureState(dataGridView.Rows[e.RowIndex].Cells[1].Value.ToString());
                        // Writes the read time into the local RequestC row; when w is null there
                        // is no write.
                        if (w.HasValue) new Util_Tables().SQLExeTable("update RequestC set was_read = @param1 WHERE id= @param2", w, _idd);
                    }
                }
                try
                {
                    string table = "requestc";
                    string sql;
                    // The table name is a fixed constant joined into the text, while the id goes
                    // in as the @id parameter.
                    sql = "SELECT DISTINCT id, json FROM " + table + " Where ID = @id";

                    using (SQLiteCommand sqlite_cmd = Db.ConC.CreateCommand())
                    {
                        sqlite_cmd.CommandText = sql;
                        sqlite_cmd.Parameters.AddWithValue("@id", dataGridView.Rows[e.RowIndex].Cells["ID"].Value);
                        // The reader is disposed by the using statement. If several rows came
                        // back, the last one would set the caption and data; with no row the
                        // dialog opens with no caption or data set here.
                        using (SQLiteDataReader sqlite_datareader = sqlite_cmd.ExecuteReader())
                        while (sqlite_datareader.Read())
                        {
                            string myreader = (string)sqlite_datareader["json"];
                            RequestC _RequestC = Newtonsoft.Json.JsonConvert.DeserializeObject<StructuriesObjects.RequestC>(myreader);
                            // Objects flagged my get a "MY" prefix in the caption, e.g. id 7 gives
                            // "MY CONCENTRATE INQUIRY ID:7".
                            if (_RequestC.my) IDetail.Text = "MY CONCENTRATE INQUIRY ID:" + id;
                            else IDetail.Text = "CONCENTRATE INQUIRY ID:" + id;
                            IDetail.SetRequestC(_RequestC);
                        }
                    }
                }
                catch (SQLiteException ex)
                {
                    Console.WriteLine(ex.ToString());
                }

                // ShowDialog blocks until the user closes the dialog.
                IDetail.ShowDialog(this);

                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // explicitly here.
                IDetail.Dispose();
            }
        }

        /// <summary>
        /// Hides the wine inquiries (RequestW) whose checkbox in the last grid column is ticked,
        /// after the user confirms, by sending each one to the server with is_hidden set to true.
        /// </summary>
        public void RequestsHidden(DataGridView dataGrid, int tab)
        {
            RequestWDelete _Hidden = new RequestWDelete();
            foreach (DataGridViewRow row in dataGrid.Rows)
            {
                // Only rows whose last cell is a checkbox count; rows with another cell type there
                // are skipped.
                if (row.Cells[dataGrid.ColumnCount - 1].GetType() == typeof(DataGridViewCheckBoxCell))
                {
                    // A null Value counts as unticked; otherwise the cell's FormattedValue is cast
                    // to bool to tell whether it is ticked.
                    if (row.Cells[dataGrid.ColumnCount - 1].Value != null && (bool)((DataGridViewCheckBoxCell)row.Cells[dataGrid.ColumnCount - 1]).FormattedValue)
                    {
                        int index = row.Index;
                        _Hidden.requestw_id.Add((int)dataGrid.Rows[index].Cells["ID"].Value);
                    }
                }
            }

            // Prepares centring on this form for the next message box, which is shown by either
            // branch below.
            MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
            if (_Hidden.requestw_id.Count > 0)
            {
                DialogResult _durs = MessageBox.Show("Deleted records?", "", MessageBoxButtons.OKCancel);
                if (_durs == DialogResult.OK)
                {
                    // Each ID is handled on its own: one server update, and a grid refresh on each
                    // success, so the grid may be reloaded once per item.
                    foreach (int _id in _Hidden.requestw_id)
                    {
                        // The full object is rebuilt from its locally stored JSON so the update
                        // carries every field, with only is_hidden changed.
                        string json = Util_Tables.GetJson("RequestW", _id);
                        RequestW r = Newtonsoft.Json.JsonConvert.DeserializeObject<StructuriesObjects.RequestW>(json);
                        r.is_hidden = true;

                        if (Program.CONNECTED)
                        {
                            try
                            {
                                // The class name string tells the server which type the object is
                                // and matches the generic type used for the call.
                                ObjectUpdate ou = new ObjectUpdate("RequestW", r);
                                C_ObjectUpdate<StructuriesObjects.RequestW> var = new C_ObjectUpdate<StructuriesObjects.RequestW>();
                                ObjectResponse<StructuriesObjects.RequestW> erzf = var.ObjectUpdate(ou);
                                if (erzf.result)
                                {
                                    Rerfresh_dataGridView(tab);
                                }
                            }
                            catch (WebException webEx)
                            {
                                Exeptions.Msg("Error Server IO   " , webEx);
                            }
                        }
                        else
                        {
                            MessageBox.Show("In offline mode is not supported update");
                            return;
                        }
                    }
                }
            }
            else
            {
                // With nothing ticked, the user is only told to select items and nothing is sent.
                DialogResult _durs = MessageBox.Show("Select the items you want to delete", "", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Same flow as RequestsHidden, applied to concentrate inquiries: ticked IDs go into
        /// RequestCDelete, and each RequestC is loaded from local JSON, marked hidden and sent to
        /// the server.
        /// </summary>
        public void RequestsCHidden(DataGridView dataGrid, int tab)
        {
            RequestCDelete _Hidden = new RequestCDelete();
            foreach (DataGridViewRow row in dataGrid.Rows)
            {
                if (row.Cells[dataGrid.ColumnCount - 1].GetType() == typeof(DataGridViewCheckBoxCell))
                {
                    if (row.Cells[dataGrid.ColumnCount - 1].Value != null && (bool)((DataGridViewCheckBoxCell)row.Cells[dataGrid.ColumnCount - 1]).FormattedValue)
                    {
                        int index = row.Index;
                        _Hidden.requestc_id.Add((int)dataGrid.Rows[index].Cells["ID"].Value);
                    }
                }
            }

            MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
            if (_Hidden.requestc_id.Count > 0)
            {
                DialogResult _durs = MessageBox.Show("Deleted records?", "", MessageBoxButtons.OKCancel);
                if (_durs == DialogResult.OK)
                {
                    foreach (int _id in _Hidden.requestc_id)
                    {
                        // The local RequestC JSON supplies the whole object; only is_hidden
                        // changes before the update is sent.
                        string json = Util_Tables.GetJson("RequestC", _id);
                        RequestC r = Newtonsoft.Json.JsonConvert.DeserializeObject<StructuriesObjects.RequestC>(json);
                        r.is_hidden = true;

                        if (Program.CONNECTED)
                        {
                            try
                            {
                                ObjectUpdate ou = new ObjectUpdate("RequestC", r);
                                C_ObjectUpdate<StructuriesObjects.RequestC> var = new C_ObjectUpdate<StructuriesObjects.RequestC>();
                                ObjectResponse<StructuriesObjects.RequestC> erzf = var.ObjectUpdate(ou);
                                if (erzf.result)
                                {
                                    // A refresh follows each successful update, not just the last
                                    // one.
                                    Rerfresh_dataGridView(tab);
                                }
                            }
                            catch (WebException webEx)
                            {
                                Exeptions.Msg("Error Server IO   " , webEx);
                            }
                        }
                        else
                        {
                            // Offline hiding is refused; the method stops at the first item it
                            // meets while offline.
                            MessageBox.Show("In offline mode is not supported update");
                            return;
                        }
                    }
                }
            }
            else
            {
                DialogResult _durs = MessageBox.Show("Select the items you want to delete", "", MessageBoxButtons.OK);
            }
        }
        #endregion

        #region OffersW
        /// <summary>
        /// Opens the wine offer dialog (OfferW_Detail) for a clicked row, using the same
        /// update-right or read-marking flow as RequestCDetail, and also passes the wine colour and
        /// the stored favorite state to the dialog.
        /// </summary>
        public void OfferDetail(object sender, DataGridViewCellEventArgs e, int tab)//where offerW
        {

            DataGridView dataGridView = (DataGridView)sender;

            if (e.RowIndex > -1)//not the header
            {
                OfferW_Detail IDetail = new OfferW_Detail();

                IDetail.mnu = this;
                IDetail.tab = tab;

                // The dialog's chat mode comes from the CHAT cell's Tag.
                IDetail.IsChat = (dataGridView.Rows[e.RowIndex].Cells["CHAT"].Tag != null && dataGridView.Rows[e.RowIndex].Cells["CHAT"].Tag == ("BUTTON")) ? true : false;

                string id = dataGridView.Rows[e.RowIndex].Cells["ID"].Value.ToString();

                if (dataGridView.Rows[e.RowIndex].Tag.Equals("M"))
                {
                    try
                    {
                        // Offline, the offer opens with can_update false without asking the
                        // server.
                        if (Program.CONNECTED)
                        {
                            CanUpdate cu = new CanUpdate();
                            cu.class_name = "OfferW";
                            cu.id_object = (int)dataGridView.Rows[e.RowIndex].Cells["ID"].Value;
                            ServerIO<CanUpdateResponse> tt = new ServerIO<CanUpdateResponse>();
                            CanUpdateResponse durs = tt.sendRequest(cu, null, null);
                            if (durs.result)
                            {
                                IDetail.can_update = durs.can_update;
                            }
                        }
                        else IDetail.can_update = false;
                    }
                    catch (WebException webEx)
                    {
                        Exeptions.Msg("Error Server IO   " , webEx);
                    }
                }
                else
                {
                    //insert wasread 
                    if (SessionID.user != null)
                    {
                        int _idd = (int)dataGridView.Rows[e.RowIndex].Cells["ID"].Value;
                        DateTime? w;
                        w = null;

                        ObjectWasRead _obj = new ObjectWasRead();
                        _obj.trieda = "OfferW";
                        int d = Convert.ToInt32(_idd.ToString());
                        _obj.objekt.Add(d);

                        //ulozeni do tabulky stack
                        Stack_WasRead stack = new Stack_WasRead();
                        stack.key = _idd;
                        stack.value = new WasRead(DateTime.UtcNow, false);

                        // Both a connection and a session are needed for the server call;
                        // otherwise the read mark is queued under "ObjectWasReadOfferW".
                        if (Program.CONNECTED && SessionID.session_id != null)
                        {
                            try
                            {
                                C_ObjectWasRead<OfferW> _var = new C_ObjectWasRead<OfferW>();
                                ObjectWasReadResponse _dur = _var.ObjectWasRead(_obj);
                                if (_dur.result)
                                {
                                    w = _dur.was_read;
                                }
                                else Refresh();
                            }
                            catch (WebException webEx)
                            {
                                Exeptions.Msg("Error Server IO   " , webEx);
                            }
                        }
                        else
                        {
                            Util_Stack _Sstack = new Util_Stack();
                            _Sstack.Stack_Add("ObjectWasReadOfferW", stack);

                            w = DateTime.UtcNow;
                        }

                        if (dataGridView.Rows[e.RowIndex].Cells[1].Value != "D") dataGridView.Rows[e.RowIndex].Cells[1].Value = "";
                        if (dataGridView.Rows[e.RowIndex].Cells[0].Value != "") dataGridView.Rows[e.RowIndex].Cells[0].Value = new Util_State().GetPictureState(dataGridView.Rows[e.RowIndex].Cells[1].Value.ToString());
                        // The local write happens only when a read time was obtained, either from
                        // the server or from the offline branch.
                        if (w.HasValue) new Util_Tables().SQLExeTable("update Offerw set was_read = @param1 WHERE id= @param2", w, _idd);
                    }
                }
                try
                {
                    string table = "offerw";
                    string sql;
                    // favorite_state is column ordinal 1 of this SELECT, which is what GetInt16(1)
                    // reads below.
                    sql = "SELECT DISTINCT id, favorite_state, json FROM " + table + " Where ID = @id";

                    using (SQLiteCommand sqlite_cmd = Db.ConC.CreateCommand())
                    {
                        sqlite_cmd.CommandText = sql;
                        sqlite_cmd.Parameters.AddWithValue("@id", dataGridView.Rows[e.RowIndex].Cells["ID"].Value);
                        using (SQLiteDataReader sqlite_datareader = sqlite_cmd.ExecuteReader())
                        while (sqlite_datareader.Read())
                        {
                            string myreader = (string)sqlite_datareader["json"];
                            OfferW _OfferW = Newtonsoft.Json.JsonConvert.DeserializeObject<StructuriesObjects.OfferW>(myreader);
                            // The colour comes from the variety record in
                            // Program.objekty._VARIETY, indexed by the offer's id_variety.
                            int wrr = Program.objekty._VARIETY[_OfferW.id_variety].white_red_rose;
                            // The mapping is 1 to WHITE, 2 to RED, and any other value to ROSE,
                            // e.g. 3 or 0 both give ROSE.
                            string sWrr = wrr.Equals(1) ? "WHITE" : (wrr.Equals(2)) ? "RED" : "ROSE";
                            IDetail.wrr = wrr;
                            // For example, a red offer with id 15 that belongs to the user gets
                            // the caption "MY RED WINE OFFER ID:15".
                            if (_OfferW.my) IDetail.Text = "MY " + sWrr + " WINE OFFER ID:" + id;
                            else IDetail.Text = sWrr + " WINE OFFER ID:" + id;
                            // The favorite state is passed as a 16-bit integer read straight from
                            // the favorite_state column.
                            IDetail.SetOfferW(_OfferW,sqlite_datareader.GetInt16(1));
                        }
                    }
                }
                catch (SQLiteException ex)
                {
                    Console.WriteLine(ex.ToString());
                }

                IDetail.ShowDialog(this);

                // The dialog is disposed once it has been closed.
                IDetail.Dispose();

            }
        }

        /// <summary>
        /// Opens the concentrate offer dialog (OfferC_Detail) with the same flow as OfferDetail,
        /// minus the wine colour, and passes the stored favorite state to SetOfferC.
        /// </summary>
        public void OfferCDetail(object sender, DataGridViewCellEventArgs e, int tab)//where offerC
        {

            DataGridView dataGridView = (DataGridView)sender;

            if (e.RowIndex > -1)//not the header
            {
                OfferC_Detail IDetail = new OfferC_Detail();

                IDetail.mnu = this;
                IDetail.tab = tab;

                IDetail.IsChat = (dataGridView.Rows[e.RowIndex].Cells["CHAT"].Tag != null && dataGridView.Rows[e.RowIndex].Cells["CHAT"].Tag == ("BUTTON")) ? true : false;

                string id = dataGridView.Rows[e.RowIndex].Cells["ID"].Value.ToString();

                // An "M" Tag leads to the server update-right check; any other Tag leads to read
                // marking.
                if (dataGridView.Rows[e.RowIndex].Tag.Equals("M"))
                {
                    try
                    {
                        if (Program.CONNECTED)
                        {
                            CanUpdate cu = new CanUpdate();
                            cu.class_name = "OfferC";
                            cu.id_object = (int)dataGridView.Rows[e.RowIndex].Cells["ID"].Value;
                            ServerIO<CanUpdateResponse> tt = new ServerIO<CanUpdateResponse>();
                            CanUpdateResponse durs = tt.sendRequest(cu, null, null);
                            if (durs.result)
                            {
                                IDetail.can_update = durs.can_update;
                            }
                        }
                        else IDetail.can_update = false;
                    }
                    catch (WebException webEx)
                    {
                        Exeptions.Msg("Error Server IO   " , webEx);
                    }
                }
                else
                {
                    //insert wasread 
                    if (SessionID.user != null)
                    {
                        int _idd = (int)dataGridView.Rows[e.RowIndex].Cells["ID"].Value;
                        DateTime? w;
                        w = null;

                        ObjectWasRead _obj = new ObjectWasRead();
                        _obj.trieda = "OfferC";
                        int d = Convert.ToInt32(_idd.ToString());
                        _obj.objekt.Add(d);

                        //ulozeni do tabulky stack
                        Stack_WasRead stack = new Stack_WasRead();
                        stack.key = _idd;
                        stack.value = new WasRead(DateTime.UtcNow, false);

                        // Without a connection or session, the read mark is queued under
                        // "ObjectWasReadOfferC" and the local row gets the current UTC time.
                        if (Program.CONNECTED && SessionID.session_id != null)
                        {
                            try
                            {
                                C_ObjectWasRead<OfferC> _var = new C_ObjectWasRead<OfferC>();
                                ObjectWasReadResponse _dur = _var.ObjectWasRead(_obj);
                                if (_dur.result)
                                {
                                    w = _dur.was_read;
                                }
                                else Refresh();
                            }
                            catch (WebException webEx)
                            {
                                Exeptions.Msg("Error Server IO   " , webEx);
                            }
                        }
                        else
                        {
                            Util_Stack _Sstack = new Util_Stack();
                            _Sstack.Stack_Add("ObjectWasReadOfferC", stack);

                            w = DateTime.UtcNow;
                        }

                        if (dataGridView.Rows[e.RowIndex].Cells[1].Value != "D") dataGridView.Rows[e.RowIndex].Cells[1].Value = "";
                        if (dataGridView.Rows[e.RowIndex].Cells[0].Value != "") dataGridView.Rows[e.RowIndex].Cells[0].Value = new Util_State().GetPictureState(dataGridView.Rows[e.RowIndex].Cells[1].Value.ToString());
                        // Unlike the other two detail methods, this update runs without checking
                        // w.HasValue, so it also runs when w is still null.
                        new Util_Tables().SQLExeTable("update Offerc set was_read = @param1 WHERE id= @param2", w, _idd);
                    }
                }
                try
                {
                    string table = "offerc";
                    string sql;
                    // Column 1 of this query is favorite_state, which GetInt16(1) reads for
                    // SetOfferC.
                    sql = "SELECT DISTINCT id, favorite_state, json FROM " + table + " Where ID = @id";

                    using (SQLiteCommand sqlite_cmd = Db.ConC.CreateCommand())
                    {
                        sqlite_cmd.CommandText = sql;
                        sqlite_cmd.Parameters.AddWithValue("@id", dataGridView.Rows[e.RowIndex].Cells["ID"].Value);
                        using (SQLiteDataReader sqlite_datareader = sqlite_cmd.ExecuteReader())
                        while (sqlite_datareader.Read())
                        {
                            string myreader = (string)sqlite_datareader["json"];
                            OfferC _OfferC = Newtonsoft.Json.JsonConvert.DeserializeObject<StructuriesObjects.OfferC>(myreader);
                            // The caption has a "MY" prefix for the user's own offers, e.g. "MY
                            // CONCENTRATE OFFER ID:9".
                            if (_OfferC.my) IDetail.Text = "MY CONCENTRATE OFFER ID:" + id;
                            else IDetail.Text = "CONCENTRATE OFFER ID:" + id;
                            IDetail.SetOfferC(_OfferC, sqlite_datareader.GetInt16(1));
                        }
                    }
                }
                catch (SQLiteException ex)
                {
                    Console.WriteLine(ex.ToString());
                }

                // The dialog is modal, so this method waits here until it is closed.
                IDetail.ShowDialog(this);

                IDetail.Dispose();
            }
        }


        /// <summary>
        /// Hides ticked wine offers (OfferW) with the same confirm, load, flag and send loop as the
        /// inquiry hide methods, collecting IDs in OfferWDelete.
        /// </summary>
        public void OffersHidden(DataGridView dataGrid, int tab)
        {
            OfferWDelete _Hidden = new OfferWDelete();
            foreach (DataGridViewRow row in dataGrid.Rows)
            {
                // Only a checkbox cell in the last column can select a row.
                if (row.Cells[dataGrid.ColumnCount - 1].GetType() == typeof(DataGridViewCheckBoxCell))
                {
                    if (row.Cells[dataGrid.ColumnCount - 1].Value != null && (bool)((DataGridViewCheckBoxCell)row.Cells[dataGrid.ColumnCount - 1]).FormattedValue)
                    {
                        int index = row.Index;
                        _Hidden.offerw_id.Add((int)dataGrid.Rows[index].Cells["ID"].Value);
                    }
                }
            }

            MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
            if (_Hidden.offerw_id.Count > 0)
            {
                DialogResult _durs = MessageBox.Show("Deleted records?", "", MessageBoxButtons.OKCancel);
                if (_durs == DialogResult.OK)
                {
                    foreach (int _id in _Hidden.offerw_id)
                    {
                        // The OfferW is rebuilt from local JSON and sent whole with is_hidden set.
                        string json = Util_Tables.GetJson("OfferW", _id);
                        OfferW r = Newtonsoft.Json.JsonConvert.DeserializeObject<StructuriesObjects.OfferW>(json);
                        r.is_hidden = true;

                        if (Program.CONNECTED)
                        {
                            try
                            {
                                ObjectUpdate ou = new ObjectUpdate("OfferW", r);
                                C_ObjectUpdate<StructuriesObjects.OfferW> var = new C_ObjectUpdate<StructuriesObjects.OfferW>();
                                ObjectResponse<StructuriesObjects.OfferW> erzf = var.ObjectUpdate(ou);
                                if (erzf.result)
                                {
                                    // Each successful update reloads the grid for the given tab.
                                    Rerfresh_dataGridView(tab);
                                }
                            }
                            catch (WebException webEx)
                            {
                                Exeptions.Msg("Error Server IO   " , webEx);
                            }
                        }
                        else
                        {
                            // The first item met while offline ends the whole loop; the remaining
                            // IDs are not sent.
                            MessageBox.Show("In offline mode is not supported update");
                            return;
                        }
                    }
                }
            }
            else
            {
                DialogResult _durs = MessageBox.Show("Select the items you want to delete", "", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Hides ticked concentrate offers (OfferC) in the same way, collecting IDs in
        /// OfferCDelete.
        /// </summary>
        public void OffersCHidden(DataGridView dataGrid, int tab)
        {
            OfferCDelete _Hidden = new OfferCDelete();
            foreach (DataGridViewRow row in dataGrid.Rows)
            {
                if (row.Cells[dataGrid.ColumnCount - 1].GetType() == typeof(DataGridViewCheckBoxCell))
                {
                    if (row.Cells[dataGrid.ColumnCount - 1].Value != null && (bool)((DataGridViewCheckBoxCell)row.Cells[dataGrid.ColumnCount - 1]).FormattedValue)
                    {
                        int index = row.Index;
                        _Hidden.offerc_id.Add((int)dataGrid.Rows[index].Cells["ID"].Value);
                    }
                }
            }

            MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
            if (_Hidden.offerc_id.Count > 0)
            {
                DialogResult _durs = MessageBox.Show("Deleted records?", "", MessageBoxButtons.OKCancel);
                if (_durs == DialogResult.OK)
                {
                    foreach (int _id in _Hidden.offerc_id)
                    {
                        // The OfferC JSON is read from local storage before the hidden flag is set
                        // and the update is sent.
                        string json = Util_Tables.GetJson("OfferC", _id);
                        OfferC r = Newtonsoft.Json.JsonConvert.DeserializeObject<StructuriesObjects.OfferC>(json);
                        r.is_hidden = true;

                        if (Program.CONNECTED)
                        {
                            try
                            {
                                ObjectUpdate ou = new ObjectUpdate("OfferC", r);
                                C_ObjectUpdate<StructuriesObjects.OfferC> var = new C_ObjectUpdate<StructuriesObjects.OfferC>();
                                ObjectResponse<StructuriesObjects.OfferC> erzf = var.ObjectUpdate(ou);
                                if (erzf.result)
                                {
                                    Rerfresh_dataGridView(tab);
                                }
                            }
                            catch (WebException webEx)
                            {
                                Exeptions.Msg("Error Server IO   " , webEx);
                            }
                        }
                        else
                        {
                            // Offline, updates are refused with a message and the method returns.
                            MessageBox.Show("In offline mode is not supported update");
                            return;
                        }
                    }
                }
            }
            else
            {
                DialogResult _durs = MessageBox.Show("Select the items you want to delete", "", MessageBoxButtons.OK);
            }
        }
        #endregion

        #endregion
        #region Comboboxes

        /// <summary>
        /// Binds a combo box to the collection oo through a BindingSource and selects the first
        /// entry; items must expose properties named value (shown text) and key (selected value).
        /// </summary>
        public void SetCombo(ComboBox cbx, object oo)
        {
            // DropDownList stops the user from typing, so only listed entries can be chosen.
            cbx.DropDownStyle = ComboBoxStyle.DropDownList;
            cbx.DataSource = new BindingSource(oo, null);
            cbx.DisplayMember = "value";
            cbx.ValueMember = "key";
            // Setting index 0 requires at least one item; on an empty source WinForms throws
            // ArgumentOutOfRangeException.
            cbx.SelectedIndex = 0;
        }


        /// <summary>
        /// Per-form lookup lists, each created empty here.
        /// </summary>
        private List<CockpitPoint> _CockpitPoint = new List<CockpitPoint>();
        private List<Gcombo> _COUNTRY = new List<Gcombo>();
        private List<Gcombo> _CATEGORY = new List<Gcombo>();
        private List<Gcombo1> _ORIGIN = new List<Gcombo1>();
        private List<Gcombo1> _ORIGINI = new List<Gcombo1>();
        private List<Glist> _VARIETYW = new List<Glist>();
        private List<Glist> _VARIETYR = new List<Glist>();
        private List<Glist> _VARIETYO = new List<Glist>();
        private List<Gcombo> _ALCOHOL_CONTENT = new List<Gcombo>();
        private List<Gcombo> _PRODUCT_CONCENTRATE = new List<Gcombo>();
        private List<Gcombo> _PACKAGING = new List<Gcombo>();


        /// <summary>
        /// Holds up to eight Thread references; the array starts with all slots null.
        /// </summary>
        private Thread[] ltread = new Thread[8];
        /// <summary>
        /// A nullable flag, so it has three states: null, true and false.
        /// </summary>
        private bool? GRerfresh_iconlist = null;
        #endregion Comboboxes
       
        /// <summary>
        /// A single ToolTip instance for this form.
        /// </summary>
        private ToolTip tip = new ToolTip();
        /// <summary>
        /// A nullable flag that starts as null.
        /// </summary>
        private bool? supressclick = null;

        /// <summary>
        /// The designer-style components container; it starts as null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Initialization

        /// <summary>
        /// Builds the form, detaches one tab page, turns on double buffering for the seven grids
        /// and gives the three variety checked list boxes a shared LostFocus handler.
        /// </summary>
        public Menu()
        {
            // Mono scales the form inside InitializeComponent, which already raises SizeChanged.
            this.Tag = this.Width;
            InitializeComponent();
            InitializeMenu();
            // The page is kept in page11 before its Parent is cleared, which removes it from
            // tabcontrol1 while keeping a reference to it.
            page11 = tabcontrol1.TabPages["tabPage11"];
            page11.Parent = null;
            // Tag is set again after initialization so it holds the width after any scaling done
            // inside InitializeComponent.
            this.Tag = this.Width;
            // Double buffering is set on each grid, dataGridView0 to dataGridView6.
            DoubleBufferedDataGridView(dataGridView0);
            DoubleBufferedDataGridView(dataGridView1);
            DoubleBufferedDataGridView(dataGridView2);
            DoubleBufferedDataGridView(dataGridView3);
            DoubleBufferedDataGridView(dataGridView4);
            DoubleBufferedDataGridView(dataGridView5);
            DoubleBufferedDataGridView(dataGridView6);
            // The white, red and other variety boxes all use checkedListBox04cVariety_LostFocus,
            // so that handler serves all three.
            checkedListBox04cVarietyW.LostFocus += new System.EventHandler(checkedListBox04cVariety_LostFocus);
            checkedListBox04cVarietyR.LostFocus += new System.EventHandler(checkedListBox04cVariety_LostFocus);
            checkedListBox04cVarietyO.LostFocus += new System.EventHandler(checkedListBox04cVariety_LostFocus);
        }

        /// <summary>
        /// DoubleBuffered is a protected property of Control, so it is set through reflection with
        /// NonPublic, Instance and SetProperty flags; setting it to true makes the grid paint
        /// through an off-screen buffer, which cuts flicker while scrolling and redrawing.
        /// </summary>
        public void DoubleBufferedDataGridView(DataGridView dgw)
        {
            typeof(DataGridView).InvokeMember("DoubleBuffered",
                System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.SetProperty, null,
                dgw, new object[] { true });
        }
        #endregion Initialization
        
    }
}
