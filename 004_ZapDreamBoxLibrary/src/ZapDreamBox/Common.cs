/*
 * Static helpers shared by the program. GetPage fetches a URL with the given credentials and
 * retries failures, and GetXml wraps it to return cleaned XML text or an <error> document. The
 * rest convert a programme into an Event, test events against timers, pick a highlight colour and
 * turn channel names into logo keys. The retry counter is one static field for every call, so the
 * retries of one fetch depend on the calls before it.
 */
using System;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml;
using NLog;
using ZapDreamBoxLibrary;
using ZapDreamBoxLibrary.DataObject;

namespace ZapDreamBox
{
    public class Common
    {
        private static Logger _log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Shared by every call, and reset by a page that is read whole, so five failures in a
        /// row stop the retries.
        /// </summary>
        static int _countRetry;

        /// <summary>
        /// Returns the body read as UTF-8, or an empty string for an empty url or once retries run
        /// out. Timeouts and errors whose message holds 401 are rethrown as a plain Exception.
        /// Other failures call GetPage again until _countRetry reaches 5.
        /// </summary>
        public static string GetPage(string url, string login, string password)
        {
            _log.Info("Loading page result: " + url);
            var strContentRetour = "";
            bool isStopRetry = false;

            if (url != "")
            {
                var isRetry = false;
                try
                {
                    var request = (HttpWebRequest)WebRequest.Create(url);
                    // The timeout is 10000 ms; a slow reply raises a WebException with status
                    // Timeout, which is rethrown below rather than retried.
                    request.Timeout = 10000;

                    request.Credentials = new NetworkCredential(login, password);
                    using (var httpWebResponse = (HttpWebResponse)request.GetResponse())
                    {
                        using (var objStream = httpWebResponse.GetResponseStream())
                        {
                            var encodingType = Encoding.UTF8;
                            using (var objReader = new System.IO.StreamReader(objStream, encodingType))
                            {
                                strContentRetour = objReader.ReadToEnd();
                            }
                            // A body containing "could not be initialized" leaves the counter as
                            // it is and is fetched again in finally; any other body counts as
                            // success and resets the counter.
                            if (strContentRetour.IndexOf("could not be initialized") == -1)
                                _countRetry = 0;
                        }
                    }
                }
                catch (WebException exc)
                {
                    // Status is compared by its enum name, and a 401 is detected only through the
                    // message text.
                    if (exc.Status.ToString() != "Timeout" && exc.Message.IndexOf("401") == -1)
                    {
                        _countRetry++;

                        if (_countRetry < 5)
                            isRetry = true;
                        else
                            isStopRetry = true;
                    }
                    else
                    {
                        // Timeouts and 401s skip the retry and leave _countRetry unchanged; the
                        // new Exception replaces the WebException, so callers lose its Status.
                        if (exc.Status.ToString() == "Timeout")
                            throw new Exception("Can't receive a response from dreambox (Timeout)");

                        if (exc.Message.IndexOf("401") != -1)
                            throw new Exception(exc.Message);
                    }

                    _log.Info(url + " - " + exc.Message);
                }
                catch (Exception exc)
                {
                    _countRetry++;

                    if (_countRetry < 5)
                        isRetry = true;
                    else
                        isStopRetry = true;

                    _log.Info(url + " - " + exc.Message);
                }
                finally
                {
                    // This also runs after a successful read. While the body still holds that
                    // text, GetPage is called again, and that call's own finally may loop in turn.
                    // The shared counter, raised once per pass, ends the loops once it exceeds 5.
                    if (!isStopRetry)
                    {
                        while (strContentRetour.IndexOf("could not be initialized") != -1)
                        {
                            strContentRetour = GetPage(url, login, password);

                            if (_countRetry > 5)
                                break;

                            _countRetry++;
                        }
                    }
                }

                // A persistent failure starting from a counter of 0 makes five attempts, and the
                // fifth sets isStopRetry, so "" comes back up the chain. The counter then stays at
                // 5 or more, so later calls get one attempt each until a good read resets it.
                if (isRetry)
                    strContentRetour = GetPage(url, login, password);
            }

            return strContentRetour;
        }

        /// <summary>
        /// Null or empty input returns an empty string.
        /// </summary>
        public static string stripNonValidXMLCharacters(string s)
        {
            var res = new StringBuilder();
            if (!string.IsNullOrEmpty(s))
            {
                // The output is never longer than s, so both the capacity and the maximum capacity
                // can be s.Length.
                res = new StringBuilder(s.Length, s.Length);
                char c;
                // handle the obvious cases, all ASCII control characters are
                // excluded except Tab, LF and CR, which are included 
                var chars = s.ToCharArray();
                for (var i = 0; i < chars.Length; i++)
                {
                    c = chars[i];
                    // A char is 16 bits: a character from 0x10000 to 0x10FFFF is a surrogate pair,
                    // kept whole, and a lone surrogate half (0xD800 to 0xDFFF) is dropped.
                    if (c == 0x9 || c == 0xA || c == 0xD || (c >= 0x20 && c <= 0xD7FF) ||
                        (c >= 0xE000 && c <= 0xFFFD) || char.IsSurrogatePair(s, i) || (i > 0 && char.IsSurrogatePair(s, i - 1)))
                    {
                        // A low surrogate is kept only through the test on i - 1, since at i the
                        // pair test looks at i and i + 1. Characters 0xFFFE, 0xFFFF and controls
                        // such as 0x1 match no test and are dropped.
                        res.Append(c);
                    }
                }
            }

            return res.ToString();
        }

        /// <summary>
        /// Builds an Event with Start and Duration as numeric text and the title copied, so a
        /// tvProgramme can pass through DateStart, DateStop and Compare. ToUniversalTime treats
        /// Unspecified or Local values as local time, and subtraction ignores Kind, so the 1970
        /// date without a Kind still yields UTC seconds.
        /// </summary>
        public static Event ConvertDataRowToEpg(tvProgramme p)
        {
            // Start is in seconds since 1970 (UTC) and Duration in seconds, as the receiver's events.
            var startDate = (p.StartDate.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds;
            // Subtracting startDate turns the stop instant into a length, so 21:00 to 22:30 gives
            // 5400.
            var stopDate = (p.StopDate.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds -
                           startDate;

            // double.ToString uses the current culture. Whole seconds come out as digits only,
            // which Compare's Convert.ToInt64 needs.
            var duration = stopDate.ToString();

            return new Event
            {
                Duration = duration,
                Start = startDate.ToString(),
                Title = p.title
            };
        }

        /// <summary>
        /// Returns null when timers is null or no timer overlaps, and otherwise 0, -1 or 1 as set
        /// below.
        /// </summary>
        public static int? Compare(Event epg, TimerList timers)
        {
            int? res = null;
            if (timers != null)
            {
                foreach (var timer in timers.Timers)
                {
                    // Start, Duration and the timer bounds are seconds held as text, so they are
                    // compared as numbers.
                    var start = Convert.ToInt64(epg.Start);
                    // Convert.ToInt64 accepts only integer text, so a fractional Start or Duration
                    // throws FormatException, while null reads as 0.
                    var end = start + Convert.ToInt64(epg.Duration);
                    // Both bounds are inclusive: for a timer from 100 to 200, an event starting at
                    // 100 and lasting 100 gives 0. An event ending exactly at 100 matches none of
                    // the three tests.
                    if (start >= Convert.ToInt64(timer.TimeBegin) && end <= Convert.ToInt64(timer.TimeEnd))
                    {
                        res = 0;
                    }

                    if (start < Convert.ToInt64(timer.TimeBegin) && end > Convert.ToInt64(timer.TimeBegin))
                    {
                        res = -1;
                    }

                    // An event covering a whole timer passes both this and the -1 test, and 1 wins
                    // because it is set last: a timer from 100 to 200 and an event from 50 to 250
                    // give 1.
                    if (start < Convert.ToInt64(timer.TimeEnd) && end > Convert.ToInt64(timer.TimeEnd))
                    {
                        res = 1;
                    }

                    // The first timer with any overlap ends the search, so later timers are not
                    // checked even if one holds the event fully.
                    if (res != null)
                        break;
                }
            }

            return res;
        }

        /// <summary>
        /// A result of 0 maps to the stronger tint 255,130,130, and -1 or 1 maps to the paler
        /// 255,230,230; a null from Compare stays null.
        /// </summary>
        public static System.Drawing.Color? CompareColor(Event epg, TimerList timers)
        {
            System.Drawing.Color? res = null;
            var val = Compare(epg, timers);
            if (val != null)
            {
                if (val == 0)
                    res = System.Drawing.Color.FromArgb(255, 130, 130);
                else if (val == -1 || val == 1)
                    res = System.Drawing.Color.FromArgb(255, 230, 230);
            }

            return res;
        }

        /// <summary>
        /// Returns the last length characters, or null when param is shorter than length. For
        /// example, Right("abcdef", 2) is "ef" and Right("a", 2) is null. A null param throws, and
        /// so does a negative length, from Substring.
        /// </summary>
        public static string Right(string param, int length)
        {
            string result = null;
            if (param.Length >= length)
                result = param.Substring(param.Length - length, length);

            return result;
        }

        public static string GetStartupPath()
        {
            // CodeBase is a file URI. GetDirectoryName turns it into "file:\C:\..." (or "file:/dir"
            // on Linux) and the prefix is stripped to leave a plain path.
            var fileName = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            if (!string.IsNullOrEmpty(fileName))
                fileName = fileName.Replace("file:\\", "").Replace("file:", "");

            return fileName;
        }

        /// <summary>
        /// Fetches url with GetPage and returns the page as XmlDocument writes it back, or null
        /// when the page is empty. When fetching or parsing throws, it returns an &lt;error&gt;
        /// element holding the escaped message.
        /// </summary>
        public static string GetXml(string url, string userName, string password)
        {
            XmlDocument xmldoc = null;
            try
            {
                var res = GetPage(url, userName, password);
                // Turns character 0x19 into an apostrophe before the strip below, which would
                // otherwise drop it as a control character.
                res = res.Replace('\x19', '\'');
                if (!string.IsNullOrEmpty(res))
                {
                    res = stripNonValidXMLCharacters(res);
                    xmldoc = new XmlDocument();
                    // With no resolver, LoadXml resolves no external DTD or entity that the page
                    // refers to.
                    xmldoc.XmlResolver = null;
                    xmldoc.LoadXml(res);
                }
            }
            catch (Exception err)
            {
                xmldoc = new XmlDocument();
                // SecurityElement.Escape turns <, >, &, quotes and apostrophes into entities, so
                // the message parses as text inside the error element.
                xmldoc.InnerXml = "<error>" + System.Security.SecurityElement.Escape(err.Message) + "</error>";

                _log.Debug("ERROR, don't get xml: " + url + " - " + err.Message);
            }

            if (xmldoc != null)
                return xmldoc.InnerXml;

            return null;
        }

        /// <summary>
        /// Strips diacritics, apostrophes, underscores, hyphens, angle brackets and all whitespace,
        /// then lower-cases with the current culture; for example, "Télé-Ciné 1" gives "telecine1".
        /// </summary>
        public static string GetLogoChannel(string name)
        {
            return RemoveDiacritics(name, true).ToLower();
        }

        public static string RemoveDiacritics(string s, bool removeBlankSpace)
        {
            // FormD splits each accented letter into a base letter plus combining marks, which the
            // loop drops as NonSpacingMark; null input gives an empty string.
            var normalizedString = s?.Normalize(NormalizationForm.FormD) ?? "";
            normalizedString = System.Text.RegularExpressions.Regex.Replace(normalizedString, @"['_\-<>]", "");
            var stringBuilder = new StringBuilder();
            for (var i = 0; i < normalizedString.Length; i++)
            {
                var c = normalizedString[i];
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                {
                    // With removeBlankSpace, each whitespace character is dropped; without it,
                    // every character that is not a mark is kept.
                    if (removeBlankSpace && !string.IsNullOrWhiteSpace(c.ToString()))
                        stringBuilder.Append(c);
                    else if (!removeBlankSpace)
                        stringBuilder.Append(c);
                }
            }

            return stringBuilder.ToString();
        }
    }
}
