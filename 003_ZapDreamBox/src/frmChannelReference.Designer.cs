using System.ComponentModel;
using System.Windows.Forms;

namespace ZapDreamBox
{
    partial class frmChannelReference
    {
        private IContainer components = null;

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
            this.lblText = new Label();
            this.lblChannel = new Label();
            this.listChannels = new ListBox();
            this.chkDontCare = new CheckBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblText
            // 
            this.lblText.AutoSize = true;
            this.lblText.Location = new System.Drawing.Point(12, 9);
            this.lblText.Name = "lblText";
            this.lblText.TabIndex = 0;
            this.lblText.Text = "Guide TV channel of the Dreambox channel:";
            // 
            // lblChannel
            // 
            this.lblChannel.AutoSize = true;
            this.lblChannel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblChannel.Location = new System.Drawing.Point(12, 28);
            this.lblChannel.Name = "lblChannel";
            this.lblChannel.TabIndex = 1;
            // 
            // listChannels
            // 
            this.listChannels.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.listChannels.Location = new System.Drawing.Point(12, 50);
            this.listChannels.Name = "listChannels";
            this.listChannels.Size = new System.Drawing.Size(300, 225);
            this.listChannels.TabIndex = 2;
            this.listChannels.SelectedIndexChanged += new System.EventHandler(this.EnableOk);
            // 
            // chkDontCare
            // 
            this.chkDontCare.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.chkDontCare.AutoSize = true;
            this.chkDontCare.Location = new System.Drawing.Point(12, 284);
            this.chkDontCare.Name = "chkDontCare";
            this.chkDontCare.TabIndex = 3;
            this.chkDontCare.Text = "Don't care about this channel";
            this.chkDontCare.CheckedChanged += new System.EventHandler(this.EnableOk);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(156, 310);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(237, 310);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            // 
            // frmChannelReference
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(324, 345);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.lblChannel);
            this.Controls.Add(this.listChannels);
            this.Controls.Add(this.chkDontCare);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChannelReference";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Guide TV channel";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label lblText;
        private Label lblChannel;
        private ListBox listChannels;
        private CheckBox chkDontCare;
        private Button btnOk;
        private Button btnCancel;
    }
}
