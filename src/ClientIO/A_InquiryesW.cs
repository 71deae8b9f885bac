/*
 * Builds a filtered list of inquiries and their offers from local SQLite tables and loads it into
 * a DataGridView on a background thread. RequestsList reads the filter checkboxes and combo boxes
 * on the calling thread and turns them into a WHERE clause. It then starts a worker that reads
 * each Requestw row's JSON and builds an inquiry row followed by rows for that inquiry's offerw
 * records, passing every grid change through Invoke. Rows with bold or expiring chats are
 * collected apart and inserted at the top when the read ends. For a grid named "ldgw" no rows are
 * built; the worker only sets the grid's Tag and an image index on the third tab of
 * ProgramProp.GmenuTC.
 */
using ChatIO;
using ClientIO;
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
    /// The only state kept outside a call is the static scroll index below; everything else lives
    /// in the method's locals, which the worker thread captures.
    /// </summary>
    public class A_InquiryesW
    {
        /// <summary>
        /// Static, so all instances and calls share it: it is captured before each reload and
        /// written back as FirstDisplayedScrollingRowIndex once the rows are in place.
        /// </summary>
        public static int lFirstDisplayedScrollingRowIndex;
        /// <summary>
        /// Returns as soon as the worker is started, so the grid fills asynchronously. ltread
        /// receives the thread so the caller can hold or interrupt it, and xgrequests is only
        /// cleared here.
        /// </summary>
        public void RequestsList(ref Thread ltread,PredefinedListResponse objekty,ComboBox combo00Action, DataGridView dgw, List<GRequests> xgrequests, CheckBox WithClosed, CheckBox WithHiden,CheckBox AllV, ComboBox cmbCategory, ComboBox cmbOrigin, ComboBox cmbAlcohoContent)
        {
            // The grid reports -1 when no row is displayed; storing 0 instead keeps the later
            // restore at a valid index.
            if (dgw.FirstDisplayedScrollingRowIndex.Equals(-1)) lFirstDisplayedScrollingRowIndex = 0; else lFirstDisplayedScrollingRowIndex = dgw.FirstDisplayedScrollingRowIndex;
            // Appended to both chat queries passed to Util_Chats.GetChatBold_Expired; it is empty
            // when closed chats are wanted, so no chat_closed condition is added.
            string ChatClosed = WithClosed.Checked ? "" : " and not Chat.chat_closed ";
            // "A" marks a load in progress. The worker later sets "N" for a finished grid load, or
            // "*" or "**" for the ldgw grid.
            dgw.Tag = "A";
            // Stays disabled until the worker re-enables it at the end, and only while the
            // worker's state is still Running.
            combo00Action.Enabled = false;
            bool OnlyMyOffer = false;
            // Index 1 turns on only-my-offer mode: an inquiry not in state "A" is kept only if one
            // of its offers is in state "A", and offer rows not in state "A" are skipped.
            if (combo00Action.SelectedIndex ==1) OnlyMyOffer = true;
            int   currow=0;
            int j = -1;
            // The current row index is saved so the selection can be put back after the reload.
            try
            { currow=dgw.CurrentRow!=null?dgw.CurrentRow.Index:0; } catch(NullReferenceException) {}
            
            xgrequests.Clear();
            // The ldgw grid is never cleared because no rows are ever added to it.
            if(dgw.Name != "ldgw") dgw.Rows.Clear();
            // and stays empty until the first condition is written, so conditions join with " AND
            // " and never start with it; hidden off plus AllV off gives "not requestw.is_hidden
            // AND date(requestw.valid_until) >= today".
            string where = "";
            string and = ""; ;
            if (!WithHiden.Checked) 
            {
                where = " not requestw.is_hidden ";
                and = " AND ";
            }
            if (!AllV.Checked)
            {
                where = where + and + " date(requestw.valid_until) >= '" + DateTime.Today.ToString("yyyy-MM-dd") + "' ";
                and = " AND ";
            }
            // No origin condition is added for a selected value of 0 or less, or for the value
            // 100.
            if (((int)cmbOrigin.SelectedValue > 0) && (!cmbOrigin.SelectedValue.Equals(100)))
            {
                StructuriesObjects.Origin lOrigin;
                // An id missing from _ORIGIN gives an empty name, which falls into the else branch
                // below.
                string lorigin = objekty._ORIGIN.TryGetValue((int)cmbOrigin.SelectedValue, out lOrigin) ? lOrigin.name : "";
                    if (lorigin.Equals("EU"))
                {
                    // The IN list starts with the selected id and adds the id of each origin
                    // flagged eu; selected 5 with eu origins 7 and 9 gives "id_origin IN (5 , 7 ,
                    // 9)".
                    string ifnull = cmbOrigin.SelectedValue.ToString();
                    foreach (KeyValuePair<int, StructuriesObjects.Origin> p in objekty._ORIGIN)
                        if (p.Value.eu.Equals(true))
                        {
                            ifnull += ifnull.Equals("")?"":" , ";
                            ifnull += p.Value.id.ToString();
                        }
                    where = where + and + " id_origin IN (" + ifnull + ") ";
                    and = " AND ";
                }
                else
                {
                    where = where + and + "id_origin IN ( 100," + cmbOrigin.SelectedValue.ToString() + ") ";
                    and = " AND ";
                }
            }
            // SelectedValue is cast straight to int, so each of these combos must be bound to
            // integer values.
            if ((int)cmbCategory.SelectedValue > 0)
            {
                where = where + and + "id_category = " + cmbCategory.SelectedValue.ToString();
                and = " AND ";
            }
            // This is the last possible condition, so and is not updated after it.
            if ((int)cmbAlcohoContent.SelectedValue > 0 )
            {
                where = where + and + "id_alcohol_content = " + cmbAlcohoContent.SelectedValue.ToString();
            }
            // WHERE is prefixed only when at least one condition was built; otherwise every
            // Requestw row is read.
            if(where!="")
             where = " WHERE " + where;

            // The grid stays hidden while it fills and is shown by the worker, either at the early
            // flush or at the end.
            if (dgw.Name != "ldgw") dgw.Visible = false;
            // The lambda captures where, currow, j and the flags; the worker updates currow and j
            // as it adds rows.
            ltread = new Thread(() =>
            {
                // rows collects plain rows. rowsi collects rows with a bold or expiring chat and
                // is inserted at the top of the grid at the end.
                List<DataGridViewRow> rows = new List<DataGridViewRow>();
                List<DataGridViewRow> rowsi = new List<DataGridViewRow>();
                try
                {
                    #region
                    string tablewithindex = "Requestw";
                    using (SQLiteCommand lcmdClientsAux = Db.ConC.CreateCommand())
                    {
                        string brand, origin,aic; Currency cu;
                        string variety = ""; Variety va;
                        // Newest inquiries come first; the offer queries also sort by id
                        // descending.
                        lcmdClientsAux.CommandText = "SELECT DISTINCT id,was_read, json FROM Requestw " + where + " order by id desc "; 
                        SQLiteDataReader lreadClients = lcmdClientsAux.ExecuteReader();
                        // group and firtitem let the first inquiry and offer rows be built while
                        // both lists are empty. They turn false once a row is added and return to
                        // true after the early flush, so the row-building blocks run whenever they
                        // are reached.
                        bool group = true;
                        bool firtitem = true;
                        // Allows the early flush below to happen just once per load.
                        bool FDisplayedScrollingRowIndex = true;
                        while (lreadClients.Read())
                        {
                            DataGridViewRow row = new DataGridViewRow();

                            // CreateCells has to run before SetValues so the row's cells match the
                            // grid's column types and order.
                            row.CreateCells(dgw);
                            try
                            {
                                string lJson = (string)lreadClients["json"];
 
                              
                                // All displayed values come from the deserialized JSON, not from
                                // the table's other columns.
                                StructuriesObjects.RequestW A = Newtonsoft.Json.JsonConvert.DeserializeObject<StructuriesObjects.RequestW>(lJson);
                                
                                variety = objekty._VARIETY.TryGetValue(A.id_variety, out va) ? va.name : "";
                                
                                origin = objekty._ORIGIN.TryGetValue(A.id_origin, out Origin oo) ? oo.name : "";
                                // Alcohol content is shown as "min-max"; for example, min 5 and
                                // max 8 give "5-8". An unknown id gives an empty string.
                                aic = objekty._ALCOHOL_CONTENT.TryGetValue(A.id_alcohol_content, out AlcoholContent aco) ? (string.IsNullOrEmpty(aco.min.ToString()) ? "" : aco.min.ToString() + "-") + aco.max.ToString() : "";
                                brand = objekty._CURRENCY.TryGetValue(A.id_currency, out cu) ? cu.name : "";
                                
                                // State "A" counts as active for this inquiry; other values leave
                                // the inquiry inactive.
                                string State = new Util_State().AGetRequestWState(1, A);
                                //NEW BUCLE
                                bool lactive = State.Equals("A");
                                string sqlstatview = "";
                                // Offers get the same valid-until-today condition as inquiries
                                // when AllV is unchecked.
                                if (!AllV.Checked)
                                    sqlstatview = " and date(offerw.valid_until) >= '" + DateTime.Today.ToString("yyyy-MM-dd") + "' ";
                                // In only-my-offer mode, an inactive inquiry is searched for an
                                // offer whose state, computed against the inquiry's user, is "A".
                                // The first such offer stops the search; with none, continue drops
                                // the inquiry without adding a row.
                                if (!lactive)
                                {
                                    //OFERW
                                    if (OnlyMyOffer)
                                    {
                                        using (SQLiteCommand lcmdJasonsAux = Db.ConC.CreateCommand())
                                        {
                                            lcmdJasonsAux.CommandText = "SELECT DISTINCT id,was_read, json FROM offerw where " + (WithHiden.Checked ? "" : " not offerw.is_hidden and ") + " id_inquiry = " + A.id.ToString() + sqlstatview +" order by id desc "; 
                                            SQLiteDataReader lreaderJasons = lcmdJasonsAux.ExecuteReader();
                                            while (lreaderJasons.Read())
                                            {
                                                string ljsonid = (string)lreaderJasons["json"];
                                                OfferW JSONobject = Newtonsoft.Json.JsonConvert.DeserializeObject<OfferW>(ljsonid);
                                                string lstateOR = new Util_State().AGetOfferWState(A.id_user, JSONobject);
                                                if (!lstateOR.Equals("A"))
                                                { continue; }
                                                lactive = true;
                                                break;
                                            }
                                            lreaderJasons.Close();
                                        }
                                        if (!lactive) continue;
                                    }
                                }
                                // Quantity 0 is left blank; other values get group separators, so
                                // 1234567 shows as 1,234,567 in an invariant-style culture.
                                String lQuantity = A.quantity == 0 ? "" : string.Format("{0:0,0}", A.quantity);
                                //ICONOS INQUIRY
                                bool lmyorder = false;
                                bool lbold = false;
                                bool lgray = false;
                                bool? lexpiration = false;
                                // The return value sets the bold flag, and the ref arguments
                                // return the expiration, gray and my-order flags. The query covers
                                // type 1 chats on this inquiry that have no offer and no matching
                                // order for the inquiry's user.
                                lbold = Util_Chats.GetChatBold_Expired(1, true, ref lexpiration,ref lgray,ref lmyorder, "SELECT DISTINCT Chat.ID,Chat.expiration,Chat.json,`Order`.id as ido FROM Chat  LEFT OUTER join `Order` on `Order`.type = Chat.type and `Order`.id_offer IS Chat.id_offer and `Order`.id_request IS Chat.id_request and `Order`.id_buyer = " + A.id_user.ToString() + " Where Chat.type = 1 " + ChatClosed + " and Chat.id_request = " + A.id.ToString() + " and  Chat.id_offer is null and ido is null;");
                                // In ldgw mode, the first inquiry in state "A" sets Tag "**" and
                                // tab image 1, and break ends the whole read loop. Otherwise the
                                // first bold inquiry sets "*" and image 0 and also ends the loop.
                                if (dgw.Name == "ldgw")
                                {
                                    if (State == "A")
                                    {
                                        dgw.Tag = "**";
                                        ((TabControl)ProgramProp.GmenuTC).Invoke(new Action(() => ((TabControl)ProgramProp.GmenuTC).TabPages[2].ImageIndex = 1));
                                        break;
                                    }
                                    if (lbold && !dgw.Tag.Equals("**"))
                                    {
                                        dgw.Tag = "*";
                                        ((TabControl)ProgramProp.GmenuTC).Invoke(new Action(() => ((TabControl)ProgramProp.GmenuTC).TabPages[2].ImageIndex = 0));
                                        break;
                                    }
                                }
                                #region offer po
                                // Days left are truncated toward zero: 36 hours ahead gives 1, and
                                // 12 hours past gives 0.
                                int lvalid=(int)A.valid_until.Subtract(DateTime.Now).TotalDays;
                                if (((rows.Count > 0 || rowsi.Count > 0)| group))
                                  {
                                    // A user missing from the USER table yields null after
                                    // deserializing, and the email column is then left empty.
                                    string json1 = Util_Tables.GetJson("USER", A.id_user);
                                    User user = Newtonsoft.Json.JsonConvert.DeserializeObject<User>(json1);
                                    if(dgw.Name != "ldgw")
                                    {
                                        row.SetValues(State, "INQUIRY", A.id.ToString(), lvalid, user==null?"":user.email, variety, lQuantity, origin, brand, A.price, aic, A.active, A.is_public);
                                        j++;
                                        group = false;
                                        // The "a" suffix marks an inquiry row; the offer rows
                                        // below reuse the inquiry id with "b".
                                        row.Cells[dgw.Columns["ID00"].Index].Tag = A.id.ToString() + "a";
                                        // S00 holds the state text from SetValues; when it is not
                                        // empty, the cell is replaced by a read-only image cell
                                        // whose picture and tooltip come from that state.
                                        if (row.Cells[dgw.Columns["S00"].Index].Value != "")
                                        {
                                            DataGridViewImageCell dataGridViewImageCell1 = new DataGridViewImageCell();
                                            dataGridViewImageCell1.Value = new Util_State().GetPictureState(row.Cells[dgw.Columns["S00"].Index].Value.ToString());
                                            dataGridViewImageCell1.ToolTipText = new Util_State().GetTootipState(row.Cells[dgw.Columns["S00"].Index].Value.ToString());
                                            GridCell.Set(row.Cells, dgw.Columns["S00"].Index, dataGridViewImageCell1);
                                            row.Cells[dgw.Columns["S00"].Index].ReadOnly = true;
                                        }
                                        // Cell 0's Tag "H" marks a hidden record.
                                        row.Cells[0].Tag = A.is_hidden ? "H" : "";
                                        // Main ITEM  VARIABLES
                                        DataGridViewTextBoxCell dataGridViewTextBoxCell1 = new DataGridViewTextBoxCell();
                                        dataGridViewTextBoxCell1.Value = "";
                                        // Inquiry rows always get an empty read-only text cell in
                                        // STAT00 in place of the column's own cell type.
                                        GridCell.Set(row.Cells, dgw.Columns["STAT00"].Index, dataGridViewTextBoxCell1);
                                        row.Cells[dgw.Columns["STAT00"].Index].ReadOnly = true;
                                        // The CHAT00 Tag is empty when the my-order flag is set
                                        // and "H" otherwise.
                                        row.Cells[dgw.Columns["CHAT00"].Index].Tag = lmyorder ? "" : "H";
                                        // Only the CHAT00 cell is styled. Gray gives gray text on
                                        // WhiteSmoke, bold uses the grid font in bold, and
                                        // expiration is applied last, so its back color wins when
                                        // both gray and expiration are set.
                                        if (lgray || lbold || lexpiration == true)
                                        {
                                            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
                                            if (lgray)
                                            {
                                                dataGridViewCellStyle1.ForeColor = Color.Gray;
                                                dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
                                                ((DataGridViewButtonCell)row.Cells[dgw.Columns["CHAT00"].Index]).FlatStyle = FlatStyle.Popup;
                                            }
                                            if (lbold)
                                                dataGridViewCellStyle1.Font = new Font(dgw.Font, FontStyle.Bold);
                                            if (lexpiration == true)
                                            {
                                                dataGridViewCellStyle1.BackColor = ValidColor.expiration;
                                                dataGridViewCellStyle1.SelectionForeColor = Color.Black;
                                                dataGridViewCellStyle1.SelectionBackColor = ValidColor.expiration;
                                                ((DataGridViewButtonCell)row.Cells[dgw.Columns["CHAT00"].Index]).FlatStyle = FlatStyle.Popup;
                                            }
                                            row.Cells[dgw.Columns["CHAT00"].Index].Style = dataGridViewCellStyle1;
                                        }
                                        row.Tag = "*";
                                       
                                        // Bold or expiring rows go to rowsi so they end up above
                                        // all other rows.
                                        if (lbold | (lexpiration == true))
                                            rowsi.Add(row);
                                        else
                                            rows.Add(row);
                                    }
                                    #region offerw
                                    using (SQLiteCommand lcmdAux = Db.ConC.CreateCommand())
                                    {
                                        // The left join uses IS so null offer and inquiry ids
                                        // still compare equal, and ofc brings the matching order's
                                        // closed flag.
                                        lcmdAux.CommandText = "SELECT DISTINCT offerw.id,offerw.was_read, offerw.json,`Order`.id as oid,`Order`.order_closed as ofc FROM offerw  LEFT OUTER join `Order` on `Order`.type = 1 and `Order`.id_offer IS offerw.id and  `Order`.id_request IS offerw.id_inquiry  where " + (WithHiden.Checked ? "" : " not offerw.is_hidden and ") + " offerw.id_inquiry = " + A.id.ToString() + sqlstatview+" order by offerw.id desc ";
                                       SQLiteDataReader lreader = lcmdAux.ExecuteReader();
                                        
                                            while (lreader.Read())
                                            {
                                                DataGridViewRow row1 = new DataGridViewRow();

                                                row1.CreateCells(dgw);
                                                // A null oid from the left join turns into ""
                                                // through DBNull.ToString, which means there is no
                                                // order; ofc is read only when an order exists.
                                                string lorder = lreader["oid"].ToString();
                                                bool lclosed = false;
                                                if (!lorder.Equals(""))
                                                    lclosed = lreader.GetBoolean(lreader.GetOrdinal("ofc"));

                                                string idjson = (string)lreader["json"];
                                                Currency lcurrency;
                                                string currency = "";

                                                OfferW JSONobject = Newtonsoft.Json.JsonConvert.DeserializeObject<OfferW>(idjson);
                                                // The offer's state overwrites State; the next
                                                // inquiry computes its own State again before use.
                                                State = new Util_State().AGetOfferWState(A.id_user, JSONobject);
                                                if (OnlyMyOffer && !State.Equals("A"))
                                                { continue; }
                                                variety = objekty._VARIETY.TryGetValue(JSONobject.id_variety, out va) ? va.name : "";
                                                origin = objekty._ORIGIN.TryGetValue(JSONobject.id_origin, out Origin or) ? or.name : "";
                                                currency = objekty._CURRENCY.TryGetValue(JSONobject.id_currency, out lcurrency) ? lcurrency.name : "";
                                                String tQuantity = JSONobject.quantity == 0 ? "" : string.Format("{0:0,0}", JSONobject.quantity);

                                                bool lmyorder_o = false;
                                                bool lbold_o = false;
                                                bool lgray_o = false;
                                                bool? lexpiration_o = false;
                                                // Same flags as for the inquiry, here for type 1
                                                // chats that link this offer to this inquiry, with
                                                // the order matched on the offer's user as buyer.
                                                lbold_o=Util_Chats.GetChatBold_Expired(1, true, ref lexpiration_o, ref lgray_o, ref lmyorder_o, "SELECT DISTINCT Chat.ID,Chat.expiration,Chat.json,Chat.id_offer,Chat.id_request ,`Order`.id as ido, Chat.id_client FROM Chat  LEFT OUTER join `Order` on `Order`.type = Chat.type and `Order`.id_offer = Chat.id_offer and `Order`.id_request = Chat.id_request and `Order`.id_buyer = " + JSONobject.id_user.ToString() + " Where Chat.type = 1 " + ChatClosed + " and Chat.id_offer = " + JSONobject.id.ToString() + " and  Chat.id_request = " + A.id.ToString() + " ;");
                                                // Same ldgw rule as for the inquiry, but break here
                                                // leaves only the offer loop, so later inquiries are
                                                // still read; the "**" check keeps a later bold
                                                // offer from lowering the mark.
                                                if (dgw.Name == "ldgw")
                                                {
                                                    if (State == "A")
                                                    {
                                                        dgw.Tag = "**";
                                                        ((TabControl)ProgramProp.GmenuTC).Invoke(new Action(() => ((TabControl)ProgramProp.GmenuTC).TabPages[2].ImageIndex = 1));
                                                        break;
                                                    }
                                                    if (lbold_o && !dgw.Tag.Equals("**"))
                                                    {
                                                        dgw.Tag = "*";
                                                        ((TabControl)ProgramProp.GmenuTC).Invoke(new Action(() => ((TabControl)ProgramProp.GmenuTC).TabPages[2].ImageIndex = 0));
                                                        break;
                                                    }
                                                }
                                                if (dgw.Name != "ldgw")
                                                {
                                                    //OFFER USER  EMAIL
                                                    string buyer = "";
                                                    string sql_offer1 = "SELECT DISTINCT id, json FROM user Where ID = " + JSONobject.id_user.ToString();
                                                    using (SQLiteCommand lcmd1gAux = Db.ConC.CreateCommand())
                                                    {
                                                        lcmd1gAux.CommandText = sql_offer1;
                                                        SQLiteDataReader lread2Clients = lcmd1gAux.ExecuteReader();
                                                        while (lread2Clients.Read())
                                                        {
                                                            string idjson1 = (string)lread2Clients["json"];
                                                            User JSONobject1 = Newtonsoft.Json.JsonConvert.DeserializeObject<User>(idjson1);
                                                            buyer = JSONobject1.email;
                                                        }
                                                    }
                                                    // The days-left column now counts from the offer's
                                                    // own valid_until.
                                                    lvalid = (int)JSONobject.valid_until.Subtract(DateTime.Now).TotalDays;
                                                    // Offers with a closed order are listed only when
                                                    // WithClosed is checked.
                                                    if (((WithClosed.Checked) || ((!WithClosed.Checked) && (!lclosed))))
                                                        if ((rows.Count > 0 || rowsi.Count>0) | firtitem)
                                                        {
                                                            string json11 = Util_Tables.GetJson("USER", JSONobject.id_user);
                                                            User user1 = Newtonsoft.Json.JsonConvert.DeserializeObject<User>(json11);
                                                            // The ID column holds offer/inquiry ids (for example
                                                            // "12/7") and the user column holds offer
                                                            // user/inquiry user emails. If the offer's user is
                                                            // missing, the whole user column is blank, and the
                                                            // alcohol content gets one decimal, so 12.5 shows as
                                                            // "12.5".
                                                            row1.SetValues(State, "  OFFER", JSONobject.id.ToString() + "/" + A.id.ToString(), lvalid, user1==null?"" : user1.email + "/" + (user == null ? "" : user.email), variety, tQuantity, origin, currency, JSONobject.price, JSONobject.alcohol_content.ToString("0.0"), JSONobject.active, JSONobject.is_public);
                                                            j++;
                                                            firtitem = false;
                                                            row1.Cells[dgw.Columns["ID00"].Index].Tag = A.id.ToString() + "b";
                                                            if (row1.Cells[dgw.Columns["S00"].Index].Value != "")
                                                            {
                                                                DataGridViewImageCell dataGridViewImageCell2 = new DataGridViewImageCell();
                                                                dataGridViewImageCell2.Value = new Util_State().GetPictureState(row1.Cells[dgw.Columns["S00"].Index].Value.ToString());
                                                                dataGridViewImageCell2.ToolTipText = new Util_State().GetTootipState(row1.Cells[dgw.Columns["S00"].Index].Value.ToString());
                                                                GridCell.Set(row1.Cells, dgw.Columns["S00"].Index, dataGridViewImageCell2);
                                                            }


                                                            row1.Cells[0].Tag = JSONobject.is_hidden ? "H" : "";
                                                            row1.Cells[dgw.Columns["S00"].Index].ReadOnly = true;
                                                            // Main ITEM  VARIABLES
                                                             
                                                            if (string.IsNullOrEmpty(lorder)| lclosed)
                                                            {
                                                                if (lclosed && WithClosed.Checked)
                                                                    row1.Cells[dgw.Columns["STAT00"].Index].Tag = "STAT00";
                                                                else
                                                                {
                                                                    DataGridViewTextBoxCell dataGridViewTextBoxCell3 = new DataGridViewTextBoxCell();
                                                                    dataGridViewTextBoxCell3.Value = "";
                                                                    GridCell.Set(row1.Cells, dgw.Columns["STAT00"].Index, dataGridViewTextBoxCell3);
                                                                    row1.Cells[dgw.Columns["STAT00"].Index].ReadOnly = true;
                                                                }
                                                            }
                                                            else
                                                                row1.Cells[dgw.Columns["STAT00"].Index].Tag = "STAT00";
                                                            row1.Cells[dgw.Columns["CHAT00"].Index].Tag = lmyorder_o ? "" : "H";
                                                            if (lgray_o || lbold_o || lexpiration_o == true)
                                                            {
                                                                DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
                                                                if (lgray_o)
                                                                {
                                                                    dataGridViewCellStyle.ForeColor = Color.Gray;
                                                                    dataGridViewCellStyle.BackColor = Color.WhiteSmoke;
                                                                    ((DataGridViewButtonCell)row1.Cells[dgw.Columns["CHAT00"].Index]).FlatStyle = FlatStyle.Popup;
                                                                }
                                                                if (lbold_o)
                                                                    dataGridViewCellStyle.Font = new Font(dgw.Font, FontStyle.Bold);
                                                                if (lexpiration_o == true)
                                                                {
                                                                    dataGridViewCellStyle.BackColor = ValidColor.expiration;
                                                                    dataGridViewCellStyle.SelectionForeColor = Color.Black;
                                                                    dataGridViewCellStyle.SelectionBackColor = ValidColor.expiration;
                                                                    ((DataGridViewButtonCell)row1.Cells[dgw.Columns["CHAT00"].Index]).FlatStyle = FlatStyle.Popup;
                                                                }
                                                                row1.Cells[dgw.Columns["CHAT00"].Index].Style = dataGridViewCellStyle;
                                                            }

                                                            if(lbold_o | (lexpiration_o == true))
                                                                rowsi.Add(row1);
                                                            else
                                                                rows.Add(row1);
                                                        }
                                                }
                                            }
                                      
                                        lreader.Close();
                                    }
                                    #endregion
                                    // While the grid is hidden, once more than currow + 25 plain
                                    // rows have been gathered they are added and the grid is shown
                                    // so the user sees rows before the load ends. The rowsi rows
                                    // are still inserted above them later.
                                    if (!dgw.Visible && rows.Count > (currow + 25) && FDisplayedScrollingRowIndex)
                                    {
                                        dgw.Invoke(new Action(() => dgw.Rows.AddRange(rows.ToArray())));
                                        rows.Clear();
                                        group = true; firtitem = true; FDisplayedScrollingRowIndex = false;
                                        dgw.Invoke(new Action(() => dgw.Visible = true));
                                        // Clamps currow to the range 0..j, where j is the number
                                        // of rows built minus one; currow 40 with j 30 gives 30.
                                        currow = currow > j ? j : currow < 0 ? 0 : currow;
                                        if (dgw.CurrentRow!=null)
                                            dgw.Invoke(new Action(() => dgw.CurrentCell = dgw.Rows[currow].Cells[0]));

                                    }
                                }
                                #endregion offer processed
                            }
                            catch (ThreadInterruptedException)
                            {
                                // Catching the exception clears the thread's interrupt flag, so it
                                // is set again to make the next blocking call interrupt as well.
                                // The reader is then closed and the read loop is left.
                                Thread.CurrentThread.Interrupt();
                                lreadClients.Close();
                                break;
                            }
                        }
                        lreadClients.Close();
                        #endregion list

                        // If no row marked the ldgw grid with "*" or "**", the tab image index is
                        // cleared to -1.
                        if (dgw.Name == "ldgw")
                        {
                            if (!dgw.Tag.Equals("*") && !dgw.Tag.Equals("**")) ((TabControl)ProgramProp.GmenuTC).Invoke(new Action(() => ((TabControl)ProgramProp.GmenuTC).TabPages[2].ImageIndex = -1));
                            return;
                        }
                        // Bold or expiring rows go in at index 0 and the rest are appended after
                        // anything added by the early flush.
                        dgw.Invoke(new Action(() => dgw.Rows.InsertRange(0, rowsi.ToArray())));
                        dgw.Invoke(new Action(() => dgw.Rows.AddRange(rows.ToArray())));
                    }
                    if (dgw.Name == "ldgw")
                    {
                        if (!dgw.Tag.Equals("*") && !dgw.Tag.Equals("**")) ((TabControl)ProgramProp.GmenuTC).Invoke(new Action(() => ((TabControl)ProgramProp.GmenuTC).TabPages[2].ImageIndex = -1));
                        return;
                    }
                    // "N" marks the grid load as finished.
                    dgw.Tag = "N";
                    if (Thread.CurrentThread.ThreadState.Equals(ThreadState.Running)) dgw.Invoke(new Action(() => combo00Action.Enabled = true));

                    // Selection is put back only when the grid's current row is the first one,
                    // using currow clamped again to 0..j.
                    if (dgw.CurrentRow != null)
                        if (dgw.CurrentRow.Index == 0)
                        {
                            try
                            {
                                currow = currow > j ? j : currow < 0 ? 0 : currow;
                                if (Thread.CurrentThread.ThreadState.Equals(ThreadState.Running))
                                {
                                    int ldgwcurrent = dgw.CurrentRow.Index;
                                    if (currow >= 0)
                                        dgw.Invoke(new Action(() => dgw.CurrentCell = dgw.Rows[currow].Cells[0]));
                                }
                            }
                            catch (NullReferenceException) { }
                        }
                    dgw.Invoke(new Action(() => dgw.Visible = true));
                    dgw.Invoke(new Action(() => dgw.ScrollBars = ScrollBars.Both));
                    // The saved scroll index is lowered to the row count when fewer rows came back
                    // than before.
                    if (dgw.RowCount > 0)
                    {
                        if (dgw.RowCount < lFirstDisplayedScrollingRowIndex) lFirstDisplayedScrollingRowIndex = dgw.RowCount;
                        dgw.Invoke(new Action(() => dgw.FirstDisplayedScrollingRowIndex = lFirstDisplayedScrollingRowIndex));
                    }
                }
                catch (SQLiteException ex)
                {
                    // A database error is written to the console and ends the load.
                    Console.WriteLine(ex);
                }
                catch(ThreadInterruptedException)
                {
                    // Sets the interrupt again so it carries over to the next blocking call on
                    // this thread.
                    Thread.CurrentThread.Interrupt();
                }catch(ThreadAbortException)
                {
                    return;
                }
                catch (ArgumentOutOfRangeException)
                { return; }
                finally { }
            });
            // ltread already refers to this thread, so the caller's reference is valid before
            // Start returns.
            ltread.Name = "myThread";
            ltread.Start();
        }

    }
}
