using QuameLin;
using System;

namespace StructuriesObjects
{
    public class User : ObjId
    {
        [zaindexuj] public string email;
        public string password;
        public string company_name;
        public string contact_name;
        public string phone;
        public string web;
        public string address;
        [zaindexuj] public int id_country;
        public string vat;
        public string excise_number;
        public string statutory;
        public string tw_reg_no;
        public string ac_no;
        public bool supplier;
        public bool customer;
        public bool forwarder;
        public bool active;
        [zaindexuj] public bool is_hidden;
        public bool admin;
        public string verification_code;
        public bool notifications_enabled;
        public bool privacy_policy;
        public DateTime first_login;
        public DateTime created;
        public DateTime updated;
    }

    /// <summary>Head of one user's notification choices (buyer: about offers, else about inquiries).</summary>
    public class UserNotificationSettings : ObjId
    {
        [zaindexuj] public int id_user;
        [zaindexuj] public bool buyer;
        [zaindexuj] public bool wine;
        [zaindexuj] public bool concentrate;
        [zaindexuj] public bool concentrate_white;
        [zaindexuj] public bool concentrate_red;
        [zaindexuj] public bool concentrate_rectified;
        [zaindexuj] public bool white;
        [zaindexuj] public bool red;
        [zaindexuj] public bool rose;
        [zaindexuj] public bool generic;
        [zaindexuj] public bool varietal;
    }

    /// <summary>One origin / variety row of a UserNotificationSettings head.</summary>
    public class UserNotificationSettingsOV : ObjId
    {
        [zaindexuj] public int id_user_notification_settings;
        [zaindexuj] public int id_origin;
        [zaindexuj] public int id_variety;
        [zaindexuj] public bool basic_for_sparkling;
        [zaindexuj] public bool generic;
    }

    public class Margin : ObjId
    {
        [zaindexuj] public int id_origin;
        [zaindexuj] public int id_quantity_range;
        public int id_price_range;
        public float margin;
    }

    public class Order : ObjId
    {
        [zaindexuj] public int type;
        [zaindexuj] public int? id_offer;
        [zaindexuj] public int? id_request;
        [zaindexuj] public int id_buyer;
        [zaindexuj] public bool order_closed;
    }

    public class Loading : ObjId
    {
        [zaindexuj] public int id_order;
        [zaindexuj] public DateTime created;
    }

    public class Notification : ObjId
    {
    }

    public class Activity : ObjId
    {
    }
}
