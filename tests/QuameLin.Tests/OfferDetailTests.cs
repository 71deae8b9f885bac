/*
 * Exercises wine and concentrate offers end to end: ADD buttons and double-clicked rows open the
 * detail forms modally, and OnDialog drives each one from a timer while the modal loop runs. After
 * each action, Settle waits for the Menu's fill threads and icon thread. Results are checked both
 * in the grids and in the local copy read back through Util_Tables, either as JSON rows or as
 * single fields. The third test switches Program.CONNECTED off, so that changes go to the _USTACK
 * queue. Stack_Run sends them, and RunBager syncs them back.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ClientIO;
using Newtonsoft.Json;
using ServerIO;
using StructuriesObjects;
using Xunit;
using static QuameLin.Tests.MessageBoxes;

namespace QuameLin.Tests
{
    /// <summary>
    /// Wine and concentrate offers through the Menu and OfferW_Detail / OfferC_Detail: add, list,
    /// edit, validity, hide/public, delete, the read mark, favourites, search, the offline queue.
    /// </summary>
    [Collection("exchange")]
    public class OfferDetailTests
    {
        /// <summary>
        /// The shared exchange fixture; every test logs in through it before acting.
        /// </summary>
        private readonly Exchange ex;

        public OfferDetailTests(Exchange ex)
        {
            this.ex = ex;
        }

        [Fact]
        public void Anna_adds_offers_of_each_kind_which_list_on_their_tabs_then_edits_extends_hides_and_deletes_them()
        {
            ex.LogInAs("anna@example.com", "anna123");
            Menu m = ex.Menu;
            // The first SUBMIT on the empty form must flag origin and quantity with the error
            // colour while variety stays normal; the OK answer dismisses the box it raises. Fill
            // then enters "0,85", which is stored as 0.85 (asserted below).
            int white = Add(m, "butt00ADD_Click", "offerw", d =>
            {
                using (new MessageBoxes(answer: DialogResult.OK))
                    Click(d, "SUBMIT");
                Assert.Equal(ValidColor.error, Field<ComboBox>(d, "comboOrigin").BackColor);
                Assert.Equal(ValidColor.error, Field<TextBox>(d, "textQuantity").BackColor);
                Assert.Equal(ValidColor.normal, Field<ComboBox>(d, "comboVariety").BackColor);
                Fill(d, 1000, "0,85");
                Field<TextBox>(d, "textAlcohol").Text = "11.5";
            });
            // The red ADD button yields white_red_rose 2 and the concentrate ADD button opens the
            // offerc form, so each kind lands on its own tab: 0, 1 and 3.
            int red = Add(m, "butt01ADD_Click", "offerw", d => Fill(d, 500, "1.20"));
            int conc = Add(m, "butt03ADD_Click", "offerc", d =>
            {
                Field<ComboBox>(d, "comboProduct").SelectedIndex = 1;
                Fill(d, 300, "2");
            });

            OfferW w = Local<OfferW>(white);
            Assert.Equal(1, Program.objekty._VARIETY[w.id_variety].white_red_rose);
            Assert.Equal(2, Program.objekty._VARIETY[Local<OfferW>(red).id_variety].white_red_rose);
            // Validity was not set on the form, so the new offer is dated today plus
            // Valid_Until.min days.
            Assert.Equal(DateTime.Today.AddDays(Valid_Until.min), w.valid_until.Date);
            Assert.True(w.my && w.is_public && w.active);
            Assert.Equal(11.5f, w.alcohol_content);
            Assert.Equal(0.85f, w.price);
            // Own rows carry the Tag "M"; the red offer must not appear on the white tab 0.
            Assert.Equal("M", OfferListTests.Row(OfferListTests.Show(m, 0, "dataGridView0"), white).Tag);
            Assert.Null(OfferListTests.Row(OfferListTests.Show(m, 0, "dataGridView0"), red));
            Assert.NotNull(OfferListTests.Row(OfferListTests.Show(m, 1, "dataGridView1"), red));
            Assert.NotNull(OfferListTests.Row(OfferListTests.Show(m, 3, "dataGridView3"), conc));

            // Edit; an unsaved change asks before closing (No keeps the form open).
            Detail<OfferW_Detail>(m, 0, white, d =>
            {
                Field<TextBox>(d, "textPrice").Text = "0.95";
                Click(d, "SUBMIT");
            });
            Assert.Equal(0.95f, Local<OfferW>(white).price);
            Detail<OfferW_Detail>(m, 0, white, d =>
            {
                Field<TextBox>(d, "textQuantity").Text = "7";
                // Answering No to the unsaved-change box must leave the form visible, and exactly
                // one box with the exit title and text is shown. Yes then closes it without
                // saving, so quantity stays 1000.
                using (var no = new MessageBoxes(answer: DialogResult.No))
                {
                    d.Close();
                    Assert.Equal(Msgs.ExitWindowTitle + ": " + Msgs.ExitWindowText, no.Texts.Single());
                }
                Assert.True(d.Visible);
                using (new MessageBoxes(answer: DialogResult.Yes))
                    d.Close();
            });
            Assert.Equal(1000, Local<OfferW>(white).quantity);

            // VALIDITY: Detail_Validity sends the date, the form shows the one reloaded.
            DateTime until = DateTime.Today.AddDays(45);
            Detail<OfferC_Detail>(m, 3, conc, d =>
            {
                OnDialog<Detail_Validity>(() => Click(d, "VALIDITY"), v =>
                {
                    // Sets the dialog's private valid_until directly instead of clicking the
                    // calendar, then runs its submit handler; the detail form must show the
                    // reloaded date as dd.MM.yyyy.
                    typeof(Detail_Validity).GetField("valid_until", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(v, until);
                    Call(v, "ButtSubmit_Click", null, null);
                });
                Assert.Equal(until.ToString("dd.MM.yyyy"), Field<TextBox>(d, "textValidUntil").Text);
            });
            Assert.Equal(until, Local<OfferC>(conc).valid_until.Date);
            // A validity beyond the calendar's last day (60 days on) opens on that last day.
            int far = OfferListTests.CreateWine(1, true, 90);
            Detail<OfferW_Detail>(m, 0, far, d => OnDialog<Detail_Validity>(() => Click(d, "VALIDITY"), v =>
            {
                MonthCalendar calendar = Field<MonthCalendar>(v, "monthCalendarvalid_until");
                Assert.Equal(calendar.MaxDate.Date, calendar.SelectionStart.Date);
            }));

            // HIDE / PUBLIC on the selected own row, then DELETE SELECTED.
            Field<TabControl>(m, "tabcontrol1").SelectedIndex = 0;
            DataGridView g = OfferListTests.Show(m, 0, "dataGridView0");
            g.ClearSelection();
            OfferListTests.Row(g, white).Selected = true;
            using (new MessageBoxes(answer: DialogResult.OK))
                Call(m, "button01236Hide_Click", Field<Button>(m, "button00Hide"), EventArgs.Empty);
            Assert.False(Local<OfferW>(white).is_public);
            g = OfferListTests.Show(m, 0, "dataGridView0");
            // The last column is the tick that DELETE SELECTED reads; the deleted offer ends with
            // is_hidden true and drops out of the list.
            OfferListTests.Row(g, white).Cells[g.ColumnCount - 1].Value = true;
            using (new MessageBoxes(answer: DialogResult.OK))
                Call(m, "butt00DEL_Click", m, EventArgs.Empty);
            Assert.True(Local<OfferW>(white).is_hidden);
            Assert.Null(OfferListTests.Row(OfferListTests.Show(m, 0, "dataGridView0"), white));
        }

        [Fact]
        public void Ben_opens_annas_offer_read_only_and_marks_it_favourite_and_finds_it_by_variety()
        {
            ex.LogInAs("ben@example.com", "ben123");
            // Ben's inquiry comes first so that its id can be carried by the offer Anna answers
            // with.
            int inquiry = new C_InquiryesW().RequestWCreate(new RequestWCreate { requestw = new RequestW { id_variety = LoginTests.VarietyOf(2), id_origin = 2, id_currency = 1, quantity = 100, price = 1, valid_until = DateTime.Today.AddDays(30), is_public = true, active = true } }).changed.Keys.Single();

            ex.LogInAs("anna@example.com", "anna123");
            int red = Add(ex.Menu, "butt01ADD_Click", "offerw", d => Fill(d, 800, "1.10"));
            // An offer answering the inquiry keeps id_inquiry.
            var answer = new OfferW_Detail { mnu = ex.Menu, tab = 1 };
            answer.SetOfferW(new OfferW { id_inquiry = inquiry, id_variety = LoginTests.VarietyOf(2) }, 0);
            OnDialog<OfferW_Detail>(() => answer.ShowDialog(ex.Menu), d => { Fill(d, 100, "1"); Click(d, "SUBMIT"); });
            Settle(ex.Menu);
            Assert.Equal(inquiry, Local<OfferW>(LastId("offerw")).id_inquiry);

            ex.LogInAs("ben@example.com", "ben123");
            Menu m = ex.Menu;
            Detail<OfferW_Detail>(m, 1, red, d =>
            {
                // For another user's offer the form is read-only: no visible SUBMIT and a disabled
                // variety combo. Favorite returns false because the tick was off before the click.
                Assert.False(Find(d, "SUBMIT").Visible);
                Assert.False(Field<ComboBox>(d, "comboVariety").Enabled);
                Assert.StartsWith("ACTIVE", Field<TextBox>(d, "textState").Text);
                Assert.False(Favorite(d, true));
            });
            // Opening the offer sets was_read, and the favourite appears on tab 5.
            Assert.NotEqual("", Util_Tables.GetField(" was_read FROM offerw WHERE id = " + red));
            Assert.Equal("1", Util_Tables.GetField(" favorite_state FROM offerw WHERE id = " + red));
            Assert.NotNull(OfferListTests.Row(OfferListTests.Show(m, 5, "dataGridView5"), red));

            CheckedListBox varieties = Field<CheckedListBox>(m, "checkedListBox04cVarietyR");
            // Ticks only this offer's variety in the tab 4 filter; the untick below relies on it
            // being the sole checked index.
            varieties.SetItemChecked(varieties.Items.Cast<Glist>().ToList().FindIndex(v => v.key == Local<OfferW>(red).id_variety), true);
            Assert.NotNull(OfferListTests.Row(OfferListTests.Show(m, 4, "dataGridView4"), red));
            varieties.SetItemChecked(varieties.CheckedIndices[0], false);

            // The mark survives a sync; unmarking takes it off FAVORITES.
            new RunBager().run();
            Assert.Equal("1", Util_Tables.GetField(" favorite_state FROM offerw WHERE id = " + red));
            Detail<OfferW_Detail>(m, 5, red, d => Assert.True(Favorite(d, false)));
            Assert.Equal("0", Util_Tables.GetField(" favorite_state FROM offerw WHERE id = " + red));
            Assert.Null(OfferListTests.Row(OfferListTests.Show(m, 5, "dataGridView5"), red));
        }

        [Fact]
        public void Offline_a_new_offer_and_a_favourite_are_queued_and_sent_when_the_stack_runs()
        {
            ex.LogInAs("anna@example.com", "anna123");
            int annas = OfferListTests.CreateWine(1, true);
            ex.LogInAs("ben@example.com", "ben123");
            Menu m = ex.Menu;
            int before = LastId("offerw");
            // The queue is emptied first so that its first and last rows are this test's own
            // actions.
            new Util_Tables().SQLExeTable("DELETE FROM _USTACK", null);
            // Offline, the save and the favourite are queued in order: OfferWCreate first,
            // FavoriteCreate last. The favourite already shows locally, and the finally puts the
            // connection back even if a dialog assertion fails.
            Program.CONNECTED = false;
            try
            {
                using (new MessageBoxes(answer: DialogResult.OK))
                    OnDialog<OfferW_Detail>(() => Call(m, "butt00ADD_Click", m, EventArgs.Empty), d => { Fill(d, 42, "3"); Click(d, "SUBMIT"); });
                Detail<OfferW_Detail>(m, 0, annas, d => Favorite(d, true));
            }
            finally
            {
                Program.CONNECTED = true;
            }
            Assert.Equal("1", Util_Tables.GetField(" favorite_state FROM offerw WHERE id = " + annas));
            Assert.Equal("OfferWCreate", Util_Tables.GetField(" ACTION FROM _USTACK ORDER BY ID LIMIT 1"));
            Assert.Equal("FavoriteCreate", Util_Tables.GetField(" ACTION FROM _USTACK ORDER BY ID DESC LIMIT 1"));

            new Util_Stack().Stack_Run();
            Assert.Equal("0", Util_Tables.GetField(" count(*) FROM _USTACK"));
            // SetUtcnull before the sync makes RunBager pull the newly created offer, whose
            // quantity 42 confirms it arrived.
            new Util_Tables().SetUtcnull();
            new RunBager().run();
            Assert.True(LastId("offerw") > before);
            Assert.Equal(42, Local<OfferW>(LastId("offerw")).quantity);
            Assert.Equal("1", Util_Tables.GetField(" favorite_state FROM offerw WHERE id = " + annas));

            // Each row is deleted on its own answer: a favourite state first, then a row that no case sends.
            new Util_Stack().Stack_Add("ObjectWriteFavoriteState", new FavoriteState { type = 1, id_objekt = annas, favorite = true });
            // A row under an action no case handles is left in the queue, while the
            // favourite-state row before it is removed.
            new Util_Stack().Stack_Add("Unknown", null);
            new Util_Stack().Stack_Run();
            Assert.Equal("Unknown", Util_Tables.GetField(" group_concat(ACTION) FROM _USTACK"));
        }

        // ------------------------------------------------------------------ helpers

        /// <summary>Presses an ADD button, fills the new offer's form, submits it; the new id.</summary>
        private static int Add(Menu m, string handler, string table, Action<OfferDetailForm> fill)
        {
            // The new id is found as a rise in max(id), so it assumes ids grow and no other row is
            // added meanwhile.
            int before = LastId(table);
            // Waits for any OfferDetailForm, so it serves both the wine and the concentrate detail
            // forms.
            OnDialog<OfferDetailForm>(() => Call(m, handler, m, EventArgs.Empty), d => { fill(d); Click(d, "SUBMIT"); });
            Settle(m);
            int id = LastId(table);
            Assert.True(id > before, "no new " + table);
            return id;
        }

        /// <summary>Double-clicks the offer's row on the tab (Menu.OfferDetail / OfferCDetail) and runs act on the form.</summary>
        private static void Detail<T>(Menu m, int tab, int id, Action<T> act) where T : Form
        {
            DataGridView g = OfferListTests.Show(m, tab, "dataGridView" + tab);
            // Column 1 of the offer's row; Row returns null if the offer is not listed, and then
            // Index throws. Tab 3 holds concentrates, which go through OfferCDetail.
            var e = new DataGridViewCellEventArgs(1, OfferListTests.Row(g, id).Index);
            OnDialog(() => { if (tab == 3) m.OfferCDetail(g, e, tab); else m.OfferDetail(g, e, tab); }, act);
            Settle(m);
        }

        /// <summary>Lets the refreshes a form started finish: the fill threads and the tab-icon thread (both read the database).</summary>
        private static void Settle(Menu m)
        {
            OfferListTests.Pump(m);
            // The icon thread may still be running after the fill threads finish; the wait is
            // capped at 20 seconds and ends at once when the field is null.
            Thread icons = Field<Thread>(m, "treadRerfreshRunBager");
            DateTime until = DateTime.Now.AddSeconds(20);
            while (icons != null && icons.IsAlive && DateTime.Now < until) { Application.DoEvents(); Thread.Sleep(20); }
        }

        /// <summary>Calls call, which opens a modal T, runs act on T once it is shown, and closes it if act left it open.</summary>
        private static void OnDialog<T>(Action call, Action<T> act) where T : Form
        {
            bool done = false;
            Form seen = null;
            // The Forms timer ticks on the UI thread inside the modal loop that call enters, so
            // act runs while ShowDialog is still blocked.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible);
                if (done || form == null) return;
                // A form must be found on two ticks in a row before act runs; with 50 ms ticks,
                // that is at least about 100 ms after it is first seen, which gives its load
                // handlers time to run.
                if (seen != form) { seen = form; return; }
                // The flag is set before act, so a later tick cannot run act again while act
                // itself shows a box.
                done = true;
                act(form);
                // Closing ends the modal loop, and call then returns; the timer is disposed in the
                // finally either way.
                if (!form.IsDisposed && form.Visible) form.Close();
            };
            timer.Start();
            try { call(); }
            finally { timer.Stop(); timer.Dispose(); }
            Assert.True(done, typeof(T).Name + " did not open");
        }

        /// <summary>Ticks or unticks FAVORITE as a click does; whether it was ticked before.</summary>
        private static bool Favorite(OfferW_Detail d, bool on)
        {
            CheckBox favorite = Field<CheckBox>(d, "checkFavorite");
            Assert.True(favorite.Visible);
            bool was = favorite.Checked;
            // Setting Checked does not raise Click, so the click handler is called by hand after
            // it; the value returned is the state before the change.
            favorite.Checked = on;
            Call(d, "checkFavorite_Click", favorite, EventArgs.Empty);
            return was;
        }

        private static void Fill(Form d, int quantity, string price)
        {
            // Fixed indices: origin 2, and currency and parity 1, pick entries past the first in
            // each list.
            Field<ComboBox>(d, "comboOrigin").SelectedIndex = 2;
            Field<TextBox>(d, "textQuantity").Text = quantity.ToString();
            Field<TextBox>(d, "textPrice").Text = price;
            Field<ComboBox>(d, "comboCurrency").SelectedIndex = 1;
            Field<ComboBox>(d, "comboParity").SelectedIndex = 1;
            Field<TextBox>(d, "textPlace").Text = "Bratislava";
        }

        /// <summary>
        /// Throws NullReferenceException when no button has that text.
        /// </summary>
        private static void Click(Form d, string text) => Find(d, text).PerformClick();

        /// <summary>
        /// Depth-first search through nested containers for the first button whose text matches
        /// exactly; returns null if there is none.
        /// </summary>
        private static Button Find(Control parent, string text)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is Button && c.Text == text) return (Button)c;
                Button inner = c.HasChildren ? Find(c, text) : null;
                if (inner != null) return inner;
            }
            return null;
        }

        private static int LastId(string table)
        {
            string id = Util_Tables.GetField(" max(id) FROM " + table);
            // max(id) on an empty table comes back as an empty string, read as 0.
            return id == "" ? 0 : Convert.ToInt32(id);
        }

        /// <summary>
        /// Reads the local row stored under the type's name and deserializes it, so assertions see
        /// what the sync or save wrote.
        /// </summary>
        private static T Local<T>(int id) => JsonConvert.DeserializeObject<T>(Util_Tables.GetJson(typeof(T).Name, id));
    }
}
