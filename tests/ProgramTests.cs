/*
 * Drives the whole WinForms program from its non-public static Main, found by reflection, and
 * checks what a user would see. The program tests write receiver settings with UseReceiver, start
 * Main with RunMain, and use the guide form that appears or the network settings form when the
 * receiver address is unusable. Each run is ended through the program's own forms, and the test
 * waits up to ten seconds on the event that RunMain returns. Two shorter tests check translated
 * control texts and the analytics screen view recorded when a form loads.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GoogleAnalyticsTracker.Core;
using Xunit;
using ZapDreamBoxLibrary;

namespace ZapDreamBox.Tests
{
    /// <summary>
    /// The program's start (Program.Main, run as the program runs it), its texts and analytics.
    /// </summary>
    public class ProgramTests
    {
        public static ManualResetEvent RunMain()
        {
            // Program and Main are neither public nor reachable by name from the test project, so
            // the method is looked up on the assembly that holds frmAllEPG. Invoke passes null
            // arguments because Main takes no parameters here.
            var main = typeof(frmAllEPG).Assembly.GetType("ZapDreamBox.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            return Ui.Start(() => main.Invoke(null, null));
        }

        /// <summary>
        /// Copies a credential into the five user settings that the started program connects with,
        /// so tests can point it at the local receiver or at a deliberately empty address.
        /// </summary>
        public static void UseReceiver(DreamBoxCredential credential)
        {
            Ui.Settings["IpDreambox"] = credential.IPAddress;
            Ui.Settings["PortDreamBox"] = credential.Port;
            Ui.Settings["UserName"] = credential.Login;
            Ui.Settings["Password"] = credential.Password;
            Ui.Settings["Scheme"] = credential.Scheme;
        }

        [Fact]
        public void StartOpensTheGuideWithTheReceiversChannelsAndQuitEndsIt()
        {
            using (var run = new ReceiverRun())
            using (new ProgramFolder())
            {
                // Only the two image files should become logos; readme.txt is in the folder to
                // show that other files are ignored.
                ProgramFolder.Logos("TF1 HD.png", "arte.png", "readme.txt");
                UseReceiver(run.Credential);
                var main = RunMain();

                var guide = Ui.Form<frmAllEPG>();
                // Declines the XmlTv prompt so that startup goes on with the receiver's own
                // channel data.
                Ui.Answer("complete XmlTv file", DialogResult.No);
                var channels = (ServiceList)Ui.Field(guide, "_channels");
                // Seven services are listed, two more than the favourites bouquet alone returns in
                // ChannelsAndGuideAreRead, and the separator entry is kept in its place.
                Assert.Equal(new[] { "TF1 HD", "France 2", "arte", "--- Cinéma ---", "Ciné Frisson", "L'Équipe", "LCP" }, channels.Services.Select(s => s.ServiceName));
                var logos = (Logos)Ui.Field(guide, "_imageListLogos");
                // Logo names are the file names with spaces and case removed. Ordering by
                // descending ImageIndex shows that tf1hd got the higher index.
                Assert.Equal(new[] { "tf1hd", "arte" }, logos.OrderByDescending(l => l.ImageIndex).Select(l => l.Name));
                // The image list holds one image more than the two logos.
                Assert.Equal(3, Ui.On(guide, () => Ui.Control<ListView>(guide, "listEPG").SmallImageList.Images.Count));

                Ui.On(guide, () => Ui.Control<ToolStripMenuItem>(guide, "quitToolStripMenuItem").PerformClick());
                Assert.True(main.WaitOne(10000));
            }
        }

        [Fact]
        public void StartOpensTheNetworkSettingsWhenTheReceiverCannotBeReached()
        {
            using (var run = new ReceiverRun())
            using (new ProgramFolder())
            {
                // An empty IP address makes the first connection fail before the program can reach
                // any receiver.
                UseReceiver(new DreamBoxCredential { IPAddress = "" });
                var main = RunMain();
                var network = Ui.Form<frmNetwork>();
                Ui.On(network, () => network.Close());
                // Closing the settings form without saving brings up an error whose text contains
                // the URI failure, and Main then ends.
                Assert.Contains("Invalid URI", Ui.Answer("Error", DialogResult.OK));
                Assert.True(main.WaitOne(10000));

                // The second run fills the same form with a reachable address and saves it with
                // btnOk, after which the guide opens as in a normal start.
                main = RunMain();
                network = Ui.Form<frmNetwork>();
                Ui.On(network, () =>
                {
                    Ui.Control<TextBox>(network, "txtIp").Text = "127.0.0.1";
                    Ui.Control<TextBox>(network, "txtPortDreamBox").Text = run.Credential.Port.ToString();
                    Ui.Control<TextBox>(network, "txtVLCPath").Text = "/bin/sh";
                    Ui.Control<Button>(network, "btnOk").PerformClick();
                });
                var guide = Ui.Form<frmAllEPG>();
                Ui.Answer("complete XmlTv file", DialogResult.No);
                Assert.Equal(7, ((ServiceList)Ui.Field(guide, "_channels")).Services.Count);
                // Reload rereads the stored settings, which proves that btnOk persisted the new
                // address and port rather than only using them for this run.
                Ui.Settings.Reload();
                Assert.Equal(run.Credential.Port, Ui.Settings["PortDreamBox"]);
                Assert.Equal("127.0.0.1", Ui.Settings["IpDreambox"]);
                Ui.On(guide, () => Ui.Control<ToolStripMenuItem>(guide, "quitToolStripMenuItem").PerformClick());
                Assert.True(main.WaitOne(10000));
            }
        }

        [Fact]
        public void TextsComeFromTheLanguageFile()
        {
            var english = TranslateTool.GetTranslations("English");
            // A translation set is indexed by number, and an optional second key selects a
            // language variant; an unknown variant gives null.
            Assert.Equal("Guide TV (Beta)", english[90]);
            Assert.Equal("Quit", english[4, "English-US"]);
            Assert.Null(english[4, "Klingon"]);
            // An unknown language gives an empty set rather than an error, and the forms built
            // from it get empty texts, as the untranslated label shows.
            Assert.Empty(TranslateTool.GetTranslations("Klingon"));

            using (var translated = new frmNetwork(english))
            using (var untranslated = new frmNetwork(TranslateTool.GetTranslations("Klingon")))
            {
                Assert.Equal("Port ZapDreambox Server:", Ui.Control<Label>(translated, "lblPortServer").Text);
                Assert.Equal("Network settings", translated.Text);
                Assert.Equal("", Ui.Control<Label>(untranslated, "lblPortServer").Text);
            }
        }

        [Fact]
        public void WindowLoadHandsItsScreenViewToAnalyticsAndOpens()
        {
            // frmTimer accepts null for its first argument, so no receiver is needed to open it.
            var timers = Ui.Show(() => new frmTimer(null, TranslateTool.GetTranslations("English")));
            // The screen view name is the product name joined by a slash to the form name and the
            // handler name.
            Ui.WaitFor(() => Tracker.ScreenViews.Contains(Application.ProductName + "/frmTimer_Load"));
            Assert.True(Ui.On(timers, () => timers.Visible));
            Ui.On(timers, () => timers.Close());
        }
    }
}
