using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using GuideSiteStub;
using Newtonsoft.Json.Linq;
using Xunit;
using ZapDreamBoxLibrary;
using ZapDreamBoxLibrary.DataObject;

namespace ZapDreamBox.Tests
{
    /// <summary>
    /// The guide window, driven as a user drives it, against the receiver and guide site stand-ins.
    /// </summary>
    public class GuideWindowTests
    {
        /// <summary>
        /// Receiver channel names the guide can match, in the order the channel combo lists them
        /// after "Tous". LCP is last because it matches only through the unknown-channel file, so a
        /// run that leaves LCP aside expects only the first five.
        /// </summary>
        private static readonly string[] Matched = { "TF1 HD", "France 2", "arte", "Ciné Frisson", "L'Équipe", "LCP" };

        /// <summary>
        /// The two stand-ins, the program folder, and the guide window once opened.
        /// </summary>
        internal sealed class GuideRun : IDisposable
        {
            public readonly ReceiverRun Receiver = new ReceiverRun();
            public readonly ProgramFolder Folder = new ProgramFolder();
            /// <summary>
            /// Host and port of the guide site, on a port from StandIns.FreePort. The constructor
            /// parses the port back out for GuideSite, the same text is passed to Guide, and the
            /// download test builds its second address from it.
            /// </summary>
            public readonly string Site = "127.0.0.1:" + StandIns.FreePort();
            private readonly GuideSite _site;
            public frmAllEPG Form;

            /// <summary>
            /// With guideFile false no Complet.xml is written, so opening the window has to
            /// download one. With unknownChannelFile false LCP has no match, and the match dialog
            /// opens for it.
            /// </summary>
            public GuideRun(bool guideFile = true, bool unknownChannelFile = true)
            {
                _site = new GuideSite(int.Parse(Site.Split(':')[1]));
                _site.Start();
                if (guideFile)
                {
                    WriteGuide(0);
                }
                if (unknownChannelFile)
                {
                    // One receiver name and one guide display name a line, split by ';': LCP is
                    // paired with La Chaîne Parlementaire. The file goes into the program's
                    // startup folder, not the data folder.
                    File.WriteAllText(Path.Combine(Application.StartupPath, "GuideTv_UnknowChannel.txt"), "LCP;La Chaîne Parlementaire\n");
                }
            }

            /// <summary>
            /// data/Complet.xml as a download leaves it, moved by days.
            /// </summary>
            public void WriteGuide(int days)
            {
                // Drops the DOCTYPE, since the download test expects a downloaded Complet.xml to
                // hold no xmltv.dtd.
                var guide = _site.Guide(Site).Replace("<!DOCTYPE tv SYSTEM \"xmltv.dtd\">", "");
                // Dates are moved in two passes. First every yyyyMM of today becomes that of
                // today+days. Then, for each of the three days, a quote followed by the shifted
                // day's month and the original day number becomes the shifted yyyyMMdd. With days
                // 0 every Replace writes back what it found. With days -5, programmes of today to
                // today+2 land on today-5 to today-3, which the window treats as too old.
                guide = guide.Replace(DateTime.Today.ToString("yyyyMM"), DateTime.Today.AddDays(days).ToString("yyyyMM"));
                for (var day = 0; day < 3; day++)
                {
                    guide = guide.Replace("\"" + DateTime.Today.AddDays(days).AddDays(day).ToString("yyyyMM") + DateTime.Today.AddDays(day).ToString("dd"),
                        "\"" + DateTime.Today.AddDays(days + day).ToString("yyyyMMdd"));
                }
                // The window reads its guide from this path, and the download test checks the same
                // file.
                File.WriteAllText(Path.Combine(ProgramFolder.Data, "Complet.xml"), guide);
            }

            public frmAllEPG Open()
            {
                // GetChannels is a non-public static method reached by reflection. Result blocks
                // until the receiver has answered, so the window is built with a list that has
                // already been fetched.
                var getChannels = typeof(frmAllEPG).Assembly.GetType("ZapDreamBox.Program").GetMethod("GetChannels", BindingFlags.NonPublic | BindingFlags.Static);
                var channels = ((Task<ServiceList>)getChannels.Invoke(null, new object[] { Receiver.Credential })).Result;
                Form = Ui.Show(() => new frmAllEPG(channels, Receiver.Credential, TranslateTool.GetTranslations("English"), new Logos()));
                return Form;
            }

            public T Control<T>(string name)
            {
                return Ui.Control<T>(Form, name);
            }

            /// <summary>
            /// Read anew on each use, so the waits that poll it see each change.
            /// </summary>
            public string Status => Ui.On(Form, () => Control<ToolStripStatusLabel>("statusLabel").Text);

            /// <summary>
            /// Runs action on the window's thread and waits until the list is filled again.
            /// </summary>
            public List<string[]> Do(Action action)
            {
                Ui.On(Form, () => Control<ToolStripStatusLabel>("statusLabel").Text = "");
                Ui.On(Form, action);
                return Loaded();
            }

            /// <summary>
            /// Returns the rows read after both waits, not the ones present when the wait began.
            /// </summary>
            public List<string[]> Loaded()
            {
                Ui.WaitFor(() => Status.EndsWith("programs found."));
                Ui.Settle(() => Status + Rows().Count + Ui.On(Form, () => Control<ComboBox>("combChannels").Items.Count));
                return Rows();
            }

            public List<string[]> Rows()
            {
                // One string array per list row, one text per column. The tests read column 0 as
                // the date and time span, 1 as the channel name and 2 as the title.
                return Ui.On(Form, () => Control<ListView>("listEPG").Items.Cast<ListViewItem>()
                    .Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToList());
            }

            /// <summary>
            /// Two steps, each waited out by Do: the day part is set to All, then the date to noon
            /// of the given day. Only the rows after the second reload are returned.
            /// </summary>
            public List<string[]> ShowAllDay(DateTime day)
            {
                Do(() => Control<ComboBox>("combDayPart").SelectedItem = "All");
                return Do(() => Control<DateTimePicker>("dtPicker").Value = day.AddHours(12));
            }

            /// <summary>
            /// The window goes first, and only when one was opened; then the site, the program
            /// folder and the receiver.
            /// </summary>
            public void Dispose()
            {
                if (Form != null)
                {
                    Ui.Exit();
                }
                _site.Stop();
                Folder.Dispose();
                Receiver.Dispose();
            }
        }

        /// <summary>
        /// Names of every combo entry, including the leading "Tous".
        /// </summary>
        private static string[] ComboNames(GuideRun run)
        {
            return Ui.On(run.Form, () => run.Control<ComboBox>("combChannels").Items.Cast<ComboBoxItem>().Select(i => i.Name).ToArray());
        }

        [Fact]
        public void LoadMatchesTheReceiversChannelsToTheGuide()
        {
            using (var run = new GuideRun())
            {
                run.Open();
                run.Loaded();

                // Every receiver channel found a match, so the combo holds "Tous" and all six
                // names.
                Assert.Equal(new[] { "Tous" }.Concat(Matched), ComboNames(run));
                var references = JArray.Parse(File.ReadAllText(Path.Combine(ProgramFolder.Data, "ChannelReferences.json")));
                Assert.Equal(Matched, references.Select(r => (string)r["Service"]["ServiceName"]));
                // ChannelReferences.json pairs each receiver name with the guide name it matched.
                // Ciné Frisson goes to Ciné Frisson HD, L'Équipe to L'Equipe, and LCP to the name
                // given in the unknown-channel file.
                Assert.Equal(new[] { "TF1", "France-2", "ARTE", "Ciné Frisson HD", "L'Equipe", "La Chaîne Parlementaire" }, references.Select(r => (string)r["XmlTvChannel"]["displayname"]));
                // No channel was set aside, so the dont-care file holds an empty array.
                Assert.Empty(JArray.Parse(File.ReadAllText(Path.Combine(ProgramFolder.Data, "DontCareChannel.json"))));

                var picker = run.Control<DateTimePicker>("dtPicker");
                // MinDate is compared after conversion to UTC, MaxDate as it stands. The picker
                // spans today 06:30 to 23:59 two days on, the three days WriteGuide dates.
                Assert.Equal(DateTime.Today.AddHours(6.5), Ui.On(run.Form, () => picker.MinDate).ToUniversalTime());
                Assert.Equal(DateTime.Today.AddDays(2).AddHours(23).AddMinutes(59), Ui.On(run.Form, () => picker.MaxDate));

                var rows = run.ShowAllDay(DateTime.Today);
                Assert.Equal(new[] { "Téléshopping", "Le Journal de 13h", "Le Pêcheur d'Islande", "Les Experts" }, rows.Select(r => r[2]));
                Assert.All(rows, r => Assert.Equal("TF1", r[1]));
            }
        }

        [Fact]
        public void MatchDialogPlacesAnUnknownChannelOrLeavesItForGood()
        {
            // Without the unknown-channel file LCP has no match, so opening the window brings up
            // the match dialog for it.
            using (var run = new GuideRun(unknownChannelFile: false))
            {
                run.Open();
                var dialog = Ui.Form<frmChannelReference>();
                Assert.Equal("LCP", Ui.On(dialog, () => Ui.Control<Label>(dialog, "lblChannel").Text));
                Ui.On(dialog, () =>
                {
                    var list = Ui.Control<ListBox>(dialog, "listChannels");
                    // Choosing the guide channel with id lcp.guide puts LCP in the combo once the
                    // load ends.
                    list.SelectedItem = list.Items.Cast<tvChannel>().Single(c => c.id == "lcp.guide");
                    Ui.Control<Button>(dialog, "btnOk").PerformClick();
                });
                run.Loaded();
                Assert.Contains("LCP", ComboNames(run));
                Ui.Exit();

                // Opening again brings up the dialog for LCP once more; this time the channel is
                // marked as not cared for.
                run.Open();
                dialog = Ui.Form<frmChannelReference>();
                Ui.On(dialog, () =>
                {
                    Ui.Control<CheckBox>(dialog, "chkDontCare").Checked = true;
                    Ui.Control<Button>(dialog, "btnOk").PerformClick();
                });
                run.Loaded();
                var dontCare = JArray.Parse(File.ReadAllText(Path.Combine(ProgramFolder.Data, "DontCareChannel.json")));
                // The dont-care file then holds one entry, LCP, with DontCare true.
                Assert.Equal("LCP", (string)dontCare.Single()["Service"]["ServiceName"]);
                Assert.True((bool)dontCare.Single()["XmlTvChannel"]["DontCare"]);
                Ui.Exit();

                // A third opening shows no dialog and leaves LCP out, so the combo ends after the
                // first five names.
                run.Open();
                run.Loaded();
                Assert.DoesNotContain(Ui.OpenForms(), f => f is frmChannelReference);
                Assert.Equal(new[] { "Tous" }.Concat(Matched.Take(5)), ComboNames(run));
            }
        }

        [Fact]
        public void FiltersShowTheirProgrammesAndColumnClicksSort()
        {
            using (var run = new GuideRun())
            {
                run.Open();
                run.Loaded();
                run.ShowAllDay(DateTime.Today.AddDays(1));
                // Index 3 is arte, because index 0 is "Tous", followed by TF1 and France 2.
                var rows = run.Do(() => run.Control<ComboBox>("combChannels").SelectedIndex = 3);
                Assert.Equal(new[] { "Court-circuit", "Arte Journal Junior", "Paysages d'ici et d'ailleurs", "Les Oiseaux migrateurs", "Court-circuit" }, rows.Select(r => r[2]));
                Assert.All(rows, r => Assert.Equal("ARTE", r[1]));
                // The first row started at 23:30 the day before and ends at 01:00 on the chosen
                // day. A programme that crosses midnight is therefore also listed on the day it
                // ends, under its start date.
                Assert.StartsWith(DateTime.Today.ToString("yyyy/MM/dd") + " 23:30-01:00", rows[0][0]);
                Assert.All(rows.Skip(1), r => Assert.StartsWith(DateTime.Today.AddDays(1).ToString("yyyy/MM/dd"), r[0]));

                // The evening part keeps only the last two of the five rows.
                rows = run.Do(() => run.Control<ComboBox>("combDayPart").SelectedItem = "18:00 - 00:00");
                Assert.Equal(new[] { "Les Oiseaux migrateurs", "Court-circuit" }, rows.Select(r => r[2]));

                // Sorting reloads nothing, so Rows is read directly. The first click on the title
                // column gives descending order, which here matches the time order; a second click
                // turns it to ascending.
                Ui.Raise(run.Form, "listEPG_ColumnClick", new ColumnClickEventArgs(2));
                Assert.Equal(new[] { "Les Oiseaux migrateurs", "Court-circuit" }, run.Rows().Select(r => r[2]));
                Ui.Raise(run.Form, "listEPG_ColumnClick", new ColumnClickEventArgs(2));
                Assert.Equal(new[] { "Court-circuit", "Les Oiseaux migrateurs" }, run.Rows().Select(r => r[2]));
            }
        }

        [Fact]
        public void SearchFindsWordsInDescriptionsCategoriesAndCredits()
        {
            using (var run = new GuideRun())
            {
                run.Open();
                run.Loaded();
                // Types the text, clicks Search and returns the titles of the rows the search
                // loads.
                Func<string, IEnumerable<string>> search = text => run.Do(() =>
                {
                    run.Control<TextBox>("txtSearch").Text = text;
                    run.Control<Button>("btnSearch").PerformClick();
                }).Select(r => r[2]);

                // Matching ignores case and accents: "tempete", "SCIENCE" and "wenders" each find
                // one title, and "helene" finds what "Hélène" finds.
                Assert.Equal(new[] { "Capitaine Courage" }, search("tempete"));
                Assert.Equal(new[] { "Metropolis" }, search("SCIENCE"));
                Assert.Equal(new[] { "Les Ailes du désir" }, search("wenders"));
                // The two results are sorted before the comparison, so their order in the list is
                // not checked.
                Assert.Equal(new[] { "Meurtres à Sarlat", "Déshabillons-les" }, search("Hélène").OrderByDescending(t => t));
                Assert.Equal(search("Hélène"), search("helene"));
            }
        }

        [Fact]
        public void ClickOnAProgrammeShowsItsDetailsAndPicture()
        {
            using (var run = new GuideRun())
            {
                run.Open();
                run.Loaded();
                run.ShowAllDay(DateTime.Today);
                Ui.On(run.Form, () => run.Control<ListView>("listEPG").Items.Cast<ListViewItem>().Single(i => i.SubItems[2].Text == "Le Pêcheur d'Islande").Selected = true);
                // A control touched from another thread than its window's fails, as on Windows.
                Control.CheckForIllegalCrossThreadCalls = true;
                var details = run.Control<TextBox>("txtDescription");
                try
                {
                    // The wait ends once the details box names Charlotte, the last credit in the
                    // expected text.
                    Ui.Raise(run.Form, "listEPG_Click");
                    Ui.WaitFor(() => Ui.On(run.Form, () => details.Text).Contains("Charlotte"));
                }
                finally
                {
                    // The flag is static, so it is set back in finally to leave later tests
                    // unaffected.
                    Control.CheckForIllegalCrossThreadCalls = false;
                }
                // The details text lays out title and year, sub-title, category path, description
                // and one "role: name" line per credit. Blank lines separate the parts, and a
                // final newline ends the text.
                var lines = Ui.On(run.Form, () => details.Text).Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                Assert.Equal(new[] { "Le Pêcheur d'Islande (1959)", "Épisode spécial", "", "Film > Drame", "",
                    "Un jeune pêcheur breton part pour la saison en Islande.", "",
                    "director: Pierre Schoendoerffer", "actor: Jean-Claude Drouot", "actor: Charlotte Rampling", "" }, lines);
                var picture = run.Control<PictureBox>("picProgram");
                // Image is null until a picture is set, so ?. keeps the polled condition from
                // throwing.
                Ui.WaitFor(() => Ui.On(run.Form, () => picture.Image?.Width) == 160);
            }
        }

        [Fact]
        public void GuideIsDownloadedWhenMissingCorruptTooOldOrAskedFor()
        {
            // _urlXmlTvDownload is a static array of download addresses that the test changes in
            // place. The clone lets finally copy the originals back, so later tests see them
            // unchanged.
            var urls = (string[])typeof(frmAllEPG).GetField("_urlXmlTvDownload", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var original = (string[])urls.Clone();
            using (var run = new GuideRun(guideFile: false))
            {
                try
                {
                    // Nothing listens on a fresh free port, so the first address fails and the
                    // guide has to come from the guide site through the second.
                    urls[0] = $"http://127.0.0.1:{StandIns.FreePort()}/download/complet.zip";
                    urls[1] = $"http://{run.Site}/download/complet.zip";
                    var complet = Path.Combine(ProgramFolder.Data, "Complet.xml");
                    // With the data folder deleted there is no guide; answering Yes to the
                    // incomplete-file question downloads one.
                    Directory.Delete(ProgramFolder.Data, true);
                    run.Open();
                    Ui.Answer("not the complete XmlTv file", DialogResult.Yes);
                    run.Loaded();
                    // The downloaded guide carries no xmltv.dtd, which is why WriteGuide strips
                    // the DOCTYPE from its file as well.
                    Assert.DoesNotContain("xmltv.dtd", File.ReadAllText(complet));
                    Assert.Equal(new[] { "Tous" }.Concat(Matched), ComboNames(run));
                    Assert.NotEmpty(run.ShowAllDay(DateTime.Today.AddDays(2)));

                    // Complet.zip is deleted first, so its reappearance shows that the update
                    // button downloaded again.
                    File.Delete(Path.Combine(ProgramFolder.Data, "Complet.zip"));
                    Ui.Raise(run.Form, "btnUpdate_Click");
                    Ui.Answer("already the recent Guide TV", DialogResult.Yes);
                    run.Loaded();
                    Assert.True(File.Exists(Path.Combine(ProgramFolder.Data, "Complet.zip")));

                    // Neither address answers: the guide in place stays.
                    urls[1] = $"http://127.0.0.1:{StandIns.FreePort()}/download/complet.zip";
                    Ui.Raise(run.Form, "btnUpdate_Click");
                    Ui.Answer("already the recent Guide TV", DialogResult.Yes);
                    // The error shown names the second address.
                    Ui.WaitFor(() => Ui.On(run.Form, () => run.Control<TextBox>("txtDescription").Text).Contains("A problem occurs when download file '" + urls[1]));
                    Assert.True(File.Exists(complet));
                    // The working address is restored before the next openings.
                    urls[1] = $"http://{run.Site}/download/complet.zip";
                    Ui.Exit();

                    // A truncated file. Answering No leaves no Complet.xml and exactly one copy
                    // renamed with a _Complet_Corrupt.xml ending.
                    File.WriteAllText(complet, "<tv><programme");
                    run.Open();
                    Ui.Answer("not the complete XmlTv file", DialogResult.No);
                    Assert.Single(Directory.GetFiles(ProgramFolder.Data, "*_Complet_Corrupt.xml"));
                    Assert.False(File.Exists(complet));
                    Ui.Exit();

                    // Dates five days back make the guide too old; answering Yes downloads a guide
                    // that contains today's date.
                    run.WriteGuide(-5);
                    run.Open();
                    Ui.Answer("too Old", DialogResult.Yes);
                    run.Loaded();
                    Assert.Contains(DateTime.Today.ToString("yyyyMMdd"), File.ReadAllText(complet));
                }
                finally
                {
                    original.CopyTo(urls, 0);
                }
            }
        }

        [Fact]
        public void AddForRecordSetsATimerWithTheChosenMinutes()
        {
            using (var run = new GuideRun())
            {
                run.Open();
                run.Loaded();
                run.ShowAllDay(DateTime.Today.AddDays(1));
                var item = Ui.On(run.Form, () =>
                {
                    // 5 minutes before and 15 after are typed into the combos, and the timer is
                    // widened by them at both ends.
                    run.Control<ComboBox>("combBefore").Text = "5";
                    run.Control<ComboBox>("combAfter").Text = "15";
                    var selected = run.Control<ListView>("listEPG").Items.Cast<ListViewItem>().Single(i => i.SubItems[2].Text == "Capitaine Courage");
                    selected.Selected = true;
                    return selected;
                });
                // London kept summer time all of 1970: the epoch is an hour off local midnight there.
                using (new Zone("Europe/London"))
                {
                    Ui.On(run.Form, () => run.Control<ToolStripMenuItem>("addThisProgramForRECORDToolStripMenuItem").PerformClick());
                    Ui.WaitFor(() => run.Status == "Record Added: Capitaine Courage");

                    var programme = ((MyChannelMergeXmlTv)item.Tag).XmlTvProgramme;
                    var timer = run.Receiver.Client.GetTimerList().Result.Timers.Single(t => t.Name == "Capitaine Courage");
                    var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                    Assert.Equal("1:0:19:1B1D:802:2:11A0000:0:0:0:", timer.ServiceReference);
                    // Begin is the programme's start in UTC epoch seconds less 5 × 60, and end is
                    // its stop plus 15 × 60. A programme from 20:00 to 21:00 UTC gives a timer
                    // from 19:55 to 21:15.
                    Assert.Equal((programme.StartDate.ToUniversalTime() - epoch).TotalSeconds - 5 * 60, double.Parse(timer.TimeBegin));
                    Assert.Equal((programme.StopDate.ToUniversalTime() - epoch).TotalSeconds + 15 * 60, double.Parse(timer.TimeEnd));
                }

                // A timer that the receiver refuses is not reported as added.
                ((MyChannelMergeXmlTv)item.Tag).DreamBoxChannel = new GuideTvChannelReference { Service = new Service { ServiceReference = "1:0:0:0:0:0:0:0:0:0:" } };
                Ui.On(run.Form, () =>
                {
                    run.Control<ToolStripStatusLabel>("statusLabel").Text = "";
                    run.Control<ToolStripMenuItem>("addThisProgramForRECORDToolStripMenuItem").PerformClick();
                });
                Ui.WaitFor(() => Ui.On(run.Form, () => run.Control<TextBox>("txtDescription").Text).Contains("Service not found"));
                Assert.Equal("", run.Status);

                ((MyChannelMergeXmlTv)item.Tag).DreamBoxChannel = null;
                // With no receiver channel attached, the window writes into the details that the
                // channel is not on the receiver.
                Ui.On(run.Form, () => run.Control<ToolStripMenuItem>("addThisProgramForRECORDToolStripMenuItem").PerformClick());
                Ui.WaitFor(() => Ui.On(run.Form, () => run.Control<TextBox>("txtDescription").Text).Contains("This program's channel is not on the Dreambox."));
            }
        }

        [Fact]
        public void QuitSavesTheMinutesAndHidesTheWindow()
        {
            using (var run = new GuideRun())
            {
                run.Open();
                run.Loaded();
                Ui.On(run.Form, () =>
                {
                    run.Control<ComboBox>("combBefore").Text = "15";
                    run.Control<ComboBox>("combAfter").Text = "20";
                    // Close is called after new minutes are typed. Afterwards the form is neither
                    // visible nor disposed, so closing only hides it.
                    run.Form.Close();
                });
                Assert.False(Ui.On(run.Form, () => run.Form.Visible || run.Form.IsDisposed));
                // Settings are reloaded from storage before they are read, so the asserts see what
                // closing saved: 15 and 20.
                Ui.Settings.Reload();
                Assert.Equal(15, Ui.Settings["AddBeforeRecord"]);
                Assert.Equal(20, Ui.Settings["AddAfterRecord"]);
            }
        }
    }
}
