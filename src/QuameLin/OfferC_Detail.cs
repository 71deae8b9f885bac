using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ClientIO;
using Newtonsoft.Json;
using ServerIO;
using StructuriesObjects;

namespace QuameLin
{
    /// <summary>
    /// One concentrate offer: shown, created (id 0, also as the answer to an inquiry when
    /// id_inquiry is set) or edited (own offer with can_update); the chat, the validity change and
    /// the print. No favourite mark: FavoriteCreate / FavoriteDelete take wine offers only.
    /// </summary>
    public partial class OfferC_Detail : OfferDetailForm
    {
        private OfferC offer;
        private readonly ComboBox comboProduct, comboPackaging;

        public OfferC_Detail()
        {
            comboProduct = AddCombo("PRODUCT CONCENTRATE:");
            comboPackaging = AddCombo("PACKAGING:");
            AddCommonRows("QUANTITY (kg):");
        }

        /// <summary>
        /// favorite_state is not read here, because concentrate offers carry no favourite mark. A
        /// new offer (id 0) is valid from today plus Valid_Until.min days, and is public, active
        /// and own. Its id_user stays as passed when no user is logged in.
        /// </summary>
        public void SetOfferC(OfferC offer, int favorite_state)
        {
            this.offer = offer;
            bool isNew = offer.id == 0;
            if (isNew)
            {
                offer.valid_until = DateTime.Today.AddDays(Valid_Until.min);
                offer.is_public = true;
                offer.active = true;
                offer.my = true;
                if (SessionID.user != null) offer.id_user = SessionID.user.id;
            }
            // Only new offers and own offers with can_update are editable. Others' offers are
            // always read-only.
            editable = isNew || (offer.my && can_update);
            // A title the caller has already set is kept. Only an empty title is replaced.
            if (string.IsNullOrEmpty(Text))
                Text = "NEW CONCENTRATE OFFER" + (offer.id_inquiry.HasValue ? " TO INQUIRY ID:" + offer.id_inquiry : "");

            Bind(comboProduct, Program.objekty._PRODUCT_CONCENTRATE.Values.Select(c => new KeyValuePair<int, string>(c.id, c.name)), offer.id_product_concentrate);
            Bind(comboPackaging, Program.objekty._PACKAGING.Values.Select(p => new KeyValuePair<int, string>(p.id, p.type)), offer.id_packaging);
            FillCommon(offer.id_origin, offer.quantity, offer.price, offer.id_currency, offer.id_parity, offer.place, offer.is_public,
                offer.valid_until, offer.id_inquiry, offer.requested_correction);
            ShowState(offer.active, offer.is_hidden, new Util_State().GetOfferCState(ReadTime("offerc", offer.id), offer), "offerc", offer.id, offer.my);

            // Chat and validity need a saved id, so both stay hidden for a new offer. Validity is
            // offered only on own offers.
            buttChat.Visible = IsChat && !isNew;
            buttValidity.Visible = offer.my && !isNew;
        }

        protected override int OfferId => offer.id;

        protected override FormTypes PrintType => FormTypes.Detail_Offer_Concentrate;

        protected override bool Save()
        {
            // Only the product is required. Packaging may stay unselected. With &=, CheckCommon
            // runs even when the product fails, so every bad field is marked in one pass.
            bool ok = Required(comboProduct, Key(comboProduct) > 0);
            ok &= CheckCommon(out int quantity, out float price);
            if (!ok)
            {
                MessageBox.Show("Fill in the fields marked in colour.", Text);
                return false;
            }
            offer.id_product_concentrate = Key(comboProduct);
            offer.id_packaging = Key(comboPackaging);
            offer.id_origin = Key(comboOrigin);
            offer.quantity = quantity;
            offer.price = price;
            offer.id_currency = Key(comboCurrency);
            offer.id_parity = Key(comboParity);
            offer.place = textPlace.Text.Trim();
            offer.is_public = checkPublic.Checked;

            // A non-zero id updates the offer and id 0 creates it. Both return false when saving
            // fails.
            if (offer.id != 0) return UpdateOffer("OfferC", offer);
            OfferCCreate request = new OfferCCreate { offerc = offer };
            return CreateOffer("OfferCCreate", request, () => new C_OffersC().OfferCCreate(request));
        }

        protected override void Validity()
        {
            ShowValidity(true, offer.valid_until);
            // The validity dialog runs first, then the offer is reloaded from the local table. If
            // the reload returns null, the old object and its date are kept.
            OfferC reloaded = JsonConvert.DeserializeObject<OfferC>(Util_Tables.GetJson("OfferC", offer.id));
            if (reloaded == null) return;
            offer = reloaded;
            ShowValidUntil(offer.valid_until);
        }

        /// <summary>
        /// Type 2 is the concentrate chat type of Chat.type.
        /// </summary>
        protected override void Chat() => OpenChat(2, offer.my, offer.id_inquiry, offer.id_user, "requestc");
    }
}
