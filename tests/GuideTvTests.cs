using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GuideSiteStub;
using GuideTv;
using Xunit;

namespace ZapDreamBox.Tests
{
    /// <summary>
    /// 001_GuideTv's Guide as a caller uses it: Url.txt in the current folder, the listing pages of
    /// the guide site stand-in.
    /// </summary>
    public class GuideTvTests
    {
        /// <summary>
        /// The guide site stand-in on a free port and a current folder holding the shipped Url.txt
        /// pointed at it; the folder is given back after the test.
        /// </summary>
        private sealed class ListingRun : IDisposable
        {
            public readonly int Port = StandIns.FreePort();
            public readonly GuideSite Site;
            private readonly string _folder = Environment.CurrentDirectory;

            public ListingRun()
            {
                Site = new GuideSite(Port);
                Site.Start();
                Environment.CurrentDirectory = StandIns.TempFolder();
                File.WriteAllText("Url.txt", File.ReadAllText(Path.Combine(StandIns.Bin, "Url.txt")).Replace("127.0.0.1:8086", "127.0.0.1:" + Port));
            }

            /// <summary>
            /// The stand-in's programmes of a channel, as Guide reads them: start, stop, title.
            /// </summary>
            public List<Tuple<DateTime, DateTime, string>> Programmes(string channel)
            {
                // Each match takes one programme's start, stop and title for the channel. The
                // greedy .* does not cross lines, so start, stop and channel must share a line,
                // while \s* lets the title follow on the next one.
                return Regex.Matches(Site.Guide("127.0.0.1"), "start=\"([0-9]{14}).*stop=\"([0-9]{14}).*channel=\"" + channel + "\">\\s*<title>([^<]*)")
                    .Cast<Match>().Select(m => Tuple.Create(Time(m.Groups[1].Value), Time(m.Groups[2].Value), m.Groups[3].Value)).ToList();
            }

            private static DateTime Time(string text)
            {
                return DateTime.ParseExact(text, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            }

            public void Dispose()
            {
                // The current folder belongs to the whole process, so it is put back before any
                // other test reads files relative to it.
                Environment.CurrentDirectory = _folder;
                Site.Stop();
            }
        }

        private static string Day(int days, string time)
        {
            // The text form of the Start and End columns: Day(1, "20:50") is tomorrow's date as
            // yyyy/MM/dd, then 20:50.
            return DateTime.Today.AddDays(days).ToString("yyyy/MM/dd ") + time;
        }

        [Fact]
        public void GuideOfAChannelReadsEveryDaysPageAndKeepsWhatIsNotEnded()
        {
            using (var run = new ListingRun())
            {
                var guide = new Guide();
                var messages = new List<string>();
                var loaded = new List<int>();
                guide.EventMessage += messages.Add;
                guide.EventLoadGuideTv += loaded.Add;

                var rows = guide.GetGuideTv("TF1").Tables[0].Rows.Cast<DataRow>().ToList();

                // Days -1 and 3 to 8 have no page on the stand-in: they are skipped, the others kept.
                Assert.Equal(Enumerable.Range(-1, 10), loaded);
                Assert.Equal(Enumerable.Range(-1, 10).Select(d => "TF1 - " + DateTime.Today.AddDays(d).ToString("yyyy-MM-dd")), messages);
                // Only programmes whose stop is at or after now are expected, matching the rows
                // Guide keeps.
                var notEnded = run.Programmes("tf1.guide").Where(p => p.Item2 >= DateTime.Now).ToList();
                Assert.Equal(notEnded.Select(p => p.Item1.ToString("yyyy/MM/dd HH:mm")), rows.Select(r => (string)r["Start"]));
                Assert.Equal(notEnded.Select(p => p.Item3), rows.Select(r => (string)r["Title"]));

                // Tomorrow's evening film, and the late programme that ends the day after.
                var film = rows.Single(r => (string)r["Start"] == Day(1, "20:50"));
                // Duration is in seconds: 20:50 to 23:30 is 160 minutes, so 9600.0. The link is
                // built from the channel and the start as yyyyMMddHHmmss.
                Assert.Equal(new object[] { "TF1", Day(1, "20:50"), Day(1, "23:30"), "Capitaine Courage", "Film", "4",
                    "http://telepoche.guidetele.com/programmes/tf1.guide/" + DateTime.Today.AddDays(1).ToString("yyyyMMdd") + "205000.html", 9600.0, "" }, film.ItemArray);
                var late = rows.Single(r => (string)r["Start"] == Day(1, "23:30"));
                // 23:30 to 01:00 the next day is 90 minutes, or 5400.0 seconds; a programme
                // without a rating gives an empty Star.
                Assert.Equal(new object[] { Day(2, "01:00"), "Les Experts", "Série policière", "", 5400.0 },
                    new[] { late["End"], late["Title"], late["Genre"], late["Star"], late["Duration"] });
                // The day after's slot at that hour holds another programme: each comes back once,
                // on its own day.
                Assert.Equal("Esprits criminels", rows.Single(r => (string)r["Start"] == Day(2, "23:30"))["Title"]);
            }
        }

        [Fact]
        public void GuideOfEveryChannelFetchesARepeatedAddressOnce()
        {
            using (var run = new ListingRun())
            {
                var guide = new Guide();
                var messages = new List<string>();
                var counts = new List<int>();
                var numbers = new List<int>();
                guide.EventMessage += messages.Add;
                guide.EventCurrentTvCount += counts.Add;
                guide.EventNumbersofTv += numbers.Add;

                var rows = guide.GetGuideTvAll().Tables[0].Rows.Cast<DataRow>().ToList();

                // Four channels are announced, but only three progress counts and three channel
                // names come back.
                Assert.Equal(new[] { 4 }, numbers);
                Assert.Equal(new[] { 1, 2, 3 }, counts);
                Assert.Equal(new[] { "TF1", "France 2", "Arte" }, messages.Select(m => m.Split(new[] { " - " }, StringSplitOptions.None)[0]).Distinct());
                // Three channels times ten days (-1 to 8) give one message each, 30 in all.
                Assert.Equal(30, messages.Count);
                Assert.Equal(new[] { "TF1", "France 2", "Arte" }, rows.Select(r => (string)r["Channel"]).Distinct());
                Assert.Equal(run.Programmes("france2.guide").Count(p => p.Item2 >= DateTime.Now), rows.Count(r => (string)r["Channel"] == "France 2"));
            }
        }

        /// <summary>
        /// Runs GetPage in a new application domain: its retry count is shared by the whole process.
        /// </summary>
        private static string FreshGetPage(string url)
        {
            // ApplicationBase points at StandIns.Bin so the new domain loads the GuideTv assembly
            // from there.
            var domain = AppDomain.CreateDomain("GetPage", null, new AppDomainSetup { ApplicationBase = StandIns.Bin });
            try
            {
                domain.SetData("url", url);
                // The callback captures nothing: the address goes in and the page comes out
                // through the domain's data slots, as strings that cross the domain boundary.
                domain.DoCallBack(() => AppDomain.CurrentDomain.SetData("page", GuideTv.Common.GetPage((string)AppDomain.CurrentDomain.GetData("url"))));
                return (string)domain.GetData("page");
            }
            finally
            {
                // Unloading drops the domain, and with it the retry count it used.
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void GetPageRetriesAFailedRequestAndRightCutsTheEnd()
        {
            var listener = new HttpListener();
            var url = $"http://127.0.0.1:{StandIns.FreePort()}/";
            listener.Prefixes.Add(url);
            listener.Start();
            // The first two requests fail, the third is answered.
            var server = Task.Run(() =>
            {
                for (var request = 1; request <= 3; request++)
                {
                    var response = listener.GetContext().Response;
                    // Requests 1 and 2 answer 503 and request 3 answers 200, so "page 3" is only
                    // returned after two retries.
                    response.StatusCode = request < 3 ? 503 : 200;
                    var body = Encoding.UTF8.GetBytes("page " + request);
                    response.OutputStream.Write(body, 0, body.Length);
                    response.Close();
                }
            });
            try
            {
                Assert.Equal("page 3", FreshGetPage(url + "listing.html"));
                // The server loop ends only after its third request, so a finished task shows
                // exactly three requests arrived.
                Assert.True(server.Wait(5000));
            }
            finally
            {
                // Closing in finally frees the port even when an assertion fails.
                listener.Close();
            }
            Assert.Equal("", GuideTv.Common.GetPage(""));
            // Right keeps the last two characters, "ef" of "abcdef"; a string shorter than the
            // count gives null.
            Assert.Equal("ef", GuideTv.Common.Right("abcdef", 2));
            Assert.Null(GuideTv.Common.Right("a", 2));
        }
    }
}
