/*
 * Checks how the Menu fills its offer grids on background threads that write back through Invoke.
 * Other test classes reuse its helpers: CreateWine creates an offer on the server, Show refreshes
 * a tab and waits, Pump runs the message loop until the fill threads end, and Row finds a grid row
 * by offer id. The tests sync with RunBager, so the lists read the local tables and test both
 * visibility rules and repeated refreshes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using ClientIO;
using ServerIO;
using StructuriesObjects;
using Xunit;
using static QuameLin.Tests.MessageBoxes;

namespace QuameLin.Tests
{
    /// <summary>The offer tabs' lists, built by the Menu from the local tables that the sync fills.</summary>
    [Collection("exchange")]
    public class OfferListTests
    {
        /// <summary>
        /// The shared exchange fixture used for logging in.
        /// </summary>
        private readonly Exchange ex;

        public OfferListTests(Exchange ex)
        {
            this.ex = ex;
        }

        /// <summary>
        /// Creates a wine offer for the logged-in user: 1000 at 2.5, valid for the given number of
        /// days (a negative number makes it expired). It takes the first key of each lookup and
        /// returns the first changed key, or 0.
        /// </summary>
        internal static int CreateWine(int white_red_rose, bool is_public, int days = 30)
        {
            var r = new C_OffersW().OfferWCreate(new OfferWCreate { offerw = new OfferW { id_variety = LoginTests.VarietyOf(white_red_rose), id_origin = LoginTests.FirstKey(Program.objekty._ORIGIN), id_category = LoginTests.FirstKey(Program.objekty._CATEGORY), id_currency = LoginTests.FirstKey(Program.objekty._CURRENCY), id_parity = LoginTests.FirstKey(Program.objekty._PARITY), quantity = 1000, price = 2.5f, alcohol_content = 12.5f, place = "Krems", valid_until = DateTime.Today.AddDays(days), is_public = is_public, active = true } });
            Assert.True(r.result);
            foreach (var k in r.changed.Keys) return k;
            return 0;
        }

        /// <summary>Shows a tab of the Menu and lets its fill thread put the rows in.</summary>
        internal static DataGridView Show(Menu m, int tab, string grid)
        {
            // Pumping before the refresh lets an earlier load finish, so the grid read afterwards
            // holds only this tab's rows.
            Pump(m);
            m.Rerfresh_dataGridView(tab);
            Pump(m);
            return Field<DataGridView>(m, grid);
        }

        /// <summary>Runs the message loop until the Menu's fill threads have finished (they write through Invoke).</summary>
        internal static void Pump(Menu m)
        {
            Thread[] threads = Field<Thread[]>(m, "ltread");
            DateTime until = DateTime.Now.AddSeconds(20);
            // The loop body runs at least once, and then runs while any fill thread lives, for at
            // most 20 seconds; the last DoEvents delivers the Invoke calls the final thread
            // posted.
            do { Application.DoEvents(); Thread.Sleep(20); }
            while (DateTime.Now < until && Array.Exists(threads, t => t != null && t.IsAlive));
            Application.DoEvents();
        }

        internal static DataGridViewRow Row(DataGridView g, int id)
        {
            foreach (DataGridViewRow r in g.Rows)
                if (r.Cells["ID"].Value is int && (int)r.Cells["ID"].Value == id) return r;
            return null;
        }

        [Fact]
        public void The_white_wine_tab_lists_own_and_public_valid_offers_but_not_others_private_or_expired_ones()
        {
            ex.LogInAs("ben@example.com", "ben123");
            int benPublic = CreateWine(1, true);
            int benPrivate = CreateWine(1, false);
            ex.LogInAs("anna@example.com", "anna123");
            int own = CreateWine(1, false);
            // Valid until yesterday, so it must be left off even though it is public.
            int expired = CreateWine(1, true, -1);
            // The sync brings both users' offers into the local tables that the Menu lists from.
            new RunBager().run();

            DataGridView g = Show(ex.Menu, 0, "dataGridView0");
            Assert.Null(Row(g, expired));
            Assert.NotNull(Row(g, benPublic));
            Assert.Null(Row(g, benPrivate));
            // Own rows are tagged "M", while others' rows have an empty tag.
            Assert.Equal("M", Row(g, own).Tag);
            Assert.Equal("", Row(g, benPublic).Tag);
        }

        [Fact]
        public void Switching_tabs_while_a_list_still_loads_stops_the_load_and_keeps_the_program()
        {
            ex.LogInAs("anna@example.com", "anna123");
            for (int i = 0; i < 30; i++) CreateWine(1, true);
            new RunBager().run();
            Menu m = ex.Menu;
            // Switching tabs 20 times while loads run must neither throw nor leave tab 0 short of
            // the 30 offers.
            for (int i = 0; i < 20; i++)
            {
                m.Rerfresh_dataGridView(0);
                Application.DoEvents();
                m.Rerfresh_dataGridView(1);
                Application.DoEvents();
            }
            Assert.True(Show(m, 0, "dataGridView0").RowCount >= 30);

            // Refreshed again while the list still loads (a filter changed), it loads in full.
            int rows = Field<DataGridView>(m, "dataGridView0").RowCount;
            // Two refreshes in a row: the second starts while the first loads, and the final count
            // must equal the full list.
            m.Rerfresh_dataGridView(0);
            m.Rerfresh_dataGridView(0);
            Pump(m);
            Assert.Equal(rows, Field<DataGridView>(m, "dataGridView0").RowCount);
        }
    }
}
