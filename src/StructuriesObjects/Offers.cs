/*
 * Plain data classes; all but WasRead and Stack_WasRead derive from ObjId and so carry id and por.
 * OfferW, OfferC, RequestW and RequestC share user, currency, quantity, price, validity and
 * visibility fields. OfferT and InquiryT hold the transport fields that TransportDetailForm shows,
 * reads and saves.
 */
using QuameLin;
using System;

namespace StructuriesObjects
{
    // Offers and inquiries; the [zaindexuj] fields are the columns of their local tables.

    public class OfferW : ObjId
    {
        public int id_user;
        [zaindexuj] public bool my;
        [zaindexuj] public int? id_inquiry;
        [zaindexuj] public int id_origin;
        [zaindexuj] public int id_category;
        [zaindexuj] public int id_variety;
        [zaindexuj] public float alcohol_content;
        public int id_currency;
        public int id_parity;
        public int quantity;
        public float price;
        public string place;
        [zaindexuj] public bool basic_for_sparkling;
        [zaindexuj] public DateTime valid_until;
        [zaindexuj] public bool active;
        [zaindexuj] public bool is_public;
        [zaindexuj] public bool is_hidden;
        public bool admin_action;
        public string requested_correction;
        public DateTime created;
        public DateTime updated;
        public DateTime exclamation_updated;
    }

    public class OfferC : ObjId
    {
        public int id_user;
        [zaindexuj] public bool my;
        [zaindexuj] public int? id_inquiry;
        [zaindexuj] public int id_origin;
        [zaindexuj] public int id_product_concentrate;
        [zaindexuj] public int id_packaging;
        public int id_currency;
        public int id_parity;
        public int quantity;
        public float price;
        public string place;
        [zaindexuj] public DateTime valid_until;
        [zaindexuj] public bool active;
        [zaindexuj] public bool is_public;
        [zaindexuj] public bool is_hidden;
        public bool admin_action;
        public string requested_correction;
        public DateTime created;
        public DateTime updated;
        public DateTime exclamation_updated;
    }

    public class RequestW : ObjId
    {
        public int id_user;
        [zaindexuj] public bool my;
        [zaindexuj] public int id_origin;
        [zaindexuj] public int id_category;
        [zaindexuj] public int id_variety;
        /// <summary>
        /// RequestW holds id_alcohol_content, an int key, where OfferW holds a float
        /// alcohol_content.
        /// </summary>
        [zaindexuj] public int id_alcohol_content;
        public int id_currency;
        public int quantity;
        public float price;
        public bool basic_for_sparkling;
        [zaindexuj] public DateTime valid_until;
        [zaindexuj] public bool active;
        [zaindexuj] public bool is_public;
        [zaindexuj] public bool is_hidden;
        public bool admin_action;
        public string requested_correction;
        public DateTime created;
        public DateTime updated;
        public DateTime exclamation_updated;
    }

    public class RequestC : ObjId
    {
        public int id_user;
        [zaindexuj] public bool my;
        [zaindexuj] public int id_origin;
        [zaindexuj] public int id_product_concentrate;
        [zaindexuj] public int id_packaging;
        public int id_currency;
        public int quantity;
        public float price;
        [zaindexuj] public DateTime valid_until;
        [zaindexuj] public bool active;
        [zaindexuj] public bool is_public;
        [zaindexuj] public bool is_hidden;
        public bool admin_action;
        public string requested_correction;
        public DateTime created;
        public DateTime updated;
        public DateTime exclamation_updated;
    }

    /// <summary>
    /// id is -1 for a new offer until Save writes in the key from the server's changed answer;
    /// created is shown and printed only once id is not -1.
    /// </summary>
    public class OfferT : ObjId
    {
        [zaindexuj] public int id_user;
        [zaindexuj] public bool my;
        [zaindexuj] public int? id_inquiry;
        /// <summary>
        /// The transport type, both country ids, id_currency and id_unit are keys of the code lists
        /// in Program.objekty. Key 0 is the &lt;...&gt; first line, and TransportDetail.Required
        /// rejects it and marks the combo.
        /// </summary>
        [zaindexuj] public int id_transport_type;
        [zaindexuj] public int id_source_country;
        /// <summary>
        /// Region and city are stored as names, not keys. Read gives "" when the first line is
        /// chosen. SetPlace re-adds a stored name the cities database lacks, placing it after the
        /// listed names and selecting it.
        /// </summary>
        [zaindexuj] public string source_region = "";
        [zaindexuj] public string source_city = "";
        [zaindexuj] public string source_zip = "";
        [zaindexuj] public int id_destination_country;
        [zaindexuj] public string destination_region = "";
        [zaindexuj] public string destination_city = "";
        [zaindexuj] public string destination_zip = "";
        public int id_currency;
        public int id_unit;
        /// <summary>
        /// Filled by TransportDetail.ParsePrice, which accepts a comma or a point and reads empty
        /// text as 0; "12,5" becomes 12.5, and a negative value fails validation.
        /// </summary>
        public float price;
        /// <summary>
        /// ShowFields shows a null note as empty, and PrintLines turns each CR and LF into a space.
        /// </summary>
        public string note;
        public DateTime created;
    }

    /// <summary>
    /// Has OfferT's transport fields without id_inquiry, plus requested_loading, so the same
    /// TransportDetailForm base serves both.
    /// </summary>
    public class InquiryT : ObjId
    {
        [zaindexuj] public int id_user;
        [zaindexuj] public bool my;
        [zaindexuj] public int id_transport_type;
        [zaindexuj] public int id_source_country;
        [zaindexuj] public string source_region = "";
        [zaindexuj] public string source_city = "";
        [zaindexuj] public string source_zip = "";
        [zaindexuj] public int id_destination_country;
        [zaindexuj] public string destination_region = "";
        [zaindexuj] public string destination_city = "";
        [zaindexuj] public string destination_zip = "";
        public int id_currency;
        public int id_unit;
        public float price;
        public string note;
        public DateTime requested_loading;
        public DateTime created;
    }

    public class Favorite : ObjId
    {
        public int id_offer_wine;
    }

    /// <summary>The read mark of one object for one user (sync only, see ServerBagerZaindexuj).</summary>
    public class ReadState : ObjId
    {
        [zaindexuj] public int id_user;
        [zaindexuj] public int type;
        [zaindexuj] public bool offer;
        [zaindexuj] public int id_objekt;
        /// <summary>
        /// was_read is DateTime? here, so a ReadState can carry no read time, whereas WasRead's
        /// was_read is a plain DateTime.
        /// </summary>
        [zaindexuj] public DateTime? was_read;
    }

    /// <summary>The favourite mark of one offer for the caller (sync only, see ServerBagerZaindexuj).</summary>
    public class FavoriteState : ObjId
    {
        public int type;
        public int id_objekt;
        public bool favorite;
    }

    /// <summary>Read time of one object, sent by the ...WasRead requests.</summary>
    public class WasRead
    {
        public DateTime was_read;
        public bool flag;

        /// <summary>
        /// Only copies its two arguments; since this constructor has parameters and no
        /// parameterless one is declared, each WasRead is built with both values.
        /// </summary>
        public WasRead(DateTime was_read, bool flag)
        {
            this.was_read = was_read;
            this.flag = flag;
        }
    }

    /// <summary>One queued ...WasRead action of the offline stack (_USTACK).</summary>
    public class Stack_WasRead
    {
        /// <summary>
        /// Pairs an int key with the WasRead to send; with no constructor, both fields stay 0 and
        /// null until assigned.
        /// </summary>
        public int key;
        public WasRead value;
    }
}
