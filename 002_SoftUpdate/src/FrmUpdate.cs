/*
 * Checks a web service for a newer version of a configured program, downloads the files the
 * service lists into the application's startup folder, and then starts that program. On load the
 * form stops if any configured process is running. Otherwise it either compares versions through
 * CheckNewVersion or, when the executable is missing or has no product version, calls
 * DownloadFiles directly. A shared error flag, set by any failing step, decides whether the
 * program is launched at the end. Progress lines reach the list view through the delegatePrint
 * event, whose handler moves the work onto the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using SoftUpdate.Properties;
using SoftUpdate.WebService;

namespace SoftUpdate
{
    public delegate void delegatePrint(ListViewItem xItem, string Message);

    public class frmUpdate : Form
    {
        public delegate int delegateDownloadFile(string remoteFilename, string localFilename);

        /// <summary>
        /// When true, the update prompt is skipped and treated as Yes; only the /snooze or /force
        /// argument sets it.
        /// </summary>
        private bool auto;
        /// <summary>
        /// Once set, it stays set, and frmUpdate_Load then does not launch the program after
        /// "Finished.".
        /// </summary>
        private bool error;
        private readonly string softName = Settings.Default.SoftName;
        /// <summary>
        /// Resolved to an absolute path under the startup folder while the form is built, so a
        /// setting that points outside that folder makes construction throw.
        /// </summary>
        private readonly string execName = GetPathInStartupFolder(Settings.Default.ExecutableFileName);
        /// <summary>
        /// Comma-separated process names, each compared case-insensitively with the running
        /// processes in frmUpdate_Load.
        /// </summary>
        private readonly string procNames = Settings.Default.ProcessName;

        private IContainer components;
        private ListView listView1;
        private ColumnHeader colFile;

        /// <summary>
        /// AddImmediateMessage and DownloadFile raise this without a null check, so the handler
        /// attached in the constructor must be in place first.
        /// </summary>
        private event delegatePrint delegatePrint;

        public frmUpdate(string[] args)
        {
            this.InitializeComponent();
            if (args != null && args.Length > 0)
            {
                // Only the first argument is read, and case is ignored.
                if (((args[0].ToLower() == "/snooze") || (args[0].ToLower() == "/force")))
                {
                    this.auto = true;
                    // The five-second wait happens before the form is shown and before the
                    // running-process check in frmUpdate_Load.
                    Thread.Sleep(5000);
                }
            }
            this.delegatePrint += this.frmUpdate_delegatePrint;
        }

        private void frmUpdate_delegatePrint(ListViewItem xItem, string Message)
        {
            if (listView1.InvokeRequired)
            {
                // Invoke blocks the calling thread until the handler has run on the list view's
                // thread.
                listView1.Invoke(new delegatePrint(frmUpdate_delegatePrint), xItem, Message);
                return;
            }

            xItem.Text = Message;
            xItem.EnsureVisible();
            // Forces an immediate repaint, because frmUpdate_Load does all its work on the UI
            // thread without returning to the message loop.
            listView1.Update();
        }

        /// <summary>
        /// Returns true when the service reports a newer version, whether or not the update is
        /// accepted; returns false when GetVersion gives -1, when the remote version is not newer,
        /// or when an exception comes before that decision.
        /// </summary>
        private bool CheckNewVersion()
        {
            bool newVersion = false;
            try
            {
                // Under Mono a WCF call made while the window's synchronization context is
                // current now and then never returns.
                SynchronizationContext.SetSynchronizationContext(null);
                WebServiceVersionSoapClient client = new WebServiceVersionSoapClient();
                int version = client.GetVersion(this.softName);
                string versionString = client.GetVersionString(this.softName);
                if (version != -1)
                {
                    Version installedVersion = new Version(FileVersionInfo.GetVersionInfo(this.execName).ProductVersion);
                    // Version compares part by part, so a remote "1.3" is newer than an installed
                    // "1.2.5" because minor 3 > 2. A string with fewer than two parts throws and
                    // lands in the catch below.
                    if (new Version(versionString) > installedVersion)
                    {
                        // The default button is No.
                        DialogResult result = this.auto ? DialogResult.Yes : MessageBox.Show(this, "A new version is available on Web!\nVersion: " + versionString + "\nWould you like to update it?", "New Version", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                        // Set before DownloadFiles runs, so an exception escaping the download
                        // makes the catch set error.
                        newVersion = true;
                        if (result == DialogResult.Yes)
                        {
                            this.DownloadFiles();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // A failure once the update has begun keeps the half-updated program from starting.
                this.error = newVersion;
                this.AddImmediateMessage(exception.Message);
            }
            return newVersion;
        }

        private void DownloadFiles()
        {
            // DownloadFiles is also called straight from frmUpdate_Load, so the context is cleared
            // here as well as in CheckNewVersion.
            SynchronizationContext.SetSynchronizationContext(null);
            WebServiceVersionSoapClient client = new WebServiceVersionSoapClient();
            DataSet updateXmlFile = null;
            try
            {
                updateXmlFile = client.GetUpdateXmlFile(this.softName);
            }
            catch (Exception exception)
            {
                // An unreachable service is shown in the list, on a first install too.
                this.AddImmediateMessage(exception.Message);
                this.error = true;
            }
            // A null result or a result with no tables does nothing further and leaves error as it
            // was.
            if ((updateXmlFile != null) && (updateXmlFile.Tables.Count > 0))
            {
                if (updateXmlFile.Tables[0].Rows.Count > 0)
                {
                    this.AddImmediateMessage("Please Wait... Downloading updates...");
                    foreach (DataRow row in updateXmlFile.Tables[0].Rows)
                    {
                        // Column 2, when present and non-empty, names a folder that is created
                        // under the startup folder before the row's file is handled.
                        if (row[2] != DBNull.Value && !row[2].ToString().Equals(string.Empty) && !Directory.Exists(GetPathInStartupFolder(row[2].ToString())))
                        {
                            Directory.CreateDirectory(GetPathInStartupFolder(row[2].ToString()));
                        }

                        // A non-empty column 4 is cast to bool. True deletes the file named in
                        // column 1, and false does nothing, so such a row never downloads.
                        if (row[4] != DBNull.Value && !row[4].ToString().Equals(string.Empty))
                        {
                            if ((bool)row[4])
                            {
                                File.Delete(GetPathInStartupFolder(row[1].ToString()));
                            }
                        }
                        else if (!(bool)row[3])
                        {
                            if (!File.Exists(Path.Combine(Application.StartupPath, row[1].ToString())))
                            {
                                this.DownloadFile(row[0].ToString(), row[1].ToString());
                            }
                        }
                        else
                        {
                            this.DownloadFile(row[0].ToString(), row[1].ToString());
                        }
                    }
                }
            }
        }

        private void frmUpdate_Load(object sender, EventArgs e)
        {
            this.Text = this.Text + " " + this.softName;
            // Show plus DoEvents paint the window before the blocking work that follows.
            this.Show();
            Application.DoEvents();
            bool processRunning = false;
            Process[] runningProcesses = Process.GetProcesses();
            List<string> procList = new List<string>();
            if (this.procNames.IndexOf(',') != -1)
            {
                // Names are not trimmed, so a space after a comma stays part of the next name.
                procList.AddRange(this.procNames.Split(new char[] { ',' }));
            }
            else
            {
                procList.Add(this.procNames);
            }
            foreach (string procName in procList)
            {
                foreach (Process process in runningProcesses)
                {
                    // ProcessName has no ".exe" extension, so the configured names must leave it
                    // out too.
                    if (string.Compare(process.ProcessName.ToLower(), procName.ToLower()) == 0)
                    {
                        processRunning = true;
                        break;
                    }
                }
                if (processRunning)
                {
                    MessageBox.Show(procName + " RUNS!\nClose it before do an update!", "Update error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    Application.Exit();
                    return;
                }
            }

            if (File.Exists(this.execName))
            {
                FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(this.execName);
                // A file with no product version skips the version check and receives every listed
                // file.
                if (versionInfo.ProductVersion == null)
                {
                    this.DownloadFiles();
                }
                else if (!this.CheckNewVersion())
                {
                    this.AddImmediateMessage("No Update...");
                }
            }
            else
            {
                this.DownloadFiles();
            }
            this.AddImmediateMessage("Finished.");
            if (!this.error)
            {
                // execName is already absolute, and Path.Combine returns an absolute second
                // argument unchanged.
                if (File.Exists(Path.Combine(Application.StartupPath, this.execName)))
                {
                    try
                    {
                        // Disposing the Process object only releases this side's handle; the
                        // started program keeps running.
                        using (Process program = new Process())
                        {
                            ProcessStartInfo info = new ProcessStartInfo(Path.Combine(Application.StartupPath, this.execName));
                            program.StartInfo = info;
                            program.Start(); 
                        }
                        Application.Exit();
                    }
                    catch (Exception)
                    {
                        this.AddImmediateMessage("Imposible to launch the application.");
                    }
                }
            }
        }

        /// <summary>
        /// Builds an item without adding it to the list; DownloadFile adds it itself.
        /// </summary>
        public static ListViewItem AddMessage(string Message)
        {
            ListViewItem xItem = new ListViewItem();
            xItem.Text = Message;
            return xItem;
        }

        public void AddImmediateMessage(string Message)
        {
            ListViewItem xItem = new ListViewItem();
            listView1.Items.Add(xItem);
            delegatePrint.Invoke(xItem, Message);
        }

        /// <summary>
        /// Copies the remote file to the startup folder in 1 KB chunks, updating one list row as it
        /// goes, and returns the byte count. Failures are shown, set error, and return whatever was
        /// counted so far.
        /// </summary>
        public int DownloadFile(string remoteFilename, string localFilename)
        {
            ListViewItem xItem = AddMessage("");
            listView1.Items.Add(xItem);
            int totalBytes = 0;
            Stream responseStream = null;
            Stream fileStream = null;
            WebResponse response = null;
            try
            {
                WebRequest request = WebRequest.Create(remoteFilename);
                response = request.GetResponse();
                if (response != null)
                {
                    responseStream = response.GetResponseStream();
                    // File.Create replaces an existing file. A local path outside the startup
                    // folder throws here and is caught below.
                    fileStream = File.Create(GetPathInStartupFolder(localFilename));
                    byte[] buffer = new byte[1024];

                    int count;
                    do
                    {
                        // The final Read returns 0, so the loop writes nothing more and ends.
                        count = responseStream.Read(buffer, 0, buffer.Length);
                        fileStream.Write(buffer, 0, count);
                        totalBytes += count;
                        // Sizes are whole kilobytes by integer division, so 2500 bytes shows as
                        // "2Kb".
                        delegatePrint.Invoke(xItem, localFilename + " - " + Convert.ToString(totalBytes / 1024) + "Kb");
                    }
                    while (count > 0);

                    delegatePrint.Invoke(xItem, localFilename + " - " + Convert.ToString(totalBytes / 1024) + "Kb");
                }
            }
            catch (Exception exception)
            {
                this.AddImmediateMessage(exception.Message);
                // DownloadFiles carries on with its next row after a failed file.
                this.error = true;
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
                if (responseStream != null)
                {
                    responseStream.Close();
                }
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
            return totalBytes;
        }

        /// <summary>
        /// Resolves a path against the startup folder and throws if the result falls outside it,
        /// comparing without regard to case.
        /// </summary>
        private static string GetPathInStartupFolder(string relativePath)
        {
            string basePath = Path.GetFullPath(Application.StartupPath);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                // The trailing separator keeps a sibling such as "C:\AppOther" from passing the
                // prefix test for "C:\App".
                basePath += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(Path.Combine(basePath, relativePath));
            // Example: "..\x.dll" resolves to the startup folder's parent, so it fails the test
            // and throws.
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("The file " + relativePath + " is outside the application folder.");
            }
            return fullPath;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmUpdate));
            this.listView1 = new ListView();
            this.colFile = new ColumnHeader();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new ColumnHeader[] { this.colFile });
            this.listView1.Dock = DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listView1.HideSelection = false;
            this.listView1.Location = new Point(0, 0);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(374, 164);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = View.Details;
            // 
            // colFile
            // 
            this.colFile.Text = "File";
            this.colFile.Width = 346;
            // 
            // frmUpdate
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(374, 164);
            this.Controls.Add(this.listView1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.Name = "frmUpdate";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Update";
            this.TopMost = true;
            this.Load += new EventHandler(this.frmUpdate_Load);
            this.ResumeLayout(false);
        }
    }
}
