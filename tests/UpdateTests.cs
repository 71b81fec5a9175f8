/*
 * Runs SoftUpdate.exe and the built ZapDreamBox.exe under mono in temporary install folders,
 * against a VersionService on a free port that serves a temporary release folder. UpdateRun builds
 * both folders and points each copied program's configuration at the service. It starts processes
 * once the process list has settled and kills them on disposal. A small compiled program takes
 * ZapDreamBox.exe's place and writes its version into started.txt, so a test can tell which
 * version was started. Message boxes are handled with xdotool: Expect must start before the
 * program that shows the box, and Answer then clicks the box's button.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.CSharp;
using VersionServiceStub;
using Xunit;

namespace ZapDreamBox.Tests
{
    /// <summary>
    /// SoftUpdate, and ZapDreamBox's offer to update, run as their users run them: as programs in
    /// an install folder, against the version service stand-in; message boxes are answered with
    /// xdotool on the virtual display.
    /// </summary>
    public class UpdateTests
    {
        /// <summary>
        /// The build output of the solution, from which the install folders are filled.
        /// </summary>
        private static readonly string Bin = Path.Combine(StandIns.Root, "bin");

        /// <summary>
        /// A release folder served by the version service stand-in, and an install folder whose
        /// programs ask it.
        /// </summary>
        private sealed class UpdateRun : IDisposable
        {
            public readonly string Release = StandIns.TempFolder();
            public readonly string Install = StandIns.TempFolder();
            public readonly int Port = StandIns.FreePort();
            private readonly VersionService _service;

            public UpdateRun(string releaseVersion, bool serviceListens = true)
            {
                // Comes first, so the window thread holds the display before any program connects
                // to it.
                Ui.OpenDisplay();
                Program(Release, releaseVersion);
                Directory.CreateDirectory(Path.Combine(Release, "Language"));
                File.WriteAllText(Path.Combine(Release, "Language", "language.English.xml"), "<Language />");
                File.WriteAllText(Path.Combine(Release, "readme.txt"), "new release");
                File.WriteAllText(Path.Combine(Release, "settings.txt"), "release settings");
                // update-keep.txt lists settings.txt and update-remove.txt lists old.dll. The
                // tests check that an existing settings.txt survives an update and that old.dll is
                // deleted.
                File.WriteAllText(Path.Combine(Release, "update-keep.txt"), "settings.txt\n");
                File.WriteAllText(Path.Combine(Release, "update-remove.txt"), "old.dll\n");
                // The install starts with SoftUpdate.exe and the System.*.dll files but no
                // ZapDreamBox.exe, unless a test adds one.
                Installed(Directory.GetFiles(Bin, "System.*.dll").Select(Path.GetFileName).Concat(new[] { "SoftUpdate.exe" }).ToArray());
                _service = new VersionService(Port, Release);
                // Without Start nothing listens on Port, so the programs find the service
                // unreachable.
                if (serviceListens)
                {
                    _service.Start();
                }
            }

            /// <summary>
            /// A small program in place of ZapDreamBox.exe, of the given product version; started, it
            /// writes started.txt beside itself.
            /// </summary>
            public static void Program(string folder, string version)
            {
                // The version goes into both the informational version attribute and the text the
                // program writes to started.txt.
                var source = "[assembly: System.Reflection.AssemblyInformationalVersion(\"" + version + "\")]\n" +
                    "class Program { static void Main(string[] args) { System.IO.File.WriteAllText(System.IO.Path.Combine(" +
                    "System.AppDomain.CurrentDomain.BaseDirectory, \"started.txt\"), \"" + version + "\"); } }";
                var result = new CSharpCodeProvider().CompileAssemblyFromSource(
                    new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(folder, "ZapDreamBox.exe") }, source);
                // A compile error fails the test here rather than later as a program that never
                // starts.
                Assert.Empty(result.Errors);
            }

            /// <summary>
            /// Copies files of the build into the install folder, the version service's address set
            /// to the stand-in in the programs' configuration.
            /// </summary>
            public void Installed(params string[] files)
            {
                foreach (var file in files)
                {
                    // Overwrites, so a file can be installed again.
                    File.Copy(Path.Combine(Bin, file), Path.Combine(Install, file), true);
                    var config = Path.Combine(Bin, file + ".config");
                    if (File.Exists(config))
                    {
                        File.WriteAllText(Path.Combine(Install, file + ".config"),
                            File.ReadAllText(config).Replace("http://127.0.0.1:8085/", $"http://127.0.0.1:{Port}/"));
                    }
                }
            }

            public string InstallFile(string name) => Path.Combine(Install, name);

            private readonly List<Process> _runs = new List<Process>();

            public Process Run(string program, string arguments = "", string folder = null)
            {
                // SoftUpdate reads the name of every running process, and one that ends meanwhile
                // makes it fail: it starts once no process has come or gone for a second.
                Ui.Settle(() => string.Join(",", Process.GetProcesses().Select(p => p.Id).OrderBy(id => id)));
                // Runs the program under mono in the install folder unless another folder is
                // given. Redirected output is echoed line by line to the test log.
                var process = Process.Start(new ProcessStartInfo("mono", program + " " + arguments)
                {
                    WorkingDirectory = folder ?? Install,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                });
                process.OutputDataReceived += (sender, e) => Console.WriteLine(e.Data);
                process.ErrorDataReceived += (sender, e) => Console.WriteLine(e.Data);
                // Starts the asynchronous reads that raise the handlers above, which therefore
                // have to be attached first.
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                // Kept so Dispose can kill whatever is still running.
                _runs.Add(process);
                return process;
            }

            public string Started()
            {
                // Also waits for non-empty text, since the file can exist before its text is
                // written.
                Ui.WaitFor(() => File.Exists(InstallFile("started.txt")) && File.ReadAllText(InstallFile("started.txt")) != "");
                return File.ReadAllText(InstallFile("started.txt"));
            }

            public void Dispose()
            {
                foreach (var process in _runs)
                {
                    try
                    {
                        // Kills each process started through Run, then stops the service.
                        process.Kill();
                    }
                    catch (InvalidOperationException)
                    {
                        // It has ended.
                    }
                }
                _service.Stop();
            }
        }

        private static string Xdotool(string arguments)
        {
            using (var xdotool = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                // Reads all output before WaitForExit, so a full output pipe cannot stall xdotool
                // while the test waits.
                var output = xdotool.StandardOutput.ReadToEnd();
                xdotool.WaitForExit();
                return output.Trim();
            }
        }

        private static bool HasWindow(string title)
        {
            // The ^ and $ make the title match only as a whole, so a longer title does not count.
            return Xdotool($"search --onlyvisible --name \"^{title}$\"") != "";
        }

        /// <summary>
        /// Starts waiting for the window titled title before the program that shows it runs:
        /// SoftUpdate reads the name of every running process, and one that ends meanwhile makes it
        /// fail, so no short-lived process may run until the window is there.
        /// </summary>
        private static Process Expect(string title)
        {
            // --sync makes xdotool block until such a window exists. Its exit tells the test that
            // the window appeared, and no more processes start while it waits.
            return Process.Start(new ProcessStartInfo("xdotool", $"search --sync --onlyvisible --name \"^{title}$\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
        }

        /// <summary>
        /// Waits for the expected message box and clicks its button until it closes: the button of
        /// that name made by the same X client (the high bits of a window's id name its client),
        /// not one that another program left.
        /// </summary>
        private static void Answer(Process expected, string title, string button)
        {
            // Gives the window thirty seconds to appear.
            Assert.True(expected.WaitForExit(30000));
            Ui.WaitFor(() =>
            {
                // The first line is taken as the box. Without a box, no button matches and nothing
                // is clicked.
                var box = Xdotool($"search --onlyvisible --name \"^{title}$\"").Split('\n').First();
                var window = Xdotool($"search --onlyvisible --name \"^{button}$\"").Split('\n')
                    .FirstOrDefault(w => w != "" && box != "" && long.Parse(w) >> 21 == long.Parse(box) >> 21);
                if (window != null)
                {
                    // Clicks 10 pixels in from the button's corner. The loop repeats every half
                    // second until no window of the title is visible.
                    Xdotool($"mousemove --window {window} 10 10 click 1");
                }
                Thread.Sleep(500);
                return !HasWindow(title);
            });
        }

        [Fact]
        public void FirstInstallDownloadsEveryFileAndStartsTheProgram()
        {
            using (var run = new UpdateRun("1.0.1"))
            {
                // With no ZapDreamBox.exe in the install, SoftUpdate installs the release without
                // asking.
                var update = run.Run("SoftUpdate.exe");
                Assert.Equal("1.0.1", run.Started());
                Assert.True(update.WaitForExit(20000));
                Assert.Equal("new release", File.ReadAllText(run.InstallFile("readme.txt")));
                Assert.Equal("<Language />", File.ReadAllText(run.InstallFile("Language/language.English.xml")));
                // The install had no settings.txt, so the release's copy arrives. update-keep.txt
                // itself is not installed.
                Assert.Equal("release settings", File.ReadAllText(run.InstallFile("settings.txt")));
                Assert.False(File.Exists(run.InstallFile("update-keep.txt")));
            }
        }

        [Fact]
        public void NewerReleaseIsAskedForOrForcedAndTheSameVersionIsKept()
        {
            using (var run = new UpdateRun("1.0.1"))
            {
                // With no arguments the user is asked. /force and /snooze update without the
                // question, so the waiting xdotool is killed for them.
                foreach (var arguments in new[] { "", "/force", "/snooze" })
                {
                    // Each pass resets the install to version 1.0.0, with its own settings.txt, an
                    // old.dll and no readme.txt.
                    UpdateRun.Program(run.Install, "1.0.0");
                    File.WriteAllText(run.InstallFile("settings.txt"), "my settings");
                    File.WriteAllText(run.InstallFile("old.dll"), "old");
                    File.Delete(run.InstallFile("readme.txt"));
                    var question = Expect("New Version");
                    var update = run.Run("SoftUpdate.exe", arguments);
                    if (arguments == "")
                    {
                        Answer(question, "New Version", "Yes");
                    }
                    else
                    {
                        question.Kill();
                    }
                    Assert.Equal("1.0.1", run.Started());
                    Assert.True(update.WaitForExit(20000));
                    Assert.Equal("my settings", File.ReadAllText(run.InstallFile("settings.txt")));
                    Assert.False(File.Exists(run.InstallFile("old.dll")));
                    Assert.True(File.Exists(run.InstallFile("readme.txt")));
                    // Removed so the next pass waits for a fresh start.
                    File.Delete(run.InstallFile("started.txt"));
                }

                // The install now holds 1.0.1, the release's version. SoftUpdate ends and the
                // program starts, but readme.txt stays missing, which shows nothing was
                // downloaded.
                File.Delete(run.InstallFile("readme.txt"));
                Assert.True(run.Run("SoftUpdate.exe").WaitForExit(20000));
                Assert.Equal("1.0.1", run.Started());
                Assert.False(File.Exists(run.InstallFile("readme.txt")));

                // Each part of a version is a number of its own: 2.0.0 is newer than 1.10.0.
                UpdateRun.Program(run.Release, "2.0.0");
                UpdateRun.Program(run.Install, "1.10.0");
                File.Delete(run.InstallFile("started.txt"));
                // /force skips the question.
                var forced = run.Run("SoftUpdate.exe", "/force");
                Assert.Equal("2.0.0", run.Started());
                Assert.True(forced.WaitForExit(20000));
            }
        }

        [Fact]
        public void UpdateIsRefusedWhileTheProgramRuns()
        {
            using (var run = new UpdateRun("1.0.1"))
            {
                // /bin/sleep copied as ZapDreamBox runs as a process of that name for 60 seconds.
                var program = Path.Combine(StandIns.TempFolder(), "ZapDreamBox");
                File.Copy("/bin/sleep", program);
                var running = Process.Start(new ProcessStartInfo(program, "60") { UseShellExecute = false });
                try
                {
                    // Awaited before SoftUpdate starts, as Expect requires.
                    var refusal = Expect("Update error");
                    var update = run.Run("SoftUpdate.exe");
                    Answer(refusal, "Update error", "OK");
                    Assert.True(update.WaitForExit(20000));
                }
                finally
                {
                    // Killed even when a step fails, so the process does not outlive the test.
                    running.Kill();
                }
                // None of the release's files reached the install.
                Assert.DoesNotContain(Directory.GetFileSystemEntries(run.Install), f => f.EndsWith("readme.txt") || f.EndsWith("ZapDreamBox.exe") || f.EndsWith("Language"));
            }
        }

        [Fact]
        public void FailedDownloadKeepsTheProgramFromStartingButAnUnreachableServiceDoesNot()
        {
            using (var run = new UpdateRun("1.0.1"))
            {
                // broken.dll is a symbolic link to a file that does not exist, so the release
                // holds a file the service cannot read.
                Process.Start("ln", $"-s missing.dll \"{Path.Combine(run.Release, "broken.dll")}\"").WaitForExit();
                var update = run.Run("SoftUpdate.exe");
                // readme.txt shows the download has begun. Three seconds later, SoftUpdate still
                // runs with its window open and the program has not started.
                Ui.WaitFor(() => File.Exists(run.InstallFile("readme.txt")));
                Thread.Sleep(3000);
                Assert.False(update.HasExited);
                Assert.True(HasWindow("Update ZapDreamBox"));
                Assert.False(File.Exists(run.InstallFile("started.txt")));
            }

            using (var run = new UpdateRun("1.0.1", serviceListens: false))
            {
                // A first install shows the failure and stays open.
                var window = Expect("Update ZapDreamBox");
                var install = run.Run("SoftUpdate.exe");
                Assert.True(window.WaitForExit(30000));
                Thread.Sleep(3000);
                Assert.False(install.HasExited);
                install.Kill();

                // With a program installed, an unreachable service still lets SoftUpdate start it
                // at its own version, 1.0.0.
                UpdateRun.Program(run.Install, "1.0.0");
                var update = run.Run("SoftUpdate.exe");
                Assert.Equal("1.0.0", run.Started());
                Assert.True(update.WaitForExit(20000));
            }
        }

        [Fact]
        public void ZapDreamBoxOffersANewerReleaseAndHandsOverToSoftUpdate()
        {
            using (var run = new UpdateRun("1.0.1"))
            {
                // The whole build goes in. Config files are left out of the list because Installed
                // writes each with the service's address, and a plain copy would replace that.
                run.Installed(Directory.GetFiles(Bin).Select(Path.GetFileName).Where(f => !f.EndsWith(".config")).ToArray());
                var question = Expect("New Version");
                // Started from another folder, as from a shortcut.
                var program = run.Run(run.InstallFile("ZapDreamBox.exe"), "", StandIns.TempFolder());
                // Yes hands over to SoftUpdate. ZapDreamBox exits, and the release's small
                // program, now in place of ZapDreamBox.exe, writes 1.0.1.
                Answer(question, "New Version", "Yes");
                Assert.True(program.WaitForExit(20000));
                Assert.Equal("1.0.1", run.Started());
                Assert.Equal("new release", File.ReadAllText(run.InstallFile("readme.txt")));
            }
        }
    }
}
