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
        private int mExchangeDBIndex;
        private CurrentDayBar mCurrentDailyBar;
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

        public string Title
        {
            get
            {
                return MappingCells.Line;
            }
            set
            {
                MappingCells.Line = value;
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

        public CurrentBoxes CurrentBoxes
        {
            get
            {
                return MappingCells.Boxes;
            }
            set
            {
                MappingCells.Boxes = value;
            }
        }

        public PriceChart PriceChart
        {
            get
            {
                return MappingCells.Prices;
            }
            set
            {
                MappingCells.Prices = value;
            }
        }

        public Breadth Breadth
        {
            get
            {
                return MappingCells.BreadthValues;
            }
            set
            {
                MappingCells.BreadthValues = value;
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
                return MappingCells.ProfileCells; 
            }
            set
            {
                MappingCells.ProfileCells = value;
            }
        }

        private DataConverter.ParseState MappingCells = new DataConverter.ParseState();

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
