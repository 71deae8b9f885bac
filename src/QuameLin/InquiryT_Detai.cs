using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Windows.Forms;
using ClientIO;
using StructuriesObjects;

namespace QuameLin
{
    /// <summary>
    /// One transport inquiry: the fields of a transport offer (see OfferT_Detail) plus the
    /// requested loading date. A new inquiry (id -1) and an own inquiry the server lets update
    /// (can_update) are editable and saved with ObjectCreate / ObjectUpdate; any other inquiry is
    /// shown read only.
    /// </summary>
    public partial class InquiryT_Detai : Form
    {
        public Menu mnu;
        public int tab;
        public bool can_update;

        /// <summary>The inquiry shown; SetInquiryT keeps it, Save sends it with the edited fields.</summary>
        public InquiryT inquiry = new InquiryT { id = -1, requested_loading = DateTime.Now.AddDays(10) };
        /// <summary>True after a successful save, so closing does not ask again.</summary>
        public bool saved;
        /// <summary>The requested loading shown by SetInquiryT; IsCHangePanel does not watch a DateTimePicker.</summary>
        public DateTime init_loading;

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
        public DateTimePicker dateLoading = new DateTimePicker();
        public TextBox textNote = new TextBox();
        public Label labelCreated = new Label();
        public Button buttSAVE = new Button();
        public Button buttPRINT = new Button();
        public Button buttCLOSE = new Button();

        public InquiryT_Detai()
        {
            Text = "INQUIRY TRANSPORT";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(620, 400);

            panelDetail.SetBounds(0, 0, 620, 350);
            TransportDetail.Layout(panelDetail, comboKOT, comboCountryS, comboRegionS, comboCityS, textZipS,
                comboCountryD, comboRegionD, comboCityD, textZipD, textPrice, comboCurrency, comboUnit, textNote, labelCreated);
            panelDetail.Controls.Add(new Label { Text = "Requested loading", Location = new Point(12, 223), AutoSize = true });
            dateLoading.Format = DateTimePickerFormat.Custom;
            dateLoading.CustomFormat = "dd.MM.yyyy";
            dateLoading.SetBounds(130, 220, 100, 21);
            panelDetail.Controls.Add(dateLoading);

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
            FormClosing += InquiryT_Detai_FormClosing;
            SetLoading(inquiry.requested_loading);
            Util.IsCHangePanel(panelDetail, true);
        }

        private void SetLoading(DateTime d)
        {
            if (d < dateLoading.MinDate || d > dateLoading.MaxDate) d = DateTime.Now.AddDays(10);
            dateLoading.Value = d;
            init_loading = dateLoading.Value;
        }

        /// <summary>Shows the inquiry in the fields; editable when it is new or can_update is set.</summary>
        public void SetInquiryT(InquiryT inquiry)
        {
            this.inquiry = inquiry;
            if (inquiry.id == -1) Text = "NEW INQUIRY TRANSPORT";
            TransportDetail.SelectKey(comboKOT, inquiry.id_transport_type);
            TransportDetail.SetPlace(comboCountryS, comboRegionS, comboCityS, textZipS, inquiry.id_source_country, inquiry.source_region, inquiry.source_city, inquiry.source_zip);
            TransportDetail.SetPlace(comboCountryD, comboRegionD, comboCityD, textZipD, inquiry.id_destination_country, inquiry.destination_region, inquiry.destination_city, inquiry.destination_zip);
            textPrice.Text = inquiry.price > 0 ? inquiry.price.ToString("0.00", CultureInfo.InvariantCulture) : "";
            TransportDetail.SelectKey(comboCurrency, inquiry.id_currency);
            TransportDetail.SelectKey(comboUnit, inquiry.id_unit);
            SetLoading(inquiry.requested_loading);
            textNote.Text = inquiry.note ?? "";
            labelCreated.Text = inquiry.id == -1 ? "" : "Created: " + inquiry.created.ToString("dd.MM.yyyy");
            TransportDetail.SetEditable(panelDetail, Editable());
            buttSAVE.Enabled = Editable();
            Util.IsCHangePanel(panelDetail, true);
        }

        public bool Editable()
        {
            return inquiry.id == -1 || can_update;
        }

        /// <summary>
        /// Checks the required fields and marks the wrong ones with ValidColor.error. The price of
        /// an inquiry may stay empty; the loading may not lie in the past.
        /// </summary>
        public bool Valid()
        {
            bool ok = TransportDetail.Required(comboKOT) & TransportDetail.Required(comboCountryS) & TransportDetail.Required(comboCountryD)
                & TransportDetail.Required(comboCurrency) & TransportDetail.Required(comboUnit);
            float price;
            bool okPrice = TransportDetail.ParsePrice(textPrice.Text, out price);
            textPrice.BackColor = okPrice ? ValidColor.normal : ValidColor.error;
            bool okDate = dateLoading.Value.Date >= DateTime.Today;
            dateLoading.BackColor = okDate ? ValidColor.normal : ValidColor.error;
            return ok && okPrice && okDate;
        }

        /// <summary>Writes the fields into inquiry.</summary>
        public InquiryT GetInquiryT()
        {
            float price;
            TransportDetail.ParsePrice(textPrice.Text, out price);
            inquiry.id_transport_type = TransportDetail.Key(comboKOT);
            inquiry.id_source_country = TransportDetail.Key(comboCountryS);
            inquiry.source_region = TransportDetail.Name(comboRegionS);
            inquiry.source_city = TransportDetail.Name(comboCityS);
            inquiry.source_zip = textZipS.Text.Trim();
            inquiry.id_destination_country = TransportDetail.Key(comboCountryD);
            inquiry.destination_region = TransportDetail.Name(comboRegionD);
            inquiry.destination_city = TransportDetail.Name(comboCityD);
            inquiry.destination_zip = textZipD.Text.Trim();
            inquiry.price = price;
            inquiry.id_currency = TransportDetail.Key(comboCurrency);
            inquiry.id_unit = TransportDetail.Key(comboUnit);
            inquiry.requested_loading = dateLoading.Value;
            inquiry.note = textNote.Text;
            if (inquiry.id == -1) inquiry.created = DateTime.Now;
            return inquiry;
        }

        /// <summary>
        /// Validates and sends the inquiry: ObjectCreate for a new one, ObjectUpdate otherwise.
        /// The answer is written to the local InquiryT table and the transport tab is refreshed.
        /// Returns null when saved, else the reason.
        /// </summary>
        public string Save()
        {
            if (!Editable()) return "The inquiry cannot be changed.";
            if (!Valid()) return "Fill in the marked fields.";
            if (!Program.CONNECTED) return "In offline mode is not supported update";
            GetInquiryT();
            ObjectResponse<InquiryT> r;
            try
            {
                if (inquiry.id == -1)
                {
                    ObjectCreate oc = new ObjectCreate();
                    oc.trieda = "InquiryT";
                    oc.objekt = inquiry;
                    r = new ClientIO.C_ObjectCreate<InquiryT>().ObjectCreate(oc);
                }
                else r = new ClientIO.C_ObjectUpdate<InquiryT>().ObjectUpdate(new ObjectUpdate("InquiryT", inquiry));
            }
            catch (WebException esrv)
            {
                Exeptions.Msg("Error Server IO InquiryT ", esrv);
                return "The server did not answer.";
            }
            if (r == null || !r.result) return "The inquiry was not saved." + (r == null ? "" : " " + r.error_message);
            foreach (KeyValuePair<int, InquiryT> kv in r.changed) inquiry.id = kv.Key;
            saved = true;
            Util.IsCHangePanel(panelDetail, true);
            init_loading = dateLoading.Value;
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
            l.Add(new[] { "ID", inquiry.id == -1 ? "" : inquiry.id.ToString() });
            l.Add(new[] { "Created", inquiry.id == -1 ? "" : inquiry.created.ToString("dd.MM.yyyy") });
            l.Add(new[] { "Kind of transport", TransportDetail.Name(comboKOT) });
            TransportDetail.PrintPlace(l, "Place of loading", comboCountryS, comboRegionS, comboCityS, textZipS);
            TransportDetail.PrintPlace(l, "Destination", comboCountryD, comboRegionD, comboCityD, textZipD);
            l.Add(new[] { "Requested loading", dateLoading.Value.ToString("dd.MM.yyyy") });
            l.Add(new[] { "Price", textPrice.Text + " " + TransportDetail.Name(comboCurrency) + " " + TransportDetail.Name(comboUnit) });
            l.Add(new[] { "Note", textNote.Text.Replace("\r", " ").Replace("\n", " ") });
            return l;
        }

        private void buttPRINT_Click(object sender, EventArgs e)
        {
            PdfPrint r = new PdfPrint();
            r.Gobject = PrintLines();
            r.Type = (int)FormTypes.Detail_Inquiry_Transport_Wine;
            r.ShowDialog();
            r.Dispose();
        }

        /// <summary>Unsaved changes of an editable inquiry are confirmed before closing.</summary>
        public bool Changed()
        {
            return Editable() && !saved && (Util.IsCHangePanel(panelDetail, false) || dateLoading.Value != init_loading);
        }

        private void InquiryT_Detai_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK) return;
            if (Changed() && MessageBox.Show(Msgs.ExitWindowText, Msgs.ExitWindowTitle, MessageBoxButtons.YesNo) != DialogResult.Yes)
                e.Cancel = true;
        }
    }
}
