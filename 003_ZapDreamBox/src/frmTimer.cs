/*
 * Lists the receiver's timers in a checkable list and deletes the checked ones. On load it sends a
 * screen view, fetches the timers through BusinessLogic with the stored credential, adds one row
 * per timer showing its time span, service and name, and enables Delete when rows exist. Delete
 * walks the checked rows, awaiting each deletion in turn and removing a row only once the receiver
 * confirms it.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZapDreamBox.Properties;
using ZapDreamBoxLibrary;
using Timer = ZapDreamBoxLibrary.Timer;

namespace ZapDreamBox
{
    public partial class frmTimer : Form
    {
        private readonly DreamBoxCredential _dreamBox;
        private readonly Translations _trans;

        public frmTimer(DreamBoxCredential dreamBox, Translations translations)
        {
            _dreamBox = dreamBox;
            _trans = translations;
            // Translate must run after InitializeComponent, which creates the controls it
            // relabels.
            InitializeComponent();

            // Only the size comes from settings; the font family stays the designer's.
            listTimers.Font = new System.Drawing.Font(listTimers.Font.FontFamily, Settings.Default.FontSize);
            Translate();
        }

        private void Translate()
        {
            // Column 0 keeps its designer text; a missing id gives null text.
            btnDelete.Text = _trans[49];
            Text = _trans[50];
            listTimers.Columns[1].Text = _trans[51];
            listTimers.Columns[2].Text = _trans[52];
        }

        private async Task<SimpleXmlResult> DeleteTimer(Timer timer)
        {
            // StartNew with an async lambda yields a task of a task; Unwrap flattens it so
            // awaiting gives the SimpleXmlResult itself.
            return await Task.Factory.StartNew(async () =>
            {
                return await new BusinessLogic(_dreamBox).DeleteTimer(timer.ServiceReference, timer.TimeBegin, timer.TimeEnd);
            }).Unwrap();
        }

        private async Task ListTimer()
        {
            if (_dreamBox != null)
            {
                TimerList timers = null;
                try
                {
                    // An exception shows its message and leaves timers null, so nothing is listed.
                    timers = await new BusinessLogic(_dreamBox).GetTimerList();
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }

                // A receiver that fails answers with an error and no list.
                if (timers != null && timers.IsError)
                {
                    MessageBox.Show(timers.Error);
                }
                else if (timers != null)
                {
                    foreach (var timer in timers.Timers)
                    {
                        var item = new ListViewItem();
                        // Required so the per-cell ForeColor set below takes effect.
                        item.UseItemStyleForSubItems = false;
                        item.Text = string.Format("{0:yyyy/MM/dd HH:mm} - {1:HH:mm}", timer.DateStart, timer.DateStop);
                        item.SubItems.Add(timer.ServiceName);
                        item.SubItems.Add(timer.Name);
                        // The Timer kept here is what btnDelete_Click sends for deletion.
                        item.Tag = timer;

                        // State "3" rows are greyed and pre-checked, so Delete removes them unless
                        // unchecked; state "2" rows turn red with text 53 appended to the date.
                        if (timer.State == "3")
                        {
                            foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                            {
                                subItem.ForeColor = System.Drawing.Color.LightSlateGray;
                            }
                            item.Checked = true;
                        }
                        else if (timer.State == "2")
                        {
                            foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                            {
                                subItem.ForeColor = System.Drawing.Color.Red;
                            }
                            item.SubItems[0].Text += string.Format(" ({0})", _trans[53]);
                        }
                        listTimers.Items.Add(item);
                    }
                }
            }
        }

        private async void btnDelete_Click(object sender, EventArgs e)
        {
            // Disabled during the awaits so another click cannot start a second pass over the same
            // rows.
            btnDelete.Enabled = false;
            this.Cursor = Cursors.WaitCursor;

            if (listTimers.CheckedItems.Count > 0)
            {
                // Going from last to first keeps the remaining lower indices valid while Remove
                // drops rows; with three checked, i runs 2, 1, 0.
                for (int i = listTimers.CheckedItems.Count - 1; i > -1; i--)
                {
                    var item = listTimers.CheckedItems[i];
                    var timer = (Timer) item.Tag;
                    // A row stays, and the receiver's answer is shown, unless the receiver deleted it.
                    var result = await DeleteTimer(timer);
                    if (result.IsError || result.State != "True")
                    {
                        MessageBox.Show(result.IsError ? result.Error : result.StateText);
                        continue;
                    }
                    item.Remove();
                }
            }

            // Delete is re-enabled only if rows remain.
            if (listTimers.Items.Count > 0)
            {
                btnDelete.Enabled = true;
            }

            this.Cursor = Cursors.Default;
        }

        private async void frmTimer_Load(object sender, EventArgs e)
        {
            // SendView swallows its own errors, so the list is always fetched afterwards.
            await Chrono.MyGoogleAnalytics.SendView("frmTimer_Load");
            await ListTimer();

            if (listTimers.Items.Count > 0)
            {
                btnDelete.Enabled = true;
            }
        }
    }
}
