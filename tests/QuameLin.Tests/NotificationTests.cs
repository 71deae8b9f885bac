/*
 * Checks two tabs of the shared Menu against a live exchange, driving private controls and
 * handlers through the reflection helpers Field and Call. Each test first logs in as Anna and
 * creates generic white wine offers through C_OffersW, one per origin. The first test then logs in
 * as Ben, ticks one origin in the NOTIFICATIONS generic grid and saves it. It then expects the
 * MWNS cell to be ticked on tabs 0 and 4 only for the offer of that origin. The second test ticks
 * both origins on the chart tab, redraws it and reads the price under a plotted point.
 */
using System;
using System.Windows.Forms;
using ClientIO;
using ServerIO;
using StructuriesObjects;
using Xunit;
using static QuameLin.Tests.MessageBoxes;

namespace QuameLin.Tests
{
    /// <summary>The NOTIFICATIONS tab (NotifySettings) with the MWNS column that follows it, and the GRAPHS tab (the price chart).</summary>
    [Collection("exchange")]
    public class NotificationTests
    {
        /// <summary>
        /// The fixture shared by the "exchange" collection; LogInAs changes the user for every
        /// later call, so each test logs in before it creates or reads anything.
        /// </summary>
        private readonly Exchange ex;

        public NotificationTests(Exchange ex)
        {
            this.ex = ex;
        }

        [Fact]
        public void A_buyer_ticking_an_origin_for_generic_white_wine_sees_MWNS_on_matching_offers_only()
        {
            ex.LogInAs("anna@example.com", "anna123");
            // Keeps the first two origins met in the dictionary, passing over id 100 and the one
            // named "EU"; if fewer than two remain, other stays 0 and that offer is created with
            // origin 0.
            int origin = 0, other = 0;
            foreach (Origin o in Program.objekty._ORIGIN.Values)
                if (o.id != 100 && o.name != "EU") { if (origin == 0) origin = o.id; else if (other == 0) other = o.id; }
            int matching = Create(origin);
            int not = Create(other);

            ex.LogInAs("ben@example.com", "ben123");
            Menu m = ex.Menu;
            // Selecting the tab first and pumping messages lets the page's handlers run before the
            // grid inside NotifySettings is read.
            Field<TabControl>(m, "tabcontrol1").SelectedIndex = 8;
            var settings = (NotifySettings)Field<TabControl>(m, "tabcontrol1").TabPages["tabNOTIFICATIONS"].Controls[0];
            Application.DoEvents();
            DataGridView generic = Field<DataGridView>(settings, "dataGridViewGenerig");
            foreach (DataGridViewRow row in generic.Rows)
                if ((int)row.Cells[0].Tag == origin) row.Cells[1].Value = true;
            // Captures any message box SaveBody raises, so the save cannot block the test on a
            // modal box.
            using (new MessageBoxes())
                Call(settings, "SaveBody");

            // Cells[2] is the MWNS column; it is checked on tab 0 and tab 4, and the unmatched
            // offer must not read true on either.
            DataGridView g = OfferListTests.Show(m, 0, "dataGridView0");
            Assert.Equal(true, OfferListTests.Row(g, matching).Cells[2].Value);
            Assert.NotEqual(true, OfferListTests.Row(g, not).Cells[2].Value);
            g = OfferListTests.Show(m, 4, "dataGridView4");
            Assert.Equal(true, OfferListTests.Row(g, matching).Cells[2].Value);
            Assert.NotEqual(true, OfferListTests.Row(g, not).Cells[2].Value);

            // Unticked while the server cannot be reached: an error message, and the program goes on.
            foreach (DataGridViewRow row in generic.Rows)
                if ((int)row.Cells[0].Tag == origin) row.Cells[1].Value = false;
            // Points the client at port 1 on loopback, where nothing listens, so the save fails;
            // the finally restores the real path for the later tests in the collection.
            string server = ProgramPathWeb.Path;
            ProgramPathWeb.Path = "//127.0.0.1:1/";
            try
            {
                using (var boxes = new MessageBoxes())
                {
                    Call(settings, "SaveBody");
                    // The failed save must surface as a box whose text starts with "Error" instead
                    // of an exception ending the test.
                    Assert.Contains(boxes.Texts, t => t.StartsWith("Error"));
                }
            }
            finally
            {
                ProgramPathWeb.Path = server;
            }
        }

        [Fact]
        public void The_price_chart_draws_two_origins_and_shows_the_price_under_the_mouse()
        {
            ex.LogInAs("anna@example.com", "anna123");
            int origin = 0, other = 0;
            foreach (Origin o in Program.objekty._ORIGIN.Values)
                if (o.id != 100 && o.name != "EU") { if (origin == 0) origin = o.id; else if (other == 0) other = o.id; }
            Create(origin);
            Create(other);

            Menu m = ex.Menu;
            TabControl tabs = Field<TabControl>(m, "tabcontrol1");
            // Tab 10 holds the cockpit; it is found by type among the page's controls, and cockpit
            // stays null if none is there.
            tabs.SelectedIndex = 10;
            UserControlCockpit cockpit = null;
            foreach (Control c in tabs.TabPages[10].Controls) if (c is UserControlCockpit) cockpit = (UserControlCockpit)c;
            Application.DoEvents();
            CheckedListBox origins = Field<CheckedListBox>(cockpit, "checkedListBox11Origin");
            for (int i = 0; i < origins.Items.Count; i++)
            {
                int key = ((Gcombo1)origins.Items[i]).key;
                // Ticks exactly the two origins created above and unticks all others, so the chart
                // has one series per created offer.
                origins.SetItemChecked(i, key == origin || key == other);
            }
            Field<ComboBox>(cockpit, "combo11from").SelectedIndex = Field<ComboBox>(cockpit, "combo11from").Items.Count - 1;
            // The private refresh is called directly with 0, and it draws the chart into
            // pictureBox2.
            Call(cockpit, "Rerfresh_dataGridView", 0);

            PictureBox chart = Field<PictureBox>(cockpit, "pictureBox2");
            Assert.NotNull(chart.Image);
            var points = Field<System.Collections.Generic.List<CockpitPoint>>(cockpit, "_CockpitPoint");
            // One plotted point for each of the two offers.
            Assert.Equal(2, points.Count);
            // A mouse move exactly on the first point must write that offer's price, 0.9 from
            // Create, into textLine; the comma is replaced so the check holds whatever the
            // culture's decimal separator is.
            Call(cockpit, "pictureBox2_MouseMove", chart, new MouseEventArgs(MouseButtons.None, 0, points[0].x, points[0].y, 0));
            Assert.Contains("0.90", Field<RichTextBox>(cockpit, "textLine").Text.Replace(',', '.'));
        }

        /// <summary>
        /// Creates a public, active offer of 300 at 0.9 valid for 20 days for the given origin; the
        /// variety is the last white one whose name contains "GENERIC". It returns the first key of
        /// the changed set, or 0 when that set is empty.
        /// </summary>
        private static int Create(int origin)
        {
            int generic = 0;
            foreach (Variety v in Program.objekty._VARIETY.Values) if (v.white_red_rose == 1 && v.name.Contains("GENERIC")) generic = v.id;
            var r = new C_OffersW().OfferWCreate(new OfferWCreate { offerw = new OfferW { id_variety = generic, id_origin = origin, id_currency = LoginTests.FirstKey(Program.objekty._CURRENCY), id_parity = LoginTests.FirstKey(Program.objekty._PARITY), quantity = 300, price = 0.9f, place = "Pezinok", valid_until = DateTime.Today.AddDays(20), is_public = true, active = true } });
            foreach (var k in r.changed.Keys) return k;
            return 0;
        }
    }
}
