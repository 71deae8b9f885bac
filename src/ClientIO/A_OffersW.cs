using ChatIO;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using DataGridView = System.Windows.Forms.DataGridView;
using StructuriesObjects;
using System.Linq;

namespace ClientIO
{
    public class A_OffersW
    {

        public string Tag = "";
        public static int lFirstDisplayedScrollingRowIndex;
        public void OffersList(ref Thread ltread, QuameLin.PredefinedListResponse objekty, ComboBox combo02Action, DataGridView dgw, List<QuameLin.GRequests> xgrequests, CheckBox WithClosed, CheckBox WithHiden, CheckBox AllV, ComboBox cmbCategory, ComboBox cmbOrigin, ComboBox cmbAlcohoContent)
        {
            // Remember the top visible row so the grid can scroll back to it after reloading. -1
            // means no row is shown, so 0 is stored instead.
            if (dgw.FirstDisplayedScrollingRowIndex.Equals(-1)) lFirstDisplayedScrollingRowIndex = 0; else lFirstDisplayedScrollingRowIndex = dgw.FirstDisplayedScrollingRowIndex;
            // SQL fragment added to both chat queries below. Closed chats are excluded unless
            // "with closed" is checked.
            var ChatClosed = WithClosed.Checked ? "" : " and not Chat.chat_closed ";
            dgw.Tag = "A";
            combo02Action.Enabled = false;
            bool OnlyMyOffer = false;
            // Index 1 of the action combo limits the list to offers whose state is "A".
            if (combo02Action.SelectedIndex == 1) OnlyMyOffer = true;
            int currow=0;
            try
            {
                if (dgw.CurrentRow != null)
                {
                    int row = dgw.CurrentRow.Index;
                    currow = dgw.CurrentRow.Index;
                }
            }
            catch (NullReferenceException)
            {
            }
            // The request list and the grid rows are rebuilt from scratch on every call. The
            // "ldgw" grid is never cleared because it only drives the menu tab indicator.
            xgrequests.Clear();
            if (dgw.Name != "ldgw") dgw.Rows.Clear();
            int ValueT = -1;
            var where = "";
            // Each filter appends its condition after the current value of "and". "and" stays
            // empty until the first condition is added, so the clause never starts with AND.
            var and = "";
            if (!WithHiden.Checked)
            {
                where = " not offerw.is_hidden ";
                and = " AND ";

            }
            if (!AllV.Checked)
            {
                where = where + and + " date(offerw.valid_until) >= '" + DateTime.Today.ToString("yyyy-MM-dd") + "' ";
                and = " AND ";
            }
            
            // A selected value of 0 or less means no origin filter.
            if ((int) cmbOrigin.SelectedValue > 0)
            {
                string lorigin = objekty._ORIGIN.TryGetValue((int)cmbOrigin.SelectedValue, out StructuriesObjects.Origin or) ? or.name : "";
                // An origin named "EU" expands to itself plus every origin flagged eu. For
                // example, if 5 is selected and origins 3 and 7 are EU, the list is "5 , 3 , 7".
                if (lorigin.Equals("EU"))
                {
                    var ltmporigin = cmbOrigin.SelectedValue.ToString();
                    foreach (var kvp in objekty._ORIGIN.Where(kvp => kvp.Value.eu.Equals(true)))
                    {
                        // The separator goes in only when the list is already non-empty. Since the
                        // list starts with the selected id, every added id is preceded by " , ".
                        ltmporigin += ltmporigin.Equals("") ? "" : " , ";
                        ltmporigin += kvp.Value.id.ToString();
                    }
                    where = where + and + " id_origin IN (" + ltmporigin + ") ";
                    and = " AND ";
                }
                else
                {
                    where = where + and + "id_origin = " + cmbOrigin.SelectedValue.ToString();
                    and = " AND ";
                }
            }
            if ((int)cmbCategory.SelectedValue > 0)
            {
                where = where + and + "id_category = " + cmbCategory.SelectedValue.ToString();
                and = " AND ";
            }
            string h = "";
            // h holds a label for the range. For min 12 and max 14 it is "12-14", and when min is
            // null it is "<14".
            if ((int) cmbAlcohoContent.SelectedValue > 0)
            {
                h = objekty._ALCOHOL_CONTENT.TryGetValue((int)cmbAlcohoContent.SelectedValue,
                    out StructuriesObjects.AlcoholContent ac)
                    ? (string.IsNullOrEmpty(ac.min.ToString()) ? "<" : ac.min.ToString() + "-") + ac.max
                    : "";
                // Invariant culture keeps '.' as the decimal separator in the SQL text whatever
                // the user's locale. "{0:00.00}" turns 9.5 into "09.50". When both bounds are set
                // the range is inclusive; with one bound the comparison is strict.
                if (ac.min.HasValue && ac.max.HasValue) where = where + and + "( offerw.alcohol_content >= " + string.Format( CultureInfo.InvariantCulture, "{0:00.00}", ac.min) + " AND offerw.alcohol_content <= " + string.Format( CultureInfo.InvariantCulture, "{0:00.00}", ac.max) + " )";
                else if (!ac.min.HasValue) where = where + and + "( offerw.alcohol_content < " + string.Format( CultureInfo.InvariantCulture, "{0:00.00}", ac.max) + " )";
                else where = where + and + "( offerw.alcohol_content > " + string.Format( CultureInfo.InvariantCulture, "{0:00.00}", ac.min) + " )";
            }

            // WHERE is prefixed only when at least one condition was collected, so an empty filter
            // selects every offer.
            if (where != "") where = " WHERE " + where;
            // The grid stays hidden while it fills and is shown again once the first batch or the
            // whole result is in.
            if (dgw.Name != "ldgw") dgw.Visible = false;
            // Loading runs on a background thread, and every change to controls goes through
            // Invoke. The caller receives the thread through ltread so it can interrupt it.
            ltread = new Thread(() =>
            {
                List<DataGridViewRow> rows = new List<DataGridViewRow>();
                List<DataGridViewRow> rowsi = new List<DataGridViewRow>();
                try
                {
                    using (var cmd00 = QuameLin.Db.ConC.CreateCommand())
                    {
                        

                        // Newest offers come first because rows are ordered by id descending.
                        cmd00.CommandText = "SELECT DISTINCT offerw.id,offerw.was_read,offerw.json FROM offerw " + where + " order by offerw.id desc ";
                        var rdr00 = cmd00.ExecuteReader();
                        // pocet and idc start true so the first offer row and the first partner
                        // row are always built. They are reset to true after the early batch is
                        // flushed.
                        var pocet = true;
                        var idc = true;
                        // wOfferData makes sure the early partial flush happens at most once per
                        // load.
                        var wOfferData = true;

                        while (rdr00.Read())
                        {
                            DataGridViewRow row = new DataGridViewRow();
                            row.CreateCells(dgw);

                            try
                            {
                                string TUNE = (string)rdr00["json"];
                                OfferW o = JsonConvert.DeserializeObject<OfferW>(TUNE);
                                string lvariety = objekty._VARIETY.TryGetValue(o.id_variety, out StructuriesObjects.Variety v) ? v.name : "";
                                string lorigin = objekty._ORIGIN.TryGetValue(o.id_origin, out StructuriesObjects.Origin or) ? or.name : "";
                                string lcurrency = objekty._CURRENCY.TryGetValue(o.id_currency, out StructuriesObjects.Currency cur) ? cur.name : "";
                                string lstate = new Util_State().AGetOfferWState(0, o);
                                // In "only my offers" mode, any offer whose state is not "A" is
                                // skipped before any chat lookups run.
                                if (OnlyMyOffer) if (!lstate.Equals("A")) continue;
                                var quantity = o.quantity == 0 ? "" : string.Format("{0:0,0}", o.quantity);
                                bool lclose = false;
                                bool lbold = false;
                                bool lexpire = false;
                                bool? lexpiration = false;
                                // This returns whether the offer has unread chat activity. Through
                                // the ref arguments it also reports the expiration flag, the
                                // expired flag and whether a chat exists that is not closed. Chats
                                // that already have a matching order, on either the client or the
                                // question side, are left out.
                                lbold = Util_Chats.GetChatBold_Expired(1, true, ref lexpiration, ref lexpire, ref lclose,
                                    "SELECT DISTINCT Chat.ID,Chat.expiration,Chat.json,Chat.id_offer,Chat.id_request ,`Order`.id as ido,o.id as ido1, Chat.id_client,Chat.id_client_question FROM Chat  LEFT OUTER join `Order` on `Order`.type = 1 and not `Order`.order_closed and `Order`.id_offer = Chat.id_offer and `Order`.id_request IS Chat.id_request and `Order`.id_buyer = Chat.id_client  LEFT OUTER join `Order` o on o.type = 1 and o.id_offer = Chat.id_offer and o.id_request IS Chat.id_request and o.id_buyer = Chat.id_client_question  Where Chat.type = 1 " + ChatClosed + " and Chat.id_offer = " + o.id.ToString() + " and ido is null and ido1 is null  and  ((Chat.id_client = " + o.id_user.ToString() + " and Chat.two_chat = 0 ) or (( Chat.id_client_question = " + o.id_user.ToString() + " or Chat.id_client = " + o.id_user.ToString() + " ) and Chat.two_chat = 1 )); ");
                                // The "ldgw" grid only sets the menu tab icon and the grid Tag and
                                // never receives rows. "**" (state "A", icon 1) outranks "*"
                                // (unread, icon 0). Scanning stops at the first offer that decides
                                // the icon.
                                if (dgw.Name == "ldgw")
                                {
                                    if (lstate == "A")
                                    {
                                        dgw.Tag = "**";
                                        QuameLin.ProgramProp.GmenuTC.Invoke(new Action(() =>
                                            QuameLin.ProgramProp.GmenuTC.TabPages[0].ImageIndex = 1));
                                        break;
                                    }
                                    else if (lbold && !dgw.Tag.Equals("**"))
                                    {

                                        dgw.Tag = "*";
                                        QuameLin.ProgramProp.GmenuTC.Invoke(new Action(() =>
                                            QuameLin.ProgramProp.GmenuTC.TabPages[0].ImageIndex = 0));
                                        break;
                                    }
                                }


                                // TotalDays is truncated toward zero. 2.9 days left shows 2, and
                                // an offer expiring later today shows 0.
                                int intvalue = (int)o.valid_until.Subtract(DateTime.Now).TotalDays;
                                if ((rows.Count > 0 || rowsi.Count > 0) | pocet)
                                {
                                    var oResp = Util_Tables.GetJson(@"USER", o.id_user);
                                    User luser = JsonConvert.DeserializeObject<User>(oResp);
                                    if (dgw.Name != "ldgw")
                                    {
                                        row.SetValues(lstate, "OFFER", o.id.ToString(), intvalue,
                                            luser == null ? "" : luser.email, lvariety, quantity, lorigin, lcurrency,
                                            o.price, o.alcohol_content, o.active, o.is_public);
                                        ValueT = ValueT + 1;
                                        pocet = false;
                                        // The "a" suffix on the id tag marks an offer row. Partner
                                        // chat rows use "b" with the same offer id.
                                        row.Cells[dgw.Columns["ID02"].Index].Tag = o.id.ToString() + "a";
                                        row.Cells[dgw.Columns["ACTIVE2"].Index].Tag = o.active ? "1" : "0";
                                        row.Cells[dgw.Columns["PUBLIC02"].Index].Tag = o.is_public ? "1" : "0";
                                        // A state image replaces the text cell only when the state
                                        // column has a value. The state string is kept as the
                                        // tooltip source.
                                        if (row.Cells[dgw.Columns["S02"].Index].Value != "")
                                        {
                                            DataGridViewImageCell cell11 = new DataGridViewImageCell();
                                            cell11.Value = new Util_State().GetPictureState(row.Cells[dgw.Columns["S02"].Index].Value.ToString());
                                            cell11.ToolTipText = new Util_State().GetTootipState(row.Cells[dgw.Columns["S02"].Index].Value.ToString());
                                            GridCell.Set(row.Cells, dgw.Columns["S02"].Index, cell11);
                                            row.Cells[dgw.Columns["S02"].Index].ReadOnly = true;
                                        }
                                        row.Cells[0].Tag = o.is_hidden ? "H" : "";
                                        var cell33 = new DataGridViewTextBoxCell();
                                        cell33.Value = "";
                                        GridCell.Set(row.Cells, dgw.Columns["STAT02"].Index, cell33);
                                        row.Cells[dgw.Columns["STAT02"].Index].ReadOnly = true;
                                        // "H" on the chat button tag means no chat that is not
                                        // closed was found for this row.
                                        row.Cells[dgw.Columns["CHAT02"].Index].Tag = lclose ? "" : "H";
                                        if ((lexpire == true) || (lbold == true) || (lexpiration == true))
                                        {
                                            var Cstyle22 = new DataGridViewCellStyle();
                                            // Expired greys the chat button. An expiration flag
                                            // then overrides the back colour with the expiration
                                            // colour, so the order of these two blocks matters.
                                            if (lexpire == true)
                                            {
                                                Cstyle22.ForeColor = Color.Gray;
                                                Cstyle22.BackColor = Color.WhiteSmoke;
                                                ((DataGridViewButtonCell)row.Cells[dgw.Columns["CHAT02"].Index]).FlatStyle = FlatStyle.Popup;
                                            }
                                            if (lbold == true) Cstyle22.Font = new Font(dgw.Font, FontStyle.Bold);
                                            if (lexpiration == true)
                                            {
                                                Cstyle22.BackColor = QuameLin.ValidColor.expiration;
                                                Cstyle22.SelectionBackColor = QuameLin.ValidColor.expiration;
                                                Cstyle22.SelectionForeColor = Color.Black;
                                                ((DataGridViewButtonCell)row.Cells[dgw.Columns["CHAT02"].Index]).FlatStyle = FlatStyle.Popup;
                                            }
                                            row.Cells[dgw.Columns["CHAT02"].Index].Style = Cstyle22;
                                        }

                                        row.Tag = "*";
#pragma warning disable
                                        // Rows with unread or expiring chats go to rowsi, which is
                                        // inserted at the top of the grid at the end. All other
                                        // rows are appended in id order.
                                        if (lbold == true || lexpiration == true) rowsi.Add(row); else rows.Add(row);
                                    }
                                    //----------------  podrtnici-----------------

                                    using (var cmd2 = QuameLin.Db.ConC.CreateCommand())
                                    {
                                        // These are partner chats for the offer: two-party chats
                                        // where the offer owner is the question side. The order
                                        // join supplies whether a related order exists and whether
                                        // it is closed.
                                        cmd2.CommandText =
                                            "SELECT DISTINCT Chat.id,Chat.id_client,User.email, Chat.json,`Order`.id as oid ,`Order`.order_closed as ofc FROM Chat  LEFT OUTER join `Order` on `Order`.type = 1 and `Order`.id_offer = Chat.id_offer and `Order`.id_request IS Chat.id_request and `Order`.id_buyer = Chat.id_client LEFT OUTER join `User` on User.id = Chat.id_client  WHERE two_chat = 1 AND Chat.id_offer = " + o.id.ToString() + " and Chat.id_client_question = " + o.id_user.ToString();
                                        var rdr2 = cmd2.ExecuteReader();
                                        while (rdr2.Read())
                                        {
                                            DataGridViewRow row2 = new DataGridViewRow();
                                            row2.CreateCells(dgw);
                                            string resp1 = rdr2["oid"].ToString();
                                            bool lopen1 = true;
                                            // With no order, lopen1 stays true. With an order, it
                                            // takes that order's closed flag.
                                            if (!resp1.Equals("")) lopen1 = rdr2.GetBoolean(rdr2.GetOrdinal("ofc"));
                                            string s2 = (string)rdr2["json"];
                                            string s4 = Convert.ToString(rdr2["email"]);
                                            string s15 = rdr2["id_client"].ToString();
                                            Chat cchat = JsonConvert.DeserializeObject<Chat>(s2);
                                            bool lot1c = false;
                                            bool lot1 = false;
                                            bool ltoe = false;
                                            bool? ltoE = false;

                                            // The same unread and expiry check as for the offer,
                                            // narrowed to this partner's chat with the owner for
                                            // the same request. A null request is matched with IS
                                            // NULL.
                                            lot1 = Util_Chats.GetChatBold_Expired(1, true, ref ltoE, ref ltoe, ref lot1c,
                                            "SELECT DISTINCT Chat.ID,Chat.expiration,Chat.json,Chat.id_offer,Chat.id_request ,`Order`.id as ido, Chat.id_client FROM Chat  LEFT OUTER join `Order` on `Order`.type = 1 and `Order`.type = Chat.type and `Order`.id_offer = Chat.id_offer and `Order`.id_request IS Chat.id_request and `Order`.id_buyer = Chat.id_client  Where Chat.type = 1 " + ChatClosed + " and Chat.id_offer = " + o.id + " and Chat.id_request " + (!cchat.id_request.HasValue ? " IS NULL " : " = " + cchat.id_request) + " and (Chat.id_client = " + o.id_user.ToString() + " OR Chat.id_client_question = " + o.id_user.ToString() + ") and (Chat.id_client = " + s15 + " OR Chat.id_client_question = " + s15 + ") and two_chat = 1;");
                                            // On the indicator grid, a single unread partner chat
                                            // is enough to set "*", unless "**" is already set.
                                            if (dgw.Name == "ldgw" && lot1 && dgw.Tag != "**")
                                            {
                                                dgw.Tag = "*";
                                                QuameLin.ProgramProp.GmenuTC.Invoke(new Action(() => QuameLin.ProgramProp.GmenuTC.TabPages[0].ImageIndex = 0));
                                                break;
                                            }
                                            // A partner row is added only when closed chats are
                                            // shown or lopen1 is false.
                                            if (dgw.Name != "ldgw") if (WithClosed.Checked || !lopen1) if ((rows.Count > 0 || rowsi.Count > 0) | idc)
                                                    {
                                                        var oResp1 = Util_Tables.GetJson(@"USER", cchat.id_client);
                                                        User luser1 = JsonConvert.DeserializeObject<User>(oResp1);
                                                        row2.SetValues(lstate, s4, cchat.id.ToString() + @"/" + o.id.ToString(), null, (luser1 == null ? "" : luser1.email  + @"/" + luser?.ToString() == null ? "" : luser?.email), "", null, null, null, null, null, null, null);
                                                        ValueT = ValueT + 1;
                                                        idc = false;
                                                        row2.Cells[dgw.Columns["ID02"].Index].Tag = o.id.ToString() + "b";
                                                        if (row2.Cells[dgw.Columns["S02"].Index].Value != "")
                                                        {
                                                            DataGridViewImageCell cell12 = new DataGridViewImageCell();
                                                            cell12.Value = new Util_State().GetPictureState(row2.Cells[dgw.Columns["S02"].Index].Value.ToString());
                                                            cell12.ToolTipText = new Util_State().GetTootipState(row2.Cells[dgw.Columns["S02"].Index].Value.ToString());
                                                            GridCell.Set(row2.Cells, dgw.Columns["S02"].Index, cell12);
                                                            row2.Cells[dgw.Columns["S02"].Index].ReadOnly = true;
                                                        }
                                                        // Partner rows carry no hidden marker. They also get
                                                        // blank text cells in place of the active, public
                                                        // and select cells, so those cannot be edited.
                                                        row2.Cells[0].Tag = "";
                                                        row2.Cells[dgw.Columns["RO02"].Index].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                                                        var cell13 = new DataGridViewTextBoxCell();
                                                        cell13.Value = "";
                                                        GridCell.Set(row2.Cells, dgw.Columns["ACTIVE2"].Index, cell13);
                                                        row2.Cells[dgw.Columns["ACTIVE2"].Index].ReadOnly = true;
                                                        var cell133 = new DataGridViewTextBoxCell();
                                                        cell133.Value = "";
                                                        GridCell.Set(row2.Cells, dgw.Columns["PUBLIC02"].Index, cell133);
                                                        row2.Cells[dgw.Columns["PUBLIC02"].Index].ReadOnly = true;
                                                        row2.Cells[dgw.Columns["ACTIVE2"].Index].Tag = " ";
                                                        row2.Cells[dgw.Columns["PUBLIC02"].Index].Tag = " ";
                                                        var cell134 = new DataGridViewTextBoxCell();
                                                        cell134.Value = "";
                                                        GridCell.Set(row2.Cells, dgw.Columns["SELECT2"].Index, cell134);
                                                        row2.Cells[dgw.Columns["SELECT2"].Index].ReadOnly = true;
                                                        // Without an order the status cell is blank. With an
                                                        // order its tag is set to "STAT02".
                                                        if (string.IsNullOrEmpty(resp1))
                                                        {
                                                            DataGridViewTextBoxCell cell14 = new DataGridViewTextBoxCell();
                                                            cell14.Value = "";
                                                            GridCell.Set(row2.Cells, dgw.Columns["STAT02"].Index, cell14);
                                                            row2.Cells[dgw.Columns["STAT02"].Index].ReadOnly = true;
                                                        }
                                                        else row2.Cells[dgw.Columns["STAT02"].Index].Tag = "STAT02";
                                                        row2.Cells[dgw.Columns["CHAT02"].Index].Tag = lot1c ? "" : "H";
                                                        if ((ltoe == true) || (lot1 == true) || (ltoE == true))
                                                        {
                                                            DataGridViewCellStyle Cstyle205 = new DataGridViewCellStyle();
                                                            if (ltoe == true)
                                                            {
                                                                Cstyle205.ForeColor = Color.Gray;
                                                                Cstyle205.BackColor = Color.WhiteSmoke;
                                                                ((DataGridViewButtonCell)row2.Cells[dgw.Columns["CHAT02"].Index]).FlatStyle = FlatStyle.Popup;
                                                            }
                                                            if (lot1 == true) Cstyle205.Font = new Font(dgw.Font, FontStyle.Bold);
                                                            if (ltoE == true)
                                                            {
                                                                ((DataGridViewButtonCell)row2.Cells[dgw.Columns["CHAT02"].Index]).FlatStyle = FlatStyle.Popup;
                                                                Cstyle205.BackColor = QuameLin.ValidColor.expiration;
                                                                Cstyle205.SelectionBackColor = QuameLin.ValidColor.expiration;
                                                                Cstyle205.SelectionForeColor = Color.Black;
                                                            }
                                                            row2.Cells[dgw.Columns["CHAT02"].Index].Style = Cstyle205;
                                                        }
                                                        if (lot1 == true || ltoE == true) rowsi.Add(row2); else rows.Add(row2);
                                                    }
                                        }

                                        rdr2.Close();
                                    }
#pragma warning restore
                                    // First batch: while the grid is still hidden and enough rows
                                    // exist to reach the previous current row plus about a
                                    // screenful (25), rows are added and the grid is shown early.
                                    // Only rows is flushed here; rowsi is kept for the top insert
                                    // at the end.
                                    if ((!dgw.Visible && rows.Count + rowsi.Count > currow + 25) & (wOfferData))
                                    {
                                        dgw.Invoke(new Action(() => dgw.Rows.AddRange(rows.ToArray())));
                                        rows.Clear();
                                        pocet = true;
                                        idc = true;
                                        wOfferData = false;
                                        dgw.Invoke(new Action(() => dgw.Visible = true));
                                        // Clamp the saved row to between 0 and ValueT. ValueT
                                        // starts at -1 and goes up once per built row, so it is
                                        // the last row index.
                                        currow = currow > ValueT ? ValueT : currow < 0 ? 0 : currow;
                                        if (dgw.CurrentRow != null)
                                            dgw.Invoke(new Action(() => dgw.CurrentCell = dgw.Rows[Math.Min(currow, dgw.Rows.Count - 1)].Cells[0]));
                                    }
                                }
                            }
                            catch (ThreadInterruptedException)
                            {
                                // Restore the interrupt flag that catching cleared, then stop
                                // reading so the thread ends promptly.
                                Thread.CurrentThread.Interrupt();
                                rdr00.Close();
                                break;
                            }
                        }
                        rdr00.Close();
                        if (dgw.Name == "ldgw")
                        {
                            if (!dgw.Tag.Equals("*") && !dgw.Tag.Equals("**")) QuameLin.ProgramProp.GmenuTC.Invoke(new Action(() => QuameLin.ProgramProp.GmenuTC.TabPages[0].ImageIndex = -1));
                            return;
                        }
                        else
                        {
                            // Flagged rows are inserted at index 0 before the remaining rows are
                            // appended, which keeps them above the normal ones.
                            dgw.Invoke(new Action(() => dgw.Rows.InsertRange(0, rowsi.ToArray())));
                            dgw.Invoke(new Action(() => dgw.Rows.AddRange(rows.ToArray())));
                        }
                    }

                    // If the indicator grid found nothing, the tab icon is cleared (-1).
                    if (dgw.Name == "ldgw")
                    {
                        if (!dgw.Tag.Equals("*") && !dgw.Tag.Equals("**")) QuameLin.ProgramProp.GmenuTC.Invoke(new Action(() => QuameLin.ProgramProp.GmenuTC.TabPages[0].ImageIndex = -1));
                        return;
                    }
                    // "N" on the grid Tag marks that a full load of the normal grid has finished.
                    dgw.Tag = "N";
                    // The action combo is re-enabled only if the thread is still running normally,
                    // not after an interrupt request.
                    if (Thread.CurrentThread.ThreadState.Equals(ThreadState.Running)) dgw.Invoke(new Action(() => combo02Action.Enabled = true));

                    if (dgw.CurrentRow != null)
                        if (dgw.CurrentRow.Index == 0)
                        {
                            try {
                                // This clamp repeats the one above because ValueT may have grown
                                // since the early batch.
                                currow = currow > ValueT ? ValueT : currow < 0 ? 0 : currow;
                                if (Thread.CurrentThread.ThreadState.Equals(ThreadState.Running))
                                {
                                    int row = dgw.CurrentRow.Index;
                                    if (currow >= 0) dgw.Invoke(new Action(() => dgw.CurrentCell = dgw.Rows[currow].Cells[0]));
                                }
                            }catch(NullReferenceException)
                            {
                            }
                        }
                    dgw.Invoke(new Action(() => dgw.Visible = true));
                    dgw.Invoke(new Action(() => dgw.ScrollBars = ScrollBars.Both));
                    if (dgw.RowCount > 0)
                    {
                        // Keep the restored scroll index within the current row count.
                        if (dgw.RowCount < lFirstDisplayedScrollingRowIndex) lFirstDisplayedScrollingRowIndex = dgw.RowCount;
                        dgw.Invoke(new Action(() => dgw.FirstDisplayedScrollingRowIndex = lFirstDisplayedScrollingRowIndex));
                    }

                }
                catch (SQLiteException re)
                {
                    Console.WriteLine(re.ToString());
                }
                catch (ThreadInterruptedException)
                {
                    // The interrupt flag is set again after it was caught so it is not lost when
                    // the thread ends.
                    Thread.CurrentThread.Interrupt();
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
            });
            ltread.Name = "myThread";
            ltread.Start();
        }

    }
}
