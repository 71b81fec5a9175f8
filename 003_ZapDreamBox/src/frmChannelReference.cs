using System;
using System.Linq;
using System.Windows.Forms;

namespace ZapDreamBox
{
    /// <summary>
    /// Asks which guide channel is a receiver channel, or that it is not to be matched ("don't
    /// care"). OK always leaves a channel in SelecteTvChannel; Cancel means no match.
    /// </summary>
    public partial class frmChannelReference : Form
    {
        public tvChannel SelecteTvChannel { get; private set; }

        public frmChannelReference(tvChannel[] channels, string serviceName)
        {
            InitializeComponent();
            lblChannel.Text = serviceName;
            listChannels.DisplayMember = nameof(tvChannel.displayname);
            listChannels.Items.AddRange((channels ?? new tvChannel[0]).OrderBy(c => c.displayname).ToArray<object>());
            if (listChannels.Items.Count > 0)
            {
                listChannels.SelectedIndex = 0;
            }
            EnableOk(this, EventArgs.Empty);
        }

        private void EnableOk(object sender, EventArgs e)
        {
            btnOk.Enabled = chkDontCare.Checked || listChannels.SelectedItem != null;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            SelecteTvChannel = chkDontCare.Checked ? new tvChannel { DontCare = true } : (tvChannel)listChannels.SelectedItem;
        }
    }
}
