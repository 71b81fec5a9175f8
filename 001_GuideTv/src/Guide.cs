/*
 * Builds a TV listings table by reading a list of channel pages from Url.txt, downloading each
 * channel's page for each of ten days, and scraping the program cells with regular expressions.
 * Guide loads the URL list when it is constructed. GetGuideTv fetches and parses one channel, and
 * GetGuideTvAll calls it once per distinct URL and merges the results into one dataset. Progress
 * reaches callers only through events: the total count, the current channel index, per-day
 * messages and day numbers. A fetch that throws is turned into messages, so one bad day does not
 * stop the remaining days.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;

namespace GuideTv
{
    public class Guide
    {
        /// <summary>
        /// Receives the day offset (-1 to 8) from GetGuideTv, or the 1-based count of channels done
        /// from GetGuideTvAll.
        /// </summary>
        public delegate void DelegateLoadGuideTv(Int32 count);
        public delegate void DelegateMessage(String msg);
        public delegate void DelegateNumbersOfTv(Int32 count);
        #region Events
        public event DelegateLoadGuideTv EventLoadGuideTv;
        public event DelegateMessage EventMessage;
        /// <summary>
        /// Raised once per GetGuideTvAll call with the row count of Url.txt, duplicate URLs
        /// included, so the current-count event may stop below it.
        /// </summary>
        public event DelegateNumbersOfTv EventNumbersofTv;
        public event DelegateLoadGuideTv EventCurrentTvCount;
        #endregion
        #region Declarations
        /// <summary>
        /// Rows read from Url.txt; the code reads a Channel and a Url column from the first table.
        /// </summary>
        DataSet _dataUrl = null;
        /// <summary>
        /// Rebuilt from scratch by every GetGuideTv call, so each call's output replaces the
        /// previous one.
        /// </summary>
        DataSet _dataOutput = null;
        #endregion


        #region Methods
        public Guide()
        {
            Init();
        }
        public void Init()
        {
            _dataUrl = new DataSet();
            // ReadSchema expects the file to be XML with an inline schema despite its extension; a
            // missing or malformed file throws from the constructor.
            _dataUrl.ReadXml(System.IO.Path.Combine(Environment.CurrentDirectory, "Url.txt"), XmlReadMode.ReadSchema);
        }

        /// <summary>
        /// Get all T.V guide importable.
        /// </summary>
        /// <returns>A dataset with all T.V guide importable.</returns>
        public DataSet GetGuideTvAll()
        {
            List<string> channels = new List<string>();
            DataSet tempDataSet = null;
            if (EventNumbersofTv != null) { EventNumbersofTv(_dataUrl.Tables[0].Rows.Count); }
            Int32 currentTvCount = 1;

            foreach (DataRow dr in _dataUrl.Tables[0].Rows)
            {
                DataSet datatemp = null;
                // Rows are skipped when their Url was already handled, but GetGuideTv selects
                // every row with the same Channel name, so all of that channel's URLs are still
                // read.
                if (!(channels.Exists(delegate(String p1) { return p1.Equals(dr["Url"].ToString()); })))
                {
                    datatemp = GetGuideTv(dr["Channel"].ToString());
                    if (tempDataSet == null)
                    {
                        // Clone copies only the schema, so the first channel's table shape defines
                        // the merged table.
                        tempDataSet = datatemp.Clone();
                    }
                    foreach (DataRow d in datatemp.Tables[0].Rows)
                    {
                        tempDataSet.Tables[0].Rows.Add(d.ItemArray);
                    }
                    channels.Add(dr["Url"].ToString());

                    if (EventCurrentTvCount != null) { EventCurrentTvCount(currentTvCount); }
                    currentTvCount++;
                }
            }         
            // Null when Url.txt has no rows.
            return tempDataSet;
        }
        /// <summary>
        /// Get the T.V guide for a channels.
        /// </summary>
        /// <param name="channelName">The channel name.</param>
        /// <returns>T.V guide by channel.</returns>
        public DataSet GetGuideTv(string channelName)
        {
            if (_dataUrl != null)
            {
                String start = null, end = null, title = null, genre = null, star = null, url = null;
                Double duration = 0;
                List<string> starts = new List<string>();
                _dataOutput = new DataSet();
                DataTable dt = new DataTable("Data");
                dt.Columns.Add("Channel", typeof(String));
                dt.Columns.Add("Start", typeof(String));
                dt.Columns.Add("End", typeof(String));
                dt.Columns.Add("Title", typeof(String));
                dt.Columns.Add("Genre", typeof(String));
                dt.Columns.Add("Star", typeof(String));
                dt.Columns.Add("Url", typeof(String));
                dt.Columns.Add("Duration", typeof(Double));
                dt.Columns.Add("Reference", typeof(String));
                _dataOutput.Tables.Add(dt);

                // Doubling single quotes keeps the name valid inside the filter expression; a null
                // name is matched as empty.
                foreach (DataRow dr in _dataUrl.Tables[0].Select("Channel = '" + (channelName ?? "").Replace("'", "''") + "'"))
                {
                    // Offsets -1 through 8 cover yesterday up to eight days ahead, giving ten
                    // pages per row.
                    for (Int32 days = -1; days < 9; days++)
                    {
                        DateTime current = DateTime.Now;
                        DateTime endTime = DateTime.MinValue;
                        
                        // Midnight of today, later shifted by the day offset; every start and end
                        // time is built from it.
                        DateTime currentDate = new DateTime(current.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                        currentDate = currentDate.AddDays(days);
                        if (EventMessage != null) { EventMessage(dr["Channel"] + " - " + currentDate.ToString("yyyy-MM-dd")); }

                        string urlPage = dr["url"].ToString(); 
                        // The URL template holds the literal text yyyy-MM-dd, replaced by the date
                        // being fetched.
                        urlPage = urlPage.Replace("yyyy-MM-dd", currentDate.ToString("yyyy-MM-dd"));

                        string temp = null;
                        try
                        {
                            temp = Common.GetPage(urlPage);
                        }
                        catch (Exception ex)
                        {
                            if (EventMessage != null)
                            {
                                EventMessage(dr["Channel"] + " - " + currentDate.ToString("yyyy-MM-dd") + " - " + ex.Message);
                                EventMessage("Sometimes the web site http://telepoche.guidetele.com is down or inaccessible , check it on your browser.");
                            }
                            temp = null;
                        }

                        // An empty page skips parsing, but the day event below is still raised.
                        if (!String.IsNullOrEmpty(temp))
                        {
                            // Each match is one program cell: a td whose class starts with
                            // "program", taken lazily up to its first closing td.
                            Regex rex = new Regex(@"<td class=""program.*?>(.|\n)*?</td>");
                            MatchCollection resultRex = rex.Matches(temp);

                            foreach (Match resultProgram in resultRex)
                            {
                                // Matches a time range such as 20h45-22h30, with five characters
                                // on each side.
                                rex = new Regex(@"[0-9hH\-]{5}-[0-9hH\-]{5}");
                                Match resultTime = rex.Match(resultProgram.Value);
                                if (resultTime != null)
                                {
                                    if (resultTime.Value.IndexOf('-') != -1)
                                    {
                                        String[] timesTemp = resultTime.Value.Split('-');
                                        start = timesTemp[0].Replace("h", ":");
                                        end = timesTemp[1].Replace("h", ":");
                                        DateTime currentStart = DateTime.Parse(start);
                                        // With the example, 20h45 becomes 20:45 and the start is
                                        // currentDate plus 1245 minutes.
                                        DateTime startTime = currentDate.AddMinutes(currentStart.Hour * 60).AddMinutes(currentStart.Minute);
                                        start = startTime.ToString("yyyy/MM/dd HH:mm");
                                        DateTime currentEnd = DateTime.Parse(end);

                                        // Only hours are compared: 23h30-01h15 gives 23 > 1, so
                                        // the end falls on the next day and the duration is 6300
                                        // seconds, as it is for 20h45-22h30 on the same day.
                                        if (currentStart.Hour > currentEnd.Hour)
                                        {
                                            endTime = currentDate.AddDays(1).AddMinutes(currentEnd.Hour * 60).AddMinutes(currentEnd.Minute);
                                        }
                                        else
                                        {
                                            endTime = currentDate.AddMinutes(currentEnd.Hour * 60).AddMinutes(currentEnd.Minute);
                                        }
                                        end = endTime.ToString("yyyy/MM/dd HH:mm");

                                        TimeSpan time = TimeSpan.FromTicks((endTime.Ticks - startTime.Ticks));
                                        duration = time.TotalSeconds;
                                    }
                                }
                                // The title is the last quoted argument of the showmenu call, with
                                // backslashes stripped.
                                rex = new Regex(@"showmenu\('.*,'(.*)'\)");
                                resultTime = rex.Match(resultProgram.Value);
                                if (resultTime != null)
                                {
                                    title = resultTime.Groups[1].Value.Replace(@"\", "");
                                }
                                // Cells containing "Showview" carry extra markup, so that pattern
                                // stops the genre at the first '<'.
                                if (resultProgram.Value.IndexOf("Showview") == -1)
                                {
                                    rex = new Regex(@"showmenu\('.*;(.*)','.*'\)");
                                }
                                else
                                {
                                    rex = new Regex(@"showmenu\('.*;(.*)<.*;.*','.*'\)");
                                }
                                resultTime = rex.Match(resultProgram.Value);
                                if (resultTime != null)
                                {
                                    genre = resultTime.Groups[1].Value;
                                }
                                // The digit before "e.gif" is the star value; it is empty when no
                                // such image is present.
                                rex = new Regex(@"[0-9]e.gif");
                                resultTime = rex.Match(resultProgram.Value);
                                if (resultTime != null)
                                {
                                    star = resultTime.Value.Replace("e.gif", "");
                                }
                                // Takes the relative /programmes link up to a quote followed by a
                                // space and makes it absolute.
                                rex = new Regex(@"(/programmes.*)"" ");
                                resultTime = rex.Match(resultProgram.Value);
                                if (resultTime != null)
                                {
                                    url = @"http://telepoche.guidetele.com"+resultTime.Groups[1].Value;
                                }
                                // Keeps only programs that have not yet ended at the time of the
                                // run.
                                if (DateTime.Now.CompareTo(endTime) <= 0)
                                {
                                    // A start time already stored for this call is dropped, across
                                    // all days and all of the channel's URLs.
                                    if (!(starts.Exists(delegate(String p1) { return p1.Equals(start); })))
                                    {
                                        DataRow row = _dataOutput.Tables[0].NewRow();
                                        row[0] = dr["Channel"];
                                        row[1] = start;
                                        row[2] = end;
                                        row[3] = title;
                                        row[4] = genre;
                                        row[5] = star;
                                        row[6] = url;
                                        row[7] = duration;
                                        // Reference is always left empty here.
                                        row[8] = "";
                                        _dataOutput.Tables[0].Rows.Add(row);
                                        starts.Add(start);
                                    }
                                }
                            }
                        }                                        
                        if (EventLoadGuideTv != null) { EventLoadGuideTv(days); }
                    }
                }
            }
            // Start strings use yyyy/MM/dd HH:mm, so sorting them as text puts them in time order;
            // the rows are copied in that order into a table with the same schema.
            DataSet result = _dataOutput.Clone();
            foreach (DataRow dr in _dataOutput.Tables[0].Select("", "Start"))
            {
                result.Tables[0].Rows.Add(dr.ItemArray);
            }
            return result;
        }
        #endregion
    }
}
