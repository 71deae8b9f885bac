/*
 * Static fields shared by the whole program; all but PrgVersion, DbVersion and autobager_onoff
 * start at their type's default, false or null, until other code sets them.
 */
using System.Diagnostics;

namespace StructuriesObjects
{
    /// <summary>Program-wide switches and version stamps.</summary>
    public static class Global
    {
        public static bool Stack_OnOff;
        public static bool NewDbVersion;
        public static string PrgVersion = "";
        public static string DbVersion = "1/2024-01-01";
        public static bool IsSafety;
        public static bool checkAutoRefreshWindow;
        public static bool autobager_onoff = true;
        public static ProcessStartInfo psi;
    }
}
