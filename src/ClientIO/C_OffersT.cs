/*
 * Fills a DataGridView with transport offers read from the local OfferT table, in two stages that
 * share state through the static fields. C_OffersTransportCList runs on the caller's thread: it
 * saves the scroll position and current row, rebuilds the columns, turns the combo box choices
 * into a WHERE clause, loads every matching offer into xgTRansport, hides the grid and starts a
 * background thread. C_OffersTransportCListA runs on that thread, builds a row per offer with
 * status, chat and select cells, and sends every grid change through Invoke. The column layout
 * from the first stage must match the cell indexes the second writes.
 */
using QuameLin;
using StructuriesObjects;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace ClientIO
{
    public class C_OffersT
    {
        // ================ OfferT_select

        public static List<GTransportOffer> lxgTRansport = null;
        /// <summary>
        /// Scroll position saved before the rebuild, stored as 0 when the grid showed no row, and
        /// restored after all rows are added.
        /// </summary>
        public static int lFirstDisplayedScrollingRowIndex = 0;
        /// <summary>
        /// Index of the selected row saved before the rebuild; the background thread uses it to
        /// decide when to show the grid early and which row to select again.
        /// </summary>
        public static int currow = 0;
        /// <summary>
        /// Current user id as text, or "0" when there is no session user; used in the per-row chat
        /// count and chat query.
        /// </summary>
        public static string MyId = "0";

        /// <summary>
        /// Loads the offers matching the filters into xgTRansport and sets up the grid columns,
        /// then starts C_OffersTransportCListA on a new thread and returns that thread through
        /// ltread; no rows appear until that thread adds them. order 0 sorts by read_state
        /// ascending, and any other value sorts by id descending.
        /// </summary>
        public void C_OffersTransportCList(
        ref Thread ltread
        , PredefinedListResponse objekty
        , DataGridView dgw
        , List<GTransportOffer> xgTRansport
        , ComboBox comboAction
        , ComboBox  combo_KindOfTransport
        , ComboBox combo_ContryS
        , ComboBox combo_RegionS
        , ComboBox combo_CityS
        , ComboBox combo_ZipS
        , ComboBox combo_ContryD
        , ComboBox combo_RegionD
        , ComboBox combo_CityD
        , ComboBox combo_ZipD
        , int order = 1
        , int white_red_rose = 0
        ) {

            // FirstDisplayedScrollingRowIndex is -1 when no row is shown, so that case is saved as
            // 0.
            if (dgw.FirstDisplayedScrollingRowIndex.Equals(-1))
                lFirstDisplayedScrollingRowIndex = 0;
            else
                lFirstDisplayedScrollingRowIndex = dgw.FirstDisplayedScrollingRowIndex;


            currow = 0;
            // On an empty grid CurrentRow is null, so the saved selection stays at row 0.
            try
            {
                if (dgw.CurrentRow != null)
                {
                    var lRow = dgw.CurrentRow.Index;
                    currow = dgw.CurrentRow.Index;
                }
            }
            catch(NullReferenceException)
            { }


            // Columns are removed on every call, so the ColumnCount check below always passes and
            // the status image column S is recreated as column 0.
            dgw.Columns.Clear();
            
            if (dgw.ColumnCount == 0)
            {
                DataGridViewImageColumn xcolumn;
                Bitmap lImage = null;
                xcolumn = new DataGridViewImageColumn();
                lImage = (Bitmap)ProgramProp.RSM.GetObject("noread");
                xcolumn.DataPropertyName = "S";
                xcolumn.Name = "S";
                xcolumn.ToolTipText = "Status";
                xcolumn.Width = 30;
                dgw.Columns.Add(xcolumn);
            }


            string order_by; //0- new first, 1-default
            if (order == 0)
                order_by = " order by OfferT.read_state asc"; // new first
            else
                order_by = " order by OfferT.id desc "; // default

            // The grid is filled row by row later rather than by binding, so any data source is
            // removed first.
            dgw.DataSource = null;

            xgTRansport.Clear();
            string sql;
            string where;
            string and;

            where = " WHERE 1 ";
            and = " AND ";
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();

            // Index 0 adds no ownership filter.
            if (comboAction.SelectedIndex == 1) // my
                where += " AND ( OfferT.my = 1 ) ";
            if (comboAction.SelectedIndex == 2) // competed
                where += " AND ( OfferT.my = 0) ";


            // Ids above 0 are written straight into the SQL text, and 0 or below means no filter;
            // SelectedValue must hold a boxed int or the cast throws InvalidCastException.
            if ((int)combo_KindOfTransport.SelectedValue > 0)
            {
                where += and + "OfferT.id_transport_type = " + combo_KindOfTransport.SelectedValue.ToString();
            }

            if ((int)combo_ContryS.SelectedValue > 0)
            {
                where += and + "OfferT.id_source_country = " + combo_ContryS.SelectedValue.ToString();
            }

            if ((int)combo_ContryD.SelectedValue > 0)
            {
                where += and + "OfferT.id_destination_country = " + combo_ContryD.SelectedValue.ToString();
            }

            // For the region, city and zip filters, index 0 means no filter; the selected item's
            // text is passed as a named SQLite parameter and must equal the stored column exactly.
            if (combo_RegionS.SelectedIndex > 0)
            {
                where += " AND ( OfferT.source_region = @source_region ) ";
                parameters.Add(new SQLiteParameter("@source_region", combo_RegionS.SelectedItem?.ToString()));
            }

            if (combo_RegionD.SelectedIndex > 0)
            {
                where += " AND ( OfferT.destination_region = @destination_region ) ";
                parameters.Add(new SQLiteParameter("@destination_region", combo_RegionD.SelectedItem?.ToString()));
            }

            if (combo_CityS.SelectedIndex > 0)
            {
                where += " AND ( OfferT.source_city = @source_city ) ";
                parameters.Add(new SQLiteParameter("@source_city", combo_CityS.SelectedItem?.ToString()));
            }

            if (combo_CityD.SelectedIndex > 0)
            {
                where += " AND ( OfferT.destination_city = @destination_city ) ";
                parameters.Add(new SQLiteParameter("@destination_city", combo_CityD.SelectedItem?.ToString()));
            }

            if (combo_ZipS.SelectedIndex > 0)
            {
                where += " AND ( OfferT.source_zip = @source_zip ) ";
                parameters.Add(new SQLiteParameter("@source_zip", combo_ZipS.SelectedItem?.ToString()));
            }

            if (combo_ZipD.SelectedIndex > 0)
            {
                where += " AND ( OfferT.destination_zip = @destination_zip ) ";
                parameters.Add(new SQLiteParameter("@destination_zip", combo_ZipD.SelectedItem?.ToString()));
            }


            int i = -1;
            try
            {
                using (SQLiteCommand command = Db.ConC.CreateCommand())
                {
                    TransportType TRANSPORT_TYPE;
                    Country COUNTRY;
                    TransportUnit TRANSPORT_UNIT;
                    Currency CURRENCY;
                    string S_SOURCE_COUNTRY = "";
                    string S_DESTINATION_COUNTRY = "";
                    string S_TRANSPORT_TYPE = "";
                    string S_UNIT = "";
                    string S_CURRENCY = "";

                    // DISTINCT applies to id, read_state and json together; only json is read from
                    // each row and deserialized into one OfferT.
                    sql = "SELECT DISTINCT OfferT.id,OfferT.read_state, OfferT.json FROM OfferT " + where + order_by;

                    command.CommandText = sql;
                    command.Parameters.AddRange(parameters.ToArray());
                    SQLiteDataReader sqlite_datareader = command.ExecuteReader();
                    while (sqlite_datareader.Read())
                    {
                        string json = (string)sqlite_datareader["json"];
                        OfferT Object = Newtonsoft.Json.JsonConvert.DeserializeObject<OfferT>(json);


                        // Ids are turned into display names through the predefined dictionaries;
                        // an id missing from a dictionary gives an empty string instead of
                        // failing.
                        S_TRANSPORT_TYPE = (objekty._TRANSPORT_TYPE.TryGetValue(Object.id_transport_type, out TRANSPORT_TYPE)) ? TRANSPORT_TYPE.name : "";
                        S_SOURCE_COUNTRY = (objekty._COUNTRY.TryGetValue(Object.id_source_country, out COUNTRY)) ? COUNTRY.name : "";
                        S_DESTINATION_COUNTRY = (objekty._COUNTRY.TryGetValue(Object.id_destination_country, out COUNTRY)) ? COUNTRY.name : "";
                        S_CURRENCY = (objekty._CURRENCY.TryGetValue(Object.id_currency, out CURRENCY)) ? CURRENCY.name : "";
                        S_UNIT = (objekty._TRANSPORT_UNIT.TryGetValue(Object.id_unit, out TRANSPORT_UNIT)) ? TRANSPORT_UNIT.name : "";

                        bool lchat = false;
                        bool lexpired = false;
                        bool? lexpiration = false;

                        // The returned flag and lexpiration decide only where the offer is placed
                        // below; the query selects type 3 chats for this offer and the session
                        // user, using client id -1 when there is no user.
                        lchat = ChatIO.Util_Chats.GetChatBold_Expired(1, false, ref lexpiration, ref lexpired, " SELECT Chat.ID,Chat.expiration,Chat.json FROM  Chat  WHERE type = 3 and id_offer = " + Object.id.ToString() + " and id_client = " + (ServerIO.SessionID.user==null? "-1" : ServerIO.SessionID.user.id.ToString()));


                        string x;
                        x = "";



                        // Offers with either flag set go to the top, and inserting at 0 reverses
                        // their order: with id descending, flagged offers 10 and 9 end up as 9, 10
                        // at the head, followed by unflagged offers in query order. SELECT is
                        // false for the user's own offers and null otherwise, which later decides
                        // between a checkbox and a blank last cell.
                        if (lchat || lexpiration == true)
                            xgTRansport.Insert(0, new GTransportOffer
                        {
                            READ_STATE1 = x,
                            ID = Object.id,
                            CREATED = Object.created.ToString("dd.MM.yyyy"),
                            TRANSPORT_TYPE = S_TRANSPORT_TYPE,
                            SOURCE_COUNTRY = S_SOURCE_COUNTRY,
                            DESTINATION_COUNTRY = S_DESTINATION_COUNTRY,
                            CURRENCY = S_CURRENCY,
                            PRICE = decimal.Parse(Object.price.ToString("0.00")),
                            UNIT = S_UNIT,
                            SELECT = ((Object.my == true) ? false :(bool?) null),
                        });
                        else
                            xgTRansport.Add(new GTransportOffer
                            {
                                READ_STATE1 = x,
                                ID = Object.id,
                                CREATED = Object.created.ToString("dd.MM.yyyy"),
                                TRANSPORT_TYPE = S_TRANSPORT_TYPE,
                                SOURCE_COUNTRY = S_SOURCE_COUNTRY,
                                DESTINATION_COUNTRY = S_DESTINATION_COUNTRY,
                                CURRENCY = S_CURRENCY,
                                PRICE = decimal.Parse(Object.price.ToString("0.00")),
                                UNIT = S_UNIT,
                                SELECT = ((Object.my == true) ? false : (bool?)null),
                            })
                            ; 
                        i++;
                    }
                    sqlite_datareader.Close();
                }
            }
            catch (SQLiteException exc)
            {
                // The error is only written to the console, and the offers read before it are
                // still shown.
                Console.WriteLine(exc.ToString());
            }

            // The grid stays hidden until the background thread has enough rows to show.
            dgw.Rows.Clear();

            dgw.Visible = false;

            MyId = "0";

            if (ServerIO.SessionID.user != null)
                MyId = ServerIO.SessionID.user.id.ToString();

            // Adds one text column per GTransportOffer property after status column 0. Cell
            // indexes in C_OffersTransportCListA rely on this property order.
            foreach (PropertyInfo proporty in typeof(GTransportOffer).GetProperties())
            {
                dgw.Columns.Add(proporty.Name, proporty.Name);
            }

            // Column 1, the first property column, is hidden, and it is hidden again after the
            // headers are renamed.
            dgw.Columns[1].Visible = false;

            // One width per column in grid order, starting with the status column; the array needs
            // at least as many entries as the grid has columns, or lWight[c] throws
            // IndexOutOfRangeException.
            int[] lWight = { 21, 120, 45, 70, 76, 100, 69, 74, 76, 65, 60, 60, 1, 1, 1, 1 };
            int c = 0;
            foreach (DataGridViewColumn proporty in dgw.Columns)
            {
                proporty.HeaderCell.Style.Font = new Font(Control.DefaultFont, FontStyle.Bold);
                // Only the last column stays editable; every other column is read-only.
                proporty.ReadOnly = (dgw.ColumnCount == c + 1) ? false : true;
                proporty.MinimumWidth = lWight[c];
                proporty.Width = lWight[c++];
            }

            dgw.Columns["SELECT"].SortMode = DataGridViewColumnSortMode.NotSortable;
            dgw.Columns["CREATED"].HeaderCell.Value = "Date";
            dgw.Columns["TRANSPORT_TYPE"].HeaderCell.Value = "Kind of transport";
            dgw.Columns["SOURCE_COUNTRY"].HeaderCell.Value = "From country";
            dgw.Columns["DESTINATION_COUNTRY"].HeaderCell.Value = "To country";
            dgw.Columns["CURRENCY"].HeaderCell.Value = "Currency";
            dgw.Columns["PRICE"].HeaderCell.Value = "Price";
            dgw.Columns["PRICE"].DefaultCellStyle.Format = "N2"; 
            dgw.Columns["UNIT"].HeaderCell.Value = "Unit";
            dgw.Columns["CHAT"].HeaderCell.Value = "Chat";
            dgw.Columns["SELECT"].HeaderCell.Value = "Select";
            dgw.Columns[1].Visible = false;
            Util_Tables.LoadLayoutDatagrid(dgw);


            // The list is assigned before the thread starts, so C_OffersTransportCListA reads the
            // list that was just filled.
            lxgTRansport = xgTRansport;

            // As a background thread it does not keep the process alive; the grid is passed as the
            // thread argument, and ltread gives the thread back to the caller.
            ltread = new Thread(new ParameterizedThreadStart(C_OffersTransportCListA));
            ltread.Name = "myThread";
            ltread.IsBackground = true;
            ltread.Start(dgw);

        }

        /// <summary>
        /// Runs on the background thread and builds one DataGridViewRow per offer in lxgTRansport,
        /// applying every grid change on the UI thread through Invoke. Cell 0 gets the status
        /// picture, cells from 1 onward the offer properties in reflection order, cell 10 a CHAT
        /// button when chats exist, and the last cell either a checkbox or a blank cell.
        /// </summary>
        public static void C_OffersTransportCListA(object ldgw)
        {
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            DataGridView dgw = (DataGridView)ldgw;
            try
            {
                foreach (GTransportOffer Object in lxgTRansport)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    row.CreateCells(dgw);
                    // Property values fill the cells from index 1, which leaves cell 0 for the
                    // status picture.
                    row.Cells[0].Value = null;

                    int ir = 1;
                    foreach (PropertyInfo proporty in Object.GetType().GetProperties())
                    {
                        row.Cells[ir++].Value = proporty.GetValue(Object, null);
                    }

                    try
                    {
                        // While the grid is hidden and empty, rows are held until there are more
                        // than max(currow, 25) of them, so the row to select exists. With currow
                        // 40 they are added at 41 rows, and with currow 3 at 26. After that the
                        // grid is visible and the remaining rows are added at the end.
                        if (!dgw.Visible && rows.Count > (currow > 25 ? currow : 25) && dgw.RowCount == 0)
                        {
                            dgw.Invoke(new Action(() => dgw.Rows.AddRange(rows.ToArray())));

                            rows.Clear();
                            dgw.Invoke(new Action(() => dgw.Visible = true));
                            // currow is limited to the last row before it is selected.
                            currow = (currow > dgw.RowCount - 1) ? dgw.RowCount - 1 : currow;
                            if (dgw.CurrentRow != null)
                                dgw.Invoke(new Action(() => dgw.CurrentCell = dgw.Rows[currow].Cells[0]));

                        }
                    }
                    catch(NullReferenceException)
                    { }





                    // A non-empty status text in cell 1 becomes a picture and tooltip from
                    // Util_State; otherwise cell 0 is replaced by an empty text cell, so no image
                    // is drawn.
                    if (row.Cells[1].Value != "")
                    {
                        row.Cells[0].Value = new Util_State().GetPictureState(row.Cells[1].Value.ToString());
                        row.Cells[0].ToolTipText = new Util_State().GetTootipState(row.Cells[1].Value.ToString());
                    }
                    else
                    {
                        DataGridViewTextBoxCell NotRead = new DataGridViewTextBoxCell();
                        NotRead.Value = "";
                        GridCell.Set(row.Cells, 0, NotRead);
                    }

                    // A null last cell means SELECT was null, so the offer is not one of the
                    // user's own: that cell becomes a blank read-only text cell and the row Tag is
                    // empty. Own offers get Tag "M" and an unchecked, editable, centered checkbox
                    // at index 11.
                    if (row.Cells[dgw.ColumnCount - 1].Value == null)
                    {
                        row.Tag = "";
                        row.Cells[dgw.ColumnCount - 1].Value = null;


                        DataGridViewTextBoxCell Buttom0 = new DataGridViewTextBoxCell();
                        Buttom0.Value = "";
                        GridCell.Set(row.Cells, dgw.ColumnCount - 1, Buttom0);
                        row.Cells[dgw.ColumnCount - 1].ReadOnly = true;
                        row.Cells[8].ReadOnly = true;
                    }
                    else
                    {
                        row.Tag = "M";
                        DataGridViewCheckBoxCell Buttom0 = new DataGridViewCheckBoxCell();
                        Buttom0.Value = false;
                        GridCell.Set(row.Cells, 11, Buttom0);
                        row.Cells[11].ReadOnly = false;
                        row.Cells[11].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    }


                    // White text on a white background hides the last cell's value.
                    row.Cells[dgw.ColumnCount - 1].Style.ForeColor = row.Cells[dgw.ColumnCount - 1].Style.BackColor = Color.White;


                    // Cells 0 to 7 are read-only whatever the column settings are.
                    row.Cells[0].ReadOnly = true;
                    row.Cells[1].ReadOnly = true;
                    row.Cells[2].ReadOnly = true;
                    row.Cells[3].ReadOnly = true;
                    row.Cells[4].ReadOnly = true;
                    row.Cells[5].ReadOnly = true;
                    row.Cells[6].ReadOnly = true;
                    row.Cells[7].ReadOnly = true;

                    // Cell 2 is read as the offer id, and x counts the type 3 chats for that offer
                    // and the current user.
                    int x =  Util_Tables.GetCount("Chat", "Chat WHERE ( type = 3 and id_client = " + MyId + " and id_offer = " + row.Cells[2].Value?.ToString() + " ) ");

                    if (x > 0)
                    {
                        bool lchat = false;
                        bool lexpired = false;
                        bool? lexpiration = false;

                        // The mode 2 flags decide the button style: a bold font when lchat is set,
                        // and the popup flat style with the expiration colors when lexpiration is
                        // true.
                        lchat = ChatIO.Util_Chats.GetChatBold_Expired(2, false, ref lexpiration, ref lexpired, " SELECT Chat.ID,Chat.expiration,Chat.json FROM  Chat  WHERE type = 3 and id_offer = " + row.Cells[2].Value?.ToString() + " and id_client = " + MyId);

                        DataGridViewButtonColumn xcModify;

                        

                        xcModify = new DataGridViewButtonColumn();
                        xcModify.Name = "ChatButton";
                        xcModify.Text = "CHAT";
                        xcModify.ToolTipText = "CHAT";
                        xcModify.Visible = true;

                        DataGridViewButtonCell MButtom = new DataGridViewButtonCell();
                        MButtom.Value = xcModify;
                        // Cell 10 is replaced by a button cell, and its shown text is then set to
                        // CHAT.
                        GridCell.Set(row.Cells, 10, MButtom);
                        row.Cells[10].Value = "CHAT";



                        if (lchat || lexpiration == true)
                        {
                            DataGridViewCellStyle BUTTON = new DataGridViewCellStyle();
                            if (lchat)
                                BUTTON.Font = new Font(dgw.Font, FontStyle.Bold);
                            if (lexpiration == true)
                            {
                                ((DataGridViewButtonCell)row.Cells[10]).FlatStyle = FlatStyle.Popup;
                                BUTTON.BackColor = ValidColor.expiration;
                                BUTTON.SelectionForeColor = Color.Black;
                                BUTTON.SelectionBackColor = ValidColor.expiration;
                            }

                            row.Cells[10].Style = BUTTON;
                        }

                        // Tag BUTTON marks this cell as holding a chat button.
                        row.Cells[10].Tag = "BUTTON";

                        // Column changes are made through Invoke because this code runs off the UI
                        // thread.
                        dgw.Invoke(new Action(() => dgw.Columns[10].Visible = true));
                    }

                    rows.Add(row);

                }


                // The remaining rows are added in one AddRange: all rows, or only the ones after
                // the early batch when the grid was shown early.
                dgw.Invoke(new Action(() => dgw.Rows.AddRange(rows.ToArray())));
                dgw.Invoke(new Action(() => dgw.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable));
                // currow is limited again against the final row count before the selection is
                // restored.
                currow = (currow > dgw.RowCount - 1) ? dgw.RowCount - 1 : currow;

                if (dgw.CurrentRow != null)
                    dgw.Invoke(new Action(() => dgw.CurrentCell = dgw.Rows[currow].Cells[0]));

                dgw.Invoke(new Action(() => dgw.Visible = true));
                dgw.Invoke(new Action(() => dgw.ScrollBars = ScrollBars.Both));

                // The saved scroll position is restored and limited to the last row, so a saved 50
                // with 30 rows gives 29; nothing is done on an empty grid.
                if (dgw.RowCount > 0)
                {
                    if (dgw.RowCount <= lFirstDisplayedScrollingRowIndex)
                        lFirstDisplayedScrollingRowIndex = dgw.RowCount - 1;
                    dgw.Invoke(new Action(() => dgw.FirstDisplayedScrollingRowIndex = lFirstDisplayedScrollingRowIndex));
                }

            }

            catch (SQLiteException exc)
            {
                // A SQLite error from the chat lookups ends the loop, the rows not yet added are
                // dropped, and the grid still gets focus below.
                Console.WriteLine(exc.ToString());
            }
            catch (ThreadInterruptedException)
            {
                // The interrupted status is set again and the method returns; this return and the
                // two below skip the focus call at the end.
                Thread.CurrentThread.Interrupt();
                return;
            }
            catch (ThreadAbortException)
            {
                return;
            }
            catch (ArgumentOutOfRangeException)
            {
                return;
            }
            finally
            {
            }

            // Reached only after normal completion or after a SQLite error.
            dgw.Invoke(new Action(() => dgw.Focus()));
        }

        // ================ OfferT_select END

    }
}
