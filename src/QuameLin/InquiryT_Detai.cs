using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using StructuriesObjects;

namespace QuameLin
{
    /// <summary>
    /// One transport inquiry: the fields of a transport offer (see OfferT_Detail) plus the
    /// requested loading date. A new inquiry (id -1) and an own inquiry the server lets update
    /// (can_update) are editable and saved with ObjectCreate / ObjectUpdate; any other inquiry is
    /// shown read only.
    /// </summary>
    public partial class InquiryT_Detai : TransportDetailForm<InquiryT>
    {
        /// <summary>The inquiry shown; SetInquiryT keeps it, Save sends it with the edited fields.</summary>
        public InquiryT inquiry = new InquiryT { id = -1, requested_loading = DateTime.Now.AddDays(10) };
        /// <summary>The requested loading shown by SetInquiryT; IsCHangePanel does not watch a DateTimePicker.</summary>
        public DateTime init_loading;

        public DateTimePicker dateLoading = new DateTimePicker();

        public InquiryT_Detai() : base("INQUIRY TRANSPORT", "inquiry", FormTypes.Detail_Inquiry_Transport_Wine)
        {
            panelDetail.Controls.Add(new Label { Text = "Requested loading", Location = new Point(12, 223), AutoSize = true });
            dateLoading.Format = DateTimePickerFormat.Custom;
            dateLoading.CustomFormat = "dd.MM.yyyy";
            dateLoading.SetBounds(130, 220, 100, 21);
            panelDetail.Controls.Add(dateLoading);
            SetLoading(inquiry.requested_loading);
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
            SetLoading(inquiry.requested_loading);
            ShowFields(inquiry.id_transport_type, inquiry.id_source_country, inquiry.source_region, inquiry.source_city, inquiry.source_zip,
                inquiry.id_destination_country, inquiry.destination_region, inquiry.destination_city, inquiry.destination_zip,
                inquiry.price > 0 ? inquiry.price.ToString("0.00", CultureInfo.InvariantCulture) : "", inquiry.id_currency, inquiry.id_unit, inquiry.note);
        }

        /// <summary>
        /// Checks the required fields and marks the wrong ones with ValidColor.error. The price of
        /// an inquiry may stay empty; the loading may not lie in the past.
        /// </summary>
        public override bool Valid()
        {
            bool ok = ValidFields(true);
            bool okDate = dateLoading.Value.Date >= DateTime.Today;
            dateLoading.BackColor = okDate ? ValidColor.normal : ValidColor.error;
            return ok && okDate;
        }

        /// <summary>Writes the fields into inquiry.</summary>
        public InquiryT GetInquiryT()
        {
            Read(out inquiry.id_transport_type, out inquiry.id_source_country, out inquiry.source_region, out inquiry.source_city, out inquiry.source_zip,
                out inquiry.id_destination_country, out inquiry.destination_region, out inquiry.destination_city, out inquiry.destination_zip,
                out inquiry.price, out inquiry.id_currency, out inquiry.id_unit, out inquiry.note);
            inquiry.requested_loading = dateLoading.Value;
            if (inquiry.id == -1) inquiry.created = DateTime.Now;
            return inquiry;
        }

        protected override InquiryT Item => inquiry;
        protected override DateTime Created => inquiry.created;
        protected override void Get() => GetInquiryT();

        protected override void PrintExtra(List<string[]> l)
        {
            l.Add(new[] { "Requested loading", dateLoading.Value.ToString("dd.MM.yyyy") });
        }

        /// <summary>The shown values, the requested loading too, count as unchanged.</summary>
        protected override void Unchanged()
        {
            base.Unchanged();
            init_loading = dateLoading.Value;
        }

        protected override bool Edited()
        {
            return base.Edited() || dateLoading.Value != init_loading;
        }
    }
}
