// Stand-in for amCharts for WPF's stock chart (see LineChart.cs): it holds its data sets and draws nothing.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;
using AmCharts.Windows.Stock.Data;

namespace AmCharts.Windows.Stock
{
    public class StockChart : Control
    {
        public List<DataSet> DataSets { get; } = new List<DataSet>();
    }
}

namespace AmCharts.Windows.Stock.Data
{
    public class DataSet
    {
        public IEnumerable ItemsSource { get; set; }
        public string DateMemberPath { get; set; }
        public string OpenMemberPath { get; set; }
        public string HighMemberPath { get; set; }
        public string LowMemberPath { get; set; }
        public string CloseMemberPath { get; set; }
        public string BoxTopMemberPath { get; set; }
        public string BoxPocMemberPath { get; set; }
        public string BoxBotMemberPath { get; set; }
    }
}
