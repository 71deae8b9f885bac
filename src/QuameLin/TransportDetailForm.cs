using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using ClientIO;
using StructuriesObjects;

namespace QuameLin
{
    /// <summary>
    /// What OfferT_Detail and InquiryT_Detai share: the fields of TransportDetail.Layout on
    /// panelDetail, which Util.IsCHangePanel watches for unsaved changes, and SAVE, PRINT and CLOSE.
    /// A new entry (id -1) and an own one the server lets update (can_update) are editable and saved
    /// with ObjectCreate / ObjectUpdate; any other is shown read only.
    /// </summary>
    public abstract class TransportDetailForm<T> : Form where T : ObjId
    {
        public Menu mnu;
        public int tab;
        public bool can_update;

        /// <summary>True after a successful save, so closing does not ask again.</summary>
        public bool saved;

        public Panel panelDetail = new Panel();
        public ComboBox comboKOT = new ComboBox();
        public ComboBox comboCountryS = new ComboBox();
        public ComboBox comboRegionS = new ComboBox();
        public ComboBox comboCityS = new ComboBox();
        public TextBox textZipS = new TextBox();
        public ComboBox comboCountryD = new ComboBox();
        public ComboBox comboRegionD = new ComboBox();
        public ComboBox comboCityD = new ComboBox();
        public TextBox textZipD = new TextBox();
        public TextBox textPrice = new TextBox();
        public ComboBox comboCurrency = new ComboBox();
        public ComboBox comboUnit = new ComboBox();
        public TextBox textNote = new TextBox();
        public Label labelCreated = new Label();
        public Button buttSAVE = new Button();
        public Button buttPRINT = new Button();
        public Button buttCLOSE = new Button();

        /// <summary>"offer" or "inquiry", in the reasons Save returns.</summary>
        private readonly string kind;
        private readonly FormTypes printType;

        protected TransportDetailForm(string text, string kind, FormTypes printType)
        {
            this.kind = kind;
            this.printType = printType;
            Text = text;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(620, 400);

            panelDetail.SetBounds(0, 0, 620, 350);
            TransportDetail.Layout(panelDetail, comboKOT, comboCountryS, comboRegionS, comboCityS, textZipS,
                comboCountryD, comboRegionD, comboCityD, textZipD, textPrice, comboCurrency, comboUnit, textNote, labelCreated);

            buttSAVE.Text = "SAVE"; buttSAVE.SetBounds(350, 358, 80, 30);
            buttPRINT.Text = "PRINT"; buttPRINT.SetBounds(435, 358, 80, 30);
            buttCLOSE.Text = "CLOSE"; buttCLOSE.SetBounds(520, 358, 80, 30);
            buttSAVE.Click += buttSAVE_Click;
            buttPRINT.Click += buttPRINT_Click;
            buttCLOSE.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { panelDetail, buttSAVE, buttPRINT, buttCLOSE });

            TransportDetail.SetCodeCombos(comboKOT, comboCountryS, comboCountryD, comboCurrency, comboUnit);
            TransportDetail.Cascade(comboCountryS, comboRegionS, comboCityS);
            TransportDetail.Cascade(comboCountryD, comboRegionD, comboCityD);
            FormClosing += Detail_FormClosing;
            Util.IsCHangePanel(panelDetail, true);
        }

        /// <summary>The offer or inquiry shown.</summary>
        protected abstract T Item { get; }
        /// <summary>Its created, which OfferT and InquiryT have but ObjId has not.</summary>
        protected abstract DateTime Created { get; }
        /// <summary>Writes the fields into the item (GetOfferT / GetInquiryT).</summary>
        protected abstract void Get();
        /// <summary>Checks the required fields and marks the wrong ones with ValidColor.error.</summary>
        public abstract bool Valid();

        /// <summary>Shows the item's values in the fields; editable when it is new or can_update is set.</summary>
        protected void ShowFields(int id_transport_type, int id_source_country, string source_region, string source_city, string source_zip,
            int id_destination_country, string destination_region, string destination_city, string destination_zip, string price, int id_currency, int id_unit, string note)
        {
            TransportDetail.SelectKey(comboKOT, id_transport_type);
            TransportDetail.SetPlace(comboCountryS, comboRegionS, comboCityS, textZipS, id_source_country, source_region, source_city, source_zip);
            TransportDetail.SetPlace(comboCountryD, comboRegionD, comboCityD, textZipD, id_destination_country, destination_region, destination_city, destination_zip);
            textPrice.Text = price;
            TransportDetail.SelectKey(comboCurrency, id_currency);
            TransportDetail.SelectKey(comboUnit, id_unit);
            textNote.Text = note ?? "";
            labelCreated.Text = Item.id == -1 ? "" : "Created: " + Created.ToString("dd.MM.yyyy");
            TransportDetail.SetEditable(panelDetail, Editable());
            buttSAVE.Enabled = Editable();
            Unchanged();
        }

        public bool Editable()
        {
            return Item.id == -1 || can_update;
        }

        /// <summary>Valid's checks of the fields both have; a price of 0 (or none) passes where zeroPrice.</summary>
        protected bool ValidFields(bool zeroPrice)
        {
            bool ok = TransportDetail.Required(comboKOT) & TransportDetail.Required(comboCountryS) & TransportDetail.Required(comboCountryD)
                & TransportDetail.Required(comboCurrency) & TransportDetail.Required(comboUnit);
            float price;
            bool okPrice = TransportDetail.ParsePrice(textPrice.Text, out price) && (zeroPrice || price > 0);
            textPrice.BackColor = okPrice ? ValidColor.normal : ValidColor.error;
            return ok && okPrice;
        }

        /// <summary>The values of the fields, for the item's fields of the same names.</summary>
        protected void Read(out int id_transport_type, out int id_source_country, out string source_region, out string source_city, out string source_zip,
            out int id_destination_country, out string destination_region, out string destination_city, out string destination_zip,
            out float price, out int id_currency, out int id_unit, out string note)
        {
            TransportDetail.ParsePrice(textPrice.Text, out price);
            id_transport_type = TransportDetail.Key(comboKOT);
            id_source_country = TransportDetail.Key(comboCountryS);
            source_region = TransportDetail.Name(comboRegionS);
            source_city = TransportDetail.Name(comboCityS);
            source_zip = textZipS.Text.Trim();
            id_destination_country = TransportDetail.Key(comboCountryD);
            destination_region = TransportDetail.Name(comboRegionD);
            destination_city = TransportDetail.Name(comboCityD);
            destination_zip = textZipD.Text.Trim();
            id_currency = TransportDetail.Key(comboCurrency);
            id_unit = TransportDetail.Key(comboUnit);
            note = textNote.Text;
        }

        /// <summary>
        /// Validates and sends the item: ObjectCreate for a new one, ObjectUpdate otherwise. The
        /// answer is written to the local OfferT / InquiryT table and the transport tab is
        /// refreshed. Returns null when saved, else the reason.
        /// </summary>
        public string Save()
        {
            if (!Editable()) return "The " + kind + " cannot be changed.";
            if (!Valid()) return "Fill in the marked fields.";
            if (!Program.CONNECTED) return "In offline mode is not supported update";
            Get();
            ObjectResponse<T> r;
            try
            {
                if (Item.id == -1)
                {
                    ObjectCreate oc = new ObjectCreate();
                    oc.trieda = typeof(T).Name;
                    oc.objekt = Item;
                    r = new ClientIO.C_ObjectCreate<T>().ObjectCreate(oc);
                }
                else r = new ClientIO.C_ObjectUpdate<T>().ObjectUpdate(new ObjectUpdate(typeof(T).Name, Item));
            }
            catch (WebException esrv)
            {
                Exeptions.Msg("Error Server IO " + typeof(T).Name + " ", esrv);
                return "The server did not answer.";
            }
            if (r == null || !r.result) return "The " + kind + " was not saved." + (r == null ? "" : " " + r.error_message);
            foreach (KeyValuePair<int, T> kv in r.changed) Item.id = kv.Key;
            saved = true;
            Unchanged();
            if (mnu != null) mnu.Rerfresh_dataGridView(tab);
            return null;
        }

        private void buttSAVE_Click(object sender, EventArgs e)
        {
            string error = Save();
            if (error != null) { MessageBox.Show(error, Text); return; }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>The label/value lines PdfPrint.PDetail prints.</summary>
        public List<string[]> PrintLines()
        {
            List<string[]> l = new List<string[]>();
            l.Add(new[] { "ID", Item.id == -1 ? "" : Item.id.ToString() });
            l.Add(new[] { "Created", Item.id == -1 ? "" : Created.ToString("dd.MM.yyyy") });
            l.Add(new[] { "Kind of transport", TransportDetail.Name(comboKOT) });
            TransportDetail.PrintPlace(l, "Place of loading", comboCountryS, comboRegionS, comboCityS, textZipS);
            TransportDetail.PrintPlace(l, "Destination", comboCountryD, comboRegionD, comboCityD, textZipD);
            PrintExtra(l);
            l.Add(new[] { "Price", textPrice.Text + " " + TransportDetail.Name(comboCurrency) + " " + TransportDetail.Name(comboUnit) });
            l.Add(new[] { "Note", textNote.Text.Replace("\r", " ").Replace("\n", " ") });
            return l;
        }

        /// <summary>The lines between the places and the price: none for an offer.</summary>
        protected virtual void PrintExtra(List<string[]> l)
        {
        }

        private void buttPRINT_Click(object sender, EventArgs e)
        {
            PdfPrint r = new PdfPrint();
            r.Gobject = PrintLines();
            r.Type = (int)printType;
            r.ShowDialog();
            r.Dispose();
        }

        /// <summary>The values now shown count as unchanged.</summary>
        protected virtual void Unchanged()
        {
            Util.IsCHangePanel(panelDetail, true);
        }

        /// <summary>Whether a field differs from the values taken by Unchanged.</summary>
        protected virtual bool Edited()
        {
            return Util.IsCHangePanel(panelDetail, false);
        }

        /// <summary>Unsaved changes of an editable offer or inquiry are confirmed before closing.</summary>
        public bool Changed()
        {
            return Editable() && !saved && Edited();
        }

        private void Detail_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK) return;
            if (Changed() && MessageBox.Show(Msgs.ExitWindowText, Msgs.ExitWindowTitle, MessageBoxButtons.YesNo) != DialogResult.Yes)
                e.Cancel = true;
        }
    }

    /// <summary>
    /// The fields OfferT_Detail and InquiryT_Detai share: their layout, the code-list combos and
    /// the region/city lists read from the cities database (Db.ConCities, tables region and city).
    /// A missing cities database leaves the region and city lists empty.
    /// </summary>
    public static class TransportDetail
    {
        public static void Layout(Panel p, ComboBox kot, ComboBox countryS, ComboBox regionS, ComboBox cityS, TextBox zipS,
            ComboBox countryD, ComboBox regionD, ComboBox cityD, TextBox zipD, TextBox price, ComboBox currency, ComboBox unit, TextBox note, Label created)
        {
            p.Controls.Add(new Label { Text = "Kind of transport", Location = new Point(12, 15), AutoSize = true });
            kot.SetBounds(130, 12, 230, 21);
            created.SetBounds(380, 15, 220, 20);
            p.Controls.Add(new Label { Text = "Place of loading", Location = new Point(130, 45), AutoSize = true, Font = new Font(Control.DefaultFont, FontStyle.Bold) });
            p.Controls.Add(new Label { Text = "Destination", Location = new Point(370, 45), AutoSize = true, Font = new Font(Control.DefaultFont, FontStyle.Bold) });
            string[] names = { "Country", "Region", "City", "ZIP" };
            Control[] s = { countryS, regionS, cityS, zipS };
            Control[] d = { countryD, regionD, cityD, zipD };
            for (int i = 0; i < 4; i++)
            {
                p.Controls.Add(new Label { Text = names[i], Location = new Point(12, 73 + 28 * i), AutoSize = true });
                s[i].SetBounds(130, 70 + 28 * i, 230, 21);
                d[i].SetBounds(370, 70 + 28 * i, 230, 21);
            }
            zipS.Width = zipD.Width = 100;
            p.Controls.Add(new Label { Text = "Price", Location = new Point(12, 193), AutoSize = true });
            price.SetBounds(130, 190, 100, 21);
            currency.SetBounds(240, 190, 120, 21);
            unit.SetBounds(370, 190, 230, 21);
            p.Controls.Add(new Label { Text = "Note", Location = new Point(12, 253), AutoSize = true });
            note.Multiline = true;
            note.SetBounds(130, 250, 470, 80);
            note.ScrollBars = ScrollBars.Vertical;
            p.Controls.AddRange(new Control[] { kot, created, countryS, regionS, cityS, zipS, countryD, regionD, cityD, zipD, price, currency, unit, note });
        }

        /// <summary>Binds a list of Gcombo (value shown, key the value) with nothing selected at index 0.</summary>
        public static void SetCombo(ComboBox cbx, List<Gcombo> l)
        {
            cbx.DropDownStyle = ComboBoxStyle.DropDownList;
            cbx.DisplayMember = "value";
            cbx.ValueMember = "key";
            cbx.DataSource = l;
            if (l.Count > 0) cbx.SelectedIndex = 0;
        }

        /// <summary>A code list sorted by por and name, after a key 0 line0 entry.</summary>
        public static List<Gcombo> CodeList<T>(Dictionary<int, T> d, Func<T, string> name, string line0) where T : ObjId
        {
            List<Gcombo> l = d.Values.Select(x => new Gcombo { value = name(x), key = x.id, por = x.por })
                .OrderBy(x => x.por).ThenBy(x => x.value).ToList();
            l.Insert(0, new Gcombo { value = line0, key = 0, por = 0 });
            return l;
        }

        public static void SetCodeCombos(ComboBox kot, ComboBox countryS, ComboBox countryD, ComboBox currency, ComboBox unit)
        {
            SetCombo(kot, CodeList(Program.objekty._TRANSPORT_TYPE, x => x.name, "<KIND OF TRANSPORT>"));
            SetCombo(countryS, CodeList(Program.objekty._COUNTRY, x => x.name, "<COUNTRY>"));
            SetCombo(countryD, CodeList(Program.objekty._COUNTRY, x => x.name, "<COUNTRY>"));
            SetCombo(currency, CodeList(Program.objekty._CURRENCY, x => x.name, "<CURRENCY>"));
            SetCombo(unit, CodeList(Program.objekty._TRANSPORT_UNIT, x => x.name, "<UNIT>"));
        }

        /// <summary>
        /// Names read from the cities database with one parameterised query; empty when the
        /// database is not open or has no such table.
        /// </summary>
        public static List<string> CitiesDb(string sql, params SQLiteParameter[] parameters)
        {
            List<string> l = new List<string>();
            if (Db.ConCities == null || Db.ConCities.State != ConnectionState.Open) return l;
            try
            {
                using (var cmd = Db.ConCities.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.AddRange(parameters);
                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                        while (rdr.Read())
                            if (!(rdr[0] is DBNull)) l.Add((string)rdr[0]);
                }
            }
            catch (SQLiteException se)
            {
                Console.WriteLine(se.ToString());
            }
            return l;
        }

        public static List<string> Regions(int id_country)
        {
            return CitiesDb("SELECT DISTINCT name FROM region WHERE id_country = @id_country ORDER BY name",
                new SQLiteParameter("@id_country", id_country));
        }

        public static List<string> Cities(int id_country, string region)
        {
            return CitiesDb("SELECT DISTINCT city.name FROM city JOIN region ON city.id_region = region.id WHERE region.id_country = @id_country AND region.name = @region ORDER BY city.name",
                new SQLiteParameter("@id_country", id_country), new SQLiteParameter("@region", region));
        }

        /// <summary>
        /// Fills a region or city combo with the names (keys 1..n; key 0 is line0, nothing chosen)
        /// and selects keep; a keep not in the list (a place stored without the cities database) is
        /// added, so it still shows.
        /// </summary>
        public static void SetNames(ComboBox cbx, List<string> names, string line0, string keep)
        {
            if (!string.IsNullOrEmpty(keep) && !names.Contains(keep)) names.Add(keep);
            List<Gcombo> l = new List<Gcombo>();
            l.Add(new Gcombo { value = line0, key = 0 });
            foreach (string n in names) l.Add(new Gcombo { value = n, key = l.Count });
            SetCombo(cbx, l);
            if (!string.IsNullOrEmpty(keep)) cbx.SelectedIndex = names.IndexOf(keep) + 1;
        }

        /// <summary>A new country lists its regions, a new region its cities.</summary>
        public static void Cascade(ComboBox country, ComboBox region, ComboBox city)
        {
            SetNames(region, new List<string>(), "<REGION>", "");
            SetNames(city, new List<string>(), "<CITY>", "");
            country.SelectionChangeCommitted += (s, e) =>
            {
                SetNames(region, Regions(Key(country)), "<REGION>", "");
                SetNames(city, new List<string>(), "<CITY>", "");
            };
            region.SelectionChangeCommitted += (s, e) =>
            {
                SetNames(city, region.SelectedIndex > 0 ? Cities(Key(country), Name(region)) : new List<string>(), "<CITY>", "");
            };
        }

        public static void SetPlace(ComboBox country, ComboBox region, ComboBox city, TextBox zip, int id_country, string sregion, string scity, string szip)
        {
            SelectKey(country, id_country);
            SetNames(region, Regions(Key(country)), "<REGION>", sregion);
            SetNames(city, string.IsNullOrEmpty(sregion) ? new List<string>() : Cities(Key(country), sregion), "<CITY>", scity);
            zip.Text = szip ?? "";
        }

        /// <summary>Selects the entry with this key, or index 0 when there is none.</summary>
        public static void SelectKey(ComboBox cbx, int key)
        {
            List<Gcombo> l = (List<Gcombo>)cbx.DataSource;
            int i = l.FindIndex(x => x.key == key);
            cbx.SelectedIndex = i < 0 ? 0 : i;
        }

        public static int Key(ComboBox cbx)
        {
            return cbx.SelectedIndex > 0 ? ((Gcombo)cbx.SelectedItem).key : 0;
        }

        /// <summary>The chosen name, "" for index 0.</summary>
        public static string Name(ComboBox cbx)
        {
            return cbx.SelectedIndex > 0 ? ((Gcombo)cbx.SelectedItem).value : "";
        }

        public static bool Required(ComboBox cbx)
        {
            bool ok = Key(cbx) > 0;
            cbx.BackColor = ok ? ValidColor.normal : ValidColor.error;
            return ok;
        }

        /// <summary>Accepts a decimal point or comma; an empty text is 0.</summary>
        public static bool ParsePrice(string text, out float price)
        {
            price = 0;
            text = text.Trim().Replace(',', '.');
            if (text.Length == 0) return true;
            return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out price) && price >= 0;
        }

        /// <summary>
        /// Read only: text boxes become ReadOnly, and each combo or date picker is hidden behind a
        /// read-only text box with its text (a disabled combo is hard to read under Mono).
        /// </summary>
        public static void SetEditable(Panel p, bool editable)
        {
            foreach (Control c in p.Controls.Cast<Control>().ToList())
            {
                if (c is TextBox) ((TextBox)c).ReadOnly = !editable;
                else if (!editable && (c is ComboBox || c is DateTimePicker))
                {
                    c.Enabled = c.Visible = false;
                    p.Controls.Add(new TextBox { ReadOnly = true, Bounds = c.Bounds, Text = c is ComboBox ? (((ComboBox)c).SelectedIndex > 0 ? c.Text : "") : ((DateTimePicker)c).Value.ToString("dd.MM.yyyy") });
                }
            }
        }

        public static void PrintPlace(List<string[]> l, string title, ComboBox country, ComboBox region, ComboBox city, TextBox zip)
        {
            l.Add(new[] { title, "" });
            l.Add(new[] { "  Country", Name(country) });
            l.Add(new[] { "  Region", Name(region) });
            l.Add(new[] { "  City", Name(city) });
            l.Add(new[] { "  ZIP", zip.Text });
        }
    }
}
