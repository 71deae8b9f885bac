/*
 * Fills a grid with transport inquiries and the offers made on them, read from the local SQLite
 * tables InquiryT and OfferT. The caller's combo boxes are turned into a WHERE clause and a
 * parameter list on the UI thread. The grid is then cleared and hidden, and a background thread
 * reads the rows and builds grid rows. That thread hands each change back to the UI thread through
 * Invoke. The saved scroll position and current row are restored once loading ends, and the scroll
 * position is kept in a static field shared by every call.
 */
using ChatIO;
using Newtonsoft.Json;
using ServerIO;
using QuameLin;
using StructuriesObjects;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ClientIO
{
    /// <summary>
    /// Holds the single loader method plus the scroll position it saves between calls.
    /// </summary>
    public class A_InquiryesT
    {
        /// <summary>
        /// First visible grid row, saved at the start of each call and reapplied when loading ends.
        /// It is static, so every instance and every call share one value.
        /// </summary>
        public static int lFirstDisplayedScrollingRowIndex;

        /// <summary>
        /// Builds the filter from the combo boxes, clears and hides the grid, and starts the loader
        /// thread. The new thread is handed back through ltread and returns before any row is read.
        /// The order and white_red_rose arguments are not read here. Names for transport type,
        /// country, currency and unit come from the dictionaries in objekty.
        /// </summary>
        public void A_InquiryesTransportCList(ref Thread ltread, PredefinedListResponse objekty,
            DataGridView dgw, List<GTransportOffer> xgTRansport, ComboBox comboAction,
            ComboBox combo_KindOfTransport,
            ComboBox combo_ContryS, ComboBox combo_RegionS, ComboBox combo_CityS, ComboBox combo_ZipS,
            ComboBox combo_ContryD, ComboBox combo_RegionD, ComboBox combo_CityD, ComboBox combo_ZipD,
            int order, int white_red_rose)
        {
            // A value of -1 means no row was on screen, so 0 is stored instead.
            if (dgw.FirstDisplayedScrollingRowIndex.Equals(-1)) lFirstDisplayedScrollingRowIndex = 0; else lFirstDisplayedScrollingRowIndex = dgw.FirstDisplayedScrollingRowIndex;

            string ChatClosed = "";

            // The current row index is captured before the rows are cleared below. The thread
            // later uses it to decide when to show the grid early and which row to reselect.
            var currow = 0;
            try
            {
                currow = (dgw.CurrentRow != null) ? dgw.CurrentRow.Index : 0;
            }
            catch (NullReferenceException)
            {
            }

            dgw.Rows.Clear();

            string e;
            // Counts the rows built so far, starting at -1 so that it always holds the index of
            // the last built row.
            var j = -1;

            // The condition " WHERE 1 " is always true, so each filter below can be appended with
            // a leading AND whether or not an earlier one was added.
            var where = " WHERE 1 ";
            var parameters = new List<SQLiteParameter>();
            e = " AND ";
            // Any SelectedIndex other than 1 or 2 adds no owner filter.
            if (comboAction.SelectedIndex == 1) // my 
                where = where + " AND ( InquiryT.id_user = " + SessionID.user.id + " ) ";
            if (comboAction.SelectedIndex == 2) // another
                where = where + " AND ( InquiryT.id_user != " + SessionID.user.id + ") ";

            // SelectedValue is cast to int, and only a positive id adds a filter. These ids are
            // written straight into the SQL text. The region, city and zip filters below go into
            // the parameter list instead.
            if ((int)combo_KindOfTransport.SelectedValue > 0)
            {
                where = where + e + "InquiryT.id_transport_type = " + combo_KindOfTransport.SelectedValue;
            }

            if ((int)combo_ContryS.SelectedValue > 0)
            {
                where = where + e + "InquiryT.id_source_country = " + combo_ContryS.SelectedValue;
            }

            if ((int)combo_ContryD.SelectedValue > 0)
            {
                where = where + e + "InquiryT.id_destination_country = " + combo_ContryD.SelectedValue;
            }

            // Index 0 is treated as "no filter", so only a later item restricts by region. The
            // item's text is bound to a named parameter.
            if (combo_RegionS.SelectedIndex > 0)
            {
                where = where + " AND ( InquiryT.source_region = @source_region ) ";
                parameters.Add(new SQLiteParameter("@source_region", combo_RegionS.SelectedItem?.ToString() ?? ""));
            }
            if (combo_RegionD.SelectedIndex > 0)
            {
                where = where + " AND ( InquiryT.destination_region = @destination_region ) ";
                parameters.Add(new SQLiteParameter("@destination_region", combo_RegionD.SelectedItem?.ToString() ?? ""));
            }

            if (combo_CityS.SelectedIndex > 0)
            {
                where = where + " AND ( InquiryT.source_city = @source_city ) ";
                parameters.Add(new SQLiteParameter("@source_city", combo_CityS.SelectedItem?.ToString() ?? ""));
            }
            if (combo_CityD.SelectedIndex > 0)
            {
                where = where + " AND ( InquiryT.destination_city = @destination_city ) ";
                parameters.Add(new SQLiteParameter("@destination_city", combo_CityD.SelectedItem?.ToString() ?? ""));
            }

            if (combo_ZipS.SelectedIndex > 0)
            {
                where = where + " AND ( InquiryT.source_zip = @source_zip ) ";
                parameters.Add(new SQLiteParameter("@source_zip", combo_ZipS.SelectedItem?.ToString() ?? ""));
            }
            if (combo_ZipD.SelectedIndex > 0)
            {
                where = where + " AND ( InquiryT.destination_zip = @destination_zip ) ";
                parameters.Add(new SQLiteParameter("@destination_zip", combo_ZipD.SelectedItem?.ToString() ?? ""));
            }

            // The grid stays hidden until the thread either shows it early at the threshold below
            // or finishes loading.
            dgw.Visible = false;

            // The lambda captures where, parameters, currow and j. Those variables are then read
            // and changed only by this thread.
            ltread = new Thread(() =>
            {
                // Plain rows go in rows, and rows whose chat is bold or marked expired go in
                // rowsi. When loading ends, rowsi is inserted at the top of the grid and rows is
                // appended after it.
                var rows = new List<DataGridViewRow>();
                var rowsi = new List<DataGridViewRow>();
                try
                {
                    var lTable = "InquiryT";
                    using (var cmdp = Db.ConC.CreateCommand())
                    {
                        cmdp.CommandText =
                            "SELECT DISTINCT InquiryT.id,InquiryT.read_state, InquiryT.json FROM InquiryT " + where + " order by InquiryT.id desc ";
                        cmdp.Parameters.AddRange(parameters.ToArray());
                        using (var odata = cmdp.ExecuteReader())
                        {

                        var flag = true;
                        bool two_chats = true;
                        var inQuery = true;

                        while (odata.Read())
                        {
                            try
                            {
                                // Each row's json column carries the full inquiry. The id and
                                // read_state columns are selected but not read.
                                string jsone = (string)odata["json"];
                                var lInquiryT = JsonConvert.DeserializeObject<InquiryT>(jsone);

                                string TransportType, CountryS, CountryD, Currency, Unit;

                                // An id that is missing from a lookup dictionary shows as an empty
                                // cell instead of failing the row.
                                TransportType = (objekty._TRANSPORT_TYPE.TryGetValue(lInquiryT.id_transport_type, out var x)) ? x.name : "";
                                CountryS = (objekty._COUNTRY.TryGetValue(lInquiryT.id_source_country, out var y)) ? y.name : "";
                                CountryD = (objekty._COUNTRY.TryGetValue(lInquiryT.id_destination_country, out y)) ? y.name : "";

                                Currency = (objekty._CURRENCY.TryGetValue(lInquiryT.id_currency, out var dc)) ? dc.name : "";
                                Unit = (objekty._TRANSPORT_UNIT.TryGetValue(lInquiryT.id_unit, out var ex)) ? ex.name : "";

                                var lDataGridViewRow = new DataGridViewRow();
                                lDataGridViewRow.CreateCells(dgw);
                                var read = "";
                                bool Invisible = false;
                                bool ChatClosingWarning = false;
                                bool ChatOpenBold = false;
                                bool? OpenConvertToExpired = false;
                                // GetChatBold_Expired receives a query for type 3 chats on this
                                // inquiry that have no offer. Its return value and its three ref
                                // outputs drive the chat cell's tag, style and list choice below.
                                ChatOpenBold = ChatIO.Util_Chats.GetChatBold_Expired(1, true, ref OpenConvertToExpired, ref ChatClosingWarning, ref Invisible, "SELECT DISTINCT Chat.ID,Chat.expiration,Chat.json FROM Chat  Where Chat.type = 3 " + ChatClosed + " and Chat.id_request = " + lInquiryT.id + " and  Chat.id_offer is null;");

                                // The flag variable is set back to true after the early flush
                                // empties rows, which keeps this test true for the next inquiry.
                                if ((rows.Count > 0 || rowsi.Count > 0) | flag)
                                {
                                    var res = Util_Tables.GetJson("USER", lInquiryT.id_user);
                                    User fUser = JsonConvert.DeserializeObject<User>(res);
                                    // The values follow the grid's column order. The price is
                                    // formatted to two decimals and parsed back, so 12.3 becomes
                                    // 12.30. Both steps use the current culture, so they agree
                                    // with each other.
                                    lDataGridViewRow.SetValues(
                                        read,
                                        "INQUIRY",
                                        "" + lInquiryT.id,
                                        "" + lInquiryT.created.ToString("dd.MM.yyyy"),
                                        "" + ((fUser != null) ? fUser.email : ""),
                                        "" + TransportType,
                                        "" + CountryS,
                                        "" + CountryD,
                                        "" + Currency,
                                        decimal.Parse(lInquiryT.price.ToString("0.00")),
                                        "" + Unit
                                    );

                                    // Each built row advances j, whether it lands in rows or in
                                    // rowsi.
                                    j++;
                                    flag = false;
                                    // Only inquiry rows get "*" as the row tag. Offer rows keep no
                                    // row tag.
                                    lDataGridViewRow.Tag = "*";
                                    lDataGridViewRow.Cells[dgw.Columns["ChatI"].Index].Tag = (Invisible) ? "" : "H";
                                    // Here && binds tighter than ||, so the expired case counts
                                    // only when OpenConvertToExpired is non-null and true.
                                    if (ChatClosingWarning || ChatOpenBold || (OpenConvertToExpired != null) && (bool)OpenConvertToExpired)
                                    {
                                        var st = new DataGridViewCellStyle();
                                        if (ChatClosingWarning)
                                        {
                                            st.ForeColor = Color.Gray;
                                            st.BackColor = Color.WhiteSmoke;
                                            ((DataGridViewButtonCell)lDataGridViewRow.Cells[dgw.Columns["ChatI"].Index]).FlatStyle = FlatStyle.Popup;
                                        }
                                        if (ChatOpenBold) st.Font = new Font(dgw.Font, FontStyle.Bold);
                                        if ((OpenConvertToExpired != null) && (bool)OpenConvertToExpired)
                                        {
                                            // These colours come after the closing-warning
                                            // colours, so an expired chat replaces the WhiteSmoke
                                            // background.
                                            st.BackColor = ValidColor.expiration;
                                            st.SelectionBackColor = ValidColor.expiration;
                                            st.SelectionForeColor = Color.Black;
                                            ((DataGridViewButtonCell)lDataGridViewRow.Cells[dgw.Columns["ChatI"].Index]).FlatStyle = FlatStyle.Popup;
                                        }
                                        lDataGridViewRow.Cells[dgw.Columns["ChatI"].Index].Style = st;
                                    }
                                    // Each row is placed by its own flags. An offer built below
                                    // can therefore go to a different list than its inquiry.
                                    // Within each list, though, an inquiry is still followed by
                                    // its offers.
                                    if (ChatOpenBold || (OpenConvertToExpired != null) && (bool)OpenConvertToExpired) rowsi.Add(lDataGridViewRow);
                                    else rows.Add(lDataGridViewRow);

                                    // The offers on this inquiry are read newest first, while the
                                    // outer reader is still open.
                                    using (var cmdo = Db.ConC.CreateCommand())
                                    {
                                        cmdo.CommandText =
                                            "SELECT id,json FROM OfferT " +
                                            " where id_inquiry = " + lInquiryT.id + " " +
                                            " order by id desc ";
                                        using (var odato = cmdo.ExecuteReader())
                                        {

                                        while (odato.Read())
                                        {
                                            var lDataGridViewRowo = new DataGridViewRow();
                                            lDataGridViewRowo.CreateCells(dgw);

                                            var id = odato["id"].ToString();
                                            string jsone_o = (string)odato["json"];
                                            var lOfferT = JsonConvert.DeserializeObject<OfferT>(jsone_o);
                                            // The flags are reset for each offer, because
                                            // GetChatBold_Expired writes into the same ref
                                            // variables.
                                            Invisible = false;
                                            bool ChatOpenBold_o = false;
                                            ChatClosingWarning = false;

                                            OpenConvertToExpired = false;
                                            // This matches two-chat type 3 chats tied to this
                                            // offer and this inquiry, whose client is the
                                            // inquiry's owner.
                                            var sqlSelect = "SELECT DISTINCT Chat.ID,Chat.expiration,Chat.json,Chat.id_offer,Chat.id_request , Chat.id_client FROM Chat  Where Chat.type = 3 and Chat.two_chat = 1 " + ChatClosed + " and Chat.id_offer = " + lOfferT.id + " and Chat.id_request = " + lOfferT.id_inquiry + " and Chat.id_client = " + lInquiryT.id_user + " ;";

                                            ChatOpenBold_o = ChatIO.Util_Chats.GetChatBold_Expired(1, true, ref OpenConvertToExpired, ref ChatClosingWarning, ref Invisible, sqlSelect);
                                            // The ID column shows offer id, then inquiry id. For
                                            // example, offer 7 on inquiry 3 shows as "7/3". The
                                            // offer id alone is kept in the IDI cell tag below.
                                            var request_offer = "" + lOfferT.id + "/" + lInquiryT.id;
                                            // Transport type, countries, currency and unit are
                                            // taken from the parent inquiry. Only the date, user
                                            // email and price come from the offer.
                                            var res_o = Util_Tables.GetJson("USER", lOfferT.id_user);
                                            User fUser_o = JsonConvert.DeserializeObject<User>(res_o);
                                            lDataGridViewRowo.SetValues(
                                                read,
                                                "OFFER",
                                                "" + request_offer,
                                                "" + lOfferT.created.ToString("dd.MM.yyyy"),
                                                "" + ((fUser_o != null) ? fUser_o.email : ""),
                                                "" + TransportType,
                                                "" + CountryS,
                                                "" + CountryD,
                                                "" + Currency,
                                                decimal.Parse(lOfferT.price.ToString("0.00")),
                                                "" + Unit
                                            );
                                            lDataGridViewRowo.Cells[dgw.Columns["IDI"].Index].Tag = lOfferT.id.ToString();

                                            j++;
                                            two_chats = false;

                                            // Only offer rows right-align the TI column.
                                            lDataGridViewRowo.Cells[dgw.Columns["TI"].Index].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                                            lDataGridViewRowo.Cells[dgw.Columns["ChatI"].Index].Tag = (Invisible) ? "" : "H";
                                            if (ChatClosingWarning || ChatOpenBold_o || (OpenConvertToExpired != null) && (bool)OpenConvertToExpired)
                                            {
                                                var st = new DataGridViewCellStyle();
                                                if (ChatClosingWarning)
                                                {
                                                    st.ForeColor = Color.Gray;
                                                    st.BackColor = Color.WhiteSmoke;
                                                    ((DataGridViewButtonCell)lDataGridViewRowo.Cells[dgw.Columns["ChatI"].Index]).FlatStyle = FlatStyle.Popup;
                                                }
                                                if (ChatOpenBold_o) st.Font = new Font(dgw.Font, FontStyle.Bold);
                                                if ((OpenConvertToExpired != null) && (bool)OpenConvertToExpired)
                                                {
                                                    ((DataGridViewButtonCell)lDataGridViewRowo.Cells[dgw.Columns["ChatI"].Index]).FlatStyle = FlatStyle.Popup;
                                                    st.BackColor = ValidColor.expiration;
                                                    st.SelectionBackColor = ValidColor.expiration;
                                                    st.SelectionForeColor = Color.Black;
                                                }
                                                lDataGridViewRowo.Cells[dgw.Columns["ChatI"].Index].Style = st;
                                            }
                                            if (ChatOpenBold_o || (OpenConvertToExpired != null) && (bool)OpenConvertToExpired) rowsi.Add(lDataGridViewRowo);
                                            else rows.Add(lDataGridViewRowo);

                                        }
                                        odato.Close();
                                        }
                                    }

                                    // This runs at most once per load, because inQuery is cleared
                                    // here. The grid is shown early once enough rows exist to
                                    // reach the saved row plus 25. For example, a saved currow of
                                    // 0 triggers it after 26 rows. Only plain rows are added now,
                                    // and the rowsi rows wait for the final insert.
                                    if (!dgw.Visible && rows.Count + rowsi.Count > (currow + 25) & inQuery)
                                    {
                                        // rows is cleared after the add so the same rows are not
                                        // appended again when loading ends.
                                        dgw.Invoke(new Action(() => dgw.Rows.AddRange(rows.ToArray())));
                                        rows.Clear();
                                        flag = true;
                                        two_chats = true;
                                        inQuery = false;
                                        dgw.Invoke(new Action(() => dgw.Visible = true));
                                        // j is the index of the last row built, starting at -1, and
                                        // rows held in rowsi are not in the grid yet, so currow is
                                        // clamped to [0, j - rowsi.Count]. For example, with a saved
                                        // currow of 40 and 30 plain rows flushed, it becomes 29.
                                        currow = currow > j - rowsi.Count ? j - rowsi.Count : currow < 0 ? 0 : currow;
                                        // The Rows indexer runs inside the UI-thread delegate.
                                        if (dgw.CurrentRow != null) dgw.Invoke(new Action(() => dgw.CurrentCell = dgw.Rows[currow].Cells[0]));
                                    }
                                }
                            }
                            catch (ThreadInterruptedException)
                            {
                                // The interrupt flag is set again so the interrupt is not lost,
                                // and the reader is closed. Breaking out of the loop still lets
                                // the rows built so far be added below.
                                Thread.CurrentThread.Interrupt();
                                odata.Close();
                                break;
                            }
                        }
                        odata.Close();
                        }
                        // The held bold or expired rows are inserted at index 0. They end up above
                        // every other row, including any rows added by the early flush.
                        dgw.Invoke(new Action(() => dgw.Rows.InsertRange(0, rowsi.ToArray())));
                        dgw.Invoke(new Action(() => dgw.Rows.AddRange(rows.ToArray())));

                    }

                    // The tag "N" is set once the rows are in place.
                    dgw.Tag = "N";
                    // The saved row is reselected only when the selection sits on row 0. currow is
                    // clamped to the last built index; for example, a currow of 50 after building
                    // 31 rows gives 30.
                    if (dgw.CurrentRow != null)
                        if (dgw.CurrentRow.Index == 0)
                        {
                            try
                            {
                                currow = currow > j ? j : currow < 0 ? 0 : currow;
                                // The reselect is skipped unless this thread's state reads
                                // Running.
                                if (Thread.CurrentThread.ThreadState.Equals(ThreadState.Running))
                                {
                                    var index = dgw.CurrentRow.Index;
                                    if (!(currow < 0)) dgw.Invoke(new Action(() => dgw.CurrentCell = dgw.Rows[currow].Cells[0]));
                                }
                            }
                            catch (NullReferenceException)
                            {
                            }
                        }
                    dgw.Invoke(new Action(() => dgw.Visible = true));
                    dgw.Invoke(new Action(() => dgw.ScrollBars = ScrollBars.Both));

                    if (dgw.RowCount > 0)
                    {
                        // The scroll index is capped at the row count, and that value is then
                        // applied on the UI thread.
                        if (dgw.RowCount < lFirstDisplayedScrollingRowIndex) lFirstDisplayedScrollingRowIndex = dgw.RowCount;
                        dgw.Invoke(new Action(() => dgw.FirstDisplayedScrollingRowIndex = lFirstDisplayedScrollingRowIndex));
                    }
                }
                catch (SQLiteException ex)
                {
                    // SQLite errors are written to the console, and the grid keeps whatever rows
                    // were already added.
                    Console.WriteLine(ex.ToString());
                }
                catch (ThreadInterruptedException)
                {
                    // The interrupt flag is set again before the thread ends.
                    Thread.CurrentThread.Interrupt();
                }
                catch (ThreadAbortException)
                {
                    return;//Abort
                }
                catch (ArgumentOutOfRangeException)
                {
                    // An out-of-range grid index ends the thread without any output.
                    return; //[0;count] modify count
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
                finally
                {
                }
            });
            // The loader runs on a separate named thread, so this method returns as soon as the
            // thread has started.
            ltread.Name = "myThread";
            ltread.Start();


        }
    }
}
