using StructuriesObjects;

namespace ServerIO
{
    /// <summary>The logged-in session: filled by _Login.AuthLogin and Util_Tables' auto-login.</summary>
    public static class SessionID
    {
        public static string session_id;
        public static string session_name;
        public static string session_password;
        public static User user;
        public static QuameLin.UserSettings usersettings;
        public static string Gjson;
    }
}
