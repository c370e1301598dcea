using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LordeMex.Properties;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikLanralinControl
    {
        private TableLayoutPanel tlpLanralin;
        private ZentevikSlider slrValue;
        private ZentevikCheckBox chkEnabled;
        private PictureBox pictureBoxNTConLedSetWarning;
        private ZentevikLabel lblNTConLedSetWarning;

        private void InitializeComponent()
        {
            this.tlpLanralin = new TableLayoutPanel();
            this.pictureBoxNTConLedSetWarning = new PictureBox();
            this.chkEnabled = new ZentevikCheckBox();
            this.slrValue = new ZentevikSlider();
            this.lblNTConLedSetWarning = new ZentevikLabel();
            this.tlpLanralin.SuspendLayout();
            ((ISupportInitialize)this.pictureBoxNTConLedSetWarning).BeginInit();
            this.SuspendLayout();
            // 
            // tlpLanralin
            // 
            this.tlpLanralin.ColumnCount = 2;
            this.tlpLanralin.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 24F));
            this.tlpLanralin.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpLanralin.Controls.Add(this.chkEnabled, 0, 0);
            this.tlpLanralin.Controls.Add(this.slrValue, 0, 1);
            this.tlpLanralin.Controls.Add(this.pictureBoxNTConLedSetWarning, 0, 2);
            this.tlpLanralin.Controls.Add(this.lblNTConLedSetWarning, 1, 2);
            this.tlpLanralin.Dock = DockStyle.Fill;
            this.tlpLanralin.Location = new Point(0, 0);
            this.tlpLanralin.Name = "tlpLanralin";
            this.tlpLanralin.RowCount = 4;
            this.tlpLanralin.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tlpLanralin.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.tlpLanralin.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.tlpLanralin.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpLanralin.Size = new Size(300, 100);
            this.tlpLanralin.TabIndex = 0;
            // 
            // pictureBoxNTConLedSetWarning
            // 
            this.pictureBoxNTConLedSetWarning.Dock = DockStyle.Fill;
            this.pictureBoxNTConLedSetWarning.Image = Resources.Warning;
            this.pictureBoxNTConLedSetWarning.Location = new Point(3, 57);
            this.pictureBoxNTConLedSetWarning.Name = "pictureBoxNTConLedSetWarning";
            this.pictureBoxNTConLedSetWarning.Size = new Size(18, 18);
            this.pictureBoxNTConLedSetWarning.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBoxNTConLedSetWarning.TabIndex = 4;
            this.pictureBoxNTConLedSetWarning.TabStop = false;
            this.pictureBoxNTConLedSetWarning.Visible = false;
            // 
            // chkEnabled
            // 
            this.chkEnabled.Checked = true;
            this.chkEnabled.ChildTag = null;
            this.tlpLanralin.SetColumnSpan(this.chkEnabled, 2);
            this.chkEnabled.Dock = DockStyle.Fill;
            this.chkEnabled.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.chkEnabled.LabelText = "Enabled";
            this.chkEnabled.Location = new Point(3, 3);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.ParentTag = null;
            this.chkEnabled.Size = new Size(294, 24);
            this.chkEnabled.TabIndex = 1;
            this.chkEnabled.WidgetStatus = BorderStatus.None;
            this.chkEnabled.CheckChangedEvent += new System.EventHandler(this.chkEnabled_CheckChanged);
            // 
            // slrValue
            // 
            this.slrValue.BackColor = Color.FromArgb(255, 255, 255);
            this.tlpLanralin.SetColumnSpan(this.slrValue, 2);
            this.slrValue.Dock = DockStyle.Fill;
            this.slrValue.Location = new Point(3, 33);
            this.slrValue.Name = "slrValue";
            this.slrValue.Size = new Size(294, 18);
            this.slrValue.TabIndex = 0;
            this.slrValue.Unit = "mA";
            this.slrValue.WidgetStatus = BorderStatus.None;
            this.slrValue.ValueChangedEvent += new System.EventHandler(this.slrAutoOffCurrent_ValueChanged);
            // 
            // lblNTConLedSetWarning
            // 
            this.lblNTConLedSetWarning.AutoSize = true;
            this.lblNTConLedSetWarning.BackColor = Color.FromArgb(255, 255, 255);
            this.lblNTConLedSetWarning.Dock = DockStyle.Fill;
            this.lblNTConLedSetWarning.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.lblNTConLedSetWarning.ForeColor = Color.FromArgb(54, 54, 54);
            this.lblNTConLedSetWarning.Location = new Point(27, 54);
            this.lblNTConLedSetWarning.Name = "lblNTConLedSetWarning";
            this.lblNTConLedSetWarning.Size = new Size(270, 24);
            this.lblNTConLedSetWarning.TabIndex = 3;
            this.lblNTConLedSetWarning.Text = "NTC is on while the LED set is active";
            this.lblNTConLedSetWarning.TextAlign = ContentAlignment.MiddleLeft;
            this.lblNTConLedSetWarning.Visible = false;
            // 
            // ZentevikLanralinControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.tlpLanralin);
            this.Name = "ZentevikLanralinControl";
            this.Size = new Size(300, 100);
            this.tlpLanralin.ResumeLayout(false);
            this.tlpLanralin.PerformLayout();
            ((ISupportInitialize)this.pictureBoxNTConLedSetWarning).EndInit();
            this.ResumeLayout(false);
        }
    }
}
