/*
 * Tests the administrator's calls against the shared stub exchange: approving a waiting
 * registration, editing a margin, creating and deleting an order and a loading, and listing other
 * users' wine offers and transport inquiries. Each test logs in through LogInAsAdmin, which checks
 * the admin flag and then runs the administrator's sync, runA, on top of the normal login. The
 * grid tests build a DataGridView with the exact column names the list builder writes to, and host
 * it on a shown form. They start the builder and wait on its thread while pumping messages, then
 * search the rows for the expected id. Results are checked by reading the local tables through
 * Util_Tables.
 */
using System;
using System.Collections.Generic;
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
    /// <summary>The administrator's calls of ClientIO and ServerIO (no screen of this program opens them).</summary>
    [Collection("exchange")]
    public class AdminTests
    {
        /// <summary>
        /// One Exchange instance serves every class in the "exchange" collection, so the session
        /// and the local database carry over from test to test; each test therefore logs in first.
        /// </summary>
        private readonly Exchange ex;

        /// <summary>
        /// xUnit supplies the collection fixture here.
        /// </summary>
        public AdminTests(Exchange ex)
        {
            this.ex = ex;
        }

        /// <summary>
        /// LogInAs already logs out, logs in and runs the normal sync; this also requires the admin
        /// flag and then runs runA, which the RunA test below shows fills the administrator's local
        /// tables.
        /// </summary>
        private void LogInAsAdmin()
        {
            ex.LogInAs("admin@example.com", "admin123");
            Assert.True(SessionID.user.admin);
            new RunBager().runA();
        }

        /// <summary>Lets a list builder's thread fill its grid (it writes through Invoke).</summary>
        private static void Wait(Thread t)
        {
            // The builder's thread writes to the grid through Invoke, which waits for the UI
            // thread; pumping messages here lets those calls complete instead of blocking. The
            // last DoEvents handles messages posted just before the thread ended. A null thread
            // skips the loop.
            while (t != null && t.IsAlive) { Application.DoEvents(); Thread.Sleep(10); }
            Application.DoEvents();
        }

        [Fact]
        public void The_administrator_lists_the_users_and_approves_a_waiting_registration()
        {
            // The registration is sent with nobody logged in.
            ex.LogOut();
            // The new user is a customer and is not set active, so it waits for approval.
            var reg = new A_Users().UserRegister(new UserRegister { user = new User { email = "otto@example.com", password = "otto123", company_name = "Otto Weine", contact_name = "Otto", id_country = 1, privacy_policy = true, customer = true } });
            Assert.True(reg.result);

            LogInAsAdmin();
            // The columns of the administrator's users grid, as UsersList fills and names them.
            var grid = new DataGridView { AllowUserToAddRows = false };
            // UsersList addresses cells by column name, so every name it writes must exist here or
            // the fill fails.
            foreach (string c in new[] { "S", "ID", "SELLER", "BUYER", "E_MAIL", "NAME", "PHONE", "Company_NAME", "ACTIVEuser", "HIDE", "Send", "CHAT" })
                grid.Columns.Add(c, c);
            // The country filter is the Menu's own combo, taken through reflection; index 0 is
            // selected before the list runs.
            var country = Field<ComboBox>(ex.Menu, "combo09Contry");
            country.SelectedIndex = 0;
            // The three filter checkboxes are new and unchecked.
            new A_Users().UsersList(grid, new CheckBox(), new CheckBox(), new CheckBox(), country, new List<GUsers>());
            DataGridViewRow otto = null;
            foreach (DataGridViewRow row in grid.Rows)
                if ((string)row.Cells["E_MAIL"].Value == "otto@example.com") otto = row;
            Assert.NotNull(otto);

            // The full User record comes from the local table as JSON, looked up by the integer in
            // the row's ID cell.
            User user = JsonConvert.DeserializeObject<User>(Util_Tables.GetJson("User", (int)otto.Cells["ID"].Value));
            user.active = true;
            Assert.True(new A_Users().UserUpdate(new UserUpdate { user = user }).result);

            // LogIn returns null on success and a message on failure, so a null result shows the
            // approval let the new user in. The session is left on that user; later tests log in
            // again first.
            Assert.Null(new Login().LogIn("otto@example.com", "otto123"));
        }

        [Fact]
        public void The_administrator_edits_a_margin()
        {
            LogInAsAdmin();
            // FirstKey picks an origin key other than 100.
            var margin = new Margin { id_origin = LoginTests.FirstKey(Program.objekty._ORIGIN), id_quantity_range = 1, id_price_range = 1, margin = 2.5f };
            var r = new A_Margins().MarginUpdate(new MarginUpdate { margin = margin });
            Assert.True(r.result);
            // Syncing again brings the server's margin row into the local table before it is read.
            new RunBager().runA();
            int id = 0;
            // The loop keeps the last key of the result; with one changed margin that is its id.
            foreach (var k in r.changed.Keys) id = k;
            Assert.Equal(2.5f, JsonConvert.DeserializeObject<Margin>(Util_Tables.GetJson("Margin", id)).margin);
        }

        [Fact]
        public void The_administrator_creates_updates_and_deletes_an_order_and_a_loading()
        {
            LogInAsAdmin();
            var created = new _Orders().OrderCreate(new OrderCreate { order = new Order { type = 1, id_buyer = 3 } });
            Assert.True(created.result);
            Order order = null;
            // The created order comes back in the result's changed values; with one entry the loop
            // keeps it.
            foreach (var o in created.changed.Values) order = o;
            order.order_closed = true;
            Assert.True(new _Orders().OrderUpdate(new OrderUpdate { order = order }).result);
            // GetCount takes a table name and a FROM clause. Order is quoted with backticks
            // because ORDER is an SQL keyword. A count of 1 shows the closed flag was stored for
            // this id.
            Assert.Equal(1, Util_Tables.GetCount("`Order`", "`Order` WHERE order_closed = 1 AND id = " + order.id));

            // The loading is tied to the order just created.
            var loading = new _Loadings().LoadingCreate(new LoadingCreate { loading = new Loading { id_order = order.id, created = DateTime.Now } });
            Assert.True(loading.result);
            int lid = 0;
            // As with the order, the loading's id is the last key of changed.
            foreach (var k in loading.changed.Keys) lid = k;
            // The collection initializer adds the id to the request's existing Loading_id list.
            // The loading is deleted before its order.
            Assert.True(new _Loadings().OrderDelete(new LoadingDelete { Loading_id = { lid } }).result);
            Assert.True(new _Orders().OrderDelete(new OrderDelete { Order_id = { order.id } }).result);
            // There is no sync between the deletes and these counts, so they reach 0 only if the
            // delete calls remove the rows from the local tables themselves.
            Assert.Equal(0, Util_Tables.GetCount("Loading", "Loading WHERE id = " + lid));
            Assert.Equal(0, Util_Tables.GetCount("`Order`", "`Order` WHERE id = " + order.id));
        }

        [Fact]
        public void The_administrator_lists_all_wine_offers_into_a_grid()
        {
            // The offer belongs to another user; the assertion message below expects the
            // administrator to see it as a private offer.
            ex.LogInAs("ben@example.com", "ben123");
            int hidden = OfferListTests.CreateWine(2, false);
            LogInAsAdmin();
            Menu m = ex.Menu;

            // The administrator's wine-offer grid, with the columns that OffersList fills and names.
            var grid = new DataGridView { AllowUserToAddRows = false };
            // Text columns come first, then three checkbox columns and a button column, matching
            // the cell types OffersList fills by name.
            foreach (string c in new[] { "S02", "STAT02", "ID02", "V02", "USER02", "VARIETY02", "QUANTITY02", "ORIGIN02", "CURRENCY02", "PRICE02", "RO02" })
                grid.Columns.Add(c, c);
            foreach (string c in new[] { "ACTIVE2", "PUBLIC02", "SELECT2" })
                grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = c });
            grid.Columns.Add(new DataGridViewButtonColumn { Name = "CHAT02" });
            // The grid sits on a shown form so that it has a window handle, which Invoke from the
            // builder's thread needs.
            var form = new Form();
            form.Controls.Add(grid);
            form.Show();

            Thread t = null;
            // OffersList hands back its worker thread through ref t, and Wait needs that thread.
            // The filter combos are the Menu's own.
            new A_OffersW().OffersList(ref t, Program.objekty, Field<ComboBox>(m, "combo00Action"), grid, new List<QuameLin.GRequests>(), new CheckBox(), new CheckBox(), new CheckBox(), Field<ComboBox>(m, "combo00Category"), Field<ComboBox>(m, "combo00Origin"), Field<ComboBox>(m, "combo00AlcoholContent"));
            Wait(t);

            bool found = false;
            foreach (DataGridViewRow row in grid.Rows)
                found |= (string)row.Cells["ID02"].Value == hidden.ToString();
            // The form is closed before the assertion, so a failure does not leave it open.
            form.Close();
            Assert.True(found, "the administrator sees another user's private offer");
        }

        [Fact]
        public void The_administrator_lists_all_transport_inquiries_into_a_grid()
        {
            ex.LogInAs("ben@example.com", "ben123");
            // The detail form starts on a new inquiry (id -1) with a loading date ten days ahead.
            // Source and destination get different country indexes.
            var form = new InquiryT_Detai { mnu = ex.Menu, tab = 7, can_update = true };
            form.SetInquiryT(new InquiryT { id = -1, requested_loading = DateTime.Today.AddDays(10) });
            form.Show();
            form.comboKOT.SelectedIndex = 1;
            form.comboCountryS.SelectedIndex = 1;
            form.comboCountryD.SelectedIndex = 2;
            form.comboCurrency.SelectedIndex = 1;
            form.comboUnit.SelectedIndex = 1;
            // Save returns null on success and a message otherwise.
            Assert.Null(form.Save());
            form.Close();
            // The saved inquiry's id is still readable on the form after it is closed.
            int inquiry = form.inquiry.id;

            LogInAsAdmin();
            Menu m = ex.Menu;
            // Tab 7 of the menu and page 1 of the transport control are selected, and Pump lets
            // the Menu handle those changes before its combos are passed to the list.
            Field<TabControl>(m, "tabcontrol1").SelectedIndex = 7;
            MenuT t = Field<MenuT>(m, "MenuTransport");
            Field<TabControl>(t, "tabTransport").SelectedIndex = 1;
            OfferListTests.Pump(m);
            // The administrator's transport-inquiry grid, with the columns that the list fills and names.
            var grid = new DataGridView { AllowUserToAddRows = false };
            foreach (string c in new[] { "S", "TI", "IDI", "CREATED", "USER", "TYPE", "FROM", "TO", "CURRENCY", "PRICE", "UNIT" })
                grid.Columns.Add(c, c);
            // The chat column is a button column; the others are plain text.
            grid.Columns.Add(new DataGridViewButtonColumn { Name = "ChatI" });
            var host = new Form();
            host.Controls.Add(grid);
            host.Show();

            Thread thread = null;
            // Every filter combo comes from the MenuT instance; the builder returns its thread
            // through ref thread.
            new A_InquiryesT().A_InquiryesTransportCList(ref thread, Program.objekty, grid, new List<QuameLin.GTransportOffer>(), Field<ComboBox>(t, "comboIAction"),
                Field<ComboBox>(t, "comboI_KOT"), Field<ComboBox>(t, "comboI_ContryS"), Field<ComboBox>(t, "comboI_RegionS"), Field<ComboBox>(t, "comboI_CityS"), Field<ComboBox>(t, "comboI_ZipS"),
                Field<ComboBox>(t, "comboI_ContryD"), Field<ComboBox>(t, "comboI_RegionD"), Field<ComboBox>(t, "comboI_CityD"), Field<ComboBox>(t, "comboI_ZipD"), 1, 1);
            Wait(thread);

            bool found = false;
            foreach (DataGridViewRow row in grid.Rows)
                found |= (string)row.Cells["IDI"].Value == inquiry.ToString();
            host.Close();
            Assert.True(found, "the administrator sees the forwarder's transport inquiry");
        }

        [Fact]
        public void RunA_fills_the_administrators_local_tables()
        {
            LogInAsAdmin();
            // After runA the local User table holds at least three users.
            Assert.True(Util_Tables.GetCount("User", "User") >= 3);
            // runA has to leave each of these DateTimeUtc fields set, including those for the
            // admin-only margin, order and loading tables.
            Assert.NotNull(DateTimeUtc.user);
            Assert.NotNull(DateTimeUtc.margin);
            Assert.NotNull(DateTimeUtc.order);
            Assert.NotNull(DateTimeUtc.loading);
        }
    }
}
