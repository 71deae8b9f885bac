/*
 * Tests the wine-inquiry tab with the stub exchange: a buyer saves a red-wine inquiry through
 * InquiryW_Detail, and it is found in the tab 6 grid filtered by kind. A seller opens it, which
 * marks it read, and answers it with an offer that the buyer sees after the next sync. Hiding,
 * publishing and deleting are driven through the Menu's own handlers. Each of these changes is
 * confirmed in the local RequestW table.
 */
using System;
using System.Windows.Forms;
using ClientIO;
using Newtonsoft.Json;
using ServerIO;
using StructuriesObjects;
using Xunit;
using static QuameLin.Tests.MessageBoxes;

namespace QuameLin.Tests
{
    /// <summary>The INQUIRIES tab: add through the detail form, list by kind, open (read mark), answer with an offer, hide and publish, delete.</summary>
    [Collection("exchange")]
    public class InquiryTests
    {
        /// <summary>
        /// This is the shared collection fixture, so each test logs in first.
        /// </summary>
        private readonly Exchange ex;

        public InquiryTests(Exchange ex)
        {
            this.ex = ex;
        }

        /// <summary>A red-wine inquiry entered in InquiryW_Detail and saved, as butt06ADDRow opens it.</summary>
        private int AddRedInquiry(Menu m)
        {
            var form = new InquiryW_Detail { mnu = m, tab = 6 };
            // The inquiry's variety is the first one with white_red_rose 2, the red kind.
            form.SetRequestW(new RequestW { id_variety = LoginTests.VarietyOf(2) });
            form.Show();
            form.comboOrigin.SelectedIndex = 1;
            form.comboCategory.SelectedIndex = 1;
            form.comboAlcoholContent.SelectedIndex = 1;
            form.comboCurrency.SelectedIndex = 1;
            form.textQuantity.Text = "1000";
            form.textPrice.Text = "0.85";
            // Unlike the transport form's Save, this one returns true on success.
            Assert.True(form.Save());
            form.Close();
            // The saved inquiry is taken to be the highest id in the local requestw table, which
            // holds only while nothing else is inserted in between.
            return LastId("requestw");
        }

        internal static int LastId(string table)
        {
            // GetField is given the text after the select keyword, here the largest id in the
            // table.
            return Convert.ToInt32(Util_Tables.GetField(" max(id) FROM " + table));
        }

        private DataGridView ShowKind(Menu m, int kind)
        {
            // The kind combo filters the tab 6 grid; 2 is used here for red wine and 4 for
            // concentrate.
            Field<ComboBox>(m, "wineconc06").SelectedIndex = kind;
            return OfferListTests.Show(m, 6, "dataGridView6");
        }

        [Fact]
        public void A_new_red_inquiry_lists_under_red_wine_as_own_and_not_under_concentrate()
        {
            ex.LogInAs("ben@example.com", "ben123");
            Menu m = ex.Menu;
            int id = AddRedInquiry(m);
            Assert.True(id > 0);

            // An own row carries the tag "M"; the same inquiry must be missing from the
            // concentrate list.
            Assert.Equal("M", OfferListTests.Row(ShowKind(m, 2), id).Tag);
            Assert.Null(OfferListTests.Row(ShowKind(m, 4), id));
        }

        [Fact]
        public void A_seller_opening_the_inquiry_marks_it_read_and_the_answer_shows_to_the_buyer()
        {
            ex.LogInAs("ben@example.com", "ben123");
            int id = AddRedInquiry(ex.Menu);

            ex.LogInAs("anna@example.com", "anna123");
            Menu m = ex.Menu;
            DataGridView g = ShowKind(m, 2);
            // Opening the detail shows a modal window; the helper clicks its CLOSE button so the
            // call can return.
            using (new MessageBoxes("WINE INQUIRY", "CLOSE"))
                m.RequestDetail(g, new DataGridViewCellEventArgs(2, OfferListTests.Row(g, id).Index), 6);
            // Opening the inquiry as another user fills was_read.
            Assert.NotEqual("", Util_Tables.GetField(" was_read FROM requestw WHERE id = " + id));

            var detail = new InquiryW_Detail();
            detail.SetRequestW(JsonConvert.DeserializeObject<RequestW>(Util_Tables.GetJson("RequestW", id)));
            // NewAnswerOffer builds an offer from the inquiry, and the test fills in the fields it
            // leaves open.
            OfferW answer = detail.NewAnswerOffer();
            answer.id_parity = LoginTests.FirstKey(Program.objekty._PARITY);
            answer.quantity = 1000;
            answer.price = 0.8f;
            answer.place = "Haro";
            answer.valid_until = DateTime.Today.AddDays(30);
            answer.is_public = false;
            answer.active = true;
            Assert.True(new C_OffersW().OfferWCreate(new OfferWCreate { offerw = answer }).result);

            ex.LogInAs("ben@example.com", "ben123");
            // After the buyer's sync the answer is the highest offerw id; its id_inquiry links it
            // back, and it is listed in the tab 1 grid.
            int offer = LastId("offerw");
            Assert.Equal(id, JsonConvert.DeserializeObject<OfferW>(Util_Tables.GetJson("OfferW", offer)).id_inquiry);
            Assert.NotNull(OfferListTests.Row(OfferListTests.Show(ex.Menu, 1, "dataGridView1"), offer));
        }

        [Fact]
        public void Hide_publish_and_delete_change_the_own_inquiry_on_the_server()
        {
            ex.LogInAs("ben@example.com", "ben123");
            Menu m = ex.Menu;
            int id = AddRedInquiry(m);
            DataGridView g = ShowKind(m, 2);

            // No dialog caption is given, so each message box, such as the confirmation, is
            // answered with OK.
            using (new MessageBoxes(answer: DialogResult.OK))
                m.RequestWHidePublic(g, new Button(), id, true);
            // Passing true hides the inquiry (is_public false); false publishes it again.
            Assert.False(JsonConvert.DeserializeObject<RequestW>(Util_Tables.GetJson("RequestW", id)).is_public);
            using (new MessageBoxes(answer: DialogResult.OK))
                m.RequestWHidePublic(g, new Button(), id, false);
            Assert.True(JsonConvert.DeserializeObject<RequestW>(Util_Tables.GetJson("RequestW", id)).is_public);

            // The grid is reloaded, and the last column, the selection checkbox, marks the row for
            // the delete handler.
            g = ShowKind(m, 2);
            OfferListTests.Row(g, id).Cells[g.ColumnCount - 1].Value = true;
            using (new MessageBoxes(answer: DialogResult.OK))
                Call(m, "butt06DEL_Click", m, EventArgs.Empty);
            // Deleting sets is_hidden on the record instead of removing it from the local table.
            Assert.True(JsonConvert.DeserializeObject<RequestW>(Util_Tables.GetJson("RequestW", id)).is_hidden);
        }
    }
}
