/*
 * Exercises the library's BusinessLogic client and Common helpers against a local receiver that
 * ReceiverRun starts for each test, plus a local FTP server from FtpRun and a bare HttpListener.
 * Most async tests take their client from the run, call one group of receiver jobs and check both
 * the parsed objects and the State strings "True" or "False" that report success. Pure helpers
 * such as Compare, CompareColor, the name cleaners and the XMLTV conversion are called directly
 * with fixed values. The last test checks that network, authentication and parse failures come
 * back as IsError results, null values or error strings instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Xunit;
using ZapDreamBoxLibrary;

namespace ZapDreamBox.Tests
{
    /// <summary>
    /// The library's receiver jobs, through BusinessLogic and Common, against the receiver stand-in.
    /// </summary>
    public class ReceiverTests
    {
        private const string Favourites = "1:7:1:0:0:0:0:0:0:0:FROM BOUQUET \"userbouquet.favourites.tv\" ORDER BY bouquet";
        /// <summary>
        /// Service references of two channels in the favourites bouquet; they differ only in the
        /// service id field.
        /// </summary>
        private const string Tf1 = "1:0:19:1B1D:802:2:11A0000:0:0:0:";
        private const string France2 = "1:0:19:1B1E:802:2:11A0000:0:0:0:";

        [Fact]
        public async Task ReceiverInformationIsRead()
        {
            using (var run = new ReceiverRun())
            {
                var client = run.Client;
                var about = await client.About();
                Assert.False(about.IsError, about.Error);
                Assert.Equal("dm7080", about.About.Model);
                Assert.Equal("DVB-S2", about.About.TunerInfo.Nim.Type);
                Assert.Equal("1000 GB", about.About.HddInfo.Capacity);
                var device = await client.GetDeviceInfo();
                Assert.Equal(new[] { "Tuner A", "Tuner B" }, device.FrontEnds.Select(f => f.Name));
                Assert.Equal("eth0", device.Network.Interfaces.Single().Name);
                Assert.Equal("5", (await client.Settings()).Settings.Single(s => s.SettingName == "config.recording.margin_before").SettingValue);
                Assert.Equal(new[] { "AutoTimer", "EPGRefresh" }, (await client.GetExternals()).WebifExternals.Select(x => x.Name));
                Assert.Contains(DateTime.Now.Year.ToString(), (await client.GetCurrentTime()).Time);
                Assert.Equal("12.40 dB", (await client.GetSignal()).SnrDb);
                Assert.Equal("/media/hdd/movie/", (await client.GetCurrentLocation()).Location);
                Assert.Equal(new[] { "Film", "Sport" }, (await client.GetTags()).TagList.Select(t => t.Name));
            }
        }

        [Fact]
        public async Task ChannelsAndGuideAreRead()
        {
            using (var run = new ReceiverRun())
            {
                var client = run.Client;
                var bouquets = await client.GetServiceList();
                Assert.Equal(new[] { "Favourites (TV)", "Info" }, bouquets.Services.Select(s => s.ServiceName));
                var services = await client.GetServiceList(bouquets.Services[0].ServiceReference);
                // Asking for the services of the first bouquet reference lists its channels,
                // including the separator entry.
                Assert.Equal(new[] { "TF1 HD", "France 2", "arte", "--- Cinéma ---", "Ciné Frisson" }, services.Services.Select(s => s.ServiceName));

                Assert.Equal("Journal de 20h", (await client.GetEventListNow(Tf1)).Events.Single().Title);
                Assert.Equal("Le Grand Film", (await client.GetEventListNext(Tf1)).Events.Single().Title);
                // Search ignores case on accented letters as well, since "CINÉMA" finds "Cinéma
                // d'auteur" and "grand" finds "Le Grand Film".
                Assert.Equal("Cinéma d'auteur", (await client.Search("CINÉMA")).Events.Single().Title);
                Assert.Equal("Le Grand Film", (await client.Search("grand")).Events.Single().Title);

                var tf1 = services.Services[0];
                tf1.Events = (await client.GetEventList(Tf1)).Events;
                Assert.Equal(3, tf1.Events.Count);
                Assert.False(tf1.IsEventEmpty());
                var now = tf1.Events[0];
                // CurrentEventTitle formats the running event as start and stop times, then two
                // spaces, a dash and two spaces before the title.
                Assert.Equal($"{now.DateStart:HH:mm} - {now.DateStop:HH:mm}  -  Journal de 20h", tf1.CurrentEventTitle());
                tf1.Events = tf1.Events.Skip(1).ToList();
                // After the first event is dropped, two events remain, yet IsEventEmpty reports
                // true and the title is empty. So these helpers look at the event running now, not
                // at the list's length.
                Assert.True(tf1.IsEventEmpty());
                Assert.Equal("", tf1.CurrentEventTitle());

                Assert.Equal("TF1 HD", (await client.GetSubServiceList()).Services.Single().ServiceName);
                var current = await client.GetCurrent();
                Assert.Equal(Tf1, current.ServiceInfo.ServiceReference);
                Assert.Equal(new[] { "Journal de 20h", "Le Grand Film" }, current.EventLists.Single().Events.Select(e => e.Title));
            }
        }

        [Fact]
        public async Task TimersAreAddedComparedAndDeleted()
        {
            using (var run = new ReceiverRun())
            {
                var client = run.Client;
                // Falls back to the current event when the receiver reports no next one for France
                // 2.
                var ev = (await client.GetEventListNext(France2)).Events.SingleOrDefault() ?? (await client.GetEventListNow(France2)).Events.Single();
                // The margins are given in minutes. Worked through: 5 and 10 become 300 and 600
                // seconds, taken off the start and added after start plus duration, as the two
                // checks below assert.
                Assert.Equal("True", (await client.AddTimer(ev, 5, 10)).State);

                var timer = (await client.GetTimerList()).Timers.Single(t => t.Name == ev.Title);
                var start = long.Parse(ev.Start);
                Assert.Equal((start - 300).ToString(), timer.TimeBegin);
                Assert.Equal((start + long.Parse(ev.Duration) + 600).ToString(), timer.TimeEnd);
                Assert.Equal("France 2", timer.ServiceName);

                // An unknown service reference makes the receiver refuse the timer, and the client
                // reports this as State "False" instead of throwing.
                Assert.Equal("False", (await client.AddTimer("1:0:0:0:0:0:0:0:0:0:", "1", 2, "x", "")).State);
                Assert.Equal("True", (await client.DeleteTimer(timer.ServiceReference, timer.TimeBegin, timer.TimeEnd)).State);
                Assert.DoesNotContain((await client.GetTimerList()).Timers, t => t.Name == ev.Title);
                // Deleting the same timer a second time finds nothing to delete, so the State is
                // "False".
                Assert.Equal("False", (await client.DeleteTimer(timer.ServiceReference, timer.TimeBegin, timer.TimeEnd)).State);
            }
        }

        [Fact]
        public void CompareTellsInsideOverlapsAndAway()
        {
            // A single timer running 3600 seconds, from 1797200000 to 1797203600.
            var timers = new TimerList { Timers = new List<Timer> { new Timer { TimeBegin = "1797200000", TimeEnd = "1797203600" } } };
            Func<long, long, int?> compare = (start, duration) =>
                Common.Compare(new Event { Start = start.ToString(), Duration = duration.ToString() }, timers);

            // An event from 1797200600 to 1797202400 lies wholly inside the timer, so Compare
            // gives 0.
            Assert.Equal(0, compare(1797200600, 1800));
            // An event from 1797199000 to 1797200800 starts before the timer and overlaps its
            // start, so Compare gives -1.
            Assert.Equal(-1, compare(1797199000, 1800));
            // An event from 1797203000 to 1797204800 overlaps the timer's end, so Compare gives 1.
            // An event after the timer gives null, and so does a null timer list.
            Assert.Equal(1, compare(1797203000, 1800));
            Assert.Null(compare(1797210000, 1800));
            Assert.Null(Common.Compare(new Event { Start = "1", Duration = "1" }, null));

            var inside = new Event { Start = "1797200600", Duration = "1800" };
            // CompareColor maps an event inside a timer to the stronger red and an overlap to the
            // paler red, and it returns null when there is no overlap.
            Assert.Equal(System.Drawing.Color.FromArgb(255, 130, 130), Common.CompareColor(inside, timers));
            Assert.Equal(System.Drawing.Color.FromArgb(255, 230, 230), Common.CompareColor(new Event { Start = "1797203000", Duration = "1800" }, timers));
            Assert.Null(Common.CompareColor(new Event { Start = "1797210000", Duration = "60" }, timers));
        }

        [Fact]
        public async Task RemoteControlChangesTheReceiver()
        {
            using (var run = new ReceiverRun())
            {
                var client = run.Client;
                Assert.Equal("True", (await client.Zap(France2)).State);
                Assert.Equal("France 2", (await client.GetCurrent()).ServiceInfo.ServiceName);
                // A failed zap reports "False" and leaves the current service unchanged.
                Assert.Equal("False", (await client.Zap("1:0:0:0:0:0:0:0:0:0:")).State);
                Assert.Equal("France 2", (await client.GetCurrent()).ServiceInfo.ServiceName);

                Assert.Equal("True", (await client.SendMessage("Bonjour", EnumMessageType.Info, 5)).State);
                var command = await client.SendCommand(EnumCommandKeys.Ok);
                Assert.Equal("True", command.Result);
                Assert.Contains("352", command.ResultText);

                // "set30" sets an absolute level, "up" raises it by 5 on this receiver, and "mute"
                // leaves the level at 35, as the later "state" query shows.
                Assert.Equal("30", (await client.SetVolume("set30")).Current);
                Assert.Equal("35", (await client.SetVolume("up")).Current);
                Assert.Equal("True", (await client.SetVolume("mute")).IsMuted);
                Assert.Equal("35", (await client.SetVolume("state")).Current);

                // ToggleStandBy is sent while awake, right after WakeUp, so it switches the
                // receiver back to standby.
                Assert.Equal("True", (await client.SetPowerState(EnumPowerState.StandBy)).InstandBy);
                Assert.Equal("False", (await client.SetPowerState(EnumPowerState.WakeUp)).InstandBy);
                Assert.Equal("True", (await client.SetPowerState(EnumPowerState.ToggleStandBy)).InstandBy);

                // Selecting track 1 makes the second track active, as the Active flags below show.
                Assert.Equal("Success", await client.SetAudioTrack(1));
                var tracks = (await client.GetCurrentAudioTracks()).AudioTracks;
                Assert.Equal(new[] { "False", "True" }, tracks.Select(t => t.Active));
                Assert.Equal("English", tracks[1].Description);

                // The pid reply has several lines; only the last one carries the e2pid element
                // with the number.
                Assert.Matches("^<e2pid>[0-9]+</e2pid>$", (await client.GetPid()).Split('\n').Last());
            }
        }

        [Fact]
        public async Task GrabReturnsAnImageOfTheAskedWidth()
        {
            using (var run = new ReceiverRun())
            {
                var image = await run.Client.Grab(480, ImageFormat.Jpg, ImageMode.Video);
                Assert.Equal(480, image.Width);
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg, image.RawFormat);
                // The sampled pixel's blue value is checked within a range rather than exactly, so
                // JPEG compression changes cannot make the test fail.
                Assert.InRange(((System.Drawing.Bitmap)image).GetPixel(5, 5).B, 160, 200);
            }
        }

        [Fact]
        public async Task RecordingsAreListedAndDeleted()
        {
            using (var run = new ReceiverRun())
            {
                var movies = (await run.Client.GetMovieList()).Movies;
                // Movies are listed with their sizes in the order of their start dates, and every
                // start lies in the past.
                Assert.Equal(new[] { "2.00 GB", "5.00 GB" }, movies.Select(m => m.Size));
                Assert.True(movies[0].DateStart < movies[1].DateStart && movies[1].DateStart < DateTime.Now);
                using (new Zone("America/New_York"))
                {
                    // DateStart must equal the movie's Unix time converted to local time while the
                    // New York zone is in effect.
                    Assert.Equal(movies.Select(m => DateTimeOffset.FromUnixTimeSeconds(long.Parse(m.Time)).LocalDateTime), movies.Select(m => m.DateStart));
                }
                Assert.Equal("True", (await run.Client.DeleteMovie(movies[0].ServiceReference)).State);
                Assert.Equal("Le Film", (await run.Client.GetMovieList()).Movies.Single().Title);
                // The same recording cannot be deleted twice; the second call reports "False".
                Assert.Equal("False", (await run.Client.DeleteMovie(movies[0].ServiceReference)).State);
            }
        }

        [Fact]
        public void ReceiverFilesAreListedDownloadedAndDeletedByFtp()
        {
            using (var ftp = new FtpRun())
            {
                // A default credential is enough here; the FTP calls are given a complete address
                // each time.
                var client = new BusinessLogic(new DreamBoxCredential());
                var files = client.GetListFilesByFtp("ftp://127.0.0.1/etc/enigma2/");
                Assert.Equal(new[] { "bouquets.tv", "settings", "userbouquet.favourites.tv" }, files.OrderBy(f => f));

                // DownloadFileByFtp writes into a relative data folder, so the current directory
                // is moved to a temporary folder. The finally block restores it because the
                // setting holds for the whole process and other tests depend on it.
                var previous = Environment.CurrentDirectory;
                Environment.CurrentDirectory = StandIns.TempFolder();
                try
                {
                    Directory.CreateDirectory("data");
                    client.DownloadFileByFtp("ftp://127.0.0.1/etc/enigma2/", "bouquets.tv");
                    Assert.Equal(File.ReadAllText(Path.Combine(ftp.Folder, "etc/enigma2/bouquets.tv")), File.ReadAllText("data/bouquets.tv"));
                    // A name that climbs out with "../" must not produce a settings file beside
                    // the data folder.
                    client.DownloadFileByFtp("ftp://127.0.0.1/etc/enigma2/", "../settings");
                    Assert.False(File.Exists("settings"));
                }
                finally
                {
                    Environment.CurrentDirectory = previous;
                }

                // The deleted recording disappears from the server's folder, and the other
                // recording stays.
                Assert.True(client.DeleteFileByFtp("/media/hdd/movie/20261201_2030_arte_Documentaire.ts"));
                Assert.Equal(new[] { "20261205_2100_TF1_HD_Le_Film.ts" }, Directory.GetFiles(Path.Combine(ftp.Folder, "media/hdd/movie")).Select(Path.GetFileName));
            }
        }

        [Fact]
        public void CommonHelpersCleanNamesAndConvert()
        {
            // Control characters are removed while tab is kept, and null gives an empty string.
            Assert.Equal("a\tb", Common.stripNonValidXMLCharacters("a\u0001\tb\u0019"));
            Assert.Equal("", Common.stripNonValidXMLCharacters(null));
            // RemoveDiacritics drops accents and the hyphen but keeps the space; GetLogoChannel
            // also lowercases and removes the space. Logos is looked up by the name cleaned this
            // way.
            Assert.Equal("TeleCine 1", Common.RemoveDiacritics("Télé-Ciné 1", false));
            Assert.Equal("telecine1", Common.GetLogoChannel("Télé-Ciné 1"));

            var logos = new Logos { new Logo(null, "tf1hd", "/logos/TF1 HD.png", 0), new Logo(null, "cinefrisson", "/logos/cine.png", 1) };
            // "Ciné Frisson" is cleaned to cinefrisson and finds the logo with index 1; a name
            // with no logo gives null.
            Assert.Equal(1, logos["Ciné Frisson"].ImageIndex);
            Assert.Null(logos["arte"]);

            var programme = new tvProgramme { title = "Le Film", start = "20261214203000 +0000", stop = "20261214221500 +0000" };
            var ev = Common.ConvertDataRowToEpg(programme);
            Assert.Equal("Le Film", ev.Title);
            // Start is the Unix time of the UTC start. Duration is stop minus start, so 20:30 to
            // 22:15 makes 105 minutes, or 6300 seconds.
            Assert.Equal("1797280200", ev.Start);
            Assert.Equal("6300", ev.Duration);
            // West of UTC, local midnight is still the day before in UTC.
            using (new Zone("America/New_York"))
            {
                // In that zone DateStart, DateStop and a timer's DateStart must all match the
                // programme's own parsed dates.
                Assert.Equal(programme.StartDate, ev.DateStart);
                Assert.Equal(programme.StopDate, ev.DateStop);
                Assert.Equal(programme.StartDate, new Timer { TimeBegin = ev.Start }.DateStart);
            }

            var channels = new Channels { new Channel { Name = "arte", BouquetName = "Favourites (TV)", Reference = "1:0:1:2137", ProgramTitle = "Documentaire" } };
            var row = channels.ToDataSet.Tables["Data"].Rows[0];
            // ToDataSet builds a table named Data whose columns run in the order name, bouquet,
            // reference, programme title.
            Assert.Equal(new object[] { "arte", "Favourites (TV)", "1:0:1:2137", "Documentaire" }, row.ItemArray);
        }

        [Fact]
        public async Task FailuresAreReportedNotThrown()
        {
            // Nothing listens on this port, so each call fails on the connection itself.
            var closed = new BusinessLogic(new DreamBoxCredential { Port = StandIns.FreePort() });
            var about = await closed.About();
            Assert.True(about.IsError);
            Assert.Null(about.About);
            // SetAudioTrack reports failure as a string starting with "Error", and Grab returns
            // null.
            Assert.StartsWith("Error", await closed.SetAudioTrack(1));
            Assert.Null(await closed.Grab());

            using (var run = new ReceiverRun())
            {
                // A wrong password gets HTTP 401 from the receiver, and the status code appears in
                // the Error text.
                var refused = await new BusinessLogic(new DreamBoxCredential { Port = run.Credential.Port, Password = "wrong" }).GetTimerList();
                Assert.True(refused.IsError);
                Assert.Contains("401", refused.Error);
                var refusedTime = await new BusinessLogic(new DreamBoxCredential { Port = run.Credential.Port, Password = "wrong" }).GetCurrentTime();
                Assert.True(refusedTime.IsError);

                var url = $"http://127.0.0.1:{run.Credential.Port}/web/about";
                Assert.Contains("<e2model>dm7080</e2model>", Common.GetXml(url, "root", "dreambox"));
                // GetXml returns the failure as text starting with an error element instead of
                // throwing.
                Assert.StartsWith("<error>", Common.GetXml(url, "root", "wrong"));
            }

            var html = new HttpListener();
            var port = StandIns.FreePort();
            html.Prefixes.Add($"http://127.0.0.1:{port}/");
            html.Start();
            // Answers exactly one request with an HTML page, so the service list reply cannot be
            // parsed as XML.
            var serving = Task.Run(() =>
            {
                var context = html.GetContext();
                var body = System.Text.Encoding.UTF8.GetBytes("<html><body>It works</body></html>");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });
            var notXml = new BusinessLogic(new DreamBoxCredential { Port = port });
            var services = await notXml.GetServiceList();
            Assert.True(services.IsError);
            Assert.Null(services.Services);
            // Waits for the request to be served before the listener is closed, so the listener is
            // not closed while it is still writing the page.
            await serving;
            html.Close();
        }
    }
}
