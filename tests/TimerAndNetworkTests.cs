/*
 * Drives the timers window and the network settings window on the shared window thread through Ui,
 * and checks what they show and do. The timer tests compare the list with what the receiver stub
 * reports before and after deletions, and also cover a receiver with no timers and one that cannot
 * be reached. The network tests set application settings in memory and open frmNetwork. They read
 * its fields, radio buttons and server group, and browse for a VLC file. They then check which
 * values reach the saved settings and that bad input saves nothing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZapDreamBoxLibrary;

namespace ZapDreamBox.Tests
{
    /// <summary>
    /// The timers window, opened from the guide, and the network settings window.
    /// </summary>
    public class TimerAndNetworkTests
    {
        private static string[][] Rows(ListView list)
        {
            // Reads each row as the texts of its sub-items, in list order. The read runs on the
            // window's thread, because the ListView may only be touched there.
            return Ui.On(list, () => list.Items.Cast<ListViewItem>().Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray());
        }

        [Fact]
        public void TimersWindowListsTheReceiversTimersAndDeletesTheCheckedOnes()
        {
            using (var run = new GuideWindowTests.GuideRun())
            {
                run.Open();
                run.Loaded();
                Ui.Raise(run.Form, "showTimersToolStripMenuItem_Click");
                var window = Ui.Form<frmTimer>();
                try
                {
                    var list = Ui.Control<ListView>(window, "listTimers");
                    // Three rows mean the window has filled the list from the receiver.
                    Ui.WaitFor(() => Rows(list).Length == 3);

                    var timers = run.Receiver.Client.GetTimerList().Result.Timers;
                    // Each row is expected in the receiver's order as "start - stop" (yyyy/MM/dd
                    // HH:mm and HH:mm), followed by the channel and the name. " (Recording)" is
                    // added when State is "2".
                    Assert.Equal(timers.Select(t => new[] { $"{t.DateStart:yyyy/MM/dd HH:mm} - {t.DateStop:HH:mm}" + (t.State == "2" ? " (Recording)" : ""), t.ServiceName, t.Name }), Rows(list));
                    Assert.Equal(new[] { "Journal d'hier", "Documentaire nature", "Le Grand Film" }, Rows(list).Select(r => r[2]));
                    var items = Ui.On(list, () => list.Items.Cast<ListViewItem>().Select(i => new { i.Checked, i.SubItems[2].ForeColor }).ToArray());
                    // Only the first timer starts checked. Only the first two colours are
                    // compared.
                    Assert.Equal(new[] { true, false, false }, items.Select(i => i.Checked));
                    Assert.Equal(new[] { Color.LightSlateGray, Color.Red }, items.Take(2).Select(i => i.ForeColor));
                    Assert.Equal(new[] { "Timers", "Delete", "Channel", "Name" }, Ui.On(window, () => new[] { window.Text, Ui.Control<Button>(window, "btnDelete").Text, list.Columns[1].Text, list.Columns[2].Text }));

                    Ui.On(window, () =>
                    {
                        // Item 0 is still checked, so Delete removes items 0 and 2 together. That
                        // leaves only the second timer, as the wait for one row then shows.
                        list.Items[2].Checked = true;
                        Ui.Control<Button>(window, "btnDelete").PerformClick();
                    });
                    Ui.WaitFor(() => Rows(list).Length == 1);
                    Assert.Equal(new[] { "Documentaire nature" }, Rows(list).Select(r => r[2]));
                    // Single also proves that the receiver holds exactly one timer afterwards.
                    var left = run.Receiver.Client.GetTimerList().Result.Timers.Single();
                    Assert.Equal("Documentaire nature", left.Name);

                    // A timer that the receiver no longer holds keeps its row, and the answer is shown.
                    run.Receiver.Client.DeleteTimer(left.ServiceReference, left.TimeBegin, left.TimeEnd).Wait();
                    Ui.On(window, () =>
                    {
                        list.Items[0].Checked = true;
                        Ui.Control<Button>(window, "btnDelete").PerformClick();
                    });
                    // Answer returns only after the box's loop has ended, so the row check below
                    // sees the list after the refused delete.
                    Assert.Equal("No matching timer found", Ui.Answer("", DialogResult.OK));
                    Assert.Equal(new[] { "Documentaire nature" }, Rows(list).Select(r => r[2]));
                }
                finally
                {
                    // A failed step leaves the dialog open, and the guide could not end.
                    Ui.On(window, () => window.Close());
                }
            }
        }

        [Fact]
        public void TimersWindowOfAReceiverWithoutTimersIsEmpty()
        {
            using (var run = new ReceiverRun())
            {
                // Empties the receiver first, whatever timers it starts with.
                foreach (var timer in run.Client.GetTimerList().Result.Timers)
                {
                    run.Client.DeleteTimer(timer.ServiceReference, timer.TimeBegin, timer.TimeEnd).Wait();
                }
                var window = Ui.Show(() => new frmTimer(run.Credential, TranslateTool.GetTranslations("English")));
                var list = Ui.Control<ListView>(window, "listTimers");
                // An empty list gives no count to wait for, so the test waits until the count has
                // stayed the same for a second.
                Ui.Settle(() => Rows(list).Length.ToString());
                Assert.Empty(Rows(list));
                // No other window, such as an error box, has opened.
                Assert.Equal(new Form[] { window }, Ui.OpenForms());
                Ui.On(window, () => window.Close());
            }

            // A receiver that does not answer: its error is shown.
            var unreachable = Ui.Show(() => new frmTimer(new DreamBoxCredential { Port = StandIns.FreePort() }, TranslateTool.GetTranslations("English")));
            // FreePort released its port, so nothing listens there. The window's request fails,
            // and the box text starting with "Error" is returned.
            Assert.StartsWith("Error", Ui.Answer("Error", DialogResult.OK));
            Assert.Empty(Rows(Ui.Control<ListView>(unreachable, "listTimers")));
            Ui.On(unreachable, () => unreachable.Close());
        }

        private static T Field<T>(frmNetwork window, string name) where T : Control
        {
            return Ui.Control<T>(window, name);
        }

        private static string SavedSettings()
        {
            // Reload rereads the stored values, so the result shows what was saved, not what is
            // only set in memory. Pairs are sorted by name and joined by "|". VlcPath sorts before
            // VlcRestreamingPort, so a "|" always follows its value.
            Ui.Settings.Reload();
            return string.Join("|", Ui.Settings.Properties.Cast<System.Configuration.SettingsProperty>().OrderBy(p => p.Name).Select(p => p.Name + "=" + Ui.Settings[p.Name]));
        }

        [Fact]
        public void NetworkSettingsShowTheSavedValuesSwitchTheServerGroupAndBrowseForVlc()
        {
            var vlc = Path.Combine(StandIns.TempFolder(), "vlc.exe");
            File.WriteAllText(vlc, "");
            var saved = new object[] { "IpDreambox", "10.0.0.9", "PortDreamBox", 8081, "UserName", "admin", "Password", "secret", "Scheme", "https",
                "VlcPath", "/bin/sh", "ServerIp", "127.0.0.1", "ServerPort", 8003, "VideoResize", "0.5", "VideoBitrate", "800", "AudioLevel", "192",
                "VlcRestreamingPort", 8889, "VideoCodec", "h264", "AudioCodec", "aac", "FPS", "30", "UseAtHome", false };
            // saved holds name and value pairs, so i steps by two.
            for (var i = 0; i < saved.Length; i += 2)
            {
                Ui.Settings[(string)saved[i]] = saved[i + 1];
            }

            var window = Ui.Show(() => new frmNetwork(TranslateTool.GetTranslations("English")));
            var shown = Ui.On(window, () => new[] { "txtIp", "txtPortDreamBox", "txtLogin", "txtPassword", "txtVLCPath", "txtHomePcIp", "txtServerPort",
                "combResizing", "txtVideoBitrate", "combAudioLevel", "txtVlcPortRestreaming", "txtVideoCodec", "txtAudioCodec", "txtFPS" }.Select(n => Field<Control>(window, n).Text).ToArray());
            Assert.Equal(new[] { "10.0.0.9", "8081", "admin", "secret", "/bin/sh", "127.0.0.1", "8003", "0.5", "800", "192", "8889", "h264", "aac", "30" }, shown);
            // Scheme "https" and UseAtHome false select these two buttons.
            Assert.True(Ui.On(window, () => Field<RadioButton>(window, "rdHttps").Checked && Field<RadioButton>(window, "rdUseOutside").Checked));
            var server = Field<GroupBox>(window, "groupServer");
            Assert.True(Ui.On(window, () => server.Enabled));
            // The group follows the choice both when a button is clicked and when Checked is set
            // in code.
            Ui.On(window, () => Field<RadioButton>(window, "rdUseAtHome").PerformClick());
            Assert.False(Ui.On(window, () => server.Enabled));
            Ui.On(window, () => Field<RadioButton>(window, "rdUseOutside").Checked = true);
            Assert.True(Ui.On(window, () => server.Enabled));

            // Raise does not wait, because the handler opens a modal file dialog.
            Ui.Raise(window, "btnFolder_Click");
            // The file dialog is found by its title. Its file name box is the ComboBox with empty
            // text.
            var dialog = Ui.Form<Form>(f => f.Text == "Open");
            Ui.On(dialog, () => dialog.Controls.OfType<ComboBox>().Single(c => c.Text == "").Text = vlc);
            // Not waited for: a file the dialog refuses opens a message box, and the wait below fails.
            dialog.BeginInvoke((Action)(() => dialog.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick()));
            // The path appears in the field and then in the saved settings, which shows the dialog
            // accepted the file. The file was written empty at the start only so that it exists.
            Ui.WaitFor(() => Ui.On(window, () => Field<TextBox>(window, "txtVLCPath").Text) == vlc);
            Assert.Contains("VlcPath=" + vlc + "|", SavedSettings());
            Ui.On(window, () => window.Close());
        }

        [Fact]
        public void NetworkSettingsOkRefusesEachBadFieldAndSavesNothing()
        {
            var before = SavedSettings();
            var window = Ui.Show(() => new frmNetwork(TranslateTool.GetTranslations("English")));
            // Each case is a field, the bad text to put in it, and the message expected for it.
            var cases = new[]
            {
                new[] { "txtPortDreamBox", "", "Please enter the port of the Dreambox (a number)." },
                new[] { "txtPortDreamBox", "eighty", "Please enter the port of the Dreambox (a number)." },
                new[] { "txtVLCPath", "/no/such/vlc.exe", "Please choose the path of VLC (vlc.exe)." },
                new[] { "txtServerPort", "8O02", "Please enter the port of the ZapDreambox Server (a number)." },
                new[] { "txtVlcPortRestreaming", "", "Please enter the port for VLC restreaming (a number)." },
            };
            foreach (var bad in cases)
            {
                Ui.On(window, () =>
                {
                    // The four checked fields are reset to valid values first, so each case fails
                    // only on its own field. For example, "8O02" holds the letter O.
                    Field<TextBox>(window, "txtPortDreamBox").Text = "8080";
                    Field<TextBox>(window, "txtVLCPath").Text = "/bin/sh";
                    Field<TextBox>(window, "txtServerPort").Text = "8002";
                    Field<TextBox>(window, "txtVlcPortRestreaming").Text = "8888";
                    Field<TextBox>(window, bad[0]).Text = bad[1];
                });
                Ui.Raise(window, "btnOk_Click");
                Assert.Equal(bad[2], Ui.Answer("", DialogResult.OK));
                // The window stays open after each refusal.
                Assert.True(Ui.On(window, () => window.Visible));
            }
            // Compared with the values saved before the window opened.
            Assert.Equal(before, SavedSettings());
            Ui.On(window, () => window.Close());
            // Exit waits until the window thread is free, so the ended loop does not carry into
            // the next test.
            Ui.Exit();
        }
    }
}
