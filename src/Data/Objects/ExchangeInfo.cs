/*
 * Holds one exchange's data for display. Title, CurrentBoxes, PriceChart, Breadth and Cells have
 * no fields of their own: they read and write through a private DataConverter.ExchangeData
 * instance. DisplayName, SymbolTicker, ExchangeDBIndex, CurrentDailyBar and LandscapeChart are
 * kept in this class's own fields. The constructor gives each chart, bar, box and cell property a
 * new empty instance, so none starts out null, while Title keeps whatever ExchangeData starts
 * with.
 */
using TheEdge.Data.Inheritance;
using TheEdge.Helpers;
using System.ComponentModel;
using TheEdge.Data.Inheritance.Interfaces;

namespace TheEdge.Data.Objects
{
    public class ExchangeInfo : IObservable
    {
        private string mDisplayName;
        private string mSymbolTicker;
        /// <summary>
        /// This is a plain stored value with no range check, and it stays 0 until a caller sets it.
        /// </summary>
        private int mExchangeDBIndex;
        private CurrentDayBar mCurrentDailyBar;
        /// <summary>
        /// The null here never lasts, because the constructor replaces it with a new
        /// LandscapeChart.
        /// </summary>
        private LandscapeChart mLandscapeChart = null;
        
        public string DisplayName
        {
            get
            {
                return mDisplayName;
            }
            set
            {
                mDisplayName = value;
            }
        }

        /// <summary>
        /// This passes through to exchangeData.Title, and the constructor never sets it.
        /// </summary>
        public string Title
        {
            get
            {
                return exchangeData.Title;
            }
            set
            {
                exchangeData.Title = value;
            }
        }

        public string SymbolTicker
        {
            get
            {
                return mSymbolTicker;
            }
            set
            {
                mSymbolTicker = value;
            }
        }

        public int ExchangeDBIndex
        {
            get
            {
                return mExchangeDBIndex;
            }
            set
            {
                mExchangeDBIndex = value;
            }
        }

        public CurrentDayBar CurrentDailyBar
        {
            get
            {
                return mCurrentDailyBar;
            }
            set
            {
                mCurrentDailyBar = value;
            }
        }

        /// <summary>
        /// Assigning this replaces the object held in exchangeData.Boxes, so an earlier instance is
        /// no longer the one reached through this property.
        /// </summary>
        public CurrentBoxes CurrentBoxes
        {
            get
            {
                return exchangeData.Boxes;
            }
            set
            {
                exchangeData.Boxes = value;
            }
        }

        public PriceChart PriceChart
        {
            get
            {
                return exchangeData.Prices;
            }
            set
            {
                exchangeData.Prices = value;
            }
        }

        public Breadth Breadth
        {
            get
            {
                return exchangeData.BreadthValues;
            }
            set
            {
                exchangeData.BreadthValues = value;
            }
        }

        public LandscapeChart LandscapeChart
        {
            get
            {
                return mLandscapeChart;
            }
            set
            {
                mLandscapeChart = value;
            }
        }

        public ExchangeProfileCells Cells
        {
            get 
            { 
                return exchangeData.ProfileCells; 
            }
            set
            {
                exchangeData.ProfileCells = value;
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this object already exists when
        /// the constructor's setters write through to it.
        /// </summary>
        private DataConverter.ExchangeData exchangeData = new DataConverter.ExchangeData();

        /// <summary>
        /// Each assignment here fills a separate slot, so their order does not change the result.
        /// </summary>
        public ExchangeInfo()
        {
            this.PriceChart = new PriceChart(); 
            this.Breadth = new Breadth(); 
            this.LandscapeChart = new LandscapeChart();
            CurrentDailyBar = new CurrentDayBar();
            Cells = new ExchangeProfileCells();
            this.CurrentBoxes = new CurrentBoxes();
        }
    }
}
