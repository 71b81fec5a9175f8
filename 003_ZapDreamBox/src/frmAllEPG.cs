/*
 * Shows a TV guide read from an XMLTV file and lets the user browse it by date, part of day and
 * channel, search it, and send a selected programme to the receiver as a recording timer. On load,
 * Initialize reads data/Complet.xml, offering to download and unpack the zip when the file is
 * missing, unreadable or out of date. It then matches each receiver service to a guide channel,
 * saves those matches as JSON, sets the calendar range, fills the channel combo and calls Refresh.
 * Refresh feeds DisplayTvGrid, which filters the cached list of matched programmes by time window
 * and hands it to FillListView to build rows. Slow steps run through Task.Run and come back to the
 * window in continuations on the UI scheduler, awaited one by one so that rows and progress keep
 * their order. The _isPopulating flag is raised around changes made by code, so the combo, date
 * and column handlers do not start a refresh or sort part way through.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Chrono;
using Newtonsoft.Json;
using NLog;
using ZapDreamBox.Helpers;
using ZapDreamBox.Properties;
using ZapDreamBoxLibrary;
using ZapDreamBoxLibrary.DataObject;
using Formatting = Newtonsoft.Json.Formatting;

namespace ZapDreamBox
{
    public partial class frmAllEPG : Form
    {
        /// <summary>
        /// Receiver credentials, handed to BusinessLogic when adding timers and to frmTimer when
        /// listing them.
        /// </summary>
        private readonly DreamBoxCredential _dreamBox;
        private Task<DataSet> _currentGuideTv;
        private readonly ServiceList _channels;
        private readonly Translations _trans;
        /// <summary>
        /// The deserialized guide. It stays null until LoadXmlTv succeeds, and most handlers either
        /// do nothing or offer a download while it is null.
        /// </summary>
        private tv _xmlTv;

        /// <summary>
        /// Channel logos. After sorting by ImageIndex, their images are appended to the list view's
        /// image list behind the designer's single clock image, which is why rows use ImageIndex +
        /// 1.
        /// </summary>
        private readonly Logos _imageListLogos;
        /// <summary>
        /// Current part of day; its start and end hours bound the time window used by
        /// DisplayTvGrid.
        /// </summary>
        private HourPart _hourPart;

        /// <summary>
        /// Shared by all columns, so a column click flips it whatever column was sorted last.
        /// </summary>
        private SortOrder _sortOrder = SortOrder.Ascending;
        /// <summary>
        /// Raised while code changes the combos, date picker or list, so their event handlers
        /// return at once instead of refreshing or sorting.
        /// </summary>
        private bool _isPopulating;
        /// <summary>
        /// A value of 0 allows the download prompt for a missing or unreadable file. It is set to 1
        /// after a download and back to 0 after a successful read.
        /// </summary>
        private int _tryDownloadFileAgain;
        /// <summary>
        /// Matched pairs of receiver service and guide channel, reloaded from
        /// data/ChannelReferences.json after matching. They are used to filter programmes and to
        /// fill the channel combo.
        /// </summary>
        private List<GuideTvChannelReference> _channelReferences;
        /// <summary>
        /// First programme start and the last programme's day at 23:59; they give the date picker's
        /// range and the limit for the age test.
        /// </summary>
        private DateTime _firstXmlDate;
        private DateTime _lastXmlDate;
        /// <summary>
        /// Cache of guide programmes whose channel has a match. FilterXmlOnMyOwnChannels builds it
        /// once, and Initialize resets it to null so that a new file rebuilds it.
        /// </summary>
        private List<tvProgramme> _myOwnlistTvProgrammes;
        /// <summary>
        /// Channels the user marked as not wanted; matching skips them.
        /// </summary>
        private List<GuideTvChannelReference> _dontCareChannels;
        private Logger _log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Tried in order by DownloadXmltvFile; the second entry is used only when the first
        /// download fails.
        /// </summary>
        private static readonly string[] _urlXmlTvDownload =
        {
            "http://guide-download.example/download/complet.zip",
            "http://guide-mirror.example/download/complet.zip"
        };


        private System.Diagnostics.Stopwatch _stopWatch = new System.Diagnostics.Stopwatch();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetCurrentMethod()
        {
            var st = new StackTrace();
            var sf = st.GetFrame(1);

            return sf.GetMethod().ReflectedType?.Name;
        }

        public void StartWatch()
        {
        }

        public void EndWatch(string currentMethod)
        {
        }

        /// <summary>
        /// Only prepares the controls; the guide itself is loaded later, in frmEPG_Load.
        /// </summary>
        public frmAllEPG(ServiceList channels, DreamBoxCredential dreamBox, Translations translations,
            Logos imageListlogos)
        {
            InitializeComponent();
            _trans = translations;

            // Restores the saved record margins, in minutes.
            combBefore.Text = Settings.Default.AddBeforeRecord.ToString();
            combAfter.Text = Settings.Default.AddAfterRecord.ToString();

            listEPG.Font = new Font(listEPG.Font.FontFamily, Settings.Default.FontSize);

            _dreamBox = dreamBox;
            _imageListLogos = imageListlogos;
            // Sorting first makes the images append in ImageIndex order, so each logo sits at its
            // ImageIndex plus one, after the designer image at index 0.
            _imageListLogos.Sort((x1, x2) => { return x1.ImageIndex.CompareTo(x2.ImageIndex); });
            foreach (var logo in imageListlogos)
            {
                listEPG.SmallImageList.Images.Add(logo.Image);
            }

            // Setting the date and the part of day below raises their change events; the flag
            // keeps those handlers from refreshing before any guide is loaded.
            _isPopulating = true;

            _channels = channels;
            dtPicker.Value = DateTime.Now.Date;


            // The part of day that contains the current time becomes the initial filter; the later
            // index assignment decides the selection.
            _hourPart = DayPart.GetFromNow();
            combDayPart.SelectedItem = _hourPart.TimeString;
            combDayPart.SelectedIndex = _hourPart.Index;
            _isPopulating = false;

            Translate();
        }

        /// <summary>
        /// Takes menu, label, column and window texts from the translation table by fixed indexes;
        /// only the first four list columns get translated headers.
        /// </summary>
        private void Translate()
        {
            StartWatch();

            fileToolStripMenuItem.Text = _trans[82];
            quitToolStripMenuItem.Text = _trans[4];

            timerToolStripMenuItem.Text = _trans[83];
            showTimersToolStripMenuItem.Text = _trans[85];

            groupBoxTimer.Text = _trans[83];
            lblAddMinutesBefore.Text = _trans[67];
            lblAddMinutesAfter.Text = _trans[68];

            lblSearch.Text = _trans[71];
            listEPG.Columns[0].Text = _trans[72];
            listEPG.Columns[1].Text = _trans[20];
            listEPG.Columns[2].Text = _trans[73];
            listEPG.Columns[3].Text = _trans[74];

            Text = _trans[90];
            EndWatch(GetCurrentMethod());
        }

        private async void listEPG_Click(object sender, EventArgs e)
        {
            // MultiSelect is off, so the first selected item is the clicked row; its Tag holds the
            // merge object set in CreateListViewItem.
            var epg = (MyChannelMergeXmlTv) listEPG.SelectedItems[0].Tag;
            await GetDetails(epg);
        }

        /// <summary>
        /// Builds the detail pane for one row: the image first, then the text, which is assembled
        /// on a worker thread and written back through a continuation on the UI scheduler.
        /// </summary>
        private async Task GetDetails(MyChannelMergeXmlTv p)
        {
            if (listEPG.SelectedItems.Count > 0)
            {
                StartWatch();
                var uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();

                // The picture box belongs to the window's thread.
                await LoadImage(p.XmlTvProgramme);
                await Task.Run(async () =>
                {
                    // The three parts start at once, before composing, and each is awaited only
                    // where its text is appended.
                    Task<string> category = GetCategory(p.XmlTvProgramme?.category);
                    Task<string> description = GetDescription(p.XmlTvProgramme?.desc);
                    Task<string> credits = GetCredits(p.XmlTvProgramme?.credits);

                    // The layout is the title, then " (year)" when the year is positive, then the
                    // subtitle on its own line, then categories, description and credits, each
                    // after a blank line; e.g. "Film (1999)", blank, "Film > Drame", blank, text,
                    // blank, "role: name".
                    var strBuilder = new StringBuilder();
                    strBuilder.Append(p.XmlTvProgramme?.title);
                    if (p.XmlTvProgramme?.date > 0)
                    {
                        strBuilder.Append($" ({p.XmlTvProgramme?.date})");
                    }
                    if (!string.IsNullOrEmpty(p.XmlTvProgramme?.subtitle))
                    {
                        strBuilder.Append(Environment.NewLine);
                        strBuilder.Append(p.XmlTvProgramme?.subtitle);
                    }
                    // The category block is added only when categories exist, while the
                    // description and credits blocks are always appended, possibly empty.
                    if (p.XmlTvProgramme?.category != null)
                    {
                        strBuilder.Append(Environment.NewLine).Append(Environment.NewLine);
                        strBuilder.Append(await category);
                    }
                    strBuilder.Append(Environment.NewLine).Append(Environment.NewLine);
                    strBuilder.Append(await description);
                    strBuilder.Append(Environment.NewLine).Append(Environment.NewLine);
                    strBuilder.Append(await credits);

                    return strBuilder.ToString();
                }).ContinueWith(task =>
                {
                    // Runs on the UI thread through uiScheduler, since the text box may only be
                    // touched there.
                    txtDescription.Clear();
                    txtDescription.Text = task.Result;
                }, uiScheduler);

                EndWatch(GetCurrentMethod());
            }
        }

        /// <summary>
        /// Looks up a logo by the name Common.GetLogoChannel derives from the channel name. When
        /// that is missing it retries with the "hd" suffix toggled, e.g. "abchd" becomes "abc" and
        /// "abc" becomes "abchd", and it returns null if both fail.
        /// </summary>
        private async Task<Logo> GetLogo(string serviceName)
        {
            var logo = await Task.Run(() =>
            {
                var logoName = Common.GetLogoChannel(serviceName);
                var img = _imageListLogos[logoName];
                if (img == null)
                {
                    if (logoName.EndsWith("hd"))
                    {
                        logoName = logoName.Substring(0, logoName.Length - 2);
                        img = _imageListLogos[logoName];
                    }
                    else
                    {
                        logoName += "hd";
                        img = _imageListLogos[logoName];
                    }
                    if (img == null)
                        _log.Trace("Logo '{0}' not found. Service Name: '{1}'", logoName, serviceName);
                }
                return img;
            });

            return logo;
        }

        /// <summary>
        /// Runs when the window first loads; the wait cursor covers the whole guide load, including
        /// any download prompt.
        /// </summary>
        private async void frmEPG_Load(object sender, EventArgs e)
        {
            await MyGoogleAnalytics.SendView("frmEPG_Load");
            Cursor.Current = Cursors.WaitCursor;
            await Initialize(loadComboBox: true);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Full reload, and the order matters: the guide must be read before channels are matched,
        /// matching fills _channelReferences, which the combo and filters need, and Refresh comes
        /// last. Passing false for loadComboBox keeps the existing combo items, as after a
        /// download.
        /// </summary>
        private async Task Initialize(bool loadComboBox)
        {
            ResetControls();
            listEPG.Items.Clear();
            // Drops the programme cache so it is rebuilt from the file read next.
            _myOwnlistTvProgrammes = null;
            _xmlTv = await LoadXmlTv();
            await SaveMatchingChannelBetweenDreamboxAndXmlTv();
            SetCalendarDate();
            if(loadComboBox)
                await LoadComboBoxChannels();
            // Index 0 is the root "Tous" entry added by LoadComboBoxChannels, so index 1 is the
            // first real channel. Selecting it under the flag avoids a refresh before the single
            // one just below.
            _isPopulating = true;
            if (combChannels.Items.Count > 1)
            {
                combChannels.SelectedIndex = 1;
                combChannels.SelectedItem = combChannels.Items[1];
            }
            _isPopulating = false;
            await Refresh();

            picProgram.Visible = true;
        }

        /// <summary>
        /// The guide counts as too old when the day of the last programme in the array, taken up to
        /// 23:59, is already past; e.g. a last start at 20:00 on day D gives a limit of D at 23:59.
        /// </summary>
        private bool IsTooOld()
        {
            if (_xmlTv?.programme != null)
            {
                _firstXmlDate = _xmlTv.programme[0].StartDate;

                if (_xmlTv.programme.Length > 1)
                {
                    _lastXmlDate = _xmlTv.programme[_xmlTv.programme.Length - 1].StartDate.Date.AddHours(23).AddMinutes(59);
                }

                if (_lastXmlDate < DateTime.Now)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Limits the date picker to the guide's span. The flag is raised because narrowing the
        /// range can move the picker's value and fire ValueChanged.
        /// </summary>
        private void SetCalendarDate()
        {
            StartWatch();
            _isPopulating = true;

            if (_xmlTv != null && _xmlTv.programme != null)
            {
                _firstXmlDate = _xmlTv.programme[0].StartDate;

                if (_xmlTv.programme.Length > 1)
                {
                    _lastXmlDate = _xmlTv.programme[_xmlTv.programme.Length - 1].StartDate.Date.AddHours(23).AddMinutes(59);
                }

                dtPicker.MinDate = _firstXmlDate;
                dtPicker.MaxDate = _lastXmlDate;
            }

            _isPopulating = false;
            EndWatch(GetCurrentMethod());
        }

        /// <summary>
        /// Builds the combo entries on a worker thread, one per receiver service that has a stored
        /// match, in the order of the service list; the UI continuation then puts the root entry
        /// first.
        /// </summary>
        private async Task LoadComboBoxChannels()
        {
            StartWatch();
            _isPopulating = true;

            var uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            await Task.Run(() =>
            {
                var list = new List<ComboBoxItem>();

                if (_channelReferences != null && _channels != null && _xmlTv != null)
                {
                    foreach (var service in _channels.Services)
                    {
                        var guideTvChannelReference = _channelReferences.FirstOrDefault(x => x.Service.ServiceReference == service.ServiceReference);
                        if (guideTvChannelReference != null)
                        {
                            list.Add(new ComboBoxItem
                            {
                                Name = service.ServiceName,
                                Service = service,
                                XmlTvChannel = guideTvChannelReference.XmlTvChannel
                            });
                        }
                    }
                }

                return list;
            }).ContinueWith(task =>
            {
                combChannels.Items.Clear();
                // IsRoot marks the "all channels" entry; Refresh and DisplayTvGrid treat it as no
                // channel filter.
                combChannels.Items.Add(new ComboBoxItem { Name = "Tous", IsRoot = true });
                foreach (var comboBoxItem in task.Result)
                {
                    combChannels.Items.Add(comboBoxItem);
                }
                combChannels.DisplayMember = nameof(ComboBoxItem.Name);
            }, uiScheduler);

            // Lowered only after the awaited continuation, so clearing and refilling the combo
            // does not trigger a refresh.
            _isPopulating = false;
            EndWatch(GetCurrentMethod());
        }

        /// <summary>
        /// Matches each receiver service to a guide channel: first by normalized name, then through
        /// the alias file, then by asking the user. It runs on the UI scheduler rather than a
        /// worker thread because it may open a modal dialog owned by this window. Both JSON lists
        /// are rewritten in full on each run.
        /// </summary>
        private async Task<List<GuideTvChannelReference>> SaveMatchingChannelBetweenDreamboxAndXmlTv()
        {
            List<GuideTvChannelReference> channelReferences = new List<GuideTvChannelReference>();
            if (_channels != null && _xmlTv != null)
            {
                var uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
                channelReferences = await Task.Factory.StartNew(() =>
                {
                    var unknowChannel = GetUnknowChannels();

                    var dontCareChannels = LoadDontCareChannel();

                    var loadedChannelReferences = new List<GuideTvChannelReference>();
                    foreach (var service in _channels.Services)
                    {
                        // Services whose reference ends with their own name, and services marked
                        // not wanted, are left unmatched.
                        if (service.ServiceReference.EndsWith(service.ServiceName) ||
                            dontCareChannels.Exists(x => service.ServiceReference == x.Service.ServiceReference))
                            continue;

                        var guideTvChannel = GetTvChannel(service.ServiceName);
                        if (guideTvChannel == null)
                        {
                            var uc = unknowChannel.FirstOrDefault(x => x.DreamBoxChannel.Equals(service.ServiceName));
                            if (uc != null)
                            {
                                guideTvChannel = GetTvChannel(uc.XmlTvChannel);
                            }
                            if (guideTvChannel == null)
                            {
                                // Asks the user to pick the guide channel. A choice flagged
                                // DontCare is also recorded in the don't-care list, so later runs
                                // skip that service.
                                using (var frm = new frmChannelReference(_xmlTv.channel, service.ServiceName))
                                {
                                    if (frm.ShowDialog(this) == DialogResult.OK)
                                    {
                                        guideTvChannel = frm.SelecteTvChannel;
                                        if (guideTvChannel.DontCare)
                                        {
                                            dontCareChannels.Add(new GuideTvChannelReference
                                            {
                                                XmlTvChannel = guideTvChannel,
                                                Service = service
                                            });
                                        }
                                    }
                                }
                            }
                        }
                        if (guideTvChannel != null)
                        {
                            loadedChannelReferences.Add(new GuideTvChannelReference
                            {
                                XmlTvChannel = guideTvChannel,
                                Service = service
                            });
                        }
                    }

                    SaveDontCareChannel(dontCareChannels);
                    SaveReferenceChannel(loadedChannelReferences);
                    // The saved file is read back, so _channelReferences holds exactly what was
                    // written.
                    _channelReferences = LoadReferenceChannel();
                    return loadedChannelReferences;
                }, CancellationToken.None, TaskCreationOptions.None, uiScheduler);
            }

            return channelReferences;
        }

        /// <summary>
        /// Overwrites data/ChannelReferences.json with an indented JSON array, creating the data
        /// folder first if needed.
        /// </summary>
        private void SaveReferenceChannel(List<GuideTvChannelReference> channels)
        {
            StartWatch();
            var path = Path.Combine(Application.StartupPath, "data");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            string json = JsonConvert.SerializeObject(channels, Formatting.Indented);
            using (var sw = new StreamWriter(Path.Combine(path, "ChannelReferences.json")))
            {
                sw.Write(json);
            }
            EndWatch(GetCurrentMethod());
        }

        private void SaveDontCareChannel(List<GuideTvChannelReference> channels)
        {
            StartWatch();
            var path = Path.Combine(Application.StartupPath, "data");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            string json = JsonConvert.SerializeObject(channels, Formatting.Indented);
            using (var sw = new StreamWriter(Path.Combine(path, "DontCareChannel.json")))
            {
                sw.Write(json);
            }
            EndWatch(GetCurrentMethod());
        }

        /// <summary>
        /// Returns an empty list when the file does not exist; otherwise it returns the
        /// deserialized content, which is also stored in _channelReferences.
        /// </summary>
        public List<GuideTvChannelReference> LoadReferenceChannel()
        {
            StartWatch();
            _channelReferences = new List<GuideTvChannelReference>();
            var path = Path.Combine(Application.StartupPath, "data");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            if (File.Exists(Path.Combine(path, "ChannelReferences.json")))
            {
                using (var sr = new StreamReader(Path.Combine(path, "ChannelReferences.json")))
                {
                    string json = sr.ReadToEnd();
                    _channelReferences = JsonConvert.DeserializeObject<List<GuideTvChannelReference>>(json);
                }
            }
            EndWatch(GetCurrentMethod());
            return _channelReferences;
        }

        /// <summary>
        /// Same pattern for data/DontCareChannel.json; the result is stored in _dontCareChannels.
        /// </summary>
        public List<GuideTvChannelReference> LoadDontCareChannel()
        {
            StartWatch();
            _dontCareChannels = new List<GuideTvChannelReference>();
            var path = Path.Combine(Application.StartupPath, "data");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            if (File.Exists(Path.Combine(path, "DontCareChannel.json")))
            {
                using (var sr = new StreamReader(Path.Combine(path, "DontCareChannel.json")))
                {
                    string json = sr.ReadToEnd();
                    _dontCareChannels = JsonConvert.DeserializeObject<List<GuideTvChannelReference>>(json);
                }
            }
            EndWatch(GetCurrentMethod());
            return _dontCareChannels;
        }

        /// <summary>
        /// Finds the guide channel whose display name matches a receiver name after both lose
        /// spaces and hyphens and pass through Common.RemoveDiacritics, ignoring case. A trailing
        /// "hd" on one side only is tolerated: "Abc 1 HD" and "Abc 1" become "Abc1HD" and "Abc1hd"
        /// and match. Returns null when nothing matches.
        /// </summary>
        private tvChannel GetTvChannel(string channel)
        {
            StartWatch();
            if (_xmlTv != null)
            {
                foreach (var tvChannel in _xmlTv.channel)
                {
                    string str1 = Common.RemoveDiacritics(Regex.Replace(tvChannel.displayname, @"[\s\-]*", ""), true);
                    string str2 = Common.RemoveDiacritics(Regex.Replace(channel, @"[\s\-]*", ""), true);
                    if (str1.Equals(str2, StringComparison.OrdinalIgnoreCase))
                    {
                        return tvChannel;
                    }
                    if (str1.EndsWith("hd", StringComparison.OrdinalIgnoreCase) && !str2.EndsWith("hd", StringComparison.OrdinalIgnoreCase))
                    {
                        str2 = str2 + "hd";
                        if (str1.Equals(str2, StringComparison.OrdinalIgnoreCase))
                        {
                            return tvChannel;
                        }
                    }
                    if (!str1.EndsWith("hd", StringComparison.OrdinalIgnoreCase) && str2.EndsWith("hd", StringComparison.OrdinalIgnoreCase))
                    {
                        str1 = str1 + "hd";
                        if (str1.Equals(str2, StringComparison.OrdinalIgnoreCase))
                        {
                            return tvChannel;
                        }
                    }

                }
            }
            EndWatch(GetCurrentMethod());
            return null;
        }

        /// <summary>
        /// Builds one row with date range, channel, title, category, year, rating and star rating,
        /// and puts the merge object in Tag for the detail and timer handlers. The category and
        /// logo lookups start first and are awaited only when their values are needed.
        /// </summary>
        private async Task<ListViewItem> CreateListViewItem(tvProgramme p)
        {
            var xItem = new ListViewItem();

            var channel = GetChannel(p.channel);
            var channelReference = _channelReferences.FirstOrDefault(x => x.XmlTvChannel.id == p.channel);
            Task<string> category = GetCategory(p.category);
            Task<Logo> logo = GetLogo(channel);

            xItem.UseItemStyleForSubItems = true;
            // A programme from 20:50 to 22:35 shows its start date followed by "20:50-22:35".
            xItem.Text = $"{p.StartDate:yyyy/MM/dd HH:mm}-{p.StopDate:HH:mm}";
            xItem.SubItems.Add(channel);
            xItem.SubItems.Add(p.title);
            xItem.SubItems.Add(await category);
            xItem.SubItems.Add(p.date > 0 ? p.date.ToString() : "");
            xItem.SubItems.Add(GetMovieRating(p.rating));
            xItem.SubItems.Add(GetStarRating(p.starRating));
            var myMerge = new MyChannelMergeXmlTv
            {
                DreamBoxChannel = channelReference,
                XmlTvProgramme = p
            };
            xItem.Tag = myMerge;

            await logo;

            if (logo.Result != null)
            {
                // Shifted by one because image 0 of the list view's image list is the designer's
                // icon, and the logos follow in ImageIndex order.
                xItem.ImageIndex = logo.Result.ImageIndex + 1;
            }

            // Programmes that have already finished are shown in grey.
            if (p.StopDate < DateTime.Now)
            {
                foreach (ListViewItem.ListViewSubItem subItem in xItem.SubItems)
                {
                    subItem.ForeColor = Color.LightGray;
                }
            }
            return xItem;
        }

        private string GetStarRating(tvStarRating rating)
        {
            var myRating = "";
            if (rating != null)
            {
                myRating = rating.value;
            }
            return myRating;
        }

        /// <summary>
        /// Returns the rating value unless it is null or equals "Tout Public" (ignoring case); in
        /// those cases the cell stays empty.
        /// </summary>
        private string GetMovieRating(tvProgrammeRating tvProgrammeRating)
        {
            var myRating = "";
            if (tvProgrammeRating != null && tvProgrammeRating.value != null && !tvProgrammeRating.value.Equals("Tout Public", StringComparison.OrdinalIgnoreCase))
            {
                myRating = tvProgrammeRating.value;
            }
            return myRating;
        }

        /// <summary>
        /// Maximum is one above the row count so the last index fits. Update forces an immediate
        /// paint, so the bar and the wait label appear before the loop starts.
        /// </summary>
        private void SetProgressBar(int rowCount)
        {
            progressBar1.Value = 0;
            progressBar1.Visible = true;
            progressBar1.Maximum = rowCount + 1;
            progressBar1.Visible = true;
            progressBar1.Update();
            lblPleaseWait.Visible = true;
            lblPleaseWait.Update();
        }

        private void CloseProgressBar()
        {
            progressBar1.Visible = lblPleaseWait.Visible = false;
        }

        /// <summary>
        /// LoadAsync returns at once and the picture arrives later; with no icon, the box is
        /// cleared to white.
        /// </summary>
        private async Task LoadImage(tvProgramme p)
        {
            var src = p?.icon?.src;
            if (!string.IsNullOrEmpty(src))
            {
                picProgram.LoadAsync(src);
            }
            else
            {
                picProgram.Image = null;
                picProgram.BackColor = Color.White;
            }
        }

        /// <summary>
        /// True when the search text appears in the title, subtitle, description, categories or
        /// credit names, checked in that order and stopping at the first hit. Both sides pass
        /// through Common.RemoveDiacritics and are lower-cased, so case does not matter. Credits
        /// are built without role labels, so a search for a role alone does not match.
        /// </summary>
        private async Task<bool> SearchInDescription(tvProgramme tvProgramme, string search)
        {
            string newSearch = Common.RemoveDiacritics(search, false)?.ToLower() ?? "";

            string title = tvProgramme.title;
            title = Common.RemoveDiacritics(title, false)?.ToLower();
            if (title != null && title.Contains(newSearch))
            {
                return true;
            }

            string subtitle = tvProgramme.subtitle;
            subtitle = Common.RemoveDiacritics(subtitle, false)?.ToLower();
            if (subtitle != null && subtitle.Contains(newSearch))
            {
                return true;
            }

            string des = tvProgramme?.desc?.Value;
            des = Common.RemoveDiacritics(des, false)?.ToLower();
            if (des != null && des.Contains(newSearch))
            {
                return true;
            }

            var category = await GetCategory(tvProgramme?.category);
            category = Common.RemoveDiacritics(category, false)?.ToLower();
            if (category != null && category.Contains(newSearch))
            {
                return true;
            }

            var credits = await GetCredits(tvProgramme.credits, true);
            credits = Common.RemoveDiacritics(credits, false)?.ToLower();
            if (credits != null && credits.Contains(newSearch))
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// Returns the description text, or "" when there is none.
        /// </summary>
        private async Task<string> GetDescription(tvProgrammeDesc desc)
        {
            string str = await Task.Run(() =>
                {
                    string res = "";
                    if (desc != null && desc.Value != null)
                    {
                        res = desc.Value;
                    }
                    return res;
                }
            );
            return str;
        }

        /// <summary>
        /// Credits come as two parallel arrays, where ItemsElementName[i] names the role of
        /// Items[i]. Each entry gives one line, "role: name", or just "name" when dontAddType is
        /// set.
        /// </summary>
        private async Task<string> GetCredits(tvProgrammeCredits credits, bool dontAddType = false)
        {
            string str = await Task.Run(() =>
            {
                StringBuilder strBuilder = new StringBuilder();
                if (credits != null && credits.Items?.Length > 0)
                {
                    for (var i = 0; i < credits.Items.Length; i++)
                    {
                        var type = credits.ItemsElementName[i];
                        var name = credits.Items[i];
                        if (!dontAddType)
                        {
                            strBuilder.Append(type).Append(": ");
                        }
                        strBuilder.Append(name).Append(Environment.NewLine);
                    }
                }
                return strBuilder.ToString();
            });

            return str;
        }

        private string GetTitle(string title)
        {
            var myTitle = "";
            if (title != null)
            {
                myTitle = title;
            }
            return myTitle;
        }

        /// <summary>
        /// Joins categories with " &gt; ", keeps only the first occurrence of each, and cuts the
        /// trailing separator; e.g. ["Film","Drame","Film"] gives "Film &gt; Drame". No categories
        /// gives "".
        /// </summary>
        private async Task<string> GetCategory(string[] categories)
        {
            string str = await Task.Run(() =>
            {
                var strBuilder = new StringBuilder();
                var index = new List<string>();
                if (categories != null && categories.Length > 0)
                {
                    foreach (var category in categories)
                    {
                        if (!index.Contains(category))
                        {
                            strBuilder.AppendFormat("{0} > ", category);
                            index.Add(category);
                        }
                    }

                }
                // A length above 3 means at least one category was appended, so the last three
                // characters are the dangling " > ".
                if (strBuilder.Length > 3)
                {
                    return strBuilder.Remove(strBuilder.Length - 3, 3).ToString();
                }
                return strBuilder.ToString();
            });

            return str;
        }

        /// <summary>
        /// Maps a guide channel id, compared without regard to case, to its display name; returns
        /// "" when the id is not found or no guide is loaded.
        /// </summary>
        private string GetChannel(string channelFromXmlTv)
        {
            StartWatch();
            var str = "";
            if (_xmlTv != null)
            {
                var channel = _xmlTv.channel
                    .FirstOrDefault(x => x.id.Equals(channelFromXmlTv, StringComparison.OrdinalIgnoreCase));
                if (channel != null)
                {
                    str = channel.displayname;
                }
            }
            EndWatch(GetCurrentMethod());
            return str;
        }

        private string GetChannelIcon(string channelFromXmlTv)
        {
            var icon = "";
            var channel = _xmlTv?.channel
                .FirstOrDefault(x => x.id.Equals(channelFromXmlTv, StringComparison.OrdinalIgnoreCase));
            if (channel?.icon != null)
            {
                icon = channel.icon.src;
            }

            return icon;
        }

        /// <summary>
        /// Reads data/Complet.xml with XmlSerializer off the UI thread. A missing or unreadable
        /// file leads to a download offer when the counter is 0. Otherwise, a guide whose last day
        /// has passed leads to an offer to fetch a new one. Returns _xmlTv, which the download path
        /// may already have replaced through Initialize.
        /// </summary>
        private async Task<tv> LoadXmlTv()
        {
            StartWatch();
            bool askToDownloadAgain = false;
            string path = Path.Combine(Application.StartupPath, "data");
            string fileName = "";
            try
            {
                await Task.Run(() =>
                {
                    fileName = Path.Combine(path, "Complet.xml");
                    if (File.Exists(fileName))
                    {
                        using (var stream = new FileStream(fileName, FileMode.Open))
                        using (var reader = XmlReader.Create(stream))
                        {
                            var ser = new XmlSerializer(typeof (tv));
                            _xmlTv = ser.Deserialize(reader) as tv;
                        }
                        _tryDownloadFileAgain = 0;
                        return;
                    }
                    askToDownloadAgain = true;
                });
            }
            catch (Exception ex)
            {
                // The unreadable file is renamed with a timestamp, so the next read does not meet
                // it again and a fresh copy can take its place.
                File.Move(fileName, Path.Combine(path, $"{DateTime.Now:yyyy-MM-dd_HH-mm-ss}_Complet_Corrupt.xml"));
                Log(ex.Message);
                askToDownloadAgain = true;
            }
            if (askToDownloadAgain && _tryDownloadFileAgain == 0)
            {
                if (MessageBox.Show(this, "It seems you have not the complete XmlTv file, do you want that I download it ?", " Guide TV", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    await DownloadXmltvFile();
                    _tryDownloadFileAgain = 1;
                }
            }
            else if (IsTooOld() && MessageBox.Show(this, "It seems XmlTv file is too Old, do you want download the new version of Guide TV ?", " Guide TV", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                await DownloadXmltvFile();
                _tryDownloadFileAgain = 1;
            }
            EndWatch(GetCurrentMethod());
            return _xmlTv;
        }

        /// <summary>
        /// Tries the first address and falls back to the second. The window is reloaded, keeping
        /// the current combo items, only when one of them succeeded.
        /// </summary>
        private async Task DownloadXmltvFile()
        {
            Cursor.Current = Cursors.WaitCursor;
            var success = true;
            if (!await DownloadXmlTvFile(_urlXmlTvDownload[0]))
            {
                if (!await DownloadXmlTvFile(_urlXmlTvDownload[1]))
                {
                    success = false;
                }
            }
            if (success)
            {
                await Initialize(loadComboBox: false);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Downloads the zip, unpacks it, blanks the lines that refer to xmltv.dtd and moves the
        /// result into Complet.xml. Any exception is logged and the method returns false, so the
        /// caller can try the next address.
        /// </summary>
        private async Task<bool> DownloadXmlTvFile(string url)
        {
            StartWatch();
            ResetControls();

            var uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            // StartNew with an async lambda yields a task of a task: this await gets the inner
            // task, and the second await below gets its bool.
            var download = await Task.Factory.StartNew(async () =>
            {
                try
                {
                    string finalFile = Path.Combine(Path.Combine(Application.StartupPath, "data"), "Complet.xml");
                    string tempFile = Path.Combine(Path.Combine(Application.StartupPath, "data"), "Complet2.xml");
                    string zipFile = Path.Combine(Path.Combine(Application.StartupPath, "data"), "Complet.zip");
                    // The data folder may not exist yet on a first run.
                    Directory.CreateDirectory(Path.GetDirectoryName(zipFile));

                    await Log("Trying to download file from url: " + url);

                    // --- DELETE FILES ---

                    File.Delete(tempFile);
                    File.Delete(zipFile);

                    // --- DOWNLOAD ---

                    using (WebClient client = new WebClient())
                    {
                        await client.DownloadFileTaskAsync(new Uri(url), zipFile);
                    }
                    // The guide in place is kept until a new one has been downloaded.
                    File.Delete(finalFile);

                    // --- UNZIP ---
                    await Log("Extracting zip file...");
                    // Complet.xml was deleted just before this because ExtractToDirectory throws
                    // when a file it extracts already exists.
                    ZipFile.ExtractToDirectory(zipFile, Path.Combine(Application.StartupPath, "data"));

                    // --- CLEAN ---
                    await Log("Cleaning data file...");
                    // Lines naming xmltv.dtd are blanked because XmlReader.Create with default
                    // settings rejects a DOCTYPE, which would make LoadXmlTv fail.
                    string[] lines = File.ReadAllLines(finalFile);
                    int i = 0;
                    foreach (var line in lines)
                    {
                        if ((line != null) && (line.IndexOf("xmltv.dtd", StringComparison.OrdinalIgnoreCase) != -1))
                        {
                            lines[i] = "";
                        }
                        i++;
                    }

                    // The cleaned lines go to Complet2.xml as UTF-8, and that file is then moved
                    // over Complet.xml.
                    File.WriteAllLines(tempFile, lines, Encoding.UTF8);

                    // --- Final ---
                    await Log("Cleanup zip file...");
                    File.Delete(finalFile);
                    File.Move(tempFile, finalFile);
                    await Log("OK, finished downloading new file.");
                    return true;
                }
                catch (Exception ex)
                {
                    Log($"A problem occurs when download file '{url}', error:  {ex.Message}");
                }

                return false;
            }, CancellationToken.None, TaskCreationOptions.None, uiScheduler);

            var res = await download;

            EndWatch(GetCurrentMethod());
            return res;
        }

        private void frmEPG_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only the user's close quits through the menu; the end of the program or of Windows
            // closes the window.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Going through the Quit item saves the record margins and hides the window
                // instead of closing it.
                e.Cancel = true;
                quitToolStripMenuItem.PerformClick();
            }
        }

        /// <summary>
        /// Sends a recording timer for the selected row to the receiver, widening the programme by
        /// the chosen margins. It needs a matched service reference; without one, a translated
        /// message is logged instead.
        /// </summary>
        private async void btnAddTimer_Click(object sender, EventArgs e)
        {
            if (listEPG.SelectedItems.Count > 0)
            {
                StartWatch();
                var epg = (MyChannelMergeXmlTv) listEPG.SelectedItems[0].Tag;

                if (epg?.DreamBoxChannel?.Service?.ServiceReference != null)
                {
                    DateTime epoch = new DateTime(1970, 1, 1);

                    var business = new BusinessLogic(_dreamBox);
                    var dreamboxEvent = new Event();
                    dreamboxEvent.ServiceReference = epg.DreamBoxChannel.Service.ServiceReference;
                    // Margins are chosen in minutes and converted to seconds; e.g. "5" gives 300.
                    var minBefore = Convert.ToInt32(combBefore.Text)*60;
                    var minAfter = Convert.ToInt32(combAfter.Text)*60;
                    // The start is counted in seconds since 1970 in UTC and moved earlier by the
                    // before margin. The duration is the programme length plus both margins; e.g.
                    // 20:00 to 21:30 is 5400 s, and with 5 and 10 minutes the total is 5400 + 300
                    // + 600 = 6300.
                    dreamboxEvent.Start = ((epg.XmlTvProgramme.StartDate.ToUniversalTime() - epoch).TotalSeconds - minBefore).ToString();
                    dreamboxEvent.Duration =
                        ((epg.XmlTvProgramme.StopDate - epg.XmlTvProgramme.StartDate).TotalSeconds +
                        (minBefore + minAfter))
                        .ToString();
                    dreamboxEvent.Title = epg.XmlTvProgramme.title;
                    dreamboxEvent.Description = epg.XmlTvProgramme.desc?.Value;
                    var result = await business.AddTimer(dreamboxEvent, 0, 0);

                    // The receiver's answer is shown unless it added the timer.
                    if (result.IsError || result.State != "True")
                    {
                        await Log(result.IsError ? result.Error : result.StateText);
                    }
                    else
                    {
                        statusLabel.Text = $"Record Added: {epg.XmlTvProgramme.title}";
                    }
                }
                else
                {
                    await Log(_trans[88]);
                }
                EndWatch(GetCurrentMethod());
            }
        }

        /// <summary>
        /// Saves the margins in the user settings and hides the window, so the instance keeps its
        /// loaded guide for the next time it is shown.
        /// </summary>
        private void quitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Settings.Default.AddBeforeRecord = Convert.ToInt32(combBefore.Text);
            Settings.Default.AddAfterRecord = Convert.ToInt32(combAfter.Text);
            Settings.Default.Save();
            Hide();
        }

        private void showTimersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var frm = new frmTimer(_dreamBox, _trans))
            {
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Builds the list for one channel or, with null, for all matched channels. The window runs
        /// on the picked date from the part-of-day start to the part's end; when showing all
        /// channels it starts at the current hour and minute instead. A programme is kept when it
        /// overlaps the window; e.g. with 12:00 to 18:00, a programme from 11:30 to 12:15 is kept.
        /// </summary>
        private async Task DisplayTvGrid(tvChannel tvChannel)
        {
            if (_xmlTv != null)
            {
                StartWatch();

                var date = dtPicker.Value;
                DateTime beginOfDay;
                if (tvChannel == null)
                {
                    beginOfDay = new DateTime(date.Year, date.Month, date.Day, DateTime.Now.Hour, DateTime.Now.Minute, 0);
                }
                else
                {
                    beginOfDay = new DateTime(date.Year, date.Month, date.Day, _hourPart.HourStart, 0, 0);
                }
                DateTime endOfDay = new DateTime(date.Year, date.Month, date.Day, _hourPart.HourEnd, _hourPart.MinuteEnd, 0);

                var list = new List<tvProgramme>();

                // Makes sure the matched-programme cache exists before it is filtered.
                await FilterXmlOnMyOwnChannels();

                List<tvProgramme> newList;
                if (tvChannel != null)
                {
                    newList = _myOwnlistTvProgrammes.Where(x => x.channel == tvChannel.id).ToList();
                }
                else
                {
                    newList = _myOwnlistTvProgrammes.ToList();
                }
                var uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
                SetProgressBar(newList.Count);
                // Each test runs on a worker thread and its result is added on the UI thread;
                // awaiting each one in turn keeps the list in guide order.
                for (int index = 0; index < newList.Count; index++)
                {
                    int i = index;
                    await Task.Run(() =>
                    {
                        var item = newList[i];
                        return (item.StopDate >= beginOfDay && item.StartDate <= endOfDay) ? item : null;
                    }).ContinueWith(task =>
                        {
                            if (task.Result != null)
                            {
                                list.Add(task.Result);
                            }
                            // Progress moves by index, which stays below the Maximum of Count + 1.
                            progressBar1.Value = i;
                            progressBar1.Update();
                        }, uiScheduler);
                }
                CloseProgressBar();
                EndWatch(GetCurrentMethod());
                await FillListView(list);
            }
        }

        /// <summary>
        /// Builds, once, the list of guide programmes whose channel has a stored match, keeping the
        /// guide's order, and returns it; later calls return the cache. It returns null if
        /// _channelReferences is null and the cache was never built.
        /// </summary>
        public async Task<List<tvProgramme>> FilterXmlOnMyOwnChannels()
        {
            StartWatch();

            if (_channelReferences != null)
            {
                if (_myOwnlistTvProgrammes == null ||
                    _myOwnlistTvProgrammes.Count == 0)
                {
                    SetProgressBar(_xmlTv.programme.Length);
                    Cursor.Current = Cursors.WaitCursor;
                    var uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();

                    _myOwnlistTvProgrammes = new List<tvProgramme>();
                    int i = 0;
                    for (int index = 0; index < _xmlTv.programme.Length; index++)
                    {
                        int currentIndex = index;
                        await Task.Run(() =>
                        {
                            var p = _xmlTv.programme[currentIndex];
                            return (_channelReferences.Exists(x => x.XmlTvChannel.id == p.channel)) ? p : null;
                        }).ContinueWith(task =>
                            {
                                if (task.Result != null)
                                {
                                    _myOwnlistTvProgrammes.Add(task.Result);
                                }
                                // Repaints progress only on every twentieth programme (i = 1, 21,
                                // 41, …) to limit redraws.
                                if (i%20 == 1)
                                {
                                    progressBar1.Value = i;
                                    progressBar1.Update();
                                }
                                i++;
                            }, uiScheduler);
                    }
                    Cursor.Current = Cursors.Default;
                    CloseProgressBar();
                }
            }
            EndWatch(GetCurrentMethod());
            return _myOwnlistTvProgrammes;
        }

        /// <summary>
        /// Rebuilds the list view with one row per programme, in the given order, with painting
        /// suspended between BeginUpdate and EndUpdate, then sorts by the date column ascending. A
        /// null list just clears the view and reports " programs found." without a count.
        /// </summary>
        private async Task FillListView(List<tvProgramme> list)
        {
            StartWatch();
            _isPopulating = true;
            listEPG.Items.Clear();

            var uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();

            if (list != null)
            {
                SetProgressBar(list.Count);
                listEPG.BeginUpdate();
                
                int i = 0;
                foreach (var p in list)
                {
                    // The row is built on a worker thread and added on the UI thread; each add is
                    // awaited before the next programme starts.
                    await Task.Run(async () => { return await CreateListViewItem(p); })
                        .ContinueWith(task =>
                        {
                            listEPG.Items.Add(task.Result);
                            progressBar1.Value = i;
                            progressBar1.Update();
                            i++;
                        }, uiScheduler);
                }

                listEPG.EndUpdate();
                CloseProgressBar();
            }

            _sortOrder = SortOrder.Ascending;
            // The flag must be lowered before sorting, since ReOrderListView does nothing while it
            // is set.
            _isPopulating = false;
            ReOrderListView(0, _sortOrder);
            statusLabel.Text = $"{list?.Count} programs found.";
            EndWatch(GetCurrentMethod());
        }

        /// <summary>
        /// A search covers all channels and all dates: the channel combo moves to the root entry
        /// and the part of day to "All" without triggering a refresh. An empty search leaves the
        /// list as it is.
        /// </summary>
        private async Task FillZapGuideTv(string search)
        {
            StartWatch();

            _isPopulating = true;
            combChannels.SelectedIndex = 0;
            combDayPart.SelectedIndex = 0;
            _isPopulating = false;

            if (!string.IsNullOrEmpty(search))
            {
                var list = await Search(search);
                await FillListView(list);
            }
            EndWatch(GetCurrentMethod());
        }

        /// <summary>
        /// Tests each cached matched programme with SearchInDescription, one at a time, and
        /// collects the hits in guide order.
        /// </summary>
        private async Task<List<tvProgramme>> Search(string search)
        {
            StartWatch();
            var list = new List<tvProgramme>();

            _myOwnlistTvProgrammes = await FilterXmlOnMyOwnChannels();

            var uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();

            SetProgressBar(_myOwnlistTvProgrammes.Count);
            int i = 0;
            for (int index = 0; index < _myOwnlistTvProgrammes.Count; index++)
            {
                int currentIndex = index;
                await Task.Run(async () =>
                    {
                        var p = _myOwnlistTvProgrammes[currentIndex];
                        var res = await SearchInDescription(p, search);
                        return (res) ? p : null;
                    }).ContinueWith(task =>
                    {
                        if (task.Result != null)
                        {
                            list.Add(task.Result);
                        }
                        if (i % 20 == 1)
                        {
                            progressBar1.Value = i;
                            progressBar1.Update();
                        }
                        i++;
                    }, uiScheduler);
            }

            CloseProgressBar();
            EndWatch(GetCurrentMethod());
            return list;
        }

        /// <summary>
        /// Appends a line to the description pane on the UI thread and scrolls to it, so worker
        /// code can await it.
        /// </summary>
        private async Task Log(string msg)
        {
            var uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            await Task.Factory.StartNew(() =>
            {
                txtDescription.Text += $"{msg}\r\n";
                txtDescription.SelectionStart = txtDescription.Text.Length;
                txtDescription.ScrollToCaret();
                txtDescription.Update();
            }, CancellationToken.None, TaskCreationOptions.None, uiScheduler);
        }

        /// <summary>
        /// Each click flips the shared order and sorts by the clicked column; clicks are ignored
        /// while the list is being filled.
        /// </summary>
        private void listEPG_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (_isPopulating) return;
            _sortOrder = _sortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            ReOrderListView(e.Column, _sortOrder);
        }

        /// <summary>
        /// Assigning ListViewItemSorter makes the list view sort its items; the genre column is
        /// then sized to its content.
        /// </summary>
        private void ReOrderListView(int columnIndex, SortOrder sortOrder)
        {
            if (_isPopulating == false)
            {
                var columnSorter = new ListViewColumnSorter
                {
                    SortColumn = columnIndex,
                    Order = sortOrder
                };

                _sortOrder = columnSorter.Order;
                listEPG.ListViewItemSorter = columnSorter;
                listEPG.ArrangeIcons(ListViewAlignment.Top);
                listEPG.AutoResizeColumn(3, ColumnHeaderAutoResizeStyle.ColumnContent);
            }
        }

        /// <summary>
        /// Also fires on Enter, because it is the form's AcceptButton.
        /// </summary>
        private async void btnSearch_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            if (_xmlTv != null)
            {
                await FillZapGuideTv(txtSearch.Text);
            }
            Cursor.Current = Cursors.Default;
        }

        private string GetReference(string url)
        {
            var regEx = new Regex("http://telepoche.guidetele.com/programmes-tv/emission/[0-9]+Z?/");
            if (regEx.IsMatch(url))
            {
                return regEx.Match(url).Value + url.Substring(url.Length - 10);
            }
            return "";
        }

        /// <summary>
        /// Ignored while code is changing the selection; otherwise the list is rebuilt for the
        /// newly chosen channel.
        /// </summary>
        private async void combChannels_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_isPopulating)
                return;

            await Refresh();
        }

        /// <summary>
        /// Ignored while code sets the date or its range; otherwise the list is rebuilt for the new
        /// day.
        /// </summary>
        private async void dtPicker_ValueChanged(object sender, EventArgs e)
        {

            if (_isPopulating)
                return;

            await Refresh();
        }

        private void ResetControls()
        {
            picProgram.Image = null;
            txtDescription.ResetText();
            txtSearch.ResetText();
        }

        /// <summary>
        /// Clears the detail pane and search box, then shows the selected channel, or all channels
        /// when nothing or the root entry is selected.
        /// </summary>
        private async Task Refresh()
        {
            ResetControls();

            var item = (ComboBoxItem) combChannels.SelectedItem;
            if (item != null && !item.IsRoot)
            {
                await DisplayTvGrid(item.XmlTvChannel);
            }
            else if (item == null || item.IsRoot)
            {
                await DisplayTvGrid(null);
            }
        }

        /// <summary>
        /// Reads the new part of day from the selected text before refreshing, so DisplayTvGrid
        /// uses its hours.
        /// </summary>
        private async void combDayPart_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_isPopulating)
                return;

            _hourPart = DayPart.GetFrom(Convert.ToString(combDayPart.SelectedItem));
            await Refresh();
        }

        /// <summary>
        /// Downloads a new guide, but asks first when the earliest matched programme already starts
        /// today. An empty list yields DateTime.MinValue, which is never today, so the download
        /// goes ahead without asking.
        /// </summary>
        private async void btnUpdate_Click(object sender, EventArgs e)
        {
            if (_xmlTv != null)
            {
                _myOwnlistTvProgrammes = await FilterXmlOnMyOwnChannels();

                var dateFile = _myOwnlistTvProgrammes.OrderBy(x => x.StartDate)
                    .Select(x => x.StartDate).FirstOrDefault();
                if (dateFile.Date == DateTime.Now.Date)
                {
                    if (MessageBox.Show(this, "It seems you have already the recent Guide TV, do you want to download again the complete Guide Tv ?", "Download", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        await DownloadXmltvFile();
                    }
                }
                else
                {
                    await DownloadXmltvFile();
                }

            }
            else
            {
                await DownloadXmltvFile();
            }
        }

        /// <summary>
        /// Opens the default browser on a film site's search page for the selected title,
        /// URL-encoded; failures are only written to the console.
        /// </summary>
        private void searchOnAllocinéToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listEPG.SelectedItems.Count > 0)
            {
                var epg = (MyChannelMergeXmlTv) listEPG.SelectedItems[0].Tag;
                try
                {
                    Process browserProc = new Process();
                    browserProc.StartInfo = new ProcessStartInfo("http://www.allocine.fr/recherche/?q=" + HttpUtility.UrlEncode(epg.XmlTvProgramme.title));
                    browserProc.Start();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
        }

        /// <summary>
        /// Same as above, for the second film site.
        /// </summary>
        private void searchOnIMDBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listEPG.SelectedItems.Count > 0)
            {
                var epg = (MyChannelMergeXmlTv)listEPG.SelectedItems[0].Tag;
                try
                {
                    Process browserProc = new Process();
                    browserProc.StartInfo = new ProcessStartInfo("http://www.imdb.com/find?s=all&q=" + HttpUtility.UrlEncode(epg.XmlTvProgramme.title));
                    browserProc.Start();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
        }

        /// <summary>
        /// Reads aliases from GuideTv_UnknowChannel.txt in the program folder, one "receiver
        /// name;guide name" per line. Blank lines and lines that do not give exactly two non-empty
        /// parts are skipped; e.g. "a;b" and "a;;b" are kept, but "a;b;c" is not. A missing file
        /// gives an empty list.
        /// </summary>
        private List<UnknowChannel> GetUnknowChannels()
        {
            List<UnknowChannel> list = new List<UnknowChannel>();
            string unknowFileName = Path.Combine(Application.StartupPath, "GuideTv_UnknowChannel.txt");
            if (File.Exists(unknowFileName))
            {
                using (StreamReader sr = new StreamReader(unknowFileName))
                {
                    while (sr.Peek() != -1)
                    {
                        string line = sr.ReadLine();
                        if (line != null && !String.IsNullOrEmpty(line.Trim()))
                        {
                            string[] words = line.Split(new[] {";"}, StringSplitOptions.RemoveEmptyEntries);
                            if (words.Length == 2)
                            {
                                UnknowChannel unknowChannel = new UnknowChannel();
                                unknowChannel.DreamBoxChannel = words[0];
                                unknowChannel.XmlTvChannel = words[1];
                                list.Add(unknowChannel);
                            }
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Selecting all the text on entry lets a new search replace the previous one.
        /// </summary>
        private void txtSearch_Enter(object sender, EventArgs e)
        {
            txtSearch.SelectAll();
        }
    }
}
