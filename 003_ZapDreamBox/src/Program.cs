using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZapDreamBox.Properties;
using ZapDreamBoxLibrary;

namespace ZapDreamBox
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var translations = TranslateTool.GetTranslations(Settings.Default.Language);

            // A newer version on the update service is offered first: SoftUpdate /force waits for
            // this program to end, then replaces it, working in the program's folder as from its
            // own. A check that fails is ignored.
            try
            {
                var versions = new WebServiceVersion.WebServiceVersionSoapClient();
                var version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;
                var available = versions.GetVersionString("ZapDreamBox");
                if (new Version(available) > new Version(version) &&
                    MessageBox.Show("A new version is available on Web!\nVersion: " + available +
                        "\nWould you like to update it?", "New Version", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                {
                    Process.Start(new ProcessStartInfo(Path.Combine(Application.StartupPath, "SoftUpdate.exe"), "/force") { WorkingDirectory = Application.StartupPath });
                    return;
                }
            }
            catch (Exception)
            {
            }

            // The receiver is asked on a pool thread: once a window exists this thread has a
            // synchronization context, and waiting on it here would block the awaits inside.
            var credential = GetCredential();
            var channels = Task.Run(() => GetChannels(credential)).Result;
            if (channels.IsError)
            {
                new frmNetwork(translations).ShowDialog();
                credential = GetCredential();
                channels = Task.Run(() => GetChannels(credential)).Result;
                if (channels.IsError)
                {
                    MessageBox.Show(channels.Error, "ZapDreamBox", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            var guide = new frmAllEPG(channels, credential, translations, GetLogos());
            // Quitting the guide only hides it, and that ends the program.
            guide.VisibleChanged += (sender, e) =>
            {
                if (!guide.Visible)
                {
                    Application.ExitThread();
                }
            };
            Application.Run(guide);
        }

        private static DreamBoxCredential GetCredential()
        {
            return new DreamBoxCredential
            {
                IPAddress = Settings.Default.IpDreambox,
                Port = Settings.Default.PortDreamBox,
                Login = Settings.Default.UserName,
                Password = Settings.Default.Password,
                Scheme = Settings.Default.Scheme
            };
        }

        /// <summary>
        /// The services of every bouquet, in the receiver's order, as one list; the first failure
        /// is returned as is.
        /// </summary>
        private static async Task<ServiceList> GetChannels(DreamBoxCredential credential)
        {
            var business = new BusinessLogic(credential);
            var bouquets = await business.GetServiceList();
            if (bouquets.IsError)
            {
                return bouquets;
            }

            var channels = new ServiceList { Services = new List<Service>() };
            foreach (var bouquet in bouquets.Services ?? new List<Service>())
            {
                var services = await business.GetServiceList(bouquet.ServiceReference);
                if (services.IsError)
                {
                    return services;
                }
                channels.Services.AddRange(services.Services ?? new List<Service>());
            }
            return channels;
        }

        /// <summary>
        /// Each image of the Logos folder beside the program, keyed by its channel name.
        /// </summary>
        private static Logos GetLogos()
        {
            var logos = new Logos();
            var path = Path.Combine(Application.StartupPath, "Logos");
            if (Directory.Exists(path))
            {
                var extensions = new[] { ".png", ".jpg", ".jpeg", ".gif", ".bmp" };
                foreach (var file in Directory.GetFiles(path).Where(f => extensions.Contains(Path.GetExtension(f).ToLower())).OrderBy(f => f))
                {
                    logos.Add(new Logo(Image.FromFile(file), Common.GetLogoChannel(Path.GetFileNameWithoutExtension(file)), file, logos.Count));
                }
            }
            return logos;
        }
    }
}
