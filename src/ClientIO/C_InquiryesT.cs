/*
 * Loads transport inquiries from the local SQLite table, turns each stored JSON record into a
 * GTransportOffer with names looked up from the predefined lists, and shows them in a
 * DataGridView. C_InquiryesTransportCList runs on the caller's thread: it saves the scroll
 * position and selected row, builds the WHERE clause from the filter combos, fills the offer list,
 * and rebuilds the columns. It then stores the list, the selected row and the user id in static
 * fields, hides the grid, and starts a background thread. That thread builds the rows, shows an
 * early batch, adds the rest, and restores the selection and scroll position.
 */
using ChatIO;
using Newtonsoft.Json;
using ServerIO;
using QuameLin;
using StructuriesObjects;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace ClientIO
{
    /// <summary>
    /// Builds the transport-inquiry grid in two stages: this method queries and fills the offer
    /// list on the calling thread, then C_InquiryesTransportCListA adds the rows on a background thread and marshals each
    /// grid change back through Invoke.
    /// </summary>
    public class C_InquiryesT
    {
        /// <summary>
        /// Scroll position saved before the reload; the background thread restores it at the end,
        /// clamped to the new row count.
        /// </summary>
        public static int lFirstDisplayedScrollingRowIndex;

        /// <summary>
        /// The new worker thread is handed back through ltread so the caller holds its handle;
        /// order and the combo selections decide sorting and filtering.
        /// </summary>
        public void C_InquiryesTransportCList(ref Thread ltread, PredefinedListResponse objekty, DataGridView dgw, List<GTransportOffer> xgTRansport, ComboBox comboAction,
            ComboBox combo_KindOfTransport, ComboBox combo_ContryS, ComboBox combo_RegionS, ComboBox combo_CityS, ComboBox combo_ZipS, ComboBox combo_ContryD, ComboBox combo_RegionD, ComboBox combo_CityD, ComboBox combo_ZipD,
            int order, int white_red_rose)
        {
            string lsql;
            string and_p = " AND ";
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();

            // FirstDisplayedScrollingRowIndex is -1 when no row is shown, so it is stored as 0 to
            // give a valid index to restore.
            if (dgw.FirstDisplayedScrollingRowIndex.Equals(-1)) lFirstDisplayedScrollingRowIndex = 0;
            else lFirstDisplayedScrollingRowIndex = dgw.FirstDisplayedScrollingRowIndex;

            // The selected row index is kept in a static field so that C_InquiryesTransportCListA can select the same row
            // again after the reload.
            currow = 0;
            try
            {
                if (dgw.CurrentRow != null)
                {
                    int link_row_index;
                    link_row_index = dgw.CurrentRow.Index;
                    currow = dgw.CurrentRow.Index;
                }
            }
            catch (NullReferenceException) { }

            // Clearing first leaves ColumnCount at 0, so the status image column is always added
            // and is always column 0, before the property columns.
            dgw.Columns.Clear();
            if (dgw.ColumnCount == 0)
            {
                DataGridViewImageColumn imageButtonIMAGE = new DataGridViewImageColumn();
                Bitmap r_p = null;
                r_p = (Bitmap)ProgramProp.RSM.GetObject("noread");
                imageButtonIMAGE.DataPropertyName = "S";
                imageButtonIMAGE.Name = "S";
                imageButtonIMAGE.ToolTipText = "Status";
                imageButtonIMAGE.Width = 30;
                dgw.Columns.Add(imageButtonIMAGE);
            }

            StructuriesObjects.TransportType TransportType;
            StructuriesObjects.Country Country;
            string SOURCE_COUNTRY = "";
            string DESTINATION_COUNTRY = "";
            string TRANSPORT_TYPE = "";
            string UNIT = "";
            string CURRENCY = "";

            string order_by;
            // Order 0 sorts by read_state ascending; any other value lists the newest id first.
            if (order == 0) order_by = " order by InquiryT.read_state asc";
            else order_by = " order by InquiryT.id desc ";

            dgw.DataSource = null;

            xgTRansport.Clear();

            // "WHERE 1" is always true, so every filter below can be appended with a leading AND
            // whether or not one came before it.
            lsql = " WHERE 1 ";
            // Action index 1 keeps only the user's own inquiries, index 2 only the others; any
            // other index adds no filter.
            if (comboAction.SelectedIndex == 1) lsql += " AND ( InquiryT.my = 1 ) ";
            if (comboAction.SelectedIndex == 2) lsql += " AND ( InquiryT.my = 0) ";

            // SelectedValue is cast to int, and only a value above 0 adds the filter; the id is
            // put straight into the SQL text.
            if ((int)combo_KindOfTransport.SelectedValue > 0)
            {
                lsql += and_p + "InquiryT.id_transport_type = " + combo_KindOfTransport.SelectedValue.ToString() + "";
            }

            if ((int)combo_ContryS.SelectedValue > 0)
            {
                lsql += and_p + "InquiryT.id_source_country = " + combo_ContryS.SelectedValue.ToString();
            }

            if ((int)combo_ContryD.SelectedValue > 0)
            {
                lsql += and_p + "InquiryT.id_destination_country = " + combo_ContryD.SelectedValue.ToString();
            }

            // For region, city and zip, index 0 adds no filter; otherwise the selected item's text
            // is bound as a parameter, or an empty string if nothing is selected.
            if (combo_RegionS.SelectedIndex > 0) { lsql += " AND ( InquiryT.source_region = @source_region ) "; parameters.Add(new SQLiteParameter("@source_region", combo_RegionS.SelectedItem?.ToString() ?? "")); }
            if (combo_RegionD.SelectedIndex > 0) { lsql += " AND ( InquiryT.destination_region = @destination_region ) "; parameters.Add(new SQLiteParameter("@destination_region", combo_RegionD.SelectedItem?.ToString() ?? "")); }
            if (combo_CityS.SelectedIndex > 0) { lsql += " AND ( InquiryT.source_city = @source_city ) "; parameters.Add(new SQLiteParameter("@source_city", combo_CityS.SelectedItem?.ToString() ?? "")); }
            if (combo_CityD.SelectedIndex > 0) { lsql += " AND ( InquiryT.destination_city = @destination_city ) "; parameters.Add(new SQLiteParameter("@destination_city", combo_CityD.SelectedItem?.ToString() ?? "")); }

            if (combo_ZipS.SelectedIndex > 0) { lsql += " AND ( InquiryT.source_zip = @source_zip ) "; parameters.Add(new SQLiteParameter("@source_zip", combo_ZipS.SelectedItem?.ToString() ?? "")); }
            if (combo_ZipD.SelectedIndex > 0) { lsql += " AND ( InquiryT.destination_zip = @destination_zip ) "; parameters.Add(new SQLiteParameter("@destination_zip", combo_ZipD.SelectedItem?.ToString() ?? "")); }

            try
            {
                using (var cmd = Db.ConC.CreateCommand())
                {
                    // Only the json column is read from each row; id and read_state are selected
                    // but every field shown comes from the deserialized record.
                    cmd.CommandText = "SELECT DISTINCT InquiryT.id,InquiryT.read_state, InquiryT.json FROM InquiryT " + lsql + order_by;
                    cmd.Parameters.AddRange(parameters.ToArray());
                    SQLiteDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        string json = (string)reader["json"];
                        InquiryT row = JsonConvert.DeserializeObject<InquiryT>(json);
                        // Each lookup falls back to an empty string when the id is missing from
                        // the predefined dictionary, so an unknown id gives a blank cell rather
                        // than an error.
                        TRANSPORT_TYPE = objekty._TRANSPORT_TYPE.TryGetValue(row.id_transport_type, out TransportType) ? TransportType.name : "";
                        SOURCE_COUNTRY = objekty._COUNTRY.TryGetValue(row.id_source_country, out Country) ? Country.name : "";
                        DESTINATION_COUNTRY = objekty._COUNTRY.TryGetValue(row.id_destination_country, out Country) ? Country.name : "";
                        CURRENCY = objekty._CURRENCY.TryGetValue(row.id_currency, out Currency Currency) ? Currency.name : "";
                        UNIT = objekty._TRANSPORT_UNIT.TryGetValue(row.id_unit, out TransportUnit TransportUnit) ? TransportUnit.name : "";

                        bool vyraznit = false;
                        bool expiration = false;
                        bool? nemam_precitat = false;
                        // Mode 1 checks this inquiry's type 3 chats for the current user, or for
                        // id -1 when nobody is logged in; the return value and nemam_precitat
                        // decide where the offer goes in the list.
                        vyraznit = ChatIO.Util_Chats.GetChatBold_Expired(1, false, ref nemam_precitat, ref expiration, " SELECT Chat.ID,Chat.expiration,Chat.json FROM  Chat"
                        + "  WHERE type = 3 and id_request = " + row.id + " " + "and id_client = " + (ServerIO.SessionID.user == null ? "-1" : ServerIO.SessionID.user.id.ToString()) + "");

                        // S is empty here, so READ_STATE1 is always an empty string at this stage.
                        string S = "";
                        if (vyraznit == true || nemam_precitat == true)
                        {
                            // Flagged offers are inserted at the front, so they end up in reverse
                            // read order ahead of the rest; if A, B, C are read and B and C are
                            // flagged, the list becomes C, B, A.
                            xgTRansport.Insert(0, new GTransportOffer
                            {
                                READ_STATE1 = S,
                                ID = row.id,
                                CREATED = row.created.ToString("dd.MM.yyyy"),
                                TRANSPORT_TYPE = TRANSPORT_TYPE,
                                SOURCE_COUNTRY = SOURCE_COUNTRY,
                                DESTINATION_COUNTRY = DESTINATION_COUNTRY,
                                CURRENCY = CURRENCY,
                                PRICE = decimal.Parse(row.price.ToString("0.00")),
                                UNIT = UNIT,
                                SELECT = true == row.my ? false : (bool?)null,
                            });
                        }
                        else
                        {
                            // Offers that are not flagged keep the SQL order after the flagged
                            // ones; PRICE goes through two-decimal text and back, and SELECT is
                            // false for the user's own rows and null for others.
                            xgTRansport.Add(new GTransportOffer
                            {
                                READ_STATE1 = S,
                                ID = row.id,
                                CREATED = row.created.ToString("dd.MM.yyyy"),
                                TRANSPORT_TYPE = TRANSPORT_TYPE,
                                SOURCE_COUNTRY = SOURCE_COUNTRY,
                                DESTINATION_COUNTRY = DESTINATION_COUNTRY,
                                CURRENCY = CURRENCY,
                                PRICE = decimal.Parse(row.price.ToString("0.00")),
                                UNIT = UNIT,
                                SELECT = true == row.my ? false : (bool?)null,
                            });
                        }
                    }
                    // SELECT is false for the user's own rows and null for others.
                    reader.Close();
                }
            }
            catch (SQLiteException ex)
            {
                // SQLite errors are only written to the console, and the grid is still built from
                // whatever offers were read before the failure.
                Console.WriteLine(ex.ToString());
            }

            // The grid stays hidden while the background thread fills it; that thread makes it
            // visible again.
            dgw.Rows.Clear();
            dgw.Visible = false;

            // MyId is read by the background thread's chat queries; it is "0" when no user is
            // logged in.
            MyId = "0";
            if (ServerIO.SessionID.user != null) MyId = ServerIO.SessionID.user.id.ToString();
            // One text column is added per GTransportOffer property, in reflection order, after
            // the image column, so property n lands in column n + 1; the background thread fills
            // cells by the same property order.
            foreach (PropertyInfo prop in typeof(GTransportOffer).GetProperties())
            {
                dgw.Columns.Add(prop.Name, prop.Name);
            }
            // Column 1 holds the first property value and is hidden; the background thread still
            // reads it to choose the status image.
            dgw.Columns[1].Visible = false;

            // Widths are taken by column position, so the grid must not have more than 16 columns
            // or widths[count] throws.
            int[] widths = new int[] {
                        21,
                        120,
                        45,
                        70,
                        76,
                        100,
                        69,
                        74,
                        76,
                        65,
                        60,
                        60,
                        1,
                        1,
                        1,
                        1,
            };

            int count = 0;
            foreach (DataGridViewColumn col in dgw.Columns)
            {
                col.HeaderCell.Style.Font = new Font(Control.DefaultFont, FontStyle.Bold);
                // Only the last column is left editable; for example, with 13 columns only the
                // column at count 12 gets ReadOnly false.
                col.ReadOnly = dgw.ColumnCount == count + 1 ? false : true;
                col.MinimumWidth = widths[count];
                col.Width = widths[count++];
            }

            // Each name here must match a GTransportOffer property; a missing one gives a null
            // column and a NullReferenceException.
            dgw.Columns["SELECT"].SortMode = DataGridViewColumnSortMode.NotSortable;
            dgw.Columns["CREATED"].HeaderCell.Value = "Date";
            dgw.Columns["TRANSPORT_TYPE"].HeaderCell.Value = "Kind of transport";
            dgw.Columns["SOURCE_COUNTRY"].HeaderCell.Value = "From country";
            dgw.Columns["DESTINATION_COUNTRY"].HeaderCell.Value = "To country";
            dgw.Columns["CURRENCY"].HeaderCell.Value = "Currency";
            dgw.Columns["PRICE"].HeaderCell.Value = "Price";
            dgw.Columns["UNIT"].HeaderCell.Value = "Unit";
            dgw.Columns["CHAT"].HeaderCell.Value = "Chat";
            dgw.Columns["SELECT"].HeaderCell.Value = "Select";

            dgw.Columns["PRICE"].DefaultCellStyle.Format = "N2";

            dgw.Columns[1].Visible = false;

            Util_Tables.LoadLayoutDatagrid(dgw);

            // The worker thread takes no list argument, so the offers are passed through this
            // static field; a second call before the thread finishes replaces it.
            lxgTRansport = xgTRansport;
            // IsBackground keeps this thread from holding the process open on exit.
            ltread = new Thread(C_InquiryesTransportCListA) { Name = "myThread", IsBackground = true };
            ltread.Start(dgw);

        }

        /// <summary>
        /// Builds all rows off the UI thread and makes every grid change through Invoke, which
        /// blocks until the UI thread has run it.
        /// </summary>
        public static void C_InquiryesTransportCListA(object ldgw)
        {
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            DataGridView dgw = (DataGridView)ldgw;
            try
            {
                foreach (var i in lxgTRansport)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    // CreateCells gives the row one cell per existing grid column, so the cell
                    // indexes below match column indexes.
                    row.CreateCells(dgw);

                    row.Cells[0].Value = null;

                    // Property values start at cell 1 because cell 0 is the status image column.
                    int ic = 1;
                    foreach (var prop in i.GetType().GetProperties())
                    {
                        row.Cells[ic++].Value = prop.GetValue(i, null);
                    }

                    #region Zobrazenie prvých záznamov
                    try
                    {
                        // While the grid is still hidden and empty, once more than max(currow, 25)
                        // rows are buffered they are shown at once; with currow 40 this fires at
                        // 41 rows, with currow 3 at 26. Afterwards RowCount is above 0, so it runs
                        // only once.
                        if ((!dgw.Visible) && (rows.Count > (currow > 25 ? currow : 25)) && dgw.RowCount == 0)
                        {
                            dgw.Invoke(new Action(() => dgw.Rows.AddRange(rows.ToArray())));
                            rows.Clear();
                            dgw.Invoke(new Action(() => dgw.Visible = true));
                            // The saved row is clamped to the last row present, so reselecting it
                            // cannot go past the rows added so far.
                            currow = currow > dgw.RowCount - 1 ? dgw.RowCount - 1 : currow;
                            if (dgw.CurrentRow != null) dgw.Invoke(new Action(() => dgw.CurrentCell = dgw.Rows[currow].Cells[0]));
                        }
                    }
                    catch (NullReferenceException) { }
                    #endregion

                    // A non-empty cell 1 picks the status picture and tooltip from its text;
                    // otherwise cell 0 becomes an empty text cell, so no image is shown.
                    if (!(row.Cells[1].Value == ""))
                    {
                        row.Cells[0].Value = new Util_State().GetPictureState(row.Cells[1].Value.ToString());
                        row.Cells[0].ToolTipText = new Util_State().GetTootipState(row.Cells[1].Value.ToString());
                    }
                    else
                    {
                        DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                        cell.Value = "";
                        GridCell.Set(row.Cells, 0, cell);
                    }

                    // A null last cell gives an empty, read-only text cell, an empty Tag, and a
                    // read-only cell 8; otherwise the row is tagged "M" and cell 11 becomes an
                    // editable, centered, unchecked checkbox.
                    if (row.Cells[dgw.ColumnCount - 1].Value == null)
                    {
                        row.Tag = "";
                        row.Cells[dgw.ColumnCount - 1].Value = null;
                        DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                        cell.Value = "";
                        GridCell.Set(row.Cells, dgw.ColumnCount - 1, cell);
                        row.Cells[dgw.ColumnCount - 1].ReadOnly = true;

                        row.Cells[8].ReadOnly = true;
                    }
                    else
                    {
                        row.Tag = "M";
                        DataGridViewCheckBoxCell cell = new DataGridViewCheckBoxCell();
                        cell.Value = false;
                        GridCell.Set(row.Cells, 11, cell);
                        row.Cells[11].ReadOnly = false;
                        row.Cells[11].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    }

                    // White text on a white background hides the last column's content.
                    row.Cells[dgw.ColumnCount - 1].Style.ForeColor = row.Cells[dgw.ColumnCount - 1].Style.BackColor = Color.White;

                    // Cells 0 to 7 are always read-only, whatever branch ran above.
                    row.Cells[0].ReadOnly = true;
                    row.Cells[1].ReadOnly = true;
                    row.Cells[2].ReadOnly = true;
                    row.Cells[3].ReadOnly = true;
                    row.Cells[4].ReadOnly = true;
                    row.Cells[5].ReadOnly = true;
                    row.Cells[6].ReadOnly = true;
                    row.Cells[7].ReadOnly = true;

                    int CHAT_COUNT = 0;
                    // Cell 2 is used as the request id for counting this user's type 3 chats on
                    // the inquiry.
                    var ml = "Chat WHERE ( type = 3 and id_client = " + MyId + "" + " and id_request = " + row.Cells[2].Value?.ToString() + " ) ";
                    // CHAT_COUNT is 0, so the test only asks whether at least one matching chat
                    // exists.
                    if (CHAT_COUNT + Util_Tables.GetCount("Chat", ml) > 0)
                    {

                        bool vyraznit = false;
                        bool expiration = false;

                        bool? nemam_precitat = false;
                        // Mode 2 checks the same chats again, now to style the chat button.
                        vyraznit = ChatIO.Util_Chats.GetChatBold_Expired(2, false, ref nemam_precitat, ref expiration, " SELECT Chat.ID,Chat.expiration,Chat.json FROM  Chat"
                        + "  WHERE type = 3 and id_request = " + row.Cells[2].Value?.ToString() + " " + "and id_client = " + MyId + "");

                        DataGridViewButtonColumn buttonColumn = new DataGridViewButtonColumn
                        {
                            Name = "ChatButton",
                            Text = "CHAT",
                            ToolTipText = "CHAT",
                            Visible = true,
                        };
                        DataGridViewButtonCell cell = new DataGridViewButtonCell
                        {
                            Value = buttonColumn,
                        };
                        // Cell 10 becomes a button cell showing "CHAT"; rows without chats keep a
                        // plain text cell there.
                        GridCell.Set(row.Cells, 10, cell);
                        row.Cells[10].Value = "CHAT"; //tlačítko v tabulke
                        if (vyraznit == true || nemam_precitat == true)
                        {
                            DataGridViewCellStyle style = new DataGridViewCellStyle();
                            // vyraznit makes the button text bold; nemam_precitat sets popup style
                            // and the expiration color, also used for the selection so the color
                            // stays when the row is selected.
                            if (vyraznit == true) style.Font = new Font(dgw.Font, FontStyle.Bold);
                            if (nemam_precitat == true)
                            {
                                ((DataGridViewButtonCell)row.Cells[10]).FlatStyle = FlatStyle.Popup;
                                style.BackColor = ValidColor.expiration;
                                style.SelectionForeColor = Color.Black;
                                style.SelectionBackColor = ValidColor.expiration;
                            }
                            row.Cells[10].Style = style;
                        }
                        // The "BUTTON" tag marks cell 10 as a chat button.
                        row.Cells[10].Tag = "BUTTON";
                        // This sets column visibility on the UI thread through Invoke.
                        dgw.Invoke(new Action(() => dgw.Columns[10].Visible = true));
                    }
                    rows.Add(row);
                }

                // Rows left after the early batch, or all rows if it never ran, are appended in
                // one AddRange call.
                dgw.Invoke(new Action(() => dgw.Rows.AddRange(rows.ToArray())));

                dgw.Invoke(new Action(() => dgw.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable));

                // With no rows currow becomes -1, but CurrentRow is then null, so no cell is
                // selected.
                currow = currow > dgw.RowCount - 1 ? dgw.RowCount - 1 : currow;
                if (dgw.CurrentRow != null) dgw.Invoke(new Action(() => dgw.CurrentCell = dgw.Rows[currow].Cells[0]));
                dgw.Invoke(new Action(() => dgw.Visible = true));
                dgw.Invoke(new Action(() => dgw.ScrollBars = ScrollBars.Both));
                // The scroll index is capped at RowCount only when rows exist; for example, a
                // saved 50 with 30 rows becomes 30.
                if (dgw.RowCount > 0) { if (dgw.RowCount < lFirstDisplayedScrollingRowIndex) lFirstDisplayedScrollingRowIndex = dgw.RowCount; dgw.Invoke(new Action(() => dgw.FirstDisplayedScrollingRowIndex = lFirstDisplayedScrollingRowIndex)); }
            }
            catch (SQLiteException ex)
            {
                Console.WriteLine(ex.ToString());
            }
            catch (ThreadInterruptedException)
            {
                // The interrupt flag is set again before leaving, so it stays visible on this
                // thread.
                Thread.CurrentThread.Interrupt();
                return;
            }
            catch (ThreadAbortException)
            {
                return;
            }
            catch (ArgumentOutOfRangeException)
            {
                // An out-of-range index anywhere in the loop or final steps ends the thread
                // quietly, without the focus call below.
                return;
            }
            finally { }

            // Focus is reached only after normal completion or a logged SQLite error.
            dgw.Invoke(new Action(() => dgw.Focus()));

        }

        /// <summary>
        /// Shared with the background thread: set by the list method just before the thread starts
        /// and read once by it.
        /// </summary>
        public static List<GTransportOffer> lxgTRansport = null;
        /// <summary>
        /// Saved current-row index, reset to 0 on each reload and clamped by the background thread
        /// before reselecting.
        /// </summary>
        public static int currow = 0;
        public static string MyId = "0";
    }
}
