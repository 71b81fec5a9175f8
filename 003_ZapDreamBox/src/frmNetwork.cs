/*
 * Shows the saved connection and VLC streaming settings in a dialog and writes them back. The
 * constructor copies each value from Properties.Settings.Default into its control, picks the
 * scheme and home/outside radio buttons, then swaps label texts for translations. The OK handler
 * writes controls back into the shared settings object field by field. A port or VLC path check
 * that fails shows a message, calls Reload to drop the values assigned so far, and returns with
 * the dialog still open. Only a full pass saves to disk and closes the form.
 */
using System;
using System.IO;
using System.Windows.Forms;


namespace ZapDreamBox
{
    public partial class frmNetwork : Form
    {
        /// <summary>
        /// Supplies every label text, indexed by a TranslatedText value cast to int.
        /// </summary>
        private Translations _trans;
        public frmNetwork(Translations translations)
        {
            InitializeComponent();
            _trans = translations;

            txtIp.Text = Properties.Settings.Default.IpDreambox;
            txtLogin.Text = Properties.Settings.Default.UserName;
            txtPassword.Text = Properties.Settings.Default.Password;
            // Only the exact lowercase string "https" selects HTTPS; any other saved value,
            // including an empty one, falls back to HTTP.
            if (Properties.Settings.Default.Scheme == "https")
            {
                rdHttps.Checked = true;
            }
            else
            {
                rdHttp.Checked = true;
            }
            txtVLCPath.Text = Properties.Settings.Default.VlcPath;
            txtHomePcIp.Text = Properties.Settings.Default.ServerIp;
            txtServerPort.Text = Properties.Settings.Default.ServerPort.ToString();
            // Both combo boxes are drop-down lists, so Text selects the item matching the saved
            // string; for example "0.5" selects the sixth item of combResizing.
            combResizing.Text = Properties.Settings.Default.VideoResize;
            txtVideoBitrate.Text = Properties.Settings.Default.VideoBitrate;
            combAudioLevel.Text = Properties.Settings.Default.AudioLevel;
            txtVlcPortRestreaming.Text = Properties.Settings.Default.VlcRestreamingPort.ToString();
            txtPortDreamBox.Text = Properties.Settings.Default.PortDreamBox.ToString();
            txtVideoCodec.Text = Properties.Settings.Default.VideoCodec;
            txtAudioCodec.Text = Properties.Settings.Default.AudioCodec;
            txtFPS.Text = Properties.Settings.Default.FPS;
            // Checking rdUseOutside raises its CheckedChanged event, which enables the server
            // group. When UseAtHome is true nothing fires and the group stays disabled as the
            // designer left it.
            if (!Properties.Settings.Default.UseAtHome)
            {
                rdUseOutside.Checked = true;
            }
            // Runs after InitializeComponent, so the translated strings replace the designer's
            // default label texts.
            Translate();
        }

        private void Translate()
        {
            this.groupNetwork.Text = _trans[(int)TranslatedText.Network];
            this.lblpOrDynDns.Text = _trans[(int)TranslatedText.DreamBoxIpOrDns];
            this.lblPortDreambox.Text = _trans[(int)TranslatedText.DreamBoxPort];
            this.lblLogin.Text = _trans[(int)TranslatedText.DreamBoxLogin];
            this.lblPassword.Text = _trans[(int)TranslatedText.DreamBoxPassword];
            this.lblVlcPath.Text = _trans[(int)TranslatedText.Vlcpath];
            this.rdUseAtHome.Text = _trans[(int)TranslatedText.UserUseAtDreamBox];
            this.rdUseOutside.Text = _trans[(int)TranslatedText.UserUseExternally];
            this.lblIpOrDynDnsServer.Text = _trans[(int)TranslatedText.ServerOnMyPc];
            this.lblPortServer.Text = _trans[(int)TranslatedText.ServerPort];
            this.lblResizingVideo.Text = _trans[(int)TranslatedText.ResizedVideoScale];
            this.lblVideoBitRate.Text = _trans[(int)TranslatedText.VideoBitRate];
            this.lblAudioLevel.Text = _trans[(int)TranslatedText.AudioLevel];
            this.lblPortVlc.Text = _trans[(int)TranslatedText.VlcServerRestreamingPort];
            this.lblMessage.Text = _trans[(int)TranslatedText.OnlyOneInstanceVlc];
            this.lblVideoCodec.Text = _trans[(int)TranslatedText.VlcCoddecOption];
            this.lblAudioCodec.Text = _trans[(int)TranslatedText.VlcAudioCoddecOption];
            this.lblFPS.Text = _trans[(int)TranslatedText.VlcFpsOption];
            this.Text = _trans[(int)TranslatedText.NetworkSettings];
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.IpDreambox = txtIp.Text;
			// An empty or non-numeric port shows a message and returns before Save, so the dialog
			// stays open, nothing is written to disk and the values taken so far are given back.
			if (!string.IsNullOrEmpty(txtPortDreamBox.Text) && int.TryParse(txtPortDreamBox.Text, out int port))
			{
				Properties.Settings.Default.PortDreamBox = port;
			}
			else
			{
				MessageBox.Show(this, _trans[(int)TranslatedText.IncompleteDreamBoxPort], "Info",
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				Properties.Settings.Default.Reload();
				return;
			}
			Properties.Settings.Default.UserName = txtLogin.Text;
			Properties.Settings.Default.Password = txtPassword.Text;
			// File.Exists is false for an empty path as well as a missing file, so both stop the
			// save here.
			if (!File.Exists(txtVLCPath.Text))
			{
				MessageBox.Show(this, _trans[(int)TranslatedText.IncompleteVlcPath],
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				Properties.Settings.Default.Reload();
				return;
			}
			Properties.Settings.Default.VlcPath = txtVLCPath.Text;
			if (rdHttps.Checked)
			{
				Properties.Settings.Default.Scheme = "https";
			}
			else
			{
				Properties.Settings.Default.Scheme = "http";
			}
			Properties.Settings.Default.ServerIp = txtHomePcIp.Text;
			// Reuses the port variable declared by the first TryParse; for example "8002" stores
			// 8002, while "80x" or an empty box shows the message and reloads.
			if (!string.IsNullOrEmpty(txtServerPort.Text) && int.TryParse(txtServerPort.Text, out port))
			{
				Properties.Settings.Default.ServerPort = port;
			}
			else
			{
				MessageBox.Show(_trans[(int)TranslatedText.IncompletePort]);
				Properties.Settings.Default.Reload();
				return;
			}
			if (!string.IsNullOrEmpty(txtVlcPortRestreaming.Text) && int.TryParse(txtVlcPortRestreaming.Text, out port))
			{
				Properties.Settings.Default.VlcRestreamingPort = port;
			}
			else
			{
				MessageBox.Show(_trans[(int)TranslatedText.VlcRestreamingPortNotCorrect]);
				Properties.Settings.Default.Reload();
				return;
			}
			// These six values are stored as entered, with no parsing or check.
			Properties.Settings.Default.VideoResize = combResizing.Text;
			Properties.Settings.Default.AudioLevel = combAudioLevel.Text;
			Properties.Settings.Default.VideoBitrate = txtVideoBitrate.Text;
			Properties.Settings.Default.AudioCodec = txtAudioCodec.Text;
			Properties.Settings.Default.VideoCodec = txtVideoCodec.Text;
			Properties.Settings.Default.FPS = txtFPS.Text;
			if (rdUseAtHome.Checked)
			{
				Properties.Settings.Default.UseAtHome = true;
			}
			else
			{
				Properties.Settings.Default.UseAtHome = false;
			}
			// Persists every assignment made above in one write; any early return before this
			// point leaves the file on disk unchanged.
			Properties.Settings.Default.Save();
			Close();
		}

		/// <summary>
		/// Enables the group whenever rdUseOutside's checked state changes; disabling is left to
		/// rdUseAtHome's Click handler.
		/// </summary>
		private void rdUseOutside_CheckedChanged(object sender, EventArgs e)
		{
			groupServer.Enabled = true;
		}

		private void rdUseAtHome_Click(object sender, EventArgs e)
		{
			groupServer.Enabled = false;
		}

		private void btnFolder_Click(object sender, EventArgs e)
		{
			this.openFileDialog1.FileName = "";
			this.openFileDialog1.Filter = "*.exe (Vlc.exe)|*.exe";
			// Opens in the Program Files folder of the running process; the filter shows only .exe
			// files.
			this.openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
			this.openFileDialog1.Multiselect = false;
			if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				txtVLCPath.Text = this.openFileDialog1.FileName;
				// Saves at once, so the picked VLC path is kept even if the dialog is closed
				// without pressing OK.
				Properties.Settings.Default.VlcPath = txtVLCPath.Text;
				Properties.Settings.Default.Save();
			}
		}

		/// <summary>
		/// Runs asynchronously, so the form shows without waiting for SendView to finish.
		/// </summary>
		private async void frmNetwork_Load(object sender, EventArgs e)
		{
			await Chrono.MyGoogleAnalytics.SendView("frmNetwork_Load");
		}
	}
}
