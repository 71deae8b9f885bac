/*
 * Rebuilds a WinForms grid of transport offers from a local SQLite store on a background thread,
 * filtered by the action, transport-type and location combo boxes. The filter is built on the
 * calling thread, and the thread handed back through ltread does the reading. Each offer row is
 * followed by one sub-row per chat in which the offer's owner is the questioned party. Rows
 * flagged bold or expired by Util_Chats.GetChatBold_Expired are collected apart and inserted above
 * the rest. Grid changes go through Invoke, and the static scroll index carries the view position
 * across reloads.
 */
using ChatIO;
using ServerIO;
using Newtonsoft.Json;
using StructuriesObjects;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using QuameLin;
using static QuameLin.Db;

namespace ClientIO
{
	/// <summary>
	/// Fills the offers grid; the only state kept between calls is the static scroll position
	/// below.
	/// </summary>
	public class A_OffersT
	{

		/// <summary>
		/// Static, so it is shared by every instance and survives between reloads; it holds the
		/// first visible row so the view can return there after the grid is refilled.
		/// </summary>
		public static int lFirstDisplayedScrollingRowIndex;

        /// <summary>
        /// Returns as soon as the worker thread starts, so the grid fills asynchronously; the
        /// started thread is stored in ltread so the caller can interrupt it. The objekty
        /// dictionaries turn ids into display names, and comboAction index 1 keeps only the session
        /// user's offers, 2 only others' offers and 3 sets exp.
        /// </summary>
        public void A_OffersTransportCList(ref Thread ltread, QuameLin.PredefinedListResponse objekty, System.Windows.Forms.DataGridView dgw, List<QuameLin.GTransportOffer> xgTRansport, ComboBox comboAction
                                  , ComboBox combo_KindOfTransport, ComboBox combo_ContryS, ComboBox combo_RegionS, ComboBox combo_CityS, ComboBox combo_ZipS
                                     , ComboBox combo_ContryD, ComboBox combo_RegionD, ComboBox combo_CityD, ComboBox combo_ZipD
                                     , int order, int white_red_rose)

        {
            // The grid reports -1 when no row is displayed, which is stored as 0 so it can later
            // be used as a scroll index.
            if (dgw.FirstDisplayedScrollingRowIndex.Equals(-1)) lFirstDisplayedScrollingRowIndex = 0;
            else lFirstDisplayedScrollingRowIndex = dgw.FirstDisplayedScrollingRowIndex;

            // Stays 0 when the grid has no current row; the worker thread reads and changes this
            // captured value when it reselects the row.
            int currow = 0;
            try
            {
                if (dgw.CurrentRow != null)
                {
                    int hRow = dgw.CurrentRow.Index;
                    currow = dgw.CurrentRow.Index;
                }
            }
            catch (NullReferenceException)
            {
            }

            // Cleared on the calling thread before the worker starts, so the saved positions above
            // must be read first.
            dgw.Rows.Clear();
            int rowNumber = -1;
            // The always-true base lets each filter below be appended with AND without tracking
            // whether it is the first one; with no filters every offer is listed.
            string @where = " WHERE 1 ";
            // Parameters gathered here are attached to the query inside the worker thread.
            List<SQLiteParameter> whereParams = new List<SQLiteParameter>();
            string grad = " AND ";
            bool exp = false;
            // exp is used only for chat sub-rows, where it stops boldness alone from moving a
            // sub-row to the top.
            if (comboAction.SelectedIndex == 3) exp = true;
            if (comboAction.SelectedIndex == 1)
                @where += " AND ( OfferT.id_user = " + SessionID.user.id.ToString() + " ) ";
            if (comboAction.SelectedIndex == 2)
                @where += " AND ( OfferT.id_user != " + SessionID.user.id.ToString() + ") ";
            // SelectedValue must hold an int; 0 or less adds no filter, otherwise the id is
            // written into the query text as a number.
            if ((int) combo_KindOfTransport.SelectedValue > 0)
            {
                @where = @where + grad + "OfferT.id_transport_type = " + combo_KindOfTransport.SelectedValue.ToString();
            }

            if ((int) combo_ContryS.SelectedValue > 0)
            {
                @where = @where + grad + "OfferT.id_source_country = " + combo_ContryS.SelectedValue.ToString();
            }

            if ((int) combo_ContryD.SelectedValue > 0)
            {
                @where = @where + grad + "OfferT.id_destination_country = " +
                         combo_ContryD.SelectedValue.ToString();
            }

            // Index 0 adds no filter; any other choice binds the selected item's text as a named
            // parameter. The same rule holds for the five combos after this one.
            if (combo_RegionS.SelectedIndex > 0)
            {
                @where += " AND ( OfferT.source_region = @source_region ) ";
                whereParams.Add(new SQLiteParameter("@source_region", Convert.ToString(combo_RegionS.SelectedItem)));
            }
            if (combo_RegionD.SelectedIndex > 0)
            {
                @where += " AND ( OfferT.destination_region = @destination_region ) ";
                whereParams.Add(new SQLiteParameter("@destination_region", Convert.ToString(combo_RegionD.SelectedItem)));
            }
            if (combo_CityS.SelectedIndex > 0)
            {
                @where += " AND ( OfferT.source_city = @source_city ) ";
                whereParams.Add(new SQLiteParameter("@source_city", Convert.ToString(combo_CityS.SelectedItem)));
            }
            if (combo_CityD.SelectedIndex > 0)
            {
                @where += " AND ( OfferT.destination_city = @destination_city ) ";
                whereParams.Add(new SQLiteParameter("@destination_city", Convert.ToString(combo_CityD.SelectedItem)));
            }
            if (combo_ZipS.SelectedIndex > 0)
            {
                @where += " AND ( OfferT.source_zip = @source_zip ) ";
                whereParams.Add(new SQLiteParameter("@source_zip", Convert.ToString(combo_ZipS.SelectedItem)));
            }
            if (combo_ZipD.SelectedIndex > 0)
            {
                @where += " AND ( OfferT.destination_zip = @destination_zip ) ";
                whereParams.Add(new SQLiteParameter("@destination_zip", Convert.ToString(combo_ZipD.SelectedItem)));
            }


            // Kept hidden while rows are gathered, and shown again by the early batch or at the
            // end of loading.
            dgw.Visible = false;
            // The lambda captures where, whereParams, currow, rowNumber and exp, so later changes
            // on the calling thread do not affect a load already running.
            ltread = new Thread(() =>
            {
                // rows gets ordinary rows, appended at the end; rowsi gets bold or expired rows,
                // inserted at the top of the grid.
                List<DataGridViewRow> rows = new List<DataGridViewRow>();
                List<DataGridViewRow> rowsi = new List<DataGridViewRow>();
                try
                    {
                        using (var cmd = ConC.CreateCommand())
                        {

                        // Newest offers come first because of the descending id order; each
                        // offer's details are taken from its json column.
                        cmd.CommandText = "SELECT"
                                              + " DISTINCT "
                                              + "OfferT.id,OfferT.read_state, OfferT.json"

                                              + " FROM OfferT "

                                              + @where + " order by OfferT.id desc ";
                        cmd.Parameters.AddRange(whereParams.ToArray());

                        SQLiteDataReader dr = cmd.ExecuteReader();
                        // start lets the first offer through before either list has a row, start2
                        // does the same for the first chat sub-row, and isstart lets the early
                        // batch below happen at most once.
                        bool start = true;
                            bool start2 = true;
                            bool isstart = true;

                            while (dr.Read())
                        {

                            // Each stays empty when its lookup below fails.
                            string g_source_location = "",
                                g_destination_location = "",
                                g_id_transport_type = "",
                                g_currency = "",
                                g_volume = "";
                            
                                    DataGridViewRow newRow = new DataGridViewRow();

                                    newRow.CreateCells(dgw);

                                    try
                            {
                                string ej = (string)dr["json"];
                                StructuriesObjects.OfferT item = JsonConvert.DeserializeObject<StructuriesObjects.OfferT>(ej);
                                // Each id is looked up in the predefined dictionaries; an id
                                // missing from a dictionary gives an empty cell instead of an
                                // exception.
                                g_id_transport_type = objekty._TRANSPORT_TYPE.TryGetValue(item.id_transport_type
                                    , out var pi)
                                    ? pi.name
                                    : "";
                                g_source_location = objekty._COUNTRY.TryGetValue(item.id_source_country
                                    , out var pi1)
                                    ? pi1.name
                                    : "";
                                g_destination_location = objekty._COUNTRY.TryGetValue(item.id_destination_country
                                    , out var pi2)
                                    ? pi2.name
                                    : "";
                                g_currency = objekty._CURRENCY.TryGetValue(item.id_currency
                                    , out var pi3)
                                    ? pi3.name
                                    : "";
                                g_volume = objekty._TRANSPORT_UNIT.TryGetValue(item.id_unit
                                    , out var pi4)
                                    ? pi4.name
                                    : "";


                                string imgder = "";
                                        bool south = false;
                                bool color = false;
                                bool time_exp = false;
                                bool? expi = false;
                                // The return value goes into south and expi, time_exp and color
                                // are filled through ref; the query selects the owner's own
                                // one-sided chats (two_chat = 0) of type 3 on this offer.
                                south = Util_Chats.GetChatBold_Expired(1, true, ref expi, ref time_exp, ref color,
                                    @"SELECT "
                                    + " DISTINCT "
                                    + "Chat.ID,"
                                    + "Chat.expiration,"
                                    + "Chat.json,"
                                    + "Chat.id_offer,"
                                    + "Chat.id_request "
                                    + ", Chat.id_client "
                                    
                                    + " FROM Chat "

                                    + @"Where Chat.type = 3 and Chat.id_offer = " + item.id.ToString() +
                                    " and  ((Chat.id_client = " + item.id_user.ToString() + " and Chat.two_chat = 0 ));" +
                                    " ");

                                        // Before the early batch, start is only needed for the
                                        // first offer; after the batch start is set again, because
                                        // rows has just been emptied.
                                        if (rows.Count > 0 || rowsi.Count > 0 || start)
                                        {

                                    // An offer whose owner has no usable User json is skipped with
                                    // continue, and its chat sub-rows are skipped too.
                                    string userJson = Util_Tables.GetJson("USER", item.id_user);
                                            User usery = JsonConvert.DeserializeObject<User>(userJson);
                                            if(usery == null)
                                                continue;

                                            // Values follow the grid's column order. The price
                                            // goes through a two-decimal string and back, so 7.1
                                            // becomes 7.10; both steps use the current culture.
                                            newRow.SetValues(
                                                imgder,
                                                "OFFER",
                                                item.id.ToString(),
                                                item.created.ToString("dd.MM.yyyy"), usery == null? "" :  usery.email,
                                                g_id_transport_type, g_source_location,
                                                g_destination_location, g_currency,
                                        decimal.Parse(item.price.ToString("0.00")), g_volume);
                                           
                                                // rowNumber counts offer rows and sub-rows in both
                                                // lists and is the upper bound when currow is
                                                // clamped.
                                                rowNumber++;
                                            start = false;
                                            // The "*" tag marks offer rows; chat sub-rows leave
                                            // Tag unset.
                                            newRow.Tag = "*";

                                    // The chat cell's tag is "H" unless color was set by the
                                    // lookup.
                                    newRow.Cells[dgw.Columns["ChatO"].Index].Tag = color ? "" : "H";
                                            // A style is made when the chat is neither timed out
                                            // nor bold, or when it is expired. So the gray and
                                            // bold branches inside take effect only when expi is
                                            // true as well.
                                            if (!(time_exp | south) || expi == true)
                                            {

                                                DataGridViewCellStyle inv = new DataGridViewCellStyle();

                                        if (time_exp)
                                                {
                                                    inv.ForeColor = Color.Gray;
                                                    inv.BackColor = Color.WhiteSmoke;
                                                    ((DataGridViewButtonCell)newRow.Cells[dgw.Columns["ChatO"].Index]).FlatStyle =
                                                        FlatStyle.Popup;
                                                }


                                                if (south)
                                                    inv.Font = new Font(dgw.Font, FontStyle.Bold);

                                                if (expi == true)
                                                {

                                            // Set after the gray colours, so for an expired chat
                                            // this background replaces WhiteSmoke.
                                            inv.BackColor = ValidColor.expiration;
                                            inv.SelectionBackColor = ValidColor.expiration;
                                            inv.SelectionForeColor = Color.Black;
                                            ((DataGridViewButtonCell)newRow.Cells[dgw.Columns["ChatO"].Index]).FlatStyle =
                                                        FlatStyle.Popup;

                                                }

                                                // Only the ChatO cell gets the style; the other
                                                // cells keep the grid defaults.
                                                newRow.Cells[dgw.Columns["ChatO"].Index].Style = inv;
                                            }




                                            // Bold or expired offers go to rowsi and end up above
                                            // all ordinary rows.
                                            if (south || expi == true) rowsi.Add(newRow);
                                            else rows.Add(newRow);

                                        // Lists the chats opened on this offer where the owner is
                                        // the questioned party. The outer join keeps chats whose
                                        // client has no User row, and their email then reads as an
                                        // empty string.
                                        using (var cmdi = ConC.CreateCommand())
                                        {
                                            cmdi.CommandText = "SELECT "
                                                               + " DISTINCT "
                                                               + "Chat.id,Chat.id_client,Chat.expiration,User.email, Chat.json"
                                                               + " FROM Chat "
                                                               + " LEFT OUTER join `User` "
                                                               + " on User.id = Chat.id_client "
                                                               + " WHERE Chat.type = 3 "
                                                               + " AND Chat.id_offer = " + item.id.ToString() +
                                                               " and Chat.id_client_question = " + item.id_user.ToString();

                                            SQLiteDataReader drr = cmdi.ExecuteReader();

                                            while (drr.Read())
                                            {
                                                // One sub-row per chat, placed by its own flags and
                                                // not by its offer's list.
                                                DataGridViewRow newRow2 = new DataGridViewRow();
                                                newRow2.CreateCells(dgw);
                                                string LID = Convert.ToString(drr["email"]);
                                                string LIDC = drr["ID"].ToString();
                                                string JIRD = drr["id_client"].ToString();


                                                // The chat json is read only for id_request, which
                                                // narrows the next lookup.
                                                string jojs = (string) drr["json"];
                                                Chat item4 = JsonConvert.DeserializeObject<Chat>(jojs);


                                                bool color2 = false;
                                                bool time_exp6 = false;
                                                bool south6 = false;
                                                bool? expi2 = false;
                                                // Checks the two-sided chat (two_chat = 1) between
                                                // the owner and this client on the same request. A
                                                // missing request is matched with IS NULL, because =
                                                // NULL never matches in SQL.
                                                south6 = Util_Chats.GetChatBold_Expired(
                                                    1,
                                                    true, ref expi2, ref time_exp6, ref color2,
                                                    @"SELECT "
                                                    + " DISTINCT "
                                                    + "Chat.ID,"
                                                    + "Chat.expiration,"
                                                    + "Chat.json,"
                                                    + "Chat.id_offer,"
                                                    + "Chat.id_request "
                                                    + ", Chat.id_client "
                                                    
                                                    + " FROM Chat "

                                                    + @"Where Chat.type = 3 and Chat.id_offer = " + item.id.ToString()
                                                    + @" and Chat.id_request "
                                                    + (!item4.id_request.HasValue ? @" IS NULL " : @" = " + item4.id_request.ToString())
                                                    + @" and (Chat.id_client = " + item.id_user.ToString() 
                                                    + @" OR Chat.id_client_question = " + item.id_user.ToString() + ")" 
                                                    + @" and (Chat.id_client = " + JIRD.ToString() 
                                                    + @" OR Chat.id_client_question = " + JIRD.ToString() + ")" 
                                                    + @" and two_chat = 1;");


                                                if (rows.Count > 0 || rowsi.Count > 0 ||
                                                    start2)
                                                {
                                                    // The id column shows client id and offer id, so
                                                    // client 17 on offer 250 gives "17/250"; a later
                                                    // column joins the client's email with the owner's.
                                                    newRow2.SetValues(imgder, LID,
                                                        JIRD + @"/" + item.id.ToString(),
                                                        null, LID+"/"+usery.email, null,
                                                        null);

                                                    // The chat's ID is kept in the IDO cell's tag rather
                                                    // than shown.
                                                    newRow2.Cells[dgw.Columns["IDO"].Index].Tag =
                                                        LIDC.ToString();
                                                        rowNumber++;
                                                        start2 = false;
                                                    newRow2.Cells[dgw.Columns["TO"].Index].Style.Alignment =
                                                        DataGridViewContentAlignment.MiddleRight;


                                                    newRow2.Cells[dgw.Columns["ChatO"].Index].Tag = color2 ? "" : "H";



                                                    
                                                        if (!(time_exp6 | south6) || expi2 == true)
                                                    {

                                                        DataGridViewCellStyle inv2 = new DataGridViewCellStyle();

                                                        if (time_exp6)
                                                        {
                                                            inv2.ForeColor = Color.Gray;
                                                            inv2.BackColor = Color.WhiteSmoke;
                                                            ((DataGridViewButtonCell)newRow2.Cells[dgw.Columns["ChatO"].Index]).FlatStyle =
                                                                FlatStyle.Popup;
                                                        }

                                                        if (south6)
                                                            inv2.Font = new Font(dgw.Font, FontStyle.Bold);

                                                        if (expi2 == true)
                                                        {
                                                            ((DataGridViewButtonCell)newRow2.Cells[dgw.Columns["ChatO"].Index]).FlatStyle =
                                                                FlatStyle.Popup;
                                                            inv2.BackColor = ValidColor.expiration;
                                                            inv2.SelectionBackColor = ValidColor.expiration;
                                                            inv2.SelectionForeColor = Color.Black;

                                                    }

                                                        newRow2.Cells[dgw.Columns["ChatO"].Index].Style = inv2;
                                                    }

                                                    // With action index 3, boldness alone keeps a
                                                    // sub-row in the ordinary list; only expiry still
                                                    // moves it to the top.
                                                    if (exp) south6 = false;
                                                    if (south6 || expi2 == true) rowsi.Add(newRow2);
                                                    else rows.Add(newRow2);
                                                }
                                            }

                                            // Each inner reader is closed before the next offer is
                                            // read from the outer reader.
                                            drr.Close();
                                        }

                                        // Early batch: when the grid row count equals currow + 19,
                                        // the grid is still hidden and more than currow + 25 rows
                                        // are collected, the ordinary rows are shown at once. This
                                        // happens only once per load because isstart is cleared.
                                        if (dgw.RowCount == currow + 19)
                                            if ((!dgw.Visible && (rows.Count + rowsi.Count) > (currow + 25)) && isstart)

                                            {
                                                // Only rows is added here; rowsi keeps its rows for
                                                // the final insert at index 0, which puts them above
                                                // this batch.
                                                dgw.Invoke(new Action(() => dgw.Rows.AddRange(rows.ToArray())));
                                                rows.Clear();
                                                // start and start2 are set again because rows has
                                                // just been emptied.
                                                start = true;
                                                    start2 = true;
                                                isstart = false;
                                                dgw.Invoke(new Action(() => dgw.Visible = true));
                                                // currow is clamped to the range 0..rowNumber. For
                                                // example, with the saved row at 40 and only 30 rows
                                                // counted, the selection goes to row 30. rowNumber
                                                // also counts the rows held in rowsi, so the index
                                                // is kept within the rows already in the grid.
                                                currow = currow > rowNumber
                                                    ? rowNumber
                                                    : currow < 0
                                                        ? 0
                                                        : currow;
                                                // Math.Min keeps the index inside the rows actually
                                                // in the grid, which may be fewer than rowNumber.
                                                if (dgw.CurrentRow != null)
                                                    dgw.Invoke(new Action(() => dgw.CurrentCell =
                                                                         dgw.Rows[Math.Min(currow, dgw.Rows.Count - 1)].Cells[0]));
                                            }
                                    }
                                }
                                catch (ThreadInterruptedException ex)
                                {
                                    // Sets the interrupt flag again so the thread stays marked
                                    // interrupted, then stops reading offers; rows gathered so far
                                    // are still added below.
                                    Thread.CurrentThread.Interrupt();

                                    dr.Close();

                                    break;

                                }

                                
					}
					
					// Also reached after an interrupt has already closed the reader.
					dr.Close();

                            // Flagged rows go in at index 0 and ordinary rows at the end, each
                            // group keeping the newest-first order.
                            dgw.Invoke(new Action(() => dgw.Rows.InsertRange(0, rowsi.ToArray())));
                            dgw.Invoke(new Action(() => dgw.Rows.AddRange(rows.ToArray())));

                        }

					

                        // Set once loading has ended, including when it was cut short by an
                        // interrupt.
                        dgw.Tag = "N";
                        // The saved row is only restored when the selection sits on the first row,
                        // which is where it stays after a refill.
                        if (dgw.CurrentRow != null)
                            if (dgw.CurrentRow.Index == 0)
                        {
                            try
                            {
                                currow = currow > rowNumber
                                    ? rowNumber
                                    : currow < 0
                                        ? 0
                                        : currow;
                                // Skipped unless the thread is in the Running state.
                                if (Thread.CurrentThread.ThreadState.Equals(ThreadState.Running))
                                {
                                    int hRow = dgw.CurrentRow.Index;
                                    if (currow >= 0)
                                        dgw.Invoke(new Action(() => dgw.CurrentCell = dgw.Rows[currow].Cells[0]));
                                }
                            }
                            catch (NullReferenceException)
                            {
                            }
                        }

                        // Both steps run on the UI thread through Invoke.
                        dgw.Invoke(new Action(() => dgw.Visible = true));
                        dgw.Invoke(new Action(() =>

                            dgw.ScrollBars = ScrollBars.Both));


                        // The saved scroll index is lowered to the row count when fewer rows came
                        // back than before.
                        if (dgw.RowCount > 0)
                        {
                            if (dgw.RowCount < lFirstDisplayedScrollingRowIndex)
                                lFirstDisplayedScrollingRowIndex = dgw.RowCount;
                            dgw.Invoke(new Action(() =>

                                dgw.FirstDisplayedScrollingRowIndex = lFirstDisplayedScrollingRowIndex)
                            );
                        }
                    }
				catch (SQLiteException ex)
				{
					// Database errors are only written to the console, and the grid stays as
					// filled so far.
					Console.WriteLine(ex.ToString());
				}

				catch (ThreadInterruptedException ex)
				{
					// The interrupt flag is set again and the thread then ends.
					Thread.CurrentThread.Interrupt();

				}
				catch (ThreadAbortException ex)
				{
					// An abort or out-of-range error ends the thread at once, so the later grid
					// steps in the try block do not run.
					return;

				}
                catch (ArgumentOutOfRangeException ex)
                {
                    return;

                }
                finally
				{
				}
				
				
			});
			// Started straight away; the caller learns the thread only through ltread.
			ltread.Name = "myThread";
			ltread.Start();
		}
	}
}
