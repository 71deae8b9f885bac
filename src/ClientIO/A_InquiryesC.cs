/*
 * Reloads a DataGridView of inquiries, each followed by its offers, from the local SQLite store;
 * for a grid named "ldgw" it builds no rows and only sets an indicator image on the fourth tab of
 * GmenuTC. RequestsCList reads the filter controls on the calling thread and builds a
 * parameterised WHERE clause. It then starts a worker thread that deserialises the JSON of each
 * inquiry and offer, queries chat and order state for it and builds grid rows off-screen. From the
 * worker, rows, visibility, selection, scroll position and the tab image are changed on the UI
 * thread through Invoke. The grid Tag marks progress: "A" while loading, "N" when done, and "*" or
 * "**" on the indicator grid.
 */
using ClientIO;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using static QuameLin.ProgramProp;
using static QuameLin.ValidColor;
using StructuriesObjects;
using QuameLin;
using ChatIO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ClientIO
{
    /// <summary>
    /// Holds the inquiry list loader; its only state is the static scroll index, shared by every
    /// instance and every call.
    /// </summary>
    public class A_InquiryesC
    {
        /// <summary>
        /// Index of the first visible grid row, captured at the start of RequestsCList and
        /// reapplied after the rows are reloaded so the view stays near where the user left it; the
        /// grid's -1 for "no row shown" is stored as 0.
        /// </summary>
        public static int lFirstDisplayedScrollingRowIndex = 0;

        /// <summary>
        /// Starts a background reload and returns at once, handing the new thread back through
        /// ltread. objekty supplies id-to-name lookups for origin, concentrate, packaging and
        /// currency. Index 1 of combo01Action lists only inquiries that are in state "A" themselves
        /// or have an offer in that state. WithClosed, WithHiden and AllV widen the queries to
        /// closed chats, hidden records and expired records, and the three filter combos restrict
        /// by origin, concentrate and packaging when their value is above 0.
        /// </summary>
        public void RequestsCList(
           ref Thread ltread,
           QuameLin.PredefinedListResponse objekty,
           ComboBox combo01Action,
           DataGridView dgw,
           List<QuameLin.GRequestsC> xgrequests,
           CheckBox WithClosed,
           CheckBox WithHiden,
           CheckBox AllV,
           ComboBox cmbPackaging,
           ComboBox cmbOrigin,
           ComboBox cmbProductConcentrate
        )
        {
            // Save the scroll position now, before Rows.Clear below resets it.
            if (dgw.FirstDisplayedScrollingRowIndex.Equals(-1))
                lFirstDisplayedScrollingRowIndex = 0;
            else
                lFirstDisplayedScrollingRowIndex = dgw.FirstDisplayedScrollingRowIndex;

            // Fragment spliced into both chat queries: with WithClosed unchecked, closed chats are
            // left out.
            string ChatClosed = WithClosed.Checked ? "" : " and not Chat.chat_closed ";
            // "A" marks the grid as loading; the worker later replaces it with "N", or with "*" or
            // "**" on the indicator grid.
            dgw.Tag = "A";
            // Disabled for the whole load; the worker turns it back on only at the normal end of a
            // run on a grid other than "ldgw".
            combo01Action.Enabled = false;
            bool OnlyMyOffer = false;
            // Action index 1 switches on the per-inquiry offer-state filter applied in the worker.
            if (combo01Action.SelectedIndex == 1) OnlyMyOffer = true;

            // Row the user had selected, reselected once enough rows are loaded; stays 0 when
            // there is no current row.
            int currow = 0;
            try
            {
                if (dgw.CurrentRow != null) {
                    int tr = dgw.CurrentRow.Index;
                    currow = dgw.CurrentRow.Index;
                }
            } catch (System.NullReferenceException) { }

            xgrequests.Clear();
            // The indicator grid "ldgw" keeps its rows; any other grid is emptied before the
            // reload.
            if (dgw.Name != "ldgw")
                dgw.Rows.Clear();

            // Counts the rows built, starting from -1, so after n rows it equals the index of the
            // last one; it is used to clamp the restored selection.
            int j = -1;

            // where collects conditions and eb is the joiner, empty before the first condition and
            // " AND " after it. Example: with hidden and expired records both excluded, the clause
            // becomes " WHERE  not requestc.is_hidden  AND  date(requestc.valid_until) >= @today
            // ".
            string where = "";
            string eb = "";
            // Values for the placeholders in where; they are bound to the inquiry command inside
            // the worker.
            List<SQLiteParameter> whereParams = new List<SQLiteParameter>();
            if (WithHiden.Checked==false)
            {
                where = " not requestc.is_hidden ";
                eb = " AND ";
            }
            if(AllV.Checked == false)
            {
                where = where + eb + " date(requestc.valid_until) >= @today ";
                // SQLite date() yields yyyy-MM-dd text, so comparing it with today in the same
                // format orders correctly as strings; the date is fixed when the method is called,
                // not when the thread runs.
                whereParams.Add(new SQLiteParameter("@today", DateTime.Today.ToString("yyyy-MM-dd")));
                eb = " AND ";
            }
            // The origin filter applies only when an origin above 0 and other than 100 is
            // selected; the cast assumes the combo holds int values.
            if (((int)cmbOrigin.SelectedValue > 0) && !cmbOrigin.SelectedValue.Equals(100))
            {
                Origin origin;

                // An origin named "EU" expands into a list: the selected id plus every origin
                // whose eu flag is true, in dictionary order.
                if ((objekty._ORIGIN.TryGetValue((int)cmbOrigin.SelectedValue, out origin) ? origin.name : "").Equals("EU")) {
                    
                    // strids never starts empty, so every further id gets a " , " separator.
                    // Example: selected id 7 plus EU origins 3 and 5 give "@origin0 , @origin1 ,
                    // @origin2", bound to 7, 3 and 5.
                    string strids = "@origin0";
                    whereParams.Add(new SQLiteParameter("@origin0", cmbOrigin.SelectedValue));
                    int originIndex = 1;
                    foreach (KeyValuePair<int, Origin> pair in objekty._ORIGIN)
                    {
                        if (pair.Value.eu.Equals(true))
                        {
                            strids += strids.Equals("") ? "" : " , ";
                            strids += "@origin" + originIndex;
                            whereParams.Add(new SQLiteParameter("@origin" + originIndex, pair.Value.id));
                            originIndex++;
                        }
                    }
                    where = where + eb + " id_origin IN (" + strids + ") ";
                    eb = " AND ";
                }
                else
                {
                    where = where + eb + "id_origin IN ( 100,@origin) ";
                    whereParams.Add(new SQLiteParameter("@origin", cmbOrigin.SelectedValue));
                    eb = " AND ";
                }
            }
            // Concentrate and packaging filters apply only for values above 0, each adding one
            // AND-joined condition.
            if ((int)cmbProductConcentrate.SelectedValue > 0)
            {
                where = where + eb + "id_product_concentrate = @concentrate";
                whereParams.Add(new SQLiteParameter("@concentrate", cmbProductConcentrate.SelectedValue));
                eb = " AND ";
            }
            if ((int)cmbPackaging.SelectedValue > 0)
            {
                where = where + eb + "id_packaging = @packaging";
                whereParams.Add(new SQLiteParameter("@packaging", cmbPackaging.SelectedValue));
                eb = " AND ";
            }
            // WHERE is prefixed only when at least one condition was added; with none, every
            // inquiry is read.
            if (where != "") where = " WHERE " + where;
            // The grid stays hidden while rows are built and is shown once, either at the early
            // flush or at the end.
            if (dgw.Name != "ldgw") dgw.Visible = false;
            // Worker body; it reads the filter values captured above and works through the
            // inquiries one at a time.
            ltread = new Thread(() =>
            {
                // rows collects ordinary rows and rowsi rows whose chat is bold or expired; at the
                // end rowsi is inserted at the top and rows is appended below.
                List<DataGridViewRow> rows = new List<DataGridViewRow>();
                List<DataGridViewRow> rowsi = new List<DataGridViewRow>();

                try
                {
                    string ltable = "Requestc";

                    using (SQLiteCommand cmdx = Db.ConC.CreateCommand())
                    {
                        // Newest inquiries first; only the json column is read, and it carries the
                        // whole record.
                        string source = "SELECT DISTINCT id,was_read, json FROM Requestc " + where + " order by id desc ";
                        cmdx.CommandText = source;
                        cmdx.Parameters.AddRange(whereParams.ToArray());
                        SQLiteDataReader myReaderx = cmdx.ExecuteReader();

                        Origin origin;
                        StructuriesObjects.Concentrate concentrate;
                        Pakaging pakaging;
                        Currency currency;

                        string origin1 = "";
                        string blend = "";
                        string paka = "";
                        string cur = "";

                        // firsto and firsti let the first inquiry and offer rows be built while
                        // both lists are still empty; first lets the early flush happen only once.
                        bool firsti = true;
                        bool firsto = true;
                        bool first = true;

                        while (myReaderx.Read())
                        {
                        // A fresh row for each inquiry, with cells created for the grid's columns.
                        DataGridViewRow row = new DataGridViewRow();
                        row.CreateCells(dgw);
                            try
                            {
                                string json = (string)myReaderx["json"];
                                StructuriesObjects.RequestC obj = JsonConvert.DeserializeObject<StructuriesObjects.RequestC>(json);
                                // Ids missing from the lookups show as empty text instead of
                                // failing.
                                origin1 = objekty._ORIGIN.TryGetValue(obj.id_origin, out origin) ? origin.name : "";
                                blend = objekty._PRODUCT_CONCENTRATE.TryGetValue(obj.id_product_concentrate, out concentrate) ? concentrate.name : "";
                                paka = objekty._PACKAGING.TryGetValue(obj.id_packaging, out pakaging) ? pakaging.type : "";
                                cur = objekty._CURRENCY.TryGetValue(obj.id_currency, out currency) ? currency.name : "";
                                // The inquiry's state code; "A" drives the OnlyMyOffer test and
                                // counts as a hit on the indicator grid.
                                string state = new Util_State().AGetRequestCState(1,obj);

                                // sel starts true when the inquiry itself is in state "A", so such
                                // an inquiry passes the OnlyMyOffer check without any offer.
                                bool sel = state.Equals("A");
                            string avx = "";

                            // Same validity filter for offers, with its own @today parameter bound
                            // to each offer command.
                            if (AllV.Checked == false)
                                avx = " and date(offerc.valid_until) >= @today ";

                            // Scans the inquiry's offers for the first in state "A"; if none is
                            // found and the inquiry is not "A", continue skips the whole inquiry,
                            // offers included.
                            if (OnlyMyOffer)
                                {

                                    using (SQLiteCommand cmds = Db.ConC.CreateCommand())
                                    {

                                        // Uses the same hidden and validity filters as the offer
                                        // query below, so only offers that could be listed are
                                        // checked.
                                        string sound = "SELECT DISTINCT id,was_read, json FROM offerc where " + (WithHiden.Checked ? "" : " not offerc.is_hidden and ") + " id_inquiry = @id_inquiry" + avx + " order by id desc ";
                                        cmds.CommandText = sound;
                                        cmds.Parameters.AddWithValue("@id_inquiry", obj.id);
                                        if (AllV.Checked == false)
                                            cmds.Parameters.AddWithValue("@today", DateTime.Today.ToString("yyyy-MM-dd"));
                                        SQLiteDataReader myReaders = cmds.ExecuteReader();
                                        while (myReaders.Read())
                                        {
                                            string jsons = (string)myReaders["json"];
                                            StructuriesObjects.OfferC medenka = JsonConvert.DeserializeObject<StructuriesObjects.OfferC>(jsons);
                                            // Offer state is computed with the inquiry owner's id.
                                            string statek = new Util_State().AGetOfferCState(obj.id_user, medenka);
                                            if (!statek.Equals("A"))
                                            {
                                                continue;
                                            }
                                            sel = true;
                                            break;
                                        }
                                        myReaders.Close();
                                    }
                                    if (!sel)
                                    {
                                        continue;
                                    }
                                }
                                // Quantity with the current culture's group separators, e.g. 12000
                                // as "12,000" under an English culture; 0 shows as empty text.
                                string m3 = obj.quantity == 0 ? "" : string.Format("{0:0,0}", obj.quantity);

                            bool chat_hidden = false;
                            bool chato = false;
                            bool chata = false;
                            // Flags filled by GetChatBold_Expired through ref; chatx is nullable,
                            // and only true switches on the expiration colour below.
                            bool? chatx = false;

                            // Looks up inquiry-level chats (type 2, no offer) that have no
                            // matching order; the returned flag makes the chat bold and, like
                            // chatx, sends the row to rowsi.
                            chato = Util_Chats.GetChatBold_Expired(1, true, ref chatx, ref chat_hidden, ref chata, "SELECT DISTINCT Chat.ID,Chat.expiration,Chat.json,`Order`.id as ido FROM Chat  LEFT OUTER join `Order` on `Order`.type = Chat.type and `Order`.id_offer IS Chat.id_offer and `Order`.id_request IS Chat.id_request and `Order`.id_buyer = " + obj.id_user.ToString() + " Where Chat.type = 2 " + ChatClosed + " and Chat.id_request = " + obj.id.ToString() + " and  Chat.id_offer is null and ido is null;");

                            // Indicator mode: no inquiry rows are built, and the first inquiry in
                            // state "A" or with a bold chat stops the whole scan.
                            if (dgw.Name == "ldgw")
                                {
                                    if (state == "A")
                                    {
                                        // State "A" wins: tag "**" and image 1, and break leaves
                                        // the inquiry loop.
                                        dgw.Tag = "**";
                                        GmenuTC.Invoke(new Action(() => GmenuTC.TabPages[3].ImageIndex = 1));
                                        break;
                                    }
                                    // A bold chat sets "*" and image 0 unless an offer already set
                                    // "**", which must not be downgraded.
                                    if (chato && !dgw.Tag.Equals("**"))
                                    {
                                        dgw.Tag = "*";
                                        GmenuTC.Invoke(new Action(() => GmenuTC.TabPages[3].ImageIndex = 0));
                                        break;
                                    }
                                }
                                // Whole days until valid_until, truncated toward zero: 2.9 days
                                // gives 2, 12 hours past expiry gives 0, and two days past gives
                                // -2.
                                int days = (int)(obj.valid_until.Subtract(DateTime.Now).TotalDays);

                                // firsto makes this hold when both lists are empty, at the start
                                // and right after the early flush clears rows; the offer query
                                // below also runs inside this block.
                                if ((rows.Count > 0 || rowsi.Count > 0) | firsto)
                                {
                                    // The owner record is looked up by id; if it deserialises to
                                    // null, the email column is left empty.
                                    string objusr = Util_Tables.GetJson("USER", obj.id_user);
                                    StructuriesObjects.User lobjusr = JsonConvert.DeserializeObject<StructuriesObjects.User>(objusr);
                                    if (dgw.Name != "ldgw")
                                    {
                                    // Values in grid column order: state, kind "INQUIRYC", id,
                                    // days left, owner email, packaging, quantity, origin,
                                    // currency, price, concentrate, active, public; any change to
                                    // the columns must change this order.
                                    row.SetValues(state, "INQUIRYC", obj.id.ToString(), days, lobjusr == null ? "" : lobjusr.email, paka, m3, origin1, cur, obj.price, blend, obj.active, obj.is_public);
                                    j++;
                                    firsto = false;
                                    // The ID01 tag groups rows by inquiry: the inquiry id plus "a"
                                    // here, and the same inquiry id plus "b" on each of its
                                    // offers.
                                    row.Cells[dgw.Columns["ID01"].Index].Tag = (obj.id.ToString() + "a");
                                    // A non-empty state code is shown as a picture with a tooltip,
                                    // through a new image cell given to GridCell.Set for the S01
                                    // column.
                                    if (row.Cells[dgw.Columns["S01"].Index].Value != "")
                                    {
                                        DataGridViewImageCell cell = new DataGridViewImageCell();
                                        cell.Value = (new Util_State()).GetPictureState(row.Cells[dgw.Columns["S01"].Index].Value.ToString());
                                        cell.ToolTipText = (new Util_State()).GetTootipState(row.Cells[dgw.Columns["S01"].Index].Value.ToString());
                                    GridCell.Set(row.Cells, dgw.Columns["S01"].Index, cell);
                                        row.Cells[dgw.Columns["S01"].Index].ReadOnly = true;
                                    }
                                // Cell 0 tag "H" marks a hidden record.
                                row.Cells[0].Tag = (obj.is_hidden ? "H" : "");
                                // Inquiry rows get an empty read-only text cell in STAT01 in place
                                // of the column's own cell type.
                                DataGridViewTextBoxCell cellt = new DataGridViewTextBoxCell();
                                    cellt.Value = "";
                                GridCell.Set(row.Cells, dgw.Columns["STAT01"].Index, cellt);
                                    row.Cells[dgw.Columns["STAT01"].Index].ReadOnly = true;
                                // CHAT01 is tagged "H" when chata is false.
                                row.Cells[dgw.Columns["CHAT01"].Index].Tag = (chata ? "" : "H");
                                    // Chat button style: gray on WhiteSmoke for a hidden chat,
                                    // bold for chato, expiration colour for chatx; a later step
                                    // overrides the BackColor set by an earlier one.
                                    if (chat_hidden | chato | chatx == true)
                                    {
                                    DataGridViewCellStyle style = new DataGridViewCellStyle();
                                        if (chat_hidden)
                                        {
                                            style.ForeColor = Color.Gray;
                                            style.BackColor = Color.WhiteSmoke;
                                        ((DataGridViewButtonCell)row.Cells[dgw.Columns["CHAT01"].Index]).FlatStyle = FlatStyle.Popup;
                                        }
                                        if (chato)
                                        style.Font = new Font(dgw.Font, FontStyle.Bold);

                                    if (chatx == true)
                                        {
                                        style.BackColor = ValidColor.expiration;
                                        style.SelectionForeColor = Color.Black;
                                        style.SelectionBackColor = ValidColor.expiration;
                                        ((DataGridViewButtonCell)row.Cells[dgw.Columns["CHAT01"].Index]).FlatStyle = FlatStyle.Popup;
                                        }
                                    row.Cells[dgw.Columns["CHAT01"].Index].Style = style;
                                    }
                                row.Tag = "*";
                                // Rows with a bold or expired chat go to rowsi, which ends up
                                // above all other rows.
                                if (chato | chatx == true)
                                        rowsi.Add(row);
                                    else
                                        rows.Add(row);
                                    }

                                // Offers of this inquiry, newest first, each joined to its type-2
                                // order if one exists; oid is empty when there is none.
                                using (SQLiteCommand cmd = Db.ConC.CreateCommand())
                            {
                                string source2 = "SELECT DISTINCT offerc.id,offerc.was_read, offerc.json,`Order`.id as oid,`Order`.order_closed as ofc FROM offerc  LEFT OUTER join `Order` on `Order`.type = 2 and `Order`.id_offer = offerc.id and  `Order`.id_request = offerc.id_inquiry  where " + (WithHiden.Checked ? "" : " not offerc.is_hidden and ") + " offerc.id_inquiry = @id_inquiry" + avx + " order by offerc.id desc ";
                                cmd.CommandText = source2;
                                cmd.Parameters.AddWithValue("@id_inquiry", obj.id);
                                if (AllV.Checked == false)
                                    cmd.Parameters.AddWithValue("@today", DateTime.Today.ToString("yyyy-MM-dd"));
                                SQLiteDataReader myReader = cmd.ExecuteReader();
                                while (myReader.Read())
                                {
                                    DataGridViewRow rows2 = new DataGridViewRow();
                                    rows2.CreateCells(dgw);

                                        string ido = myReader["oid"].ToString();

                                        // order_closed is read only when the join found an order,
                                        // since the column is NULL otherwise.
                                        bool ofc = false;
                                        if (ido != "")
                                            ofc = myReader.GetBoolean(myReader.GetOrdinal("ofc"));

                                        string json2 = (string)myReader["json"];
                                        StructuriesObjects.Currency currencyx;
                                        string cux = "";
                                    OfferC offerC = JsonConvert.DeserializeObject<StructuriesObjects.OfferC>(json2);
                                    // state now holds the offer's state, computed with the inquiry
                                    // owner's id.
                                    state = new Util_State().AGetOfferCState(obj.id_user, offerC);
                                    // With OnlyMyOffer, offers not in state "A" are left out; the
                                    // empty branch does nothing.
                                    if(OnlyMyOffer && !state.Equals("A")) { }else
                                    { 
                                    origin1 = objekty._ORIGIN.TryGetValue(offerC.id_origin, out origin) ? origin.name : "";
                                    blend = objekty._PRODUCT_CONCENTRATE.TryGetValue(offerC.id_product_concentrate, out concentrate) ? concentrate.name : "";
                                    paka = objekty._PACKAGING.TryGetValue(offerC.id_packaging, out pakaging) ? pakaging.type : "";
                                    cux = objekty._CURRENCY.TryGetValue(offerC.id_currency, out currencyx) ? currencyx.name : "";
                                        string m3x = offerC.quantity == 0 ? "" : string.Format("{0:0,0}", offerC.quantity);

                                    bool chat_hiddenx = false;
                                    bool chatox = false;
                                    bool chatax = false;
                                    bool? chatxx = false;

                                    // Chats for this exact offer and inquiry pair, with the order
                                    // join keyed on the offer's user as buyer.
                                    chatox = Util_Chats.GetChatBold_Expired(1, true, ref chatxx, ref chat_hiddenx, ref chatax, "SELECT DISTINCT Chat.ID,Chat.expiration,Chat.json,Chat.id_offer,Chat.id_request ,`Order`.id as ido, Chat.id_client FROM Chat  LEFT OUTER join `Order` on `Order`.type = Chat.type and `Order`.id_offer = Chat.id_offer and `Order`.id_request = Chat.id_request and `Order`.id_buyer = " + offerC.id_user.ToString() + " Where Chat.type = 2 " + ChatClosed + " and Chat.id_offer = " + offerC.id.ToString() + " and  Chat.id_request = " + obj.id.ToString() + " ;");
                                    // Indicator mode: an offer in state "A" or with a bold chat
                                    // sets the tag and image, but break leaves only the offer
                                    // loop, so the scan goes on with the next inquiry; other
                                    // offers are skipped by continue.
                                    if (dgw.Name == "ldgw")
                                    {
                                        if (state == "A")
                                        {
                                            dgw.Tag = "**";
                                            GmenuTC.Invoke(new Action(() => GmenuTC.TabPages[3].ImageIndex = 1));
                                            break;
                                        }
                                        if (chatox && !dgw.Tag.Equals("**"))
                                        {
                                            dgw.Tag = "*";
                                            GmenuTC.Invoke(new Action(() => GmenuTC.TabPages[3].ImageIndex = 0));
                                            break;
                                        }
                                        continue;
                                    }
                                        if (dgw.Name != "ldgw")
                                        {
                                            string quid = "";

                                            using (SQLiteCommand cmdo = Db.ConC.CreateCommand())
                                            {
                                                string ltable2 = "user";
                                                string source5 = "SELECT DISTINCT id, json FROM " + ltable2 + " Where ID = @id";
                                                cmdo.CommandText = source5;
                                                cmdo.Parameters.AddWithValue("@id", offerC.id_user);
                                                SQLiteDataReader myReaderc = cmdo.ExecuteReader();

                                                while (myReaderc.Read())
                                                {
                                                    string jsonc = (string)myReaderc["json"];
                                                    StructuriesObjects.User user = JsonConvert.DeserializeObject<StructuriesObjects.User>(jsonc);

                                                    quid = user.email;
                                                }
                                            }

                                            // Days left for the offer, truncated the same way as
                                            // for the inquiry.
                                            int daysx = (int)(offerC.valid_until.Subtract(DateTime.Now).TotalDays);

                                            if ((rows.Count > 0 || rowsi.Count > 0) | firsti)
                                        {
                                            string objusrx = Util_Tables.GetJson("USER", offerC.id_user);
                                            StructuriesObjects.User lobjusrx = JsonConvert.DeserializeObject<StructuriesObjects.User>(objusrx);
                                            // Offer rows use kind "  OFFERC", the id as
                                            // offer/inquiry (e.g. "57/12") and, when the offer
                                            // owner is found, the emails as offer owner/inquiry
                                            // owner.
                                            rows2.SetValues(state, "  OFFERC", offerC.id.ToString() + "/" + obj.id.ToString(), daysx, lobjusrx == null ? "" : lobjusrx.email+"/"+(lobjusr == null ? "" : lobjusr.email), paka, m3x, origin1, cux, offerC.price, blend, offerC.active, offerC.is_public);
                                            j++;
                                            firsti = false;
                                            rows2.Cells[dgw.Columns["ID01"].Index].Tag = (obj.id.ToString() + "b");
                                            if (rows2.Cells[dgw.Columns["S01"].Index].Value != "")
                                            {
                                                DataGridViewImageCell cell;
                                                cell = new DataGridViewImageCell();
                                                cell.Value = (new Util_State()).GetPictureState(rows2.Cells[dgw.Columns["S01"].Index].Value.ToString());
                                                cell.ToolTipText = (new Util_State()).GetTootipState(rows2.Cells[dgw.Columns["S01"].Index].Value.ToString());
                                                GridCell.Set(rows2.Cells, dgw.Columns["S01"].Index, cell);
                                            }
                                            rows2.Cells[0].Tag = (offerC.is_hidden ? "H" : "");
                                            rows2.Cells[dgw.Columns["S01"].Index].ReadOnly = true;

                                            // STAT01 follows the nested if/else. No order, or a
                                            // closed order with WithClosed unchecked, gets an
                                            // empty read-only text cell. An open order, or a
                                            // closed one with WithClosed checked, keeps the
                                            // column's own cell, tagged "STAT01".
                                            if (string.IsNullOrEmpty(ido) | ofc)
                                                if (ofc & WithClosed.Checked)
                                                    rows2.Cells[dgw.Columns["STAT01"].Index].Tag = "STAT01";
                                                else
                                                {DataGridViewTextBoxCell cello = new DataGridViewTextBoxCell();
                                                    cello.Value = "";
                                                    GridCell.Set(rows2.Cells, dgw.Columns["STAT01"].Index, cello);
                                                    rows2.Cells[dgw.Columns["STAT01"].Index].ReadOnly = true;
                                                }
                                            else
                                                rows2.Cells[dgw.Columns["STAT01"].Index].Tag = "STAT01";

                                            rows2.Cells[dgw.Columns["CHAT01"].Index].Tag = (chatax ? "" : "H");
                                            // Same chat styling as on the inquiry row, driven by
                                            // this offer's flags.
                                            if (chat_hiddenx | chatox | chatxx == true)
                                            {
                                                DataGridViewCellStyle style = new DataGridViewCellStyle();
                                                if (chat_hiddenx)
                                                {
                                                    style.ForeColor = Color.Gray;
                                                    style.BackColor = Color.WhiteSmoke;
                                                    ((DataGridViewButtonCell)rows2.Cells[dgw.Columns["CHAT01"].Index]).FlatStyle = FlatStyle.Popup;
                                                }
                                                if (chatox)
                                                    style.Font = new Font(dgw.Font, FontStyle.Bold);

                                                if (chatxx == true)
                                                {
                                                    style.BackColor = ValidColor.expiration;
                                                    style.SelectionForeColor = Color.Black;
                                                    style.SelectionBackColor = ValidColor.expiration;
                                                    ((DataGridViewButtonCell)rows2.Cells[dgw.Columns["CHAT01"].Index]).FlatStyle = FlatStyle.Popup;
                                                }
                                                rows2.Cells[dgw.Columns["CHAT01"].Index].Style = style;
                                            }
                                            // Offer rows are split between rowsi and rows by their
                                            // own chat flags, independently of their inquiry's
                                            // row.
                                            if (chatox | chatxx == true)
                                                rowsi.Add(rows2);
                                            else
                                                rows.Add(rows2);
                                            }
                                        }
                                    }
                                    }
                                myReader.Close();
                            }

                            // Early flush: once the hidden grid has more than currow + 25 rows
                            // collected, the ordinary rows are added and the grid is shown, so the
                            // list appears before the scan ends. Example: with row 10 selected
                            // before the reload, this happens at 36 rows. rowsi is kept back for
                            // the final insert at the top.
                            if (!dgw.Visible && (rows.Count + rowsi.Count) > (currow + 25) && first)
                                {
                                    dgw.Invoke(new Action(() => dgw.Rows.AddRange(rows.ToArray())));
                                    rows.Clear();
                                    // Both flags are reset because rows is now empty.
                                    firsto = true;
                                    firsti = true;
                                    first = false;
                                    dgw.Invoke(new Action(() => dgw.Visible = true));
                                    // Clamps the old selection to 0..j: old row 40 with j = 30
                                    // selects row 30, and Math.Min below keeps it within the rows
                                    // actually in the grid.
                                    currow = currow > j ? j : currow < 0 ? 0 : currow;
                                    if (dgw.CurrentRow != null)
                                        dgw.Invoke(new Action(() => dgw.CurrentCell = dgw.Rows[Math.Min(currow, dgw.Rows.Count - 1)].Cells[0]));
                                }
                                }
                            }
                        catch (ThreadInterruptedException)
                        {
                            // Restores the interrupt request consumed by the exception, closes the
                            // reader and leaves the loop; the rows collected so far are still
                            // added below.
                            Thread.CurrentThread.Interrupt();
                            myReaderx.Close();
                            break;
                        }
                    }
                    myReaderx.Close();
                    // Indicator mode ends here: with no hit, the tab image is cleared, since -1
                    // means no image.
                    if (dgw.Name == "ldgw")
                    {
                        if (!dgw.Tag.Equals("*") && !dgw.Tag.Equals("**")) GmenuTC.Invoke(new Action(() => GmenuTC.TabPages[3].ImageIndex = -1));
                        return;
                    }
                    // Bold and expired rows go above everything, including rows added by the early
                    // flush; the rest are appended.
                    dgw.Invoke(new Action(() => dgw.Rows.InsertRange(0, rowsi.ToArray())));
                    dgw.Invoke(new Action(() => dgw.Rows.AddRange(rows.ToArray())));
                }

                if (dgw.Name == "ldgw")
                {
                    if (!dgw.Tag.Equals("*") && !dgw.Tag.Equals("**")) GmenuTC.Invoke(new Action(() => GmenuTC.TabPages[3].ImageIndex = -1));
                    return;
                }

                // Marks the load as finished; this is set directly from the worker.
                dgw.Tag = "N";
                // ThreadState is a set of flags, so the combo comes back only when the state is
                // exactly Running, with no other flag such as AbortRequested set.
                if (Thread.CurrentThread.ThreadState.Equals(ThreadState.Running))
                    dgw.Invoke(new Action(() => combo01Action.Enabled = true));
                // The selection is restored only if the inserts left the current row at index 0,
                // clamped to 0..j as in the early flush.
                if (dgw.CurrentRow != null)
                    if (dgw.CurrentRow.Index == 0)
                    {
                        try
                        {
                            currow = currow > j ? j : currow < 0 ? 0 : currow;
                            if (Thread.CurrentThread.ThreadState.Equals(ThreadState.Running))
                            {
                                int h = dgw.CurrentRow.Index;
                                if (!(currow < 0))
                                    dgw.Invoke(new Action(() => dgw.CurrentCell = dgw.Rows[currow].Cells[0]));
                            }
                        } catch (System.NullReferenceException) { }
                    }

                // The grid is shown here too, for loads too short to trigger the early flush.
                dgw.Invoke(new Action(() => dgw.Visible = true));
                dgw.Invoke(new Action(() => dgw.ScrollBars = ScrollBars.Both));

                if (dgw.RowCount > 0)
                {
                    // The saved scroll index is capped at the row count: a saved 120 with 80 rows
                    // becomes 80.
                    if (dgw.RowCount < lFirstDisplayedScrollingRowIndex)
                        lFirstDisplayedScrollingRowIndex = dgw.RowCount;


                    dgw.Invoke(new Action(() => dgw.FirstDisplayedScrollingRowIndex = lFirstDisplayedScrollingRowIndex));
                }
                }
                catch (SQLiteException e)
                {
                    // SQL errors are written to the console and end the load, skipping the
                    // re-enable and the final show and scroll steps.
                    Console.WriteLine(e.ToString());
                }
                catch (ThreadInterruptedException)
                {
                    // Restores the interrupt request and lets the thread end.
                    Thread.CurrentThread.Interrupt();
                }
                catch (ThreadAbortException)
                {
                    // An aborted or out-of-range run ends quietly, also skipping the final steps.
                    return;
                }
                catch (ArgumentOutOfRangeException)
                {
                    return;
                }
                finally
                {
                }
            });

            // The named thread is started here, and the method returns without waiting for it.
            ltread.Name = "myThread";
            ltread.Start();
        }
    }
}
