/*
 * A WPF user control that shows four cells from an exchange's cell profile: weekly, daily,
 * 240-minute and 60-minute. Each cell gets its text, a text color and a matching border color.
 * Initialize shows a spinner, stores the window and exchange, and moves the observer subscription
 * from any previous profile to the new one, so Update must only be called after Initialize. Each
 * Update rebuilds all four cells on the UI thread through LoadData, which takes its text from
 * GetCellValue and its color string from GetCellValueColor. A failed refresh is written to the
 * session log and leaves the spinner showing.
 */
using App.Logging;
using System;
using System.Windows.Controls;
using System.Windows.Media;
using TheEdge.Data.Inheritance.Interfaces;
using TheEdge.Data.Objects;
using TheEdge.Helpers;
using TheEdge.Views;

namespace TheEdge.CustomControls
{
    /// <summary>
    ///     Interaction logic for TabCells.xaml
    /// </summary>
    public partial class TabCells : IObserver
    {
        internal MainWindow Window { get; set; }

        internal ExchangeInfo Exchange { get; set; }

        internal ExchangeProfileCells ProfileCells { get; set; }

        public TabCells()
        {
            InitializeComponent();
        }

        public void Initialize(MainWindow mainWindow, ExchangeInfo exchangeInfo)
        {
            spinner.ShowSpinner();
            Window = mainWindow;
            Exchange = exchangeInfo;
            // Detaching from the previous profile first keeps a reinitialized control from
            // receiving updates from two profiles. On the first call ProfileCells is null and the
            // null-conditional skips this step.
            ProfileCells?.Detach(this);
            ProfileCells = Exchange.Cells;
            // Attaching comes last, so any notification finds ProfileCells already pointing at the
            // new profile.
            ProfileCells.Attach(this);
        }

        /// <summary>
        /// Observer callback. HideSpinner runs only if LoadData completes without throwing.
        /// </summary>
        public void Update()
        {
            try
            {
                LoadData();
                spinner.HideSpinner();
            }
            catch (Exception ex)
            {
                SessionLog.Instance().WriteLine(ex.ToString());
            }
        }

        private void LoadData()
        {
            // Dispatcher.Invoke runs the work on the control's UI thread and blocks until it
            // finishes, so this callback can be raised from another thread. Exceptions thrown
            // inside come back to Update's catch.
            Dispatcher.Invoke(() =>
            {
                var weeklyCellValue = GetCellValue(ProfileCells.WeeklyCell);
                var dailyCellValue = GetCellValue(ProfileCells.DailyCell);
                var min240CellValue = GetCellValue(ProfileCells.Min240Cell);
                var min60CellValue = GetCellValue(ProfileCells.Min60Cell);

                // ColorConverter accepts strings such as "#FFFFFF". A string it cannot parse
                // throws, and because all four brushes are built before any assignment, the whole
                // refresh is aborted with no cell changed. Each brush is shared by the text
                // foreground and the border.
                var colWeeklyCellValue = new SolidColorBrush(
                    (Color)ColorConverter
                        .ConvertFromString(GetCellValueColor(ProfileCells.WeeklyCell))
                );

                var colDailyCellValue = new SolidColorBrush(
                    (Color)ColorConverter
                        .ConvertFromString(GetCellValueColor(ProfileCells.DailyCell))
                );

                var colMin240CellValue = new SolidColorBrush(
                    (Color)ColorConverter
                        .ConvertFromString(GetCellValueColor(ProfileCells.Min240Cell))
                );

                var colMin60CellValue = new SolidColorBrush(
                    (Color)ColorConverter
                        .ConvertFromString(GetCellValueColor(ProfileCells.Min60Cell))
                );

                weeklyText.Text = weeklyCellValue;
                dailyText.Text = dailyCellValue;
                min240Text.Text = min240CellValue;
                min60Text.Text = min60CellValue;

                weeklyText.Foreground = colWeeklyCellValue;

                dailyText.Foreground = colDailyCellValue;

                min240Text.Foreground = colMin240CellValue;

                min60Text.Foreground = colMin60CellValue;

                weeklyBorder.BorderBrush = colWeeklyCellValue;

                dailyBorder.BorderBrush = colDailyCellValue;

                min240Border.BorderBrush = colMin240CellValue;

                min60Border.BorderBrush = colMin60CellValue;

                // These calls run after the border brushes are assigned, so BorderVisibility can
                // override the value color on the border only, while the text keeps its color.
                BorderVisibility(ProfileCells.WeeklyCell, weeklyBorder);
                ValBorderVisibility(ProfileCells.WeeklyCell, weeklyBorder);

                BorderVisibility(ProfileCells.DailyCell, dailyBorder);
                ValBorderVisibility(ProfileCells.DailyCell, dailyBorder);

                BorderVisibility(ProfileCells.Min240Cell, min240Border);
                ValBorderVisibility(ProfileCells.Min240Cell, min240Border);

                BorderVisibility(ProfileCells.Min60Cell, min60Border);
                ValBorderVisibility(ProfileCells.Min60Cell, min60Border);
            });
        }

        /// <summary>
        /// Replaces the border brush with the theme grid color when Position equals "IQFEED-ETF"
        /// exactly. This comparison is case-sensitive, unlike the lowercased comparisons elsewhere.
        /// </summary>
        private void BorderVisibility(CellInfo cell, Border b)
        {
            if (cell.Position == "IQFEED-ETF")
            {
                b.BorderBrush = new SolidColorBrush(Constants.ThemeColors.GridColor);
            }
        }

        private void ValBorderVisibility(CellInfo cell, Border b)
        {
        }

        /// <summary>
        /// Builds the cell text from the bar count and the lowercased Position. A matched position,
        /// or a Neutral or NewInside box with PreviousTrend 1 or -1, selects a format string that
        /// takes the count as {0}. One position yields empty text; anything else returns the bare
        /// count. Any exception, such as a null Position, yields an empty string.
        /// </summary>
        private string GetCellValue(CellInfo cell)
        {
            try
            {
                var val = cell.Position.ToLower();
                // Stays empty when Bars has no value, so a format string then gets an empty
                // argument.
                var tmpCell = string.Empty;

                if (cell.Bars.HasValue)
                {
                    tmpCell = cell.Bars.ToString();
                }

                if (val == ViewBreadth.GetString(669752612, 15L, 2))
                {
                    if (cell.BoxValue == Helpers.Enums.BoxPositions.Top)
                    {
                        if (cell.PreviousTrend == 1)
                        {
                            return string.Format(CurrentBoxes.DecodeString(7, typeof(GaugeValue), 90378250), tmpCell);
                        }

                        if (cell.PreviousTrend == -1)
                        {
                            return string.Format(CurrentBoxes.DecodeString(7, typeof(BreadthAggregated), 90378494), tmpCell);
                        }
                    }

                    // Reached when the box is not Top or PreviousTrend is neither 1 nor -1.
                    return string.Format(TabChartBreadth.LookupString(null, 1, 1538573049), tmpCell);
                }

                if (val == TabChartBreadth.LookupString(null, 7, 1538572997)
                    || val == CurrentBoxes.DecodeString(8, typeof(ViewBreadth), 90378472))
                {
                    if (cell.BoxValue == Helpers.Enums.BoxPositions.Bottom)
                    {
                        if (cell.PreviousTrend == 1)
                        {
                            return string.Format(ViewBreadth.GetString(669752602, 8L, 6), tmpCell);
                        }

                        if (cell.PreviousTrend == -1)
                        {
                            return string.Format(ViewBreadth.GetString(669752597, 0L, 6), tmpCell);
                        }
                    }

                    // Fallback for this position pair when the box is not Bottom or the trend is
                    // neither 1 nor -1.
                    return string.Format(CurrentBoxes.DecodeString(4, typeof(Breadth), 90378481), tmpCell);
                }

                if (val == ViewBreadth.GetString(669752577, 5L, 3))
                {
                    return string.Empty;
                }

                // Checked only for positions not matched by the branches above.
                if (cell.BoxValue == Helpers.Enums.BoxPositions.Neutral
                    || cell.BoxValue == Helpers.Enums.BoxPositions.NewInside)
                {
                    if (cell.PreviousTrend == 1)
                    {
                        return string.Format(CurrentBoxes.DecodeString(1, typeof(TabSettings), 90378456), tmpCell);
                    }

                    if (cell.PreviousTrend == -1)
                    {
                        return string.Format(CurrentBoxes.DecodeString(3, typeof(ExchangeProfileCells.ProfileCellCache), 90378450), tmpCell);
                    }
                }

                return tmpCell;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns a color string. A default is returned when cell is null or no branch matches.
        /// Otherwise a theme color (hover for one group of positions, error for the other) is
        /// blended by a coefficient that grows with how far Price lies beyond the Top–Bottom range,
        /// measured as a percentage of that range.
        /// </summary>
        private string GetCellValueColor(CellInfo cell)
        {
            // maxRange is the percentage at which the blend stops growing, and minOpacity is the
            // largest magnitude of the coefficient.
            const double maxRange = 150;
            const double minOpacity = 0.3;

            try
            {
                if (cell == null)
                    return ViewBreadth.GetString(669752622, 9L, 2);

                var dist = cell.Top - cell.Bottom;

                var exchange = cell.Position.ToLower();

                if (exchange == ViewBreadth.GetString(669752463, 1L, 7))
                {
                    // For this position, the name is swapped according to where Price lies: one
                    // name above Top, another below Bottom, so the checks below route it by price.
                    // A price inside the range keeps the original name.
                    if (cell.Price > cell.Top)
                    {
                        exchange = ViewBreadth.GetString(669752450, 14L, 0);
                    }
                    else if (cell.Price < cell.Bottom)
                    {
                        exchange = TabChartBreadth.LookupString(null, 1, 1538572951);
                    }
                }

                if (exchange == TabChartBreadth.LookupString(null, 7, 1538573031)
                    || exchange == CurrentBoxes.DecodeString(7, typeof(Properties.Settings), 90378267)
                    || exchange == TabChartBreadth.LookupString(null, 4, 1538572946))
                {
                    var cellValAbs = (cell.Price - cell.Top).Value;
                    // Example: Top 110, Bottom 100, Price 115 gives cellValAbs 5, dist 10, dist2
                    // 50 and coeff −0.3×50/150 = −0.1. At 150 percent or more the coefficient is
                    // held at −0.3.
                    var dist2 = (cellValAbs / dist * 100).Value;
                    var coeff = dist2 >= maxRange ? -minOpacity : -minOpacity * dist2 / maxRange;

                    return ValueParser.BlendColor(Constants.ThemeColors.HoverColor, coeff).ToString();
                }

                if (exchange == TabChartBreadth.LookupString(null, 2, 1538573035)
                    || exchange == CurrentBoxes.DecodeString(2, typeof(TabChartPrice), 90378263)
                    || exchange == ViewBreadth.GetString(669752454, 9L, 4))
                {
                    // Mirrors the branch above, but measures how far Price lies below Bottom.
                    // Example: Bottom 100, Top 110, Price 97 gives 30 percent and coeff −0.06.
                    var cellValAbs = (cell.Bottom - cell.Price).Value;
                    var dist2 = (cellValAbs / dist * 100).Value;
                    var coeff = dist2 >= maxRange ? -minOpacity : -minOpacity * dist2 / maxRange;

                    return ValueParser.BlendColor(Constants.ThemeColors.ErrorColor, coeff).ToString();
                }

                return ViewBreadth.GetString(669752622, 9L, 2);
            }
            catch (Exception ex)
            {
                // Errors, including .Value on a missing Price, Top or Bottom, are logged, and
                // white is returned so LoadData still gets a parsable color.
                SessionLog.GetLogger(ViewBreadth.GetString(669752688, 13L, 4)).Error(ex);
                return "#FFFFFF";
            }
        }
    }
}
