/*
 * Shows, creates and edits one wine offer in the rows of OfferDetailForm. The constructor adds the
 * wine rows before the common ones. SetOfferW fills every row from one offer object and decides
 * whether it is editable and which buttons show. Save checks the rows and writes them back into
 * that same object before sending it: id 0 goes to CreateOffer, any other id to UpdateOffer. The
 * favourite box calls the server when connected or queues the change on the local stack offline,
 * and after a server success it copies the mark into the local Offerw table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using ClientIO;
using Newtonsoft.Json;
using ServerIO;
using StructuriesObjects;

namespace QuameLin
{
    /// <summary>
    /// One wine offer: shown, created (id 0, also as the answer to an inquiry when id_inquiry is
    /// set) or edited (own offer with can_update); the favourite mark of others' offers, the chat,
    /// the validity change and the print.
    /// </summary>
    public partial class OfferW_Detail : OfferDetailForm
    {
        /// <summary>The colour: 1 white, 2 red, 3 rosé. Set by the callers; else taken from the variety.</summary>
        public int wrr;

        /// <summary>
        /// Set by SetOfferW, so SetOfferW must run before Save, Validity, Chat or OfferId read it;
        /// Save changes it in place, and Validity may replace it with a reloaded copy.
        /// </summary>
        private OfferW offer;
        private readonly ComboBox comboVariety, comboCategory;
        private readonly TextBox textAlcohol;
        private readonly CheckBox checkSparkling;
        /// <summary>
        /// Stays hidden until SetOfferW decides whether the current user may mark this offer.
        /// </summary>
        private readonly CheckBox checkFavorite = new CheckBox { Text = "FAVORITE", AutoSize = true, Visible = false };

        public OfferW_Detail()
        {
            comboVariety = AddCombo("VARIETY:");
            comboCategory = AddCombo("CATEGORY:");
            textAlcohol = AddText("ALCOHOL CONTENT (%):");
            checkSparkling = AddCheck("BASIC FOR SPARKLING:");
            AddCommonRows("QUANTITY (hl):");
            buttons.Controls.Add(checkFavorite);
            // Moves the box to child index 0, so it comes first in the buttons panel's order.
            buttons.Controls.SetChildIndex(checkFavorite, 0);
            checkFavorite.Click += checkFavorite_Click;
        }

        public void SetOfferW(OfferW offer, int favorite_state)
        {
            this.offer = offer;
            bool isNew = offer.id == 0;
            if (isNew)
            {
                // A new offer starts valid until today plus Valid_Until.min days.
                offer.valid_until = DateTime.Today.AddDays(Valid_Until.min);
                offer.is_public = true;
                offer.active = true;
                offer.my = true;
                if (SessionID.user != null) offer.id_user = SessionID.user.id;
            }
            // The variety sets the colour only when the caller left wrr at 0; an unknown variety
            // leaves it 0, which the title and PrintType treat as white.
            if (wrr == 0 && Program.objekty._VARIETY.TryGetValue(offer.id_variety, out Variety variety)) wrr = variety.white_red_rose;
            editable = isNew || (offer.my && can_update);
            // A title the caller already set is kept.
            if (string.IsNullOrEmpty(Text))
                Text = "NEW " + (wrr == 2 ? "RED" : wrr == 3 ? "ROSE" : "WHITE") + " WINE OFFER" + (offer.id_inquiry.HasValue ? " TO INQUIRY ID:" + offer.id_inquiry : "");

            // Lists the varieties of this colour plus the offer's own variety, so an existing
            // choice of another colour still binds.
            Bind(comboVariety, Program.objekty._VARIETY.Values.Where(v => v.white_red_rose == wrr || v.id == offer.id_variety)
                .Select(v => new KeyValuePair<int, string>(v.id, v.name)), offer.id_variety);
            Bind(comboCategory, Program.objekty._CATEGORY.Values.Select(c => new KeyValuePair<int, string>(c.id, c.name)), offer.id_category);
            textAlcohol.Text = Number(offer.alcohol_content, "0.0");
            checkSparkling.Checked = offer.basic_for_sparkling;
            FillCommon(offer.id_origin, offer.quantity, offer.price, offer.id_currency, offer.id_parity, offer.place, offer.is_public,
                offer.valid_until, offer.id_inquiry, offer.requested_correction);
            ShowState(offer.active, offer.is_hidden, new Util_State().GetOfferWState(ReadTime("offerw", offer.id), offer), "offerw", offer.id, offer.my);

            // Favourite is offered only on another user's saved offer, and only when someone is
            // logged in.
            checkFavorite.Visible = !isNew && !offer.my && SessionID.user != null;
            checkFavorite.Checked = favorite_state == 1;
            buttChat.Visible = IsChat && !isNew;
            buttValidity.Visible = offer.my && !isNew;
        }

        protected override int OfferId => offer.id;

        protected override FormTypes PrintType =>
            wrr == 2 ? FormTypes.Detail_Offer_Red_Wine : wrr == 3 ? FormTypes.Detail_Offer_Rose_Wine : FormTypes.Detail_Offer_White_Wine;

        protected override bool Save()
        {
            float alcohol = 0;
            bool ok = Required(comboVariety, Key(comboVariety) > 0);
            // Uses &= so every check runs and every wrong field is marked, not only the first; an
            // empty alcohol field passes and leaves alcohol at 0.
            ok &= Required(textAlcohol, textAlcohol.Text.Trim() == "" || ParseNumber(textAlcohol.Text, out alcohol));
            ok &= CheckCommon(out int quantity, out float price);
            if (!ok)
            {
                MessageBox.Show("Fill in the fields marked in colour.", Text);
                return false;
            }
            // Fields are copied only after all checks pass, so a failed Save leaves the offer as
            // it was.
            offer.id_variety = Key(comboVariety);
            offer.id_category = Key(comboCategory);
            offer.alcohol_content = alcohol;
            offer.basic_for_sparkling = checkSparkling.Checked;
            offer.id_origin = Key(comboOrigin);
            offer.quantity = quantity;
            offer.price = price;
            offer.id_currency = Key(comboCurrency);
            offer.id_parity = Key(comboParity);
            offer.place = textPlace.Text.Trim();
            offer.is_public = checkPublic.Checked;

            if (offer.id != 0) return UpdateOffer("OfferW", offer);
            OfferWCreate request = new OfferWCreate { offerw = offer };
            return CreateOffer("OfferWCreate", request, () => new C_OffersW().OfferWCreate(request));
        }

        protected override void Validity()
        {
            ShowValidity(false, offer.valid_until);
            OfferW reloaded = JsonConvert.DeserializeObject<OfferW>(Util_Tables.GetJson("OfferW", offer.id));
            if (reloaded == null) return;
            offer = reloaded;
            ShowValidUntil(offer.valid_until);
        }

        protected override void Chat() => OpenChat(1, offer.my, offer.id_inquiry, offer.id_user, "requestw");

        /// <summary>Marks or unmarks the offer as favourite (queued on the stack offline, which also sets the local mark).</summary>
        private void checkFavorite_Click(object sender, EventArgs e)
        {
            // The click has already toggled Checked, so this is the new state that was asked for.
            bool favorite = checkFavorite.Checked;
            try
            {
                if (!Program.CONNECTED)
                {
                    if (favorite) new Util_Stack().Stack_Add("FavoriteCreate", new FavoriteCreate { favorite = new Favorite { id_offer_wine = offer.id } });
                    else new Util_Stack().Stack_Add("FavoriteDelete", new FavoriteDelete { id_offer_wine = new List<int> { offer.id } });
                }
                else
                {
                    ServerResponse r = favorite
                        ? (ServerResponse)new C_Favorites().FavoriteCreate(new FavoriteCreate { favorite = new Favorite { id_offer_wine = offer.id } })
                        : new C_Favorites().FavoriteDelete(new FavoriteDelete { id_offer_wine = new List<int> { offer.id } });
                    // A null or failed response puts the box back and skips the grid refresh.
                    if (r == null || !r.result)
                    {
                        checkFavorite.Checked = !favorite;
                        return;
                    }
                    // Mirrors the mark into the local row: 1 for favourite, 0 for not.
                    new Util_Tables().SQLExeTable("update Offerw set favorite_state = @param1 WHERE id= @param2", favorite ? 1 : 0, offer.id);
                }
            }
            catch (WebException ex)
            {
                Exeptions.Msg("Error Server IO   ", ex);
                // On a network error the box is put back and the grid is not refreshed.
                checkFavorite.Checked = !favorite;
                return;
            }
            // Reached after a server success or an offline queue, so the list tab shows the new
            // mark.
            if (mnu != null) mnu.Rerfresh_dataGridView(tab);
        }
    }
}
