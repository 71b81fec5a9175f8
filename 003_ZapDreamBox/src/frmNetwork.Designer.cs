namespace ZapDreamBox
{
    partial class frmNetwork
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNetwork));
            this.groupNetwork = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdHttps = new System.Windows.Forms.RadioButton();
            this.rdHttp = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.btnFolder = new System.Windows.Forms.Button();
            this.txtPortDreamBox = new System.Windows.Forms.TextBox();
            this.lblPortDreambox = new System.Windows.Forms.Label();
            this.groupServer = new System.Windows.Forms.GroupBox();
            this.txtFPS = new System.Windows.Forms.TextBox();
            this.lblFPS = new System.Windows.Forms.Label();
            this.txtVideoCodec = new System.Windows.Forms.TextBox();
            this.lblVideoCodec = new System.Windows.Forms.Label();
            this.txtAudioCodec = new System.Windows.Forms.TextBox();
            this.lblAudioCodec = new System.Windows.Forms.Label();
            this.txtVlcPortRestreaming = new System.Windows.Forms.TextBox();
            this.lblPortVlc = new System.Windows.Forms.Label();
            this.txtVideoBitrate = new System.Windows.Forms.TextBox();
            this.lblVideoBitRate = new System.Windows.Forms.Label();
            this.txtHomePcIp = new System.Windows.Forms.TextBox();
            this.lblIpOrDynDnsServer = new System.Windows.Forms.Label();
            this.combAudioLevel = new System.Windows.Forms.ComboBox();
            this.lblAudioLevel = new System.Windows.Forms.Label();
            this.combResizing = new System.Windows.Forms.ComboBox();
            this.lblResizingVideo = new System.Windows.Forms.Label();
            this.txtServerPort = new System.Windows.Forms.TextBox();
            this.lblPortServer = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.Label();
            this.txtVLCPath = new System.Windows.Forms.TextBox();
            this.lblVlcPath = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtLogin = new System.Windows.Forms.TextBox();
            this.lblLogin = new System.Windows.Forms.Label();
            this.txtIp = new System.Windows.Forms.TextBox();
            this.lblpOrDynDns = new System.Windows.Forms.Label();
            this.rdUseOutside = new System.Windows.Forms.RadioButton();
            this.rdUseAtHome = new System.Windows.Forms.RadioButton();
            this.btnOk = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.groupNetwork.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupServer.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupNetwork
            // 
            this.groupNetwork.Controls.Add(this.groupBox1);
            this.groupNetwork.Controls.Add(this.label1);
            this.groupNetwork.Controls.Add(this.btnFolder);
            this.groupNetwork.Controls.Add(this.txtPortDreamBox);
            this.groupNetwork.Controls.Add(this.lblPortDreambox);
            this.groupNetwork.Controls.Add(this.groupServer);
            this.groupNetwork.Controls.Add(this.lblMessage);
            this.groupNetwork.Controls.Add(this.txtVLCPath);
            this.groupNetwork.Controls.Add(this.lblVlcPath);
            this.groupNetwork.Controls.Add(this.txtPassword);
            this.groupNetwork.Controls.Add(this.lblPassword);
            this.groupNetwork.Controls.Add(this.txtLogin);
            this.groupNetwork.Controls.Add(this.lblLogin);
            this.groupNetwork.Controls.Add(this.txtIp);
            this.groupNetwork.Controls.Add(this.lblpOrDynDns);
            this.groupNetwork.Controls.Add(this.rdUseOutside);
            this.groupNetwork.Controls.Add(this.rdUseAtHome);
            this.groupNetwork.Location = new System.Drawing.Point(12, 12);
            this.groupNetwork.Name = "groupNetwork";
            this.groupNetwork.Size = new System.Drawing.Size(561, 482);
            this.groupNetwork.TabIndex = 0;
            this.groupNetwork.TabStop = false;
            this.groupNetwork.Text = "Network";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdHttps);
            this.groupBox1.Controls.Add(this.rdHttp);
            this.groupBox1.Location = new System.Drawing.Point(148, 101);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(397, 40);
            this.groupBox1.TabIndex = 18;
            this.groupBox1.TabStop = false;
            // 
            // rdHttps
            // 
            this.rdHttps.AutoSize = true;
            this.rdHttps.Location = new System.Drawing.Point(98, 15);
            this.rdHttps.Name = "rdHttps";
            this.rdHttps.Size = new System.Drawing.Size(61, 17);
            this.rdHttps.TabIndex = 19;
            this.rdHttps.Text = "HTTPS";
            this.rdHttps.UseVisualStyleBackColor = true;
            // 
            // rdHttp
            // 
            this.rdHttp.AutoSize = true;
            this.rdHttp.Checked = true;
            this.rdHttp.Location = new System.Drawing.Point(6, 15);
            this.rdHttp.Name = "rdHttp";
            this.rdHttp.Size = new System.Drawing.Size(54, 17);
            this.rdHttp.TabIndex = 18;
            this.rdHttp.TabStop = true;
            this.rdHttp.Text = "HTTP";
            this.rdHttp.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 116);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Scheme:";
            // 
            // btnFolder
            // 
            this.btnFolder.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnFolder.Image = global::ZapDreamBox.Properties.Resources.folder;
            this.btnFolder.Location = new System.Drawing.Point(516, 46);
            this.btnFolder.Name = "btnFolder";
            this.btnFolder.Size = new System.Drawing.Size(32, 23);
            this.btnFolder.TabIndex = 8;
            this.btnFolder.UseVisualStyleBackColor = true;
            this.btnFolder.Click += new System.EventHandler(this.btnFolder_Click);
            // 
            // txtPortDreamBox
            // 
            this.txtPortDreamBox.Location = new System.Drawing.Point(324, 23);
            this.txtPortDreamBox.Name = "txtPortDreamBox";
            this.txtPortDreamBox.Size = new System.Drawing.Size(49, 20);
            this.txtPortDreamBox.TabIndex = 3;
            this.txtPortDreamBox.Text = "80";
            // 
            // lblPortDreambox
            // 
            this.lblPortDreambox.AutoSize = true;
            this.lblPortDreambox.Location = new System.Drawing.Point(237, 26);
            this.lblPortDreambox.Name = "lblPortDreambox";
            this.lblPortDreambox.Size = new System.Drawing.Size(81, 13);
            this.lblPortDreambox.TabIndex = 2;
            this.lblPortDreambox.Text = "Port DreamBox:";
            // 
            // groupServer
            // 
            this.groupServer.Controls.Add(this.txtFPS);
            this.groupServer.Controls.Add(this.lblFPS);
            this.groupServer.Controls.Add(this.txtVideoCodec);
            this.groupServer.Controls.Add(this.lblVideoCodec);
            this.groupServer.Controls.Add(this.txtAudioCodec);
            this.groupServer.Controls.Add(this.lblAudioCodec);
            this.groupServer.Controls.Add(this.txtVlcPortRestreaming);
            this.groupServer.Controls.Add(this.lblPortVlc);
            this.groupServer.Controls.Add(this.txtVideoBitrate);
            this.groupServer.Controls.Add(this.lblVideoBitRate);
            this.groupServer.Controls.Add(this.txtHomePcIp);
            this.groupServer.Controls.Add(this.lblIpOrDynDnsServer);
            this.groupServer.Controls.Add(this.combAudioLevel);
            this.groupServer.Controls.Add(this.lblAudioLevel);
            this.groupServer.Controls.Add(this.combResizing);
            this.groupServer.Controls.Add(this.lblResizingVideo);
            this.groupServer.Controls.Add(this.txtServerPort);
            this.groupServer.Controls.Add(this.lblPortServer);
            this.groupServer.Enabled = false;
            this.groupServer.Location = new System.Drawing.Point(40, 214);
            this.groupServer.Name = "groupServer";
            this.groupServer.Size = new System.Drawing.Size(505, 262);
            this.groupServer.TabIndex = 14;
            this.groupServer.TabStop = false;
            this.groupServer.Text = "ZapDreamBox Server";
            // 
            // txtFPS
            // 
            this.txtFPS.Location = new System.Drawing.Point(289, 228);
            this.txtFPS.Name = "txtFPS";
            this.txtFPS.Size = new System.Drawing.Size(49, 20);
            this.txtFPS.TabIndex = 17;
            this.txtFPS.Text = "25";
            // 
            // lblFPS
            // 
            this.lblFPS.AutoSize = true;
            this.lblFPS.Location = new System.Drawing.Point(22, 231);
            this.lblFPS.Name = "lblFPS";
            this.lblFPS.Size = new System.Drawing.Size(98, 13);
            this.lblFPS.TabIndex = 16;
            this.lblFPS.Text = "Frame Per Second:";
            // 
            // txtVideoCodec
            // 
            this.txtVideoCodec.Location = new System.Drawing.Point(289, 177);
            this.txtVideoCodec.Name = "txtVideoCodec";
            this.txtVideoCodec.Size = new System.Drawing.Size(49, 20);
            this.txtVideoCodec.TabIndex = 13;
            this.txtVideoCodec.Text = "mp2v";
            // 
            // lblVideoCodec
            // 
            this.lblVideoCodec.AutoSize = true;
            this.lblVideoCodec.Location = new System.Drawing.Point(22, 180);
            this.lblVideoCodec.Name = "lblVideoCodec";
            this.lblVideoCodec.Size = new System.Drawing.Size(144, 13);
            this.lblVideoCodec.TabIndex = 12;
            this.lblVideoCodec.Text = "VLC Codec Video parameter:";
            // 
            // txtAudioCodec
            // 
            this.txtAudioCodec.Location = new System.Drawing.Point(289, 203);
            this.txtAudioCodec.Name = "txtAudioCodec";
            this.txtAudioCodec.Size = new System.Drawing.Size(49, 20);
            this.txtAudioCodec.TabIndex = 15;
            this.txtAudioCodec.Text = "mp3";
            // 
            // lblAudioCodec
            // 
            this.lblAudioCodec.AutoSize = true;
            this.lblAudioCodec.Location = new System.Drawing.Point(22, 206);
            this.lblAudioCodec.Name = "lblAudioCodec";
            this.lblAudioCodec.Size = new System.Drawing.Size(144, 13);
            this.lblAudioCodec.TabIndex = 14;
            this.lblAudioCodec.Text = "VLC Codec Audio parameter:";
            // 
            // txtVlcPortRestreaming
            // 
            this.txtVlcPortRestreaming.Location = new System.Drawing.Point(289, 153);
            this.txtVlcPortRestreaming.Name = "txtVlcPortRestreaming";
            this.txtVlcPortRestreaming.Size = new System.Drawing.Size(49, 20);
            this.txtVlcPortRestreaming.TabIndex = 11;
            this.txtVlcPortRestreaming.Text = "8888";
            // 
            // lblPortVlc
            // 
            this.lblPortVlc.AutoSize = true;
            this.lblPortVlc.Location = new System.Drawing.Point(22, 156);
            this.lblPortVlc.Name = "lblPortVlc";
            this.lblPortVlc.Size = new System.Drawing.Size(129, 13);
            this.lblPortVlc.TabIndex = 10;
            this.lblPortVlc.Text = "Port for VLC Restreaming:";
            // 
            // txtVideoBitrate
            // 
            this.txtVideoBitrate.Location = new System.Drawing.Point(289, 100);
            this.txtVideoBitrate.Name = "txtVideoBitrate";
            this.txtVideoBitrate.Size = new System.Drawing.Size(49, 20);
            this.txtVideoBitrate.TabIndex = 7;
            this.txtVideoBitrate.Text = "600";
            // 
            // lblVideoBitRate
            // 
            this.lblVideoBitRate.AutoSize = true;
            this.lblVideoBitRate.Location = new System.Drawing.Point(22, 103);
            this.lblVideoBitRate.Name = "lblVideoBitRate";
            this.lblVideoBitRate.Size = new System.Drawing.Size(69, 13);
            this.lblVideoBitRate.TabIndex = 6;
            this.lblVideoBitRate.Text = "Video bitrate:";
            // 
            // txtHomePcIp
            // 
            this.txtHomePcIp.Location = new System.Drawing.Point(289, 22);
            this.txtHomePcIp.Name = "txtHomePcIp";
            this.txtHomePcIp.Size = new System.Drawing.Size(115, 20);
            this.txtHomePcIp.TabIndex = 1;
            // 
            // lblIpOrDynDnsServer
            // 
            this.lblIpOrDynDnsServer.AutoSize = true;
            this.lblIpOrDynDnsServer.Location = new System.Drawing.Point(22, 25);
            this.lblIpOrDynDnsServer.Name = "lblIpOrDynDnsServer";
            this.lblIpOrDynDnsServer.Size = new System.Drawing.Size(233, 13);
            this.lblIpOrDynDnsServer.TabIndex = 0;
            this.lblIpOrDynDnsServer.Text = "IP or DynDns if ZapDreambox Server on my PC:";
            // 
            // combAudioLevel
            // 
            this.combAudioLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combAudioLevel.FormattingEnabled = true;
            this.combAudioLevel.Items.AddRange(new object[] {
            "256",
            "192",
            "128",
            "64",
            "32"});
            this.combAudioLevel.Location = new System.Drawing.Point(289, 126);
            this.combAudioLevel.Name = "combAudioLevel";
            this.combAudioLevel.Size = new System.Drawing.Size(49, 21);
            this.combAudioLevel.TabIndex = 9;
            // 
            // lblAudioLevel
            // 
            this.lblAudioLevel.AutoSize = true;
            this.lblAudioLevel.Location = new System.Drawing.Point(22, 129);
            this.lblAudioLevel.Name = "lblAudioLevel";
            this.lblAudioLevel.Size = new System.Drawing.Size(62, 13);
            this.lblAudioLevel.TabIndex = 8;
            this.lblAudioLevel.Text = "Audio level:";
            // 
            // combResizing
            // 
            this.combResizing.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combResizing.FormattingEnabled = true;
            this.combResizing.Items.AddRange(new object[] {
            "1",
            "0.9",
            "0.8",
            "0.7",
            "0.6",
            "0.5",
            "0.4",
            "0.3",
            "0.2",
            "0.1"});
            this.combResizing.Location = new System.Drawing.Point(289, 72);
            this.combResizing.Name = "combResizing";
            this.combResizing.Size = new System.Drawing.Size(49, 21);
            this.combResizing.TabIndex = 5;
            // 
            // lblResizingVideo
            // 
            this.lblResizingVideo.AutoSize = true;
            this.lblResizingVideo.Location = new System.Drawing.Point(22, 75);
            this.lblResizingVideo.Name = "lblResizingVideo";
            this.lblResizingVideo.Size = new System.Drawing.Size(80, 13);
            this.lblResizingVideo.TabIndex = 4;
            this.lblResizingVideo.Text = "Resizing Video:";
            // 
            // txtServerPort
            // 
            this.txtServerPort.Location = new System.Drawing.Point(289, 47);
            this.txtServerPort.Name = "txtServerPort";
            this.txtServerPort.Size = new System.Drawing.Size(49, 20);
            this.txtServerPort.TabIndex = 3;
            this.txtServerPort.Text = "8002";
            // 
            // lblPortServer
            // 
            this.lblPortServer.AutoSize = true;
            this.lblPortServer.Location = new System.Drawing.Point(22, 50);
            this.lblPortServer.Name = "lblPortServer";
            this.lblPortServer.Size = new System.Drawing.Size(133, 13);
            this.lblPortServer.TabIndex = 2;
            this.lblPortServer.Text = "Port ZapDreambox Server:";
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new System.Drawing.Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.Location = new System.Drawing.Point(299, 70);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(246, 35);
            this.lblMessage.TabIndex = 11;
            this.lblMessage.Text = "Please, set VLC in preferences: \"Allow only one instance\"";
            // 
            // txtVLCPath
            // 
            this.txtVLCPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtVLCPath.Location = new System.Drawing.Point(298, 49);
            this.txtVLCPath.Name = "txtVLCPath";
            this.txtVLCPath.Size = new System.Drawing.Size(212, 20);
            this.txtVLCPath.TabIndex = 7;
            this.txtVLCPath.Text = "C:\\Program Files (x86)\\VideoLAN\\VLC\\vlc.exe";
            // 
            // lblVlcPath
            // 
            this.lblVlcPath.AutoSize = true;
            this.lblVlcPath.Location = new System.Drawing.Point(237, 52);
            this.lblVlcPath.Name = "lblVlcPath";
            this.lblVlcPath.Size = new System.Drawing.Size(55, 13);
            this.lblVlcPath.TabIndex = 6;
            this.lblVlcPath.Text = "VLC Path:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(148, 75);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(83, 20);
            this.txtPassword.TabIndex = 10;
            this.txtPassword.Text = "dreambox";
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(18, 78);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(56, 13);
            this.lblPassword.TabIndex = 9;
            this.lblPassword.Text = "Password:";
            // 
            // txtLogin
            // 
            this.txtLogin.Location = new System.Drawing.Point(148, 49);
            this.txtLogin.Name = "txtLogin";
            this.txtLogin.Size = new System.Drawing.Size(83, 20);
            this.txtLogin.TabIndex = 5;
            this.txtLogin.Text = "root";
            // 
            // lblLogin
            // 
            this.lblLogin.AutoSize = true;
            this.lblLogin.Location = new System.Drawing.Point(18, 52);
            this.lblLogin.Name = "lblLogin";
            this.lblLogin.Size = new System.Drawing.Size(36, 13);
            this.lblLogin.TabIndex = 4;
            this.lblLogin.Text = "Login:";
            // 
            // txtIp
            // 
            this.txtIp.Location = new System.Drawing.Point(148, 23);
            this.txtIp.Name = "txtIp";
            this.txtIp.Size = new System.Drawing.Size(83, 20);
            this.txtIp.TabIndex = 1;
            this.txtIp.Text = "192.168.1.98";
            // 
            // lblpOrDynDns
            // 
            this.lblpOrDynDns.AutoSize = true;
            this.lblpOrDynDns.Location = new System.Drawing.Point(18, 26);
            this.lblpOrDynDns.Name = "lblpOrDynDns";
            this.lblpOrDynDns.Size = new System.Drawing.Size(124, 13);
            this.lblpOrDynDns.TabIndex = 0;
            this.lblpOrDynDns.Text = "IP or DynDns Dreambox:";
            // 
            // rdUseOutside
            // 
            this.rdUseOutside.Location = new System.Drawing.Point(21, 176);
            this.rdUseOutside.Name = "rdUseOutside";
            this.rdUseOutside.Size = new System.Drawing.Size(524, 32);
            this.rdUseOutside.TabIndex = 13;
            this.rdUseOutside.Text = resources.GetString("rdUseOutside.Text");
            this.rdUseOutside.UseVisualStyleBackColor = true;
            this.rdUseOutside.CheckedChanged += new System.EventHandler(this.rdUseOutside_CheckedChanged);
            // 
            // rdUseAtHome
            // 
            this.rdUseAtHome.AutoSize = true;
            this.rdUseAtHome.Checked = true;
            this.rdUseAtHome.Location = new System.Drawing.Point(21, 153);
            this.rdUseAtHome.Name = "rdUseAtHome";
            this.rdUseAtHome.Size = new System.Drawing.Size(440, 17);
            this.rdUseAtHome.TabIndex = 12;
            this.rdUseAtHome.TabStop = true;
            this.rdUseAtHome.Text = "I use ZapDreambox at home (in my private network). So connect direct to the dreambox.";
            this.rdUseAtHome.UseVisualStyleBackColor = true;
            this.rdUseAtHome.Click += new System.EventHandler(this.rdUseAtHome_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(498, 500);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // frmNetwork
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(585, 535);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.groupNetwork);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNetwork";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Network settings";
            this.Load += new System.EventHandler(this.frmNetwork_Load);
            this.groupNetwork.ResumeLayout(false);
            this.groupNetwork.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupServer.ResumeLayout(false);
            this.groupServer.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox groupNetwork;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.TextBox txtVLCPath;
        private System.Windows.Forms.Label lblVlcPath;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtLogin;
        private System.Windows.Forms.Label lblLogin;
        private System.Windows.Forms.TextBox txtIp;
        private System.Windows.Forms.Label lblpOrDynDns;
        private System.Windows.Forms.RadioButton rdUseOutside;
        private System.Windows.Forms.RadioButton rdUseAtHome;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox groupServer;
        private System.Windows.Forms.TextBox txtServerPort;
        private System.Windows.Forms.Label lblPortServer;
        private System.Windows.Forms.ComboBox combResizing;
        private System.Windows.Forms.Label lblResizingVideo;
        private System.Windows.Forms.ComboBox combAudioLevel;
        private System.Windows.Forms.Label lblAudioLevel;
        private System.Windows.Forms.TextBox txtHomePcIp;
        private System.Windows.Forms.Label lblIpOrDynDnsServer;
        private System.Windows.Forms.TextBox txtVideoBitrate;
        private System.Windows.Forms.Label lblVideoBitRate;
        private System.Windows.Forms.TextBox txtVlcPortRestreaming;
        private System.Windows.Forms.Label lblPortVlc;
        private System.Windows.Forms.TextBox txtPortDreamBox;
        private System.Windows.Forms.Label lblPortDreambox;
        private System.Windows.Forms.Button btnFolder;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.TextBox txtVideoCodec;
        private System.Windows.Forms.Label lblVideoCodec;
        private System.Windows.Forms.TextBox txtAudioCodec;
        private System.Windows.Forms.Label lblAudioCodec;
        private System.Windows.Forms.TextBox txtFPS;
        private System.Windows.Forms.Label lblFPS;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdHttps;
        private System.Windows.Forms.RadioButton rdHttp;
    }
}
