using System;
using System.Globalization;
using StructuriesObjects;

namespace QuameLin
{
    /// <summary>
    /// One transport offer: kind of transport, place of loading and destination (country, region,
    /// city, zip), price, currency, unit and note. A new offer (id -1) and an own offer the server
    /// lets update (can_update) are editable and saved with ObjectCreate / ObjectUpdate; any other
    /// offer is shown read only.
    /// </summary>
    public partial class OfferT_Detail : TransportDetailForm<OfferT>
    {
        /// <summary>The offer shown; SetOfferT keeps it, Save sends it with the edited fields.</summary>
        public OfferT offer = new OfferT { id = -1 };

        public OfferT_Detail() : base("OFFER TRANSPORT", "offer", FormTypes.Detail_Offer_Transport_Wine)
        {
        }

        /// <summary>Shows the offer in the fields; editable when it is new or can_update is set.</summary>
        public void SetOfferT(OfferT offer)
        {
            this.offer = offer;
            if (offer.id == -1) Text = "NEW OFFER TRANSPORT";
            ShowFields(offer.id_transport_type, offer.id_source_country, offer.source_region, offer.source_city, offer.source_zip,
                offer.id_destination_country, offer.destination_region, offer.destination_city, offer.destination_zip,
                offer.id == -1 ? "" : offer.price.ToString("0.00", CultureInfo.InvariantCulture), offer.id_currency, offer.id_unit, offer.note);
        }

        /// <summary>Checks the required fields and marks the wrong ones with ValidColor.error.</summary>
        public override bool Valid()
        {
            return ValidFields(false);
        }

        /// <summary>Writes the fields into offer.</summary>
        public OfferT GetOfferT()
        {
            Read(out offer.id_transport_type, out offer.id_source_country, out offer.source_region, out offer.source_city, out offer.source_zip,
                out offer.id_destination_country, out offer.destination_region, out offer.destination_city, out offer.destination_zip,
                out offer.price, out offer.id_currency, out offer.id_unit, out offer.note);
            if (offer.id == -1) offer.created = DateTime.Now;
            return offer;
        }

        protected override OfferT Item => offer;
        protected override DateTime Created => offer.created;
        protected override void Get() => GetOfferT();
    }
}
