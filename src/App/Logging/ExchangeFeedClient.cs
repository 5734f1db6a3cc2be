/*
 * Fetches text from configured HTTP endpoints and folds the results into ExchangeInfo objects and
 * app-wide version settings. DownloadText and the three-argument
 * GetServerSelectedExchangeInfoContent make every request: they pick a URL template by database,
 * attach the owning window's cookie container and read the UTF-8 body on a 200 status, while the
 * shorter overloads only fill defaults. The Sync methods split the body into newline rows, parse
 * them with DataConverter, keep the rows for the selected ticker and copy them into the caller's
 * existing object in place. Retry state in _responseOk and _attempt lives on the instance, so it
 * carries across calls.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Media;
using TheEdge;
using TheEdge.CustomControls;
using TheEdge.CustomControls.Dialogs;
using TheEdge.Data.Objects;
using TheEdge.Helpers;
using TheEdge.Views;
using Databases = TheEdge.Helpers.Enums.Databases;

namespace App.Logging
{
    /// <summary>
    /// Every request reuses the owner's Cookies container, so cookies set by one response are sent
    /// with the next.
    /// </summary>
    internal sealed class ExchangeFeedClient
    {
        private MainWindow _owner;
        /// <summary>
        /// Set true after a nested retry returns data, and set false whenever a response differs
        /// from the retry marker. A marker response is retried only while this is false.
        /// </summary>
        private bool _responseOk;
        /// <summary>
        /// Cap on counted marker responses. When the counter reaches it, an error is logged and the
        /// counter goes back to 0.
        /// </summary>
        private int _maxAttempts = 5;
        /// <summary>
        /// Its Value is the marker-response counter. It is reset only at the cap, so counts from
        /// separate calls add up.
        /// </summary>
        private LandscapeChartDataPointPrice.PriceIndexHolder _attempt = new LandscapeChartDataPointPrice.PriceIndexHolder();

        public ExchangeFeedClient(MainWindow owner) => _owner = owner;

        /// <summary>
        /// DB1 uses the version URL template and DB2 the login template; any other value leaves the
        /// URL empty. selectedExchange and selectedSymbolTicker fill the template's {0} and {1}.
        /// Only a 200 status returns the body; every other outcome ends in the fallback string from
        /// TabChartBreadth.LookupString.
        /// </summary>
        internal string DownloadText(Databases db, string selectedExchange, string selectedSymbolTicker)
        {
            var url = string.Empty;
            if (db == Databases.DB1)
            {
                url = Constants.PathSettings.VersionUrl;
            }
            else if (db == Databases.DB2)
            {
                url = Constants.PathSettings.LoginUrl;
            }

            HttpWebRequest webRequest = WebRequest.Create(string.Format(url, selectedExchange, selectedSymbolTicker)) as HttpWebRequest;
            webRequest.Method = CurrentBoxes.DecodeString(3, typeof(CurrentBoxes), 90378733);
            webRequest.CookieContainer = _owner.Cookies;

            //for https
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            HttpWebResponse response = null;
            try
            {
                // GetResponse throws WebException for error statuses such as 404, so those reach
                // the catch. The else branch only sees non-200 codes that don't throw.
                response = webRequest.GetResponse() as HttpWebResponse;
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    using Stream stream = response.GetResponseStream();
                    var streamReader = new StreamReader(stream, Encoding.UTF8);
                    var data = streamReader.ReadToEnd();

                    return data;
                }
                else
                {
                    SessionLog.Instance().WriteEntry(string.Format(ViewBreadth.DecodeText(669752530, 13L, 1), response.StatusCode, response.StatusDescription));
                }
            }
            catch (System.Exception ex)
            {
                // The exception is logged twice, to a named logger and to the session log, and
                // then swallowed so the caller gets the fallback string.
                SessionLog.GetLogger(CurrentBoxes.DecodeString(1, typeof(BreadthGauge), 90378726)).Error(ex);
                SessionLog.Instance().WriteLine(ex.ToString());
            }

            return TabChartBreadth.LookupString(null, 1, 1538572619);
        }

        /// <summary>
        /// Requests DB2 data with an empty timeframe and parses it only when the body differs from
        /// a LookupString value. SingleOrDefault throws InvalidOperationException if two parsed
        /// rows share the selected ticker; with no match, exchangeSelected is left unchanged.
        /// </summary>
        internal void SyncExchangeInfo(ExchangeInfo exchangeSelected)
        {
            var apiData = GetServerSelectedExchangeInfoContent(Databases.DB2, ViewBreadth.DecodeText(669752481, 9L, 6), string.Empty);

            if (apiData != TabChartBreadth.LookupString(null, 4, 1538572622))
            {
                // Split keeps empty pieces, so a trailing newline yields an empty row. That row
                // still goes to the parser and is kept only if it comes back as an ExchangeInfo.
                var apiRows = apiData.Split('\n');
                var exchangeInfos = new List<ExchangeInfo>();

                foreach (var item in apiRows)
                {
                    var values = DataConverter.ParseOutMainInfoValuesToObj(item.TrimEnd(';'));
                    if (values is ExchangeInfo)
                    {
                        exchangeInfos.Add(values as ExchangeInfo);
                    }
                }

                var oneExchange = exchangeInfos.SingleOrDefault(d => d.SymbolTicker == exchangeSelected.SymbolTicker);
                if (oneExchange != null)
                {
                    // Fields are copied into the existing object rather than replacing it, so
                    // anything holding a reference to exchangeSelected sees the new values.
                    // Breadth takes the long-timeframe copy here.
                    exchangeSelected.Title = oneExchange.Title;
                    exchangeSelected.LandscapeChart.CopyData(oneExchange.LandscapeChart);
                    exchangeSelected.CurrentDailyBar.CopyData(oneExchange.CurrentDailyBar);
                    exchangeSelected.Cells.CopyData(oneExchange.Cells);
                    exchangeSelected.CurrentBoxes.CopyData(oneExchange.CurrentBoxes);
                    exchangeSelected.Breadth.BreadthAggregated.CopyDataLongTF(oneExchange.Breadth.BreadthAggregated);
                }
            }
        }

        /// <summary>
        /// Works like SyncExchangeInfo but uses its own source, the short-timeframe parser and
        /// removal of empty rows. Only Title and the short-timeframe breadth are updated.
        /// </summary>
        internal void SyncExchangeInfoShortTF(ExchangeInfo exchangeSelected)
        {
            var apiData = GetServerSelectedExchangeInfoContent(Databases.DB2, TabChartBreadth.LookupString(null, 1, 1538572830));

            if (apiData != TabChartBreadth.LookupString(null, 8, 1538572610))
            {
                var apiRows = apiData.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                var exchangeInfos = new List<ExchangeInfo>();

                foreach (var item in apiRows)
                {
                    var values = DataConverter.ParseOutBreadthValuesShortTFToObj(item.TrimEnd(';'));
                    if (values is ExchangeInfo)
                    {
                        exchangeInfos.Add(values as ExchangeInfo);
                    }
                }

                var oneExchange = exchangeInfos.SingleOrDefault(d => d.SymbolTicker == exchangeSelected.SymbolTicker);
                if (oneExchange != null)
                {
                    exchangeSelected.Title = oneExchange.Title;
                    exchangeSelected.Breadth.BreadthAggregated.CopyDataShortTF(oneExchange.Breadth.BreadthAggregated);
                }
            }
        }

        /// <summary>
        /// Asks the server for the latest version and whether its update is mandatory; when the server
        /// can't be reached, Constants.LatestVersion stays empty.
        /// </summary>
        internal void CheckVersion()
        {
            // DB1 selects the version URL, filled with the product name and the running assembly
            // version. An answer such as 2.3.1|true splits into two parts, and 2.3.1 parses as a
            // Version. LatestVersion then becomes 2.3.1, and IsUpdateMandatory gets TryParseBool's
            // result for true. A single part, or a first part that isn't a version, changes
            // nothing.
            var answer = DownloadText(Databases.DB1, Constants.PathSettings.ProductName, Constants.GetAssemblyVersion()).Split('|');

            if (answer.Length > 1 && Version.TryParse(answer[0], out _))
            {
                Constants.LatestVersion = answer[0];
                Constants.IsUpdateMandatory = ValueParser.TryParseBool(answer[1]);
            }
        }

        /// <summary>
        /// Fetches the exchange's breadth chart rows for the timeframe into its M5 breadth chart.
        /// </summary>
        internal void SyncBreadthChart(ExchangeInfo exchangeSelected, string timeFrame)
        {
            // timeFrame reaches the server as the URL suffix. Rows the parser turns into null are
            // dropped before the rest is copied into M5.
            var rows = GetRowsOf(exchangeSelected, "breadthchart", timeFrame);

            if (rows != null)
            {
                exchangeSelected.Breadth.BreadthChart.M5.CopyData(new BreadthChartData(rows.Select(DataConverter.ParseOutBreadthChartEntry).Where(d => d != null).ToList()));
            }
        }

        /// <summary>
        /// Fetches the exchange's daily price bars into its daily price chart.
        /// </summary>
        internal void SyncPriceChart(ExchangeInfo exchangeSelected)
        {
            // Daily bars are always requested with timeframe D.
            var rows = GetRowsOf(exchangeSelected, "pricebars", "D");

            if (rows != null)
            {
                exchangeSelected.PriceChart.D.CopyData(new PriceChartBars(rows.Select(DataConverter.ParseOutPriceBar).Where(d => d != null).ToList()));
            }
        }

        /// <summary>
        /// The exchange's rows of a source, or null when the server gave no data.
        /// </summary>
        private IEnumerable<string> GetRowsOf(ExchangeInfo exchangeSelected, string source, string timeFrame)
        {
            var apiData = GetServerSelectedExchangeInfoContent(Databases.DB2, source, timeFrame);

            if (apiData == TabChartBreadth.LookupString(null, 8, 1538572610))
            {
                return null;
            }

            // TrimEnd removes any trailing mix of \r and ';', so AB;1;2;\r becomes AB;1;2.
            // Matching on ticker plus ';' stops ticker AB from picking up a row that starts AB2;.
            // The query is lazy and is run once by the caller's ToList.
            return apiData.Split('\n').Select(d => d.TrimEnd('\r', ';')).Where(d => d.StartsWith(exchangeSelected.SymbolTicker + ";"));
        }

        /// <summary>
        /// Without db, the request goes to DB1. Without timeFrame, nothing is appended to the URL.
        /// </summary>
        private string GetServerSelectedExchangeInfoContent(string selectedSourceSymbolTicker)
        {
            return GetServerSelectedExchangeInfoContent(selectedSourceSymbolTicker, string.Empty);
        }

        private string GetServerSelectedExchangeInfoContent(Databases db, string selectedSourceSymbolTicker)
        {
            return GetServerSelectedExchangeInfoContent(db, selectedSourceSymbolTicker, string.Empty);
        }

        private string GetServerSelectedExchangeInfoContent(string selectedSourceSymbolTicker, string timeFrame)
        {
            return GetServerSelectedExchangeInfoContent(Databases.DB1, selectedSourceSymbolTicker, timeFrame);
        }

        /// <summary>
        /// DB1 and DB2 choose their data URL templates; any other value leaves the URL empty. The
        /// template's {0}, {1} and {2} take the source, session id and session key. timeFrame is
        /// appended verbatim after formatting, so it never fills a placeholder.
        /// </summary>
        private string GetServerSelectedExchangeInfoContent(Databases db, string selectedSourceSymbolTicker, string timeFrame)
        {
            var url = string.Empty;

            if (db == Databases.DB1)
            {
                url = Constants.PathSettings.DataUrlDB1;
            }
            else if (db == Databases.DB2)
            {
                url = Constants.PathSettings.DataUrlDB2;
            }

            HttpWebRequest webRequest = WebRequest.Create(string.Concat(string.Format(url, selectedSourceSymbolTicker, Constants.SessionId, Constants.SessionKey), timeFrame)) as HttpWebRequest;
            webRequest.Method = CurrentBoxes.DecodeString(1, typeof(ExchangeFeedClient), 90378306);
            webRequest.CookieContainer = _owner.Cookies;

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            HttpWebResponse response = null;
            try
            {
                response = webRequest.GetResponse() as HttpWebResponse;
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    using Stream stream = response.GetResponseStream();
                    var streamReader = new StreamReader(stream, Encoding.UTF8);
                    var data = streamReader.ReadToEnd();

                    // A body equal to this LookupString value runs ExitApplication on the UI
                    // thread's dispatcher. Invoke waits for it to finish, after which this method
                    // carries on.
                    if (data == TabChartBreadth.LookupString(timeFrame, 5, 1538572888))
                    {
                        Application.Current.Dispatcher.Invoke(new Action(() => TheEdge.App.ExitApplication(0, 634, 'ɗ')));
                    }

                    // Any body other than the retry marker counts as data: _responseOk is cleared
                    // and the body is returned.
                    if (data != TabChartBreadth.LookupString(null, 8, 1538572718))
                    {
                        _responseOk = false;
                        return data;
                    }

                    // With _responseOk false and a count of 0, a marker response counts 1 and
                    // recurses. Each nested marker response counts again until the fifth, which
                    // logs an error, resets the count to 0 and falls through to the fallback. If a
                    // nested call returns data instead, this level sets _responseOk and returns
                    // it. With _responseOk already true and the count under 5, a marker response
                    // isn't retried and the fallback is returned.
                    _attempt.Value++;
                    if (_attempt.Value == _maxAttempts)
                    {
                        SessionLog.GetLogger(CurrentBoxes.DecodeString(5, typeof(ViewMultiTFOverview), 90378722)).Error(CurrentBoxes.DecodeString(0, typeof(DialogYesNo), 90378297));
                        _attempt.Value = 0;
                    }
                    else if (!_responseOk && _attempt.Value < _maxAttempts)
                    {
                        data = GetServerSelectedExchangeInfoContent(db, selectedSourceSymbolTicker, timeFrame);
                        // A nested result equal to this LookupString value is passed up without
                        // setting _responseOk.
                        if (data == TabChartBreadth.LookupString(null, 8, 1538572610))
                        {
                            return data;
                        }

                        _responseOk = true;
                        return data;
                    }
                }
                else
                {
                    SessionLog.Instance().WriteEntry(string.Format(ViewBreadth.DecodeText(669752535, 0L, 4), response.StatusCode, response.StatusDescription));
                }
            }
            catch (System.Exception ex)
            {
                // As in DownloadText, the failure is logged and swallowed, and the method ends in
                // the fallback below.
                SessionLog.GetLogger(CurrentBoxes.DecodeString(8, typeof(LogContext), 90378735)).Error(ex);
                SessionLog.Instance().WriteLine(ex.ToString());
            }

            // The fallback is looked up with the source as an argument. Callers compare the result
            // with their own LookupString values to tell no data from a real body.
            return TabChartBreadth.LookupString(selectedSourceSymbolTicker, 5, 1538572623);
        }

        /// <summary>
        /// Writes value into the settings indexer under key, after key goes through an as-cast to
        /// string.
        /// </summary>
        internal static void SetSettingValue<T0, T1, T2>(T2 settings, T0 key, T1 value, char marker, int seed) where T0 : class where T2 : SettingsBase
        {
            settings[key as string] = value;
        }

        /// <summary>
        /// Returns a boxed Color from a name or hex string; for example, #FF0000 gives opaque red.
        /// ColorConverter throws FormatException for text it can't parse.
        /// </summary>
        internal static object ParseColor<T0>(T0 text, short marker, int seed) where T0 : class
        {
            return ColorConverter.ConvertFromString(text as string);
        }

        /// <summary>
        /// Reads the status code from any HttpWebResponse subtype.
        /// </summary>
        internal static HttpStatusCode GetStatusCode<T0>(T0 response, int marker, int seed) where T0 : HttpWebResponse
        {
            return response.StatusCode;
        }

        /// <summary>
        /// Holds one price record. The nullable prices and ratio let a missing value stay null
        /// instead of becoming 0.
        /// </summary>
        internal sealed class PriceSnapshot
        {
            internal string Ticker;
            internal double? OpenPrice;
            internal double? ClosePrice;
            internal string Description;
            internal float? Ratio;
        }
    }

    /// <summary>
    /// Has no members. Its shown use is as the type argument to the log-name lookup in the request
    /// error path.
    /// </summary>
    internal sealed class LogContext
    {
    }
}
