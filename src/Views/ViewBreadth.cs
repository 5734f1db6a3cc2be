/*
 * Maps numeric ids to fixed strings through five separate switch lookups. Each lookup returns null
 * for any id it does not list, so a caller must handle null. The same id can appear in more than
 * one lookup only as far as each switch lists it.
 */
namespace TheEdge.Views
{
    /// <summary>
    /// Holds strings by id for the program (the other arguments of each lookup are ignored)
    /// and the timeframe of the breadth chart that the program fetches.
    /// </summary>
    internal static class ViewBreadth
    {
        /// <summary>
        /// This is a static field, not a constant, so it can be changed while the program runs, and
        /// every later read sees the new value.
        /// </summary>
        internal static string BreadthChartTimeframe = "M5";

        internal static string DecodeText(int id, long key1, int key2)
        {
            switch (id)
            {
                case 669752530:
                    // The returned text holds the two composite-format placeholders {0} and {1},
                    // which the caller fills in.
                    return "Login request failed: {0} {1}";
                case 669752535:
                    return "Data request failed: {0} {1}";
                case 669752481:
                    return "maininfo";
                default:
                    return null;
            }
        }

        internal static string ConfigKey(int id, long key1, int key2)
        {
            switch (id)
            {
                case 669752435:
                    return "LoginWindow";
                case 669752421:
                    return "ExchangeFeedClient";
                case 669753174:
                    return "TheEdge";
                case 669753105:
                    // The address is built from the ServerAddress setting on each call, so a
                    // changed setting takes effect at the next call.
                    return Properties.Settings.Default.ServerAddress + "/download";
                case 669753271:
                    // The colour ids return hex colour strings. One id gives #3C3C3C and several
                    // others share #4892B2.
                    return "#3C3C3C";
                case 669753262:
                case 669753228:
                case 669753222:
                    return "#4892B2";
                case 669753246:
                    return "#555555";
                case 669753232:
                    return "#AAAAAA";
                default:
                    return null;
            }
        }

        internal static string GetString(int id, long key1, int key2)
        {
            switch (id)
            {
                // Two different ids give the same text, and the same happens for "new box" below.
                case 669752612:
                case 669752454:
                    return "top";
                case 669752577:
                case 669752463:
                    return "new box";
                case 669752450:
                    return "long";
                case 669752602:
                    // These two texts each hold one {0} placeholder for the caller to fill.
                    return "Bottom after long {0}";
                case 669752597:
                    return "Bottom after short {0}";
                case 669752622:
                    return "#FFFFFF";
                case 669752688:
                    return "TabCells";
                default:
                    return null;
            }
        }

        internal static string DecodeString(int id, long key1, int key2)
        {
            switch (id)
            {
                case 669753183:
                    return "true";
                case 669753055:
                    return "ViewMultiTFOverview";
                default:
                    return null;
            }
        }

        internal static string GetMemberPath(int id, long key1, int key2)
        {
            switch (id)
            {
                case 669753059:
                    return "High";
                case 669753062:
                    return "BoxTop";
                default:
                    return null;
            }
        }
    }
}
