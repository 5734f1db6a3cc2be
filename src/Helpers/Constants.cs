/*
 * Holds shared application values as static fields: exchange descriptors, file-system paths,
 * service addresses, theme colors and a few session values. Most string values are not literals
 * but come from calls to TabChartBreadth.LookupString, ViewBreadth.ConfigKey and
 * CurrentBoxes.DecodeString when the type initializes. The nested PathSettings and ThemeColors
 * classes initialize apart from Constants, no later than the first read of one of their fields.
 * None of the fields is readonly, so any code in the assembly can reassign them at run time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Media;
using TheEdge.CustomControls;
using TheEdge.Data.Objects;
using TheEdge.Views;
using TheEdge.Windows;

namespace TheEdge.Helpers
{
	/// <summary>
	/// The purpose of this class is to hold application-wide constants.
	/// </summary>
	public class Constants
	{
		/// <summary>
		/// Not initialized here, so it reads null until some code assigns it.
		/// </summary>
		internal static string LatestVersion;

		/// <summary>
		/// Defaults to false until assigned.
		/// </summary>
		internal static bool IsUpdateMandatory;

		/// <summary>
		/// Holds six entries, each computed by a lookup call during Constants initialization; an
		/// exception from any of them surfaces as a TypeInitializationException on the first use of
		/// any Constants member.
		/// </summary>
		internal static List<string> RequiredTypeNames = new List<string>()
		{
			TabChartBreadth.LookupString(null, 6, 1538574181),
			ViewBreadth.ConfigKey(669752435, 14L, 3),
			CurrentBoxes.DecodeString(2, typeof(App), 90379840),
			TabChartBreadth.LookupString(null, 8, 1538574190),
			ViewBreadth.ConfigKey(669752421, 2L, 8),
			CurrentBoxes.DecodeString(8, typeof(IndicatorBase), 90379825)
		};

		/// <summary>
		/// Each exchange takes a display name, an ISO 10383 market identifier code and a third
		/// numeric argument. These fields sit above SupportedExchanges because static initializers
		/// run in textual order; declared below it, they would still be null when that list is
		/// built.
		/// </summary>
		internal static SupportedExchange AsxExchange = new SupportedExchange("Australian Stock Exchange", "XASX", 1);

		internal static SupportedExchange AmexExchange = new SupportedExchange("American Stock Exchange", "XASE", 11);

		internal static SupportedExchange NasdaqExchange = new SupportedExchange("Nasdaq Stock Market", "XNAS", 4);

		internal static SupportedExchange NyseExchange = new SupportedExchange("New York Stock Exchange", "XNYS", 27);

		/// <summary>
		/// A culture-style language tag.
		/// </summary>
		internal static string DefaultLabel = "en-US";

		/// <summary>
		/// Computed once, when Constants initializes.
		/// </summary>
		internal static string ApplicationTitle = CurrentBoxes.DecodeString(3, typeof(MainWindow.ClosingWorkflow), 90379804);

		/// <summary>
		/// List of supported exchanges
		/// </summary>
		internal static List<SupportedExchange> SupportedExchanges = new List<SupportedExchange>() { AsxExchange, NasdaqExchange, NyseExchange };

		/// <summary>
		/// Starts empty and is one shared instance, so items added through any reference are seen
		/// by every reader.
		/// </summary>
		internal static List<string> PendingNames = new List<string> { };

		/// <summary>
		/// This field and the two session fields below start null and are only ever set by
		/// assignment.
		/// </summary>
		internal static string ExportFormat;

		internal static string SessionKey;

		internal static string SessionId;

		/// <summary>
		/// Returns the four-part version of the running assembly.
		/// </summary>
		internal static string GetAssemblyVersion()
		{
			return Assembly.GetExecutingAssembly().GetName().Version.ToString(4);
		}

		internal static class ChartSettings
		{
			/// <summary>
			/// A plain mutable int set to 400 at class initialization.
			/// </summary>
			internal static int MaxBreadthChartEntries = 400;
		}

		internal static class PathSettings
		{
			/// <summary>
			/// SpecialFolder.Personal resolves to the user's Documents folder on Windows. BasePath
			/// must stay above LogsPath, which reads it during the same initialization.
			/// </summary>
			internal static string BasePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), CurrentBoxes.DecodeString(5, typeof(Constants.PathSettings), 90379383));

			internal static string LogsPath = Path.Combine(BasePath, TabChartBreadth.LookupString(null, 5, 1538573562));

			/// <summary>
			/// This path and TempPath combine with the Personal folder directly rather than with
			/// BasePath, so reassigning BasePath does not move them.
			/// </summary>
			internal static string SettingsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), TabChartBreadth.LookupString(null, 7, 1538573518));

			internal static string TempPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), TabChartBreadth.LookupString(null, 7, 1538573630));

			/// <summary>
			/// Address strings are stored as returned, with no format check here.
			/// </summary>
			internal static string VersionUrl = TabChartBreadth.LookupString(null, 1, 1538573680);

			internal static string LoginUrl = CurrentBoxes.DecodeString(8, typeof(App), 90379359);

			internal static string ProductName = ViewBreadth.ConfigKey(669753174, 5L, 3);

			internal static string DataUrlDB1 = TabChartBreadth.LookupString(null, 6, 1538573713);

			internal static string DataUrlDB2 = CurrentBoxes.DecodeString(2, typeof(Spinner), 90379503);

			internal static string DownloadUrl = ViewBreadth.ConfigKey(669753105, 12L, 3);
		}

		/// <summary>
		/// Nicer theme colors
		/// </summary>
		internal static class ThemeColors
		{
			/// <summary>
			/// ColorConverter.ConvertFromString accepts color names or hex forms such as
			/// "#FF202020" and returns a boxed Color that is unboxed by the cast. If any string in
			/// this class fails to parse, the whole ThemeColors class fails to initialize and none
			/// of its fields can be read.
			/// </summary>
			internal static Color BackgroundColor = (Color)ColorConverter.ConvertFromString(CurrentBoxes.DecodeString(2, typeof(Enums.Timeframes), 90380055));

			internal static Color ForegroundColor = (Color)ColorConverter.ConvertFromString(TabChartBreadth.LookupString(null, 2, 1538573961));

			internal static Color BorderColor = (Color)ColorConverter.ConvertFromString(ViewBreadth.ConfigKey(669753271, 3L, 7));

			internal static Color HighlightColor = (Color)ColorConverter.ConvertFromString(CurrentBoxes.DecodeString(4, typeof(LandscapeChartDataPointPrice), 90380043));

			internal static Color AccentColor = (Color)ColorConverter.ConvertFromString(TabChartBreadth.LookupString(null, 0, 1538573973));

			internal static Color PositiveColor = (Color)ColorConverter.ConvertFromString(ViewBreadth.ConfigKey(669753262, 15L, 4));

			internal static Color NegativeColor = (Color)ColorConverter.ConvertFromString(CurrentBoxes.DecodeString(5, typeof(App), 90380284));

			internal static Color NeutralColor = (Color)ColorConverter.ConvertFromString(CurrentBoxes.DecodeString(3, typeof(IndicatorBase), 90380282));

			internal static Color GridColor = (Color)ColorConverter.ConvertFromString(ViewBreadth.ConfigKey(669753246, 10L, 2));

			internal static Color TextColor = (Color)ColorConverter.ConvertFromString(CurrentBoxes.DecodeString(3, typeof(IndicatorTASBoxes), 90380272));

			internal static Color TitleColor = (Color)ColorConverter.ConvertFromString(TabChartBreadth.LookupString(null, 5, 1538573978));

			internal static Color SubtitleColor = (Color)ColorConverter.ConvertFromString(ViewBreadth.ConfigKey(669753232, 9L, 6));

			/// <summary>
			/// The chart colors are initialized the same way as the general theme colors above.
			/// </summary>
			internal static Color ChartBackColor = (Color)ColorConverter.ConvertFromString(CurrentBoxes.DecodeString(4, typeof(TabChartBreadth.SeriesSelector), 90380265));

			internal static Color ChartForeColor = (Color)ColorConverter.ConvertFromString(TabChartBreadth.LookupString(null, 3, 1538574058));

			internal static Color ChartLineColor = (Color)ColorConverter.ConvertFromString(ViewBreadth.ConfigKey(669753228, 3L, 4));

			internal static Color ChartFillColor = (Color)ColorConverter.ConvertFromString(CurrentBoxes.DecodeString(5, typeof(BreadthStats), 90380258));

			internal static Color SelectionColor = (Color)ColorConverter.ConvertFromString(TabChartBreadth.LookupString(null, 7, 1538574064));

			internal static Color HoverColor = (Color)ColorConverter.ConvertFromString(ViewBreadth.ConfigKey(669753222, 4L, 4));

			internal static Color ErrorColor = (Color)ColorConverter.ConvertFromString(CurrentBoxes.DecodeString(7, typeof(LoginWindow.ActionCache), 90380246));
		}
	}
}
