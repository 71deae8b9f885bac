using System.Data.SQLite;

namespace QuameLin
{
    /// <summary>The three local SQLite connections: system (_SESSION), the user's data, the cities.</summary>
    public static class Db
    {
        public static SQLiteConnection ConB;
        public static SQLiteConnection ConC;
        public static SQLiteConnection ConCities;
    }

    /// <summary>Local data folder, base database file and the current (user's) database file.</summary>
    public static class DatabasePathName
    {
        public static string Path;
        public static string BName = "evino.sqlite";
        public static string CName = "evino.sqlite";
    }

    /// <summary>Local program folder (ends in a separator) and the installer's file name.</summary>
    public static class ProgramPathName
    {
        public static string Path;
        public static string Name = "setup.exe";
    }

    /// <summary>The server: host part ("//host/"), the database path before "Request.php", the download address.</summary>
    public static class ProgramPathWeb
    {
        public static string Path;
        public static string Database;
        public static string Download;
    }

    public enum FormTypes
    {
        Offers_White_Wine = 0,
        Offers_Red_Wine = 1,
        Offers_Rose_Wine = 2,
        Offers_Concentrate = 3,
        Offers_Search_Wine = 4,
        Offers_Favorite_Wine = 5,
        Inquiries_All_Wines = 6,
        Inquiries_White_Wine = 7,
        Inquiries_Red_Wine = 8,
        Inquiries_Rose_Wine = 9,
        Inquiries_Concentrate = 10,
        Offers_Transport_Wine = 21,
        Inquiries_Transport_Wine = 22,
        Admin_Offers_Wines = 30,
        Admin_Offers_Concentrates = 31,
        Admin_Inquiries_Wines = 32,
        Admin_Inquiries_Concentrates = 33,
        Admin_Users = 34,
        Detail_Offer_White_Wine = 100,
        Detail_Offer_Red_Wine = 101,
        Detail_Offer_Rose_Wine = 102,
        Detail_Offer_Concentrate = 103,
        Detail_Offer_Transport_Wine = 104,
        Detail_Inquiry_White_Wine = 110,
        Detail_Inquiry_Red_Wine = 111,
        Detail_Inquiry_Rose_Wine = 112,
        Detail_Inquiry_Concentrate = 113,
        Detail_Inquiry_Transport_Wine = 114,
        Admin_Detail_Offer_Wine = 120,
        Admin_Detail_Offer_Concentrate = 121,
        Admin_Detail_Inquiry_Wine = 122,
        Admin_Detail_Inquiry_Concentrate = 123,
        Detail_User = 140,
        Admin_Detail_User = 141,
        Detail_Graph = 150,
        Chat_Admin = 160,
        Admin_Chat = 161
    }

    public enum ChatType
    {
        OfferW = 1
    }

    public enum ProductConcentrate
    {
        CopperSulphate = 1,
        AntiSalts = 2,
        Concentrate = 3
    }
}
