/*
 * Sets up what the tests run against and removes it afterwards: a receiver stub on a free loopback
 * port with a matching DreamBoxCredential, an FTP server process over a temporary copy of
 * stubs/receiver-fs, a TZ override, and the program's data and Logos folders. Each runner is
 * IDisposable, so a test wraps it in using, and disposal stops the receiver, kills the server,
 * restores TZ or deletes the folders. StandIns supplies the shared helpers: the test assembly's
 * folder, the solution root found from it, free ports, fresh temporary folders and recursive
 * copies.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using ReceiverStub;
using ZapDreamBoxLibrary;

namespace ZapDreamBox.Tests
{
    /// <summary>
    /// Starts the stand-ins in stubs/ for a test and stops them after it.
    /// </summary>
    public static class StandIns
    {
        /// <summary>
        /// The folder of the test assembly, where FindRoot starts its search.
        /// </summary>
        public static readonly string Bin = Path.GetDirectoryName(typeof(StandIns).Assembly.Location);

        public static readonly string Root = FindRoot();

        private static string FindRoot()
        {
            var dir = Bin;
            // Walks up one folder at a time until one holds ZapDreamBox.slnx. TrimEnd drops a
            // trailing slash, because GetDirectoryName of "/a/b/" gives "/a/b" again and the walk
            // would not move up.
            while (!File.Exists(Path.Combine(dir, "ZapDreamBox.slnx")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            return dir;
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick an unused port. The listener stops right away, so the
            // caller can bind that port itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static string TempFolder()
        {
            // The N format gives 32 hex digits without dashes, so each call makes a new folder
            // under the temporary path.
            var dir = Path.Combine(Path.GetTempPath(), "zdb-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static void CopyFolder(string from, string to)
        {
            foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                // Strips the source folder and its separator from each path. For example, from
                // "/r/fs" and file "/r/fs/a/b.txt" give "a/b.txt" under to, and the subfolder "a"
                // is created first.
                var target = Path.Combine(to, file.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
        }
    }

    /// <summary>
    /// The test host's local time zone (TZ) set to a named zone until disposed.
    /// </summary>
    public sealed class Zone : IDisposable
    {
        /// <summary>
        /// Read when the object is made, before the constructor changes TZ, so Dispose can restore
        /// the earlier value. If TZ was unset, the null value removes the variable again.
        /// </summary>
        private readonly string _previous = Environment.GetEnvironmentVariable("TZ");

        public Zone(string name)
        {
            Set(name);
        }

        private static void Set(string name)
        {
            Environment.SetEnvironmentVariable("TZ", name);
            // Clearing the cached data makes TimeZoneInfo.Local read the new TZ instead of a zone
            // cached earlier.
            TimeZoneInfo.ClearCachedData();
        }

        public void Dispose()
        {
            Set(_previous);
        }
    }

    /// <summary>
    /// The receiver stand-in on a free port, with the credential that reaches it.
    /// </summary>
    public sealed class ReceiverRun : IDisposable
    {
        public readonly Receiver Receiver;
        public readonly DreamBoxCredential Credential;

        public ReceiverRun()
        {
            // The credential and the receiver share one free port, so Client reaches this
            // receiver.
            Credential = new DreamBoxCredential { Port = StandIns.FreePort() };
            Receiver = new Receiver(Credential.Port);
            Receiver.Start();
        }

        /// <summary>
        /// Each access builds a new BusinessLogic, all from the same Credential.
        /// </summary>
        public BusinessLogic Client => new BusinessLogic(Credential);

        public void Dispose()
        {
            Receiver.Stop();
        }
    }

    /// <summary>
    /// The receiver's FTP server (python3-pyftpdlib on 127.0.0.1:21) serving a copy of
    /// stubs/receiver-fs.
    /// </summary>
    public sealed class FtpRun : IDisposable
    {
        public readonly string Folder = StandIns.TempFolder();
        private readonly Process _server;

        public FtpRun()
        {
            StandIns.CopyFolder(Path.Combine(StandIns.Root, "stubs", "receiver-fs"), Folder);
            // -w allows writes and -d serves the copied folder, so the tests change only the copy
            // and never stubs/receiver-fs.
            _server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-m pyftpdlib -i 127.0.0.1 -p 21 -w -d \"" + Folder + "\" -u root -P dreambox")
            { UseShellExecute = false, RedirectStandardError = true });
            // Polls port 21 every 100 ms, up to 100 tries, and returns at the first connection
            // that succeeds.
            for (var i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", 21))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            _server.Kill();
            // Waits after Kill so the server has ended before another test starts one on port 21.
            _server.WaitForExit();
        }
    }
}

namespace ZapDreamBox.Tests
{
    /// <summary>
    /// The folder of the program run in the test host (Application.StartupPath): its data and
    /// Logos folders and the unknown channel file, emptied for a test and removed after it.
    /// </summary>
    public sealed class ProgramFolder : IDisposable
    {
        public static readonly string Data = Path.Combine(Application.StartupPath, "data");

        public ProgramFolder()
        {
            // Dispose first removes what an earlier run left, then Data is made anew, so each test
            // starts with an empty data folder.
            Dispose();
            Directory.CreateDirectory(Data);
        }

        public static void Logos(params string[] names)
        {
            Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Logos"));
            foreach (var name in names)
            {
                // Each name becomes a blank 24 by 24 image in the Logos folder.
                using (var image = new System.Drawing.Bitmap(24, 24))
                {
                    image.Save(Path.Combine(Application.StartupPath, "Logos", name));
                }
            }
        }

        public void Dispose()
        {
            foreach (var folder in new[] { Data, Path.Combine(Application.StartupPath, "Logos") })
            {
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            }
            // File.Delete does nothing when the file is absent, so this also works on a clean
            // folder.
            File.Delete(Path.Combine(Application.StartupPath, "GuideTv_UnknowChannel.txt"));
        }
    }
}
