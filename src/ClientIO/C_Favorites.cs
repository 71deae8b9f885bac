/*
 * Fills a Windows Forms grid with the current user's favorite offers from the local SQLite cache,
 * in two phases. FavoritesList runs on the calling thread: it saves the scroll position and the
 * selected row into static fields, queries and deserializes the offers into the caller's
 * GFavorites list, and builds one column per GFavorites property. It then stores the list in a
 * static field and starts FavoritesListA on a background thread, which turns each item into a grid
 * row, swaps in checkbox, blank and chat button cells, and applies every grid change through
 * Invoke. A grid named "ldgw" gets only the first phase and receives a marker in its Tag instead
 * of rows. FavoriteCreate and FavoriteDelete forward requests to the server.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Drawing;
using System.Reflection;

using Newtonsoft.Json;
using ServerIO;
using QuameLin;
using StructuriesObjects;

using System.Threading;
using System.Data;

namespace ClientIO
{
    /// <summary>
    /// The static fields are shared by all instances and by the worker thread, which reads them
    /// after FavoritesList has set them.
    /// </summary>
    public class C_Favorites
    {
        /// <summary>
        /// List handed from FavoritesList to the worker thread; it is the same list object the
        /// caller passed in.
        /// </summary>
        public static List<GFavorites> lxgfavorites = null;
        /// <summary>
        /// Index of the row that was at the top of the grid before reload, with -1 from an empty
        /// grid stored as 0; the worker scrolls back to it.
        /// </summary>
        public static int lFirstDisplayedScrollingRowIndex;
        /// <summary>
        /// Index of the selected row before reload, 0 when none; the worker limits it to the new
        /// row count and selects it again.
        /// </summary>
        public static int currow = 0;
        /// <summary>
        /// Current user's id as text for the worker's chat queries, "0" when nobody is logged in.
        /// </summary>
        public static string MyId = "0";

     
        /// <summary>
        /// Must run on the UI thread because it reads and rebuilds dgw directly. objekty supplies
        /// the id-to-name dictionaries, xgfavorites is cleared and refilled, and ltread receives
        /// the started worker thread so the caller can track it.
        /// </summary>
        public void FavoritesList(ref Thread ltread, PredefinedListResponse objekty, DataGridView dgw, List<GFavorites> xgfavorites)
        {
            if (dgw.FirstDisplayedScrollingRowIndex.Equals(-1)) lFirstDisplayedScrollingRowIndex = 0;
                else lFirstDisplayedScrollingRowIndex = dgw.FirstDisplayedScrollingRowIndex;
            currow = 0;
            // A NullReferenceException here is swallowed and leaves currow at 0.
            try { if (dgw.CurrentRow != null) { int i = dgw.CurrentRow.Index; currow = dgw.CurrentRow.Index; } } catch (NullReferenceException) { }
            // Tag is reset so the "ldgw" markers below start from an empty string.
            dgw.Tag = "";
            dgw.Columns.Clear();
            // Always true right after Clear, so the "S" image column becomes column 0 and every
            // property column is added after it.
            if (dgw.ColumnCount == 0)
            {
                DataGridViewImageColumn iColumn = new DataGridViewImageColumn();
                Bitmap imgNew = null;
                imgNew = (System.Drawing.Bitmap)ProgramProp.RSM.GetObject("noread");
                iColumn.DataPropertyName = "S";
                iColumn.Name = "S";
                iColumn.ToolTipText = "Status";
                iColumn.Width = 30;
                dgw.Columns.Add(iColumn);
            }
            dgw.DataSource = null;
            xgfavorites.Clear();
            int cnt = -1;
            try
            {
                string sle = "offerw";
   
                using (SQLiteCommand readCommand = Db.ConC.CreateCommand())
                {
                    Variety variety;
                    string myvar = ""; Parity parity; string myparity = ""; Origin origin; string myorigin = ""; Currency currency; string mycurrency = "";
                                            
                    string OrderBy = " order by offerw.id  desc ";

                    string ssWHERE = "";
                    string AND = " AND ";

                    // An offer qualifies only if it is not hidden, is marked favorite and is valid
                    // through today, and also is the user's own, answers one of the user's own
                    // active inquiries (the requestw join), is active and public, or has a chat
                    // with the current user (id 0 when logged out). Today is formatted yyyy-MM-dd
                    // so it compares as text with SQLite's date().
                    ssWHERE = " (offerw.is_hidden = 0) AND (favorite_state = 1) AND  date(offerw.valid_until) >= '" + DateTime.Today.ToString("yyyy-MM-dd") + "'  " +
                    " AND (( offerw.my = 1 ) " +
                    " OR ( offerw.id_inquiry = requestw.id ) " + 
                    " OR ( offerw.active = 1 AND offerw.is_public = 1 ) " +
                    " OR ( offerw.id = chat.id_offer AND chat.id_client = " + ((ServerIO.SessionID.user == null)? "0" : ServerIO.SessionID.user.id.ToString())+ ") " + 
                        ") ";


                    // DISTINCT collapses the repeats the chat join yields when an offer has
                    // several chats. Columns are read by position below: 1 is was_read, 2 is
                    // favorite_state. The inner join on _VARIETY drops offers whose variety id has
                    // no row there.
                    string sSql = " select DISTINCT offerw.id,offerw.was_read,offerw.favorite_state, offerw.json from offerw " +
                                " LEFT OUTER join chat on chat.id_offer = offerw.id  AND chat.type = 1 " +
                                " LEFT OUTER join requestw on requestw.id = offerw.id_inquiry AND requestw.my = 1 AND requestw.active = 1 " + 
                                    " INNER join _VARIETY on offerw.id_variety = _VARIETY.id" +
                                    " where " + ssWHERE + OrderBy;
                    

                    readCommand.CommandText = sSql;
                    SQLiteDataReader readCommandreader = readCommand.ExecuteReader();

                    while (readCommandreader.Read())
                    {
                        string jsonobject = (string)readCommandreader["json"];
                        // The full offer comes from the stored JSON; only the read time and the
                        // favorite flag are taken from table columns.
                        OfferW objekt = JsonConvert.DeserializeObject<OfferW>(jsonobject);
                     
                        // Each id is resolved to a display name through objekty's lookup tables;
                        // an unknown id gives an empty string instead of an error.
                        if (objekty._VARIETY.TryGetValue(objekt.id_variety, out variety)) myvar = variety.name; else myvar = "";
                        if (objekty._PARITY.TryGetValue(objekt.id_parity, out parity)) myparity = parity.name; else myparity = "";
                        if (objekty._ORIGIN.TryGetValue(objekt.id_origin, out origin)) myorigin = origin.name; else myorigin = "";
                        if (objekty._CURRENCY.TryGetValue(objekt.id_currency, out currency)) mycurrency = currency.name; else mycurrency = "";
                    
                        // Repeats the favorite_state filter of the WHERE clause.
                        if (readCommandreader.GetBoolean(2))
                        {

                            // Zero quantity shows blank; otherwise digits are grouped, e.g. 1500
                            // becomes "1,500" where the culture's group separator is a comma.
                            string q = (objekt.quantity == 0) ? "" : string.Format("{0:0,0}", objekt.quantity);
                            bool ChatDQ = false; bool _expired = false; bool? _badchat = false;

                            // The return value says whether this offer's chat with the current
                            // user is shown bold; the ref arguments report a bad or expired chat.
                            // Id -1 is used when logged out.
                            ChatDQ = ChatIO.Util_Chats.GetChatBold_Expired(1, false, ref  _badchat, ref _expired,
                                        " SELECT Chat.ID,Chat.expiration,Chat.json FROM  Chat  WHERE type = 1 and id_offer = " + objekt.id + " and id_client = " + ((ServerIO.SessionID.user == null) ? "-1" : ServerIO.SessionID.user.id.ToString()));

                            // A NULL was_read means never read and is passed on as null, which
                            // GetOfferWState counts as unread.
                            DateTime? wrt = (readCommandreader[1] == System.DBNull.Value)? default(DateTime?): Convert.ToDateTime(readCommandreader["was_read"]);

                            string ST = new Util_State().GetOfferWState(wrt, objekt);
                            // Whole days left, truncated toward zero by the int cast: 2.7 days
                            // gives 2, a few hours gives 0.
                            int TV = (int)objekt.valid_until.Subtract(DateTime.Now).TotalDays;
          
                                      
                            // For "ldgw" the loop only sets a marker and stops at the first hit:
                            // "**" when the offer's state is "A", "*" when its chat is bold; the
                            // "**" check keeps a bold chat from replacing "**". The break leaves
                            // the reader loop, so later offers are not read.
                            if (dgw.Name == "ldgw")
                            {
                                if (ST == "A") { dgw.Tag = "**"; break; }
                                else if (ChatDQ && !dgw.Tag.Equals("**")) { dgw.Tag = "*"; break; }
                            }

                            // Offers with a bold or bad chat go to the front; rows arrive by id
                            // descending and each is inserted at index 0, so these end up in
                            // ascending id order (ids 9, 7, 5 give 5, 7, 9), followed by the rest
                            // in descending order.
                            if (ChatDQ || _badchat == true)
                            {
                                xgfavorites.Insert(0, (new GFavorites
                                {
                                    MWNS = ((ServerIO.SessionID.session_id == null)? (bool?)null : true),
                                    ID = objekt.id,
                                    V = TV,
                                    READ_STATE1 = ST,
                                    VARIETY = myvar,

                                    QUANTITY = q,
                                    ORIGIN = myorigin,
                                    CURRENCY = mycurrency,
                                    PRICE = objekt.price.ToString("0.00"),
                                    PARITY = myparity,

                                    PLACE = objekt.place,
                                    ALCOHOL = objekt.alcohol_content.ToString("0.0"),

                                    PUBLIC = (objekt.my) ? (bool)objekt.is_public : (bool?)null,
                                    SELECT = (objekt.my) ? false : (bool?)null
                                }));
                            }
                            else
                            {
                                xgfavorites.Add(new GFavorites
                                {
                                    MWNS = ((ServerIO.SessionID.session_id == null) ? (bool?)null : true),
                                    ID = objekt.id,
                                    V = TV,
                                    READ_STATE1 = ST,
                                    VARIETY = myvar,
                                    QUANTITY = q == "" ? "" : q,
                                    ORIGIN = myorigin,
                                    CURRENCY = mycurrency,
                                    PRICE = objekt.price.ToString("0.00"),
                                    PARITY = myparity,

                                    PLACE = objekt.place,
                                    ALCOHOL = objekt.alcohol_content.ToString("0.0"),

                                    PUBLIC = (objekt.my) ? (bool)objekt.is_public : (bool?)null,
                                    SELECT = (objekt.my) ? false : (bool?)null
                                });

                            }
                            cnt++;
                        }

                    }
                    readCommandreader.Close();

                }
            }
            catch (SQLiteException ex)
            {
                // A database error is only logged; the items read so far stay in the list and the
                // grid is still built from them.
                Console.WriteLine(ex.ToString());
            }


            // The "ldgw" grid needs only the Tag marker, so no property columns are built and no
            // worker thread starts.
            if (dgw.Name == "ldgw") return;
              dgw.Rows.Clear();
                 // The grid stays hidden until the worker has added enough rows to show the
                 // previously selected one.
                 dgw.Visible = false;


            MyId = "0";
            if (ServerIO.SessionID.user != null) MyId = ServerIO.SessionID.user.id.ToString();



            // One text column per GFavorites property after column "S"; FavoritesListA fills cells
            // in the same GetProperties order, so cell n+1 holds property n.
            foreach (PropertyInfo prop in typeof(GFavorites).GetProperties())
            {
                dgw.Columns.Add(prop.Name, prop.Name);
            }
                // Column 1 holds the state code that the worker turns into the icon in column 0;
                // the hide is repeated below after the headers change.
                dgw.Columns[1].Visible = false;
            // Widths by column position, used as both minimum and initial width; there must be at
            // least as many entries as columns, or the indexing below throws.
            int[] Awidth = { 21, 120, 60, 45, 70, 185, 76, 100, 80, 89, 55, 55, 76, 65, 60, 60, 1, 1, 1, 1, 1 };
            int COL = 0;
            foreach (DataGridViewColumn col in dgw.Columns)
            {
                col.HeaderCell.Style.Font = new Font(Control.DefaultFont, FontStyle.Bold);
                // Only the last column is left editable.
                col.ReadOnly = (dgw.ColumnCount == COL + 1) ? false : true;
                col.MinimumWidth = Awidth[COL];
                col.Width = Awidth[COL++];
            }

            dgw.Columns["SELECT"].SortMode = DataGridViewColumnSortMode.NotSortable;


            // Only the header text changes; the column names stay the property names, which are
            // used for lookups such as "PRICE" and "SELECT".
            dgw.Columns["MWNS"].HeaderCell.Value = "*MWNS";
            dgw.Columns["V"].HeaderCell.Value = "VALIDITY";
            dgw.Columns["QUANTITY"].HeaderCell.Value = "QUANTITY_HL";

            dgw.Columns[1].Visible = false;
  
            Util_Tables.LoadLayoutDatagrid(dgw);
            dgw.Columns["PRICE"].DefaultCellStyle.Format = "N2";
            

            // The worker reads the list and the saved positions through the statics, so they are
            // set before Start.
            lxgfavorites = xgfavorites;
            // A background thread does not keep the process alive; the grid is passed as the start
            // argument.
            ltread = new Thread(new ParameterizedThreadStart(FavoritesListA));
            ltread.Name = "myThread";
            ltread.IsBackground = true;
            ltread.Start(dgw);


        }

       
        /// <summary>
        /// Worker-thread body: builds rows off the UI thread and applies them with dgw.Invoke. Its
        /// argument must be the grid FavoritesList prepared, and it reads lxgfavorites, currow,
        /// lFirstDisplayedScrollingRowIndex and MyId.
        /// </summary>
        public static void FavoritesListA(object ldgw)
        {
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            DataGridView dgw = (DataGridView)ldgw;
            try
            {
                foreach (GFavorites item in lxgfavorites)
                {

                    DataGridViewRow drow = new DataGridViewRow();
                    // CreateCells gives the row one cell per grid column, so the cell indexes
                    // below match column positions.
                    drow.CreateCells(dgw);

                    drow.Cells[0].Value = null;

                    int colum = 1;
                    // From cell 1 on, property values go in the same order the columns were added.
                    foreach (PropertyInfo prop in item.GetType().GetProperties())
                    {
                        drow.Cells[colum++].Value = prop.GetValue(item, null);

                    }

                

                    try
                        {  
                           // While the grid is still hidden and empty, once more than max(currow,
                           // 25) rows are buffered they are pushed to the grid, it is shown and
                           // the old selection restored. With currow 40 this happens at 41
                           // buffered rows, with currow 10 at 26. Afterwards RowCount is above
                           // zero, so this runs at most once.
                           if (!dgw.Visible && rows.Count > ((currow > 25) ? currow : 25) && dgw.RowCount == 0)
                                    {
                                dgw.Invoke(new Action(() => dgw.Rows.AddRange(rows.ToArray())));rows.Clear();
                             dgw.Invoke(new Action(() => dgw.Visible = true));
                             currow = (currow > (dgw.RowCount - 1)) ? (dgw.RowCount - 1) : currow;
                                if (dgw.CurrentRow != null) dgw.Invoke(new Action(() => dgw.CurrentCell = dgw.Rows[currow].Cells[0]));
                             }
                        }
                    catch (NullReferenceException) { }

                    // Last column: null gives the row Tag "" and a read-only cell; otherwise Tag
                    // "M", an unchecked editable checkbox, and the third-from-last column becomes
                    // a read-only checkbox showing its existing value.
                    if (drow.Cells[dgw.ColumnCount - 1].Value == null)
                    {
                        drow.Tag = "";
                        drow.Cells[dgw.ColumnCount - 1].ReadOnly = true;

                    }
                    else
                    {
                        drow.Tag = "M";
                        DataGridViewCheckBoxCell chbCell = new DataGridViewCheckBoxCell();
                        chbCell.Value = false;
                        GridCell.Set(drow.Cells, dgw.ColumnCount - 1, chbCell);
                        drow.Cells[dgw.ColumnCount - 1].ReadOnly = false;
                        drow.Cells[dgw.ColumnCount - 1].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                        DataGridViewCheckBoxCell chbCell1 = new DataGridViewCheckBoxCell();
                        chbCell1.Value = drow.Cells[dgw.ColumnCount -3].Value;
                        GridCell.Set(drow.Cells, dgw.ColumnCount - 3, chbCell1);
                        drow.Cells[dgw.ColumnCount - 3].ReadOnly = true;
                        drow.Cells[dgw.ColumnCount - 3].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                    }

                    // Cell 2 holds a nullable flag: null becomes a blank read-only text cell, any
                    // value a read-only checkbox.
                    if (drow.Cells[2].Value == null)
                    {
                        DataGridViewTextBoxCell chbCell = new DataGridViewTextBoxCell();
                        chbCell.Value = "";
                        drow.Cells[2].ReadOnly = true;
                        GridCell.Set(drow.Cells, 2, chbCell);
                    }
                    else
                    {
                        DataGridViewCheckBoxCell chbCell = new DataGridViewCheckBoxCell();
                        chbCell.Value = drow.Cells[2].Value;
                        GridCell.Set(drow.Cells, 2, chbCell);
                        drow.Cells[2].ReadOnly = true;
                        drow.Cells[2].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                    }


                    // Cell 1's state code picks the icon and tooltip for column 0 through
                    // Util_State; an empty code replaces the image cell with a blank text cell.
                    if (drow.Cells[1].Value != "")
                    {
                        drow.Cells[0].Value = new Util_State().GetPictureState(drow.Cells[1].Value.ToString());
                        drow.Cells[0].ToolTipText = new Util_State().GetTootipState(drow.Cells[1].Value.ToString());
                    }
                    else 
                    {
                        DataGridViewTextBoxCell chbCell = new DataGridViewTextBoxCell();
                        chbCell.Value = "";
                        GridCell.Set(drow.Cells, 0, chbCell);

                    }
                    // Cells 0 to 9 end up read-only whatever was swapped in above.
                    drow.Cells[0].ReadOnly = true;
                    drow.Cells[1].ReadOnly = true;
                    drow.Cells[2].ReadOnly = true;
                    drow.Cells[3].ReadOnly = true;
                    drow.Cells[4].ReadOnly = true;
                    drow.Cells[5].ReadOnly = true;
                    drow.Cells[6].ReadOnly = true;
                    drow.Cells[7].ReadOnly = true;

                    drow.Cells[8].ReadOnly = true;
                    drow.Cells[9].ReadOnly = true;

                    // TD stays 0, so the button depends only on ND, the count of type-1 chats
                    // between this offer (id from cell 3) and the current user.
                    int TD = 0;
                    int ND = Util_Tables.GetCount("Chat", "Chat WHERE ( type = 1 and " +
                        " id_client = "+MyId+" and "+
                        " id_offer = "+ drow.Cells[3].Value+" ) ");
                    if ((TD + ND) > 0)
                    {
                        bool DQ = false;
                        bool expired = false;

                        bool? badchat = false;
                        DQ = ChatIO.Util_Chats.GetChatBold_Expired(1, false, ref badchat, ref expired,
                                    " SELECT Chat.ID,Chat.expiration,Chat.json FROM  Chat  WHERE type = 1 and id_offer = " + drow.Cells[3].Value + " and id_client = " +MyId);


                        // The second-to-last cell becomes a button showing "CHAT".
                        DataGridViewButtonColumn button = new DataGridViewButtonColumn();
                        button.Name = "ChatButton";
                        button.Text = "CHAT";
                        button.ToolTipText = "CHAT";
                        button.Visible = true;
                        DataGridViewButtonCell chatbutton = new DataGridViewButtonCell();
                        chatbutton.Value = button;
                        GridCell.Set(drow.Cells, dgw.ColumnCount - 2, chatbutton);
                        drow.Cells[dgw.ColumnCount - 2].Value = "CHAT";

                        // A bold chat gets a bold font; a bad chat gets a popup button and the
                        // expiration color, kept even when the row is selected.
                        if (DQ || badchat==true)
                        {
                            DataGridViewCellStyle newCellStyle = new DataGridViewCellStyle();

                            if (DQ) newCellStyle.Font = new Font(dgw.Font, FontStyle.Bold);


                            if (badchat==true)
                            {
                                ((DataGridViewButtonCell)drow.Cells[dgw.ColumnCount - 2]).FlatStyle = FlatStyle.Popup;


                                newCellStyle.BackColor = ValidColor.expiration;

                                newCellStyle.SelectionForeColor = Color.Black; 
                                newCellStyle.SelectionBackColor = ValidColor.expiration;

                            }
                            drow.Cells[dgw.ColumnCount - 2].Style = newCellStyle;
                        }

                        // Tag "BUTTON" marks the cell as the chat button.
                        drow.Cells[dgw.ColumnCount - 2].Tag = "BUTTON";

                    }
                        rows.Add(drow);
                    }

                    // Adds the rows left after the early reveal, or all rows if it never happened,
                    // in one call.
                    dgw.Invoke(new Action(() => dgw.Rows.AddRange(rows.ToArray())));


                    dgw.Invoke(new Action(() => dgw.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable));
                    // The saved selection is limited to the last row and selected again.
                    currow = (currow > (dgw.RowCount - 1)) ? (dgw.RowCount - 1) : currow;
                    if (dgw.CurrentRow != null) dgw.Invoke(new Action(() => dgw.CurrentCell = dgw.Rows[currow].Cells[0]));

                    dgw.Invoke(new Action(() => dgw.Visible = true));
                    dgw.Invoke(new Action(() => dgw.ScrollBars = ScrollBars.Both));
                    // The saved top row is restored; if the grid now has fewer rows than that
                    // index, the index is first lowered to the row count.
                    if (dgw.RowCount > 0) { if (dgw.RowCount < lFirstDisplayedScrollingRowIndex) lFirstDisplayedScrollingRowIndex = dgw.RowCount; 
                        dgw.Invoke(new Action(() => dgw.FirstDisplayedScrollingRowIndex = lFirstDisplayedScrollingRowIndex));
                    }                                        
                }
            catch (SQLiteException ex)
            {
                // A database error is logged and the rest of the work up to the final focus is
                // skipped.
                Console.WriteLine(ex.ToString());
            }
            catch (ThreadInterruptedException) { Thread.CurrentThread.Interrupt(); return; }
            catch (ThreadAbortException) { return; }
            catch (ArgumentOutOfRangeException) { return; }
            finally
            {
            }
            // Reached after a normal run or a logged database error; the interrupt, abort and
            // out-of-range handlers return before this.
            dgw.Invoke(new Action(() => dgw.Focus()));

        }
        /// <summary>
        /// Sends a favorite create request through Sever with flags false and true and returns the
        /// typed response.
        /// </summary>
        public FavoriteCreateResponse FavoriteCreate(FavoriteCreate F)
        {
            return new Sever<StructuriesObjects.Favorite, FavoriteCreateResponse>().run(F, false,true);
        }
        /// <summary>
        /// Same call pattern for deleting a favorite.
        /// </summary>
        public FavoriteDeleteResponse FavoriteDelete(FavoriteDelete FD)
        {
            return new Sever<StructuriesObjects.Favorite, FavoriteDeleteResponse>().run(FD, false,true);


        }
    }

}
