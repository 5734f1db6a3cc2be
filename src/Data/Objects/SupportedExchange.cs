/*
 * Describes an exchange the application supports, pairing a display name and ticker symbol with an
 * integer breadth index. The constructor sets all three, and they remain writable afterward.
 */
namespace TheEdge.Data.Objects
{
    public class SupportedExchange
    {
        private string _displayName;

        public string DisplayName { get { return _displayName; } set { _displayName = value; } }
        public string SymbolTicker { get; set; }
        public int ExchangeBreadthIndex { get; set; }

        public SupportedExchange(string displayName, string symbolTicker, int exchangeBreadthIndex)
        {
            DisplayName = displayName;
            SymbolTicker = symbolTicker;
            ExchangeBreadthIndex = exchangeBreadthIndex;
        }

    }
}
