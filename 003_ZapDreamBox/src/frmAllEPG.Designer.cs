using System.ComponentModel;
using System.Windows.Forms;

namespace ZapDreamBox
{
    partial class frmAllEPG
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAllEPG));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addThisProgramForRECORDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchOnAllocinéToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchOnIMDBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showTimersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBoxTimer = new System.Windows.Forms.GroupBox();
            this.combAfter = new System.Windows.Forms.ComboBox();
            this.lblAddMinutesAfter = new System.Windows.Forms.Label();
            this.combBefore = new System.Windows.Forms.ComboBox();
            this.lblAddMinutesBefore = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnSearch = new System.Windows.Forms.Button();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.lblSearch = new System.Windows.Forms.Label();
            this.combChannels = new System.Windows.Forms.ComboBox();
            this.dtPicker = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.combDayPart = new System.Windows.Forms.ComboBox();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.listEPG = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.picProgram = new System.Windows.Forms.PictureBox();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblPleaseWait = new System.Windows.Forms.Label();
            this.contextMenuStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.groupBoxTimer.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picProgram)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addThisProgramForRECORDToolStripMenuItem,
            this.searchOnAllocinéToolStripMenuItem,
            this.searchOnIMDBToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(182, 70);
            // 
            // addThisProgramForRECORDToolStripMenuItem
            // 
            this.addThisProgramForRECORDToolStripMenuItem.Image = global::ZapDreamBox.Properties.Resources.ball_red;
            this.addThisProgramForRECORDToolStripMenuItem.Name = "addThisProgramForRECORDToolStripMenuItem";
            this.addThisProgramForRECORDToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.addThisProgramForRECORDToolStripMenuItem.Text = "Add for RECORD";
            this.addThisProgramForRECORDToolStripMenuItem.Click += new System.EventHandler(this.btnAddTimer_Click);
            // 
            // searchOnAllocinéToolStripMenuItem
            // 
            this.searchOnAllocinéToolStripMenuItem.Name = "searchOnAllocinéToolStripMenuItem";
            this.searchOnAllocinéToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.searchOnAllocinéToolStripMenuItem.Text = "Search on Allociné...";
            this.searchOnAllocinéToolStripMenuItem.Click += new System.EventHandler(this.searchOnAllocinéToolStripMenuItem_Click);
            // 
            // searchOnIMDBToolStripMenuItem
            // 
            this.searchOnIMDBToolStripMenuItem.Name = "searchOnIMDBToolStripMenuItem";
            this.searchOnIMDBToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.searchOnIMDBToolStripMenuItem.Text = "Search on IMDB...";
            this.searchOnIMDBToolStripMenuItem.Click += new System.EventHandler(this.searchOnIMDBToolStripMenuItem_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "time_24_hot.png");
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.timerToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(836, 24);
            this.menuStrip1.TabIndex = 8;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.quitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // quitToolStripMenuItem
            // 
            this.quitToolStripMenuItem.Name = "quitToolStripMenuItem";
            this.quitToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q)));
            this.quitToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.quitToolStripMenuItem.Text = "Quit";
            this.quitToolStripMenuItem.Click += new System.EventHandler(this.quitToolStripMenuItem_Click);
            // 
            // timerToolStripMenuItem
            // 
            this.timerToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showTimersToolStripMenuItem});
            this.timerToolStripMenuItem.Name = "timerToolStripMenuItem";
            this.timerToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
            this.timerToolStripMenuItem.Text = "Timer";
            // 
            // showTimersToolStripMenuItem
            // 
            this.showTimersToolStripMenuItem.Name = "showTimersToolStripMenuItem";
            this.showTimersToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.showTimersToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.showTimersToolStripMenuItem.Text = "Show Timers";
            this.showTimersToolStripMenuItem.Click += new System.EventHandler(this.showTimersToolStripMenuItem_Click);
            // 
            // groupBoxTimer
            // 
            this.groupBoxTimer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxTimer.Controls.Add(this.combAfter);
            this.groupBoxTimer.Controls.Add(this.lblAddMinutesAfter);
            this.groupBoxTimer.Controls.Add(this.combBefore);
            this.groupBoxTimer.Controls.Add(this.lblAddMinutesBefore);
            this.groupBoxTimer.Location = new System.Drawing.Point(12, 27);
            this.groupBoxTimer.Name = "groupBoxTimer";
            this.groupBoxTimer.Size = new System.Drawing.Size(812, 50);
            this.groupBoxTimer.TabIndex = 10;
            this.groupBoxTimer.TabStop = false;
            this.groupBoxTimer.Text = "Timer";
            // 
            // combAfter
            // 
            this.combAfter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combAfter.FormattingEnabled = true;
            this.combAfter.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "15",
            "20",
            "25",
            "30",
            "35",
            "40",
            "45",
            "55",
            "60",
            "65",
            "70",
            "75",
            "80",
            "85",
            "90",
            "95",
            "100",
            "105",
            "110",
            "115",
            "120"});
            this.combAfter.Location = new System.Drawing.Point(328, 19);
            this.combAfter.Name = "combAfter";
            this.combAfter.Size = new System.Drawing.Size(48, 21);
            this.combAfter.TabIndex = 12;
            // 
            // lblAddMinutesAfter
            // 
            this.lblAddMinutesAfter.AutoSize = true;
            this.lblAddMinutesAfter.Location = new System.Drawing.Point(201, 22);
            this.lblAddMinutesAfter.Name = "lblAddMinutesAfter";
            this.lblAddMinutesAfter.Size = new System.Drawing.Size(128, 13);
            this.lblAddMinutesAfter.TabIndex = 11;
            this.lblAddMinutesAfter.Text = "Add minutes after record: ";
            // 
            // combBefore
            // 
            this.combBefore.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combBefore.FormattingEnabled = true;
            this.combBefore.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "15",
            "20",
            "25",
            "30",
            "35",
            "40",
            "45",
            "55",
            "60"});
            this.combBefore.Location = new System.Drawing.Point(143, 19);
            this.combBefore.Name = "combBefore";
            this.combBefore.Size = new System.Drawing.Size(48, 21);
            this.combBefore.TabIndex = 10;
            // 
            // lblAddMinutesBefore
            // 
            this.lblAddMinutesBefore.AutoSize = true;
            this.lblAddMinutesBefore.Location = new System.Drawing.Point(9, 22);
            this.lblAddMinutesBefore.Name = "lblAddMinutesBefore";
            this.lblAddMinutesBefore.Size = new System.Drawing.Size(137, 13);
            this.lblAddMinutesBefore.TabIndex = 9;
            this.lblAddMinutesBefore.Text = "Add minutes before record: ";
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(12, 136);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(812, 10);
            this.progressBar1.TabIndex = 11;
            this.progressBar1.Visible = false;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 431);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(836, 22);
            this.statusStrip1.TabIndex = 12;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(821, 17);
            this.statusLabel.Spring = true;
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.Location = new System.Drawing.Point(787, 107);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(37, 23);
            this.btnSearch.TabIndex = 18;
            this.btnSearch.Text = "GO";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // txtSearch
            // 
            this.txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearch.Location = new System.Drawing.Point(581, 109);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(200, 20);
            this.txtSearch.TabIndex = 17;
            this.txtSearch.Enter += new System.EventHandler(this.txtSearch_Enter);
            // 
            // lblSearch
            // 
            this.lblSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSearch.AutoSize = true;
            this.lblSearch.Location = new System.Drawing.Point(531, 112);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Size = new System.Drawing.Size(44, 13);
            this.lblSearch.TabIndex = 16;
            this.lblSearch.Text = "Search:";
            // 
            // combChannels
            // 
            this.combChannels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combChannels.FormattingEnabled = true;
            this.combChannels.Location = new System.Drawing.Point(71, 109);
            this.combChannels.Name = "combChannels";
            this.combChannels.Size = new System.Drawing.Size(200, 21);
            this.combChannels.TabIndex = 20;
            this.combChannels.SelectedIndexChanged += new System.EventHandler(this.combChannels_SelectedIndexChanged);
            // 
            // dtPicker
            // 
            this.dtPicker.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtPicker.Location = new System.Drawing.Point(71, 83);
            this.dtPicker.Name = "dtPicker";
            this.dtPicker.Size = new System.Drawing.Size(200, 22);
            this.dtPicker.TabIndex = 21;
            this.dtPicker.ValueChanged += new System.EventHandler(this.dtPicker_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 86);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 13);
            this.label1.TabIndex = 22;
            this.label1.Text = "Date:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 112);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 13);
            this.label2.TabIndex = 23;
            this.label2.Text = "Filter:";
            // 
            // combDayPart
            // 
            this.combDayPart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combDayPart.FormattingEnabled = true;
            this.combDayPart.Items.AddRange(new object[] {
            "All",
            "00:00 - 06:00",
            "06:00 - 12:00",
            "12:00 - 18:00",
            "18:00 - 00:00"});
            this.combDayPart.Location = new System.Drawing.Point(277, 83);
            this.combDayPart.Name = "combDayPart";
            this.combDayPart.Size = new System.Drawing.Size(200, 21);
            this.combDayPart.TabIndex = 24;
            this.combDayPart.SelectedIndexChanged += new System.EventHandler(this.combDayPart_SelectedIndexChanged);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpdate.Location = new System.Drawing.Point(722, 82);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(102, 23);
            this.btnUpdate.TabIndex = 25;
            this.btnUpdate.Text = "Guide Tv Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Location = new System.Drawing.Point(12, 152);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.listEPG);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.picProgram);
            this.splitContainer1.Panel2.Controls.Add(this.txtDescription);
            this.splitContainer1.Size = new System.Drawing.Size(812, 276);
            this.splitContainer1.SplitterDistance = 190;
            this.splitContainer1.TabIndex = 26;
            // 
            // listEPG
            // 
            this.listEPG.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader4,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader7,
            this.columnHeader5,
            this.columnHeader6});
            this.listEPG.ContextMenuStrip = this.contextMenuStrip1;
            this.listEPG.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listEPG.FullRowSelect = true;
            this.listEPG.GridLines = true;
            this.listEPG.HideSelection = false;
            this.listEPG.Location = new System.Drawing.Point(0, 0);
            this.listEPG.MultiSelect = false;
            this.listEPG.Name = "listEPG";
            this.listEPG.Size = new System.Drawing.Size(810, 188);
            this.listEPG.SmallImageList = this.imageList1;
            this.listEPG.TabIndex = 20;
            this.listEPG.UseCompatibleStateImageBehavior = false;
            this.listEPG.View = System.Windows.Forms.View.Details;
            this.listEPG.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listEPG_ColumnClick);
            this.listEPG.Click += new System.EventHandler(this.listEPG_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Date";
            this.columnHeader1.Width = 216;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Channel";
            this.columnHeader4.Width = 130;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Name";
            this.columnHeader2.Width = 350;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Genre";
            this.columnHeader3.Width = 111;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Year";
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Rate";
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Star";
            // 
            // picProgram
            // 
            this.picProgram.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.picProgram.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picProgram.Location = new System.Drawing.Point(3, 3);
            this.picProgram.Name = "picProgram";
            this.picProgram.Size = new System.Drawing.Size(200, 74);
            this.picProgram.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picProgram.TabIndex = 3;
            this.picProgram.TabStop = false;
            this.picProgram.Visible = false;
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDescription.Location = new System.Drawing.Point(209, 3);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ReadOnly = true;
            this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtDescription.Size = new System.Drawing.Size(598, 74);
            this.txtDescription.TabIndex = 2;
            // 
            // lblPleaseWait
            // 
            this.lblPleaseWait.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.lblPleaseWait.AutoSize = true;
            this.lblPleaseWait.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPleaseWait.Location = new System.Drawing.Point(322, 110);
            this.lblPleaseWait.Name = "lblPleaseWait";
            this.lblPleaseWait.Size = new System.Drawing.Size(203, 20);
            this.lblPleaseWait.TabIndex = 27;
            this.lblPleaseWait.Text = "Please Wait... Loading...";
            this.lblPleaseWait.Visible = false;
            // 
            // frmAllEPG
            // 
            this.AcceptButton = this.btnSearch;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(836, 453);
            this.Controls.Add(this.lblPleaseWait);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.combDayPart);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dtPicker);
            this.Controls.Add(this.combChannels);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.lblSearch);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.groupBoxTimer);
            this.Controls.Add(this.menuStrip1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "frmAllEPG";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Guide TV (Beta)";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEPG_FormClosing);
            this.Load += new System.EventHandler(this.frmEPG_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.groupBoxTimer.ResumeLayout(false);
            this.groupBoxTimer.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picProgram)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem addThisProgramForRECORDToolStripMenuItem;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem quitToolStripMenuItem;
        private ToolStripMenuItem timerToolStripMenuItem;
        private ToolStripMenuItem showTimersToolStripMenuItem;
        private GroupBox groupBoxTimer;
        private ComboBox combAfter;
        private Label lblAddMinutesAfter;
        private ComboBox combBefore;
        private Label lblAddMinutesBefore;
        private ProgressBar progressBar1;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel statusLabel;
        private Button btnSearch;
        private TextBox txtSearch;
        private Label lblSearch;
        private ImageList imageList1;
        private ComboBox combChannels;
        private DateTimePicker dtPicker;
        private Label label1;
        private Label label2;
        private ComboBox combDayPart;
        private Button btnUpdate;
        private SplitContainer splitContainer1;
        private PictureBox picProgram;
        private TextBox txtDescription;
        private ListView listEPG;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private Label lblPleaseWait;
        private ToolStripMenuItem searchOnAllocinéToolStripMenuItem;
        private ToolStripMenuItem searchOnIMDBToolStripMenuItem;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;


    }
}
