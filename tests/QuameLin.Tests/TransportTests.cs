/*
 * Tests the TRANSPORT tab, a MenuT nested in the Menu. Offers are added through OfferT_Detail
 * without a dialog: Save returns null when it stores the offer and non-null when it refuses.
 * OfferList shows tab 7, refreshes MenuT's own offer grid and waits for its fill threads. The
 * tests then check own-row tags, the refresh repeated after a filter change, read-only saves by
 * another user, required fields and deletion of a ticked own row.
 */
using System;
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
    /// <summary>The TRANSPORT tab (MenuT): add through the detail forms, list, others read-only, delete.</summary>
    [Collection("exchange")]
    public class TransportTests
    {
        /// <summary>
        /// The shared exchange fixture; LogInAs decides which user's offer is being saved or read.
        /// </summary>
        private readonly Exchange ex;

        public TransportTests(Exchange ex)
        {
            this.ex = ex;
        }

        private static int AddOffer(Menu m, string price)
        {
            // id -1 marks a new offer; the form is shown non-modally, so its combos can be set
            // directly before Save.
            var form = new OfferT_Detail { mnu = m, tab = 7, can_update = true };
            form.SetOfferT(new OfferT { id = -1 });
            form.Show();
            form.comboKOT.SelectedIndex = 1;
            form.comboCountryS.SelectedIndex = 1;
            form.comboCountryD.SelectedIndex = 2;
            form.comboCurrency.SelectedIndex = 1;
            form.comboUnit.SelectedIndex = 1;
            form.textPrice.Text = price;
            // Null means saved, and form.offer then carries the id the exchange assigned.
            Assert.Null(form.Save());
            form.Close();
            return form.offer.id;
        }

        /// <summary>The TRANSPORT tab shown, its offer list loaded.</summary>
        private static DataGridView OfferList(Menu m)
        {
            // Refreshing tab 7 of the Menu brings up MenuTransport, whose own refresh 0 loads the
            // offer grid.
            m.Rerfresh_dataGridView(7);
            MenuT t = Field<MenuT>(m, "MenuTransport");
            Pump(t);
            t.Rerfresh_dataGridView(0);
            Pump(t);
            return Field<DataGridView>(t, "dataGridViewOffer");
        }

        /// <summary>Runs the message loop until MenuT's fill threads have finished.</summary>
        private static void Pump(MenuT t)
        {
            Thread[] threads = Field<Thread[]>(t, "ltread");
            DateTime until = DateTime.Now.AddSeconds(20);
            // The same wait as OfferListTests.Pump, on MenuT's threads, but with no extra DoEvents
            // after the last thread ends.
            do { Application.DoEvents(); Thread.Sleep(20); }
            while (DateTime.Now < until && Array.Exists(threads, x => x != null && x.IsAlive));
        }

        [Fact]
        public void A_forwarders_transport_offer_lists_as_own_and_is_read_only_for_another_user()
        {
            ex.LogInAs("ben@example.com", "ben123");
            int id = AddOffer(ex.Menu, "12.5");
            Assert.True(id > 0);
            DataGridView list = OfferList(ex.Menu);
            Assert.Equal("M", OfferListTests.Row(list, id).Tag);
            // A filter changed while the list still loads loads it again.
            int rows = list.RowCount;
            MenuT t = Field<MenuT>(ex.Menu, "MenuTransport");
            ComboBox action = Field<ComboBox>(t, "comboOAction");
            // Changing the action filter and refreshing again while the first load runs must end
            // with the same row count once both loads are done.
            action.SelectedIndex = 2;
            t.Rerfresh_dataGridView(0);
            action.SelectedIndex = 0;
            t.Rerfresh_dataGridView(0);
            Pump(t);
            Assert.Equal(rows, list.RowCount);

            ex.LogInAs("anna@example.com", "anna123");
            Assert.NotEqual("M", OfferListTests.Row(OfferList(ex.Menu), id).Tag);
            // can_update false stands for another user's view; Save must refuse, and the stored
            // price stays 12.5.
            var form = new OfferT_Detail { mnu = ex.Menu, tab = 7, can_update = false };
            form.SetOfferT(JsonConvert.DeserializeObject<OfferT>(Util_Tables.GetJson("OfferT", id)));
            Assert.NotNull(form.Save());
            Assert.Equal(12.5f, JsonConvert.DeserializeObject<OfferT>(Util_Tables.GetJson("OfferT", id)).price);
        }

        [Fact]
        public void A_new_transport_offer_needs_its_fields_and_DEL_deletes_the_ticked_own_one()
        {
            ex.LogInAs("ben@example.com", "ben123");
            var empty = new OfferT_Detail { mnu = ex.Menu, tab = 7, can_update = true };
            empty.SetOfferT(new OfferT { id = -1 });
            // A new offer with no fields set must be refused.
            Assert.NotNull(empty.Save());

            int id = AddOffer(ex.Menu, "900");
            DataGridView g = OfferList(ex.Menu);
            // The last column is the tick that buttDEL_Click deletes; the OK answer closes the
            // boxes it shows, and afterwards no local row with the id remains.
            OfferListTests.Row(g, id).Cells[g.ColumnCount - 1].Value = true;
            using (new MessageBoxes(answer: DialogResult.OK))
                Call(Field<MenuT>(ex.Menu, "MenuTransport"), "buttDEL_Click", null, EventArgs.Empty);
            Assert.Equal(0, Util_Tables.GetCount("OfferT", "OfferT WHERE id = " + id));
        }
    }
}
