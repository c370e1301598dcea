/*
 * Places labels, checkboxes, a combo box and sliders in one table, wiring every input's change
 * event to a handler.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikFttOsDh : UserControl
    {
        /// <summary>
        /// Layout stays suspended until all children are configured.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel = new TableLayoutPanel();
            lblOccupancyMode = new ZentevikLabel();
            lblFieldTaskLevel = new ZentevikLabel();
            lblEcoOnLevel = new ZentevikLabel();
            lblBackgroundLightLevel = new ZentevikLabel();
            lblHoldTime = new ZentevikLabel();
            lblProlongTime = new ZentevikLabel();
            lblGraceFading = new ZentevikLabel();
            chkOccupancy = new ZentevikCheckBox();
            chkDaylightBasedControl = new ZentevikCheckBox();
            chkLedIndicator = new ZentevikCheckBox();
            cboOccupancyMode = new ZentevikComboBox();
            slrFieldTaskLevel = new ZentevikSlider();
            slrEcoOnLevel = new ZentevikSlider();
            slrBackgroundLightLevel = new ZentevikSlider();
            slrHoldTime = new ZentevikSlider();
            slrProlongTime = new ZentevikSlider();
            slrGraceFading = new ZentevikSlider();
            chkProlongTimeInfinite = new ZentevikCheckBox();
            tableLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            tableLayoutPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            tableLayoutPanel.BackColor = Color.Transparent;
            tableLayoutPanel.ColumnCount = 11;
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 113F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 190F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40F));
            tableLayoutPanel.Controls.Add(lblOccupancyMode, 2, 10);
            tableLayoutPanel.Controls.Add(lblFieldTaskLevel, 2, 11);
            tableLayoutPanel.Controls.Add(lblEcoOnLevel, 2, 1);
            tableLayoutPanel.Controls.Add(lblBackgroundLightLevel, 2, 12);
            tableLayoutPanel.Controls.Add(lblHoldTime, 2, 13);
            tableLayoutPanel.Controls.Add(lblProlongTime, 2, 14);
            tableLayoutPanel.Controls.Add(lblGraceFading, 2, 15);
            tableLayoutPanel.Controls.Add(chkOccupancy, 2, 2);
            tableLayoutPanel.Controls.Add(chkDaylightBasedControl, 2, 0);
            tableLayoutPanel.Controls.Add(chkLedIndicator, 2, 3);
            tableLayoutPanel.Controls.Add(cboOccupancyMode, 0, 10);
            tableLayoutPanel.Controls.Add(slrFieldTaskLevel, 0, 11);
            tableLayoutPanel.Controls.Add(slrEcoOnLevel, 0, 1);
            tableLayoutPanel.Controls.Add(slrBackgroundLightLevel, 0, 12);
            tableLayoutPanel.Controls.Add(slrHoldTime, 0, 13);
            tableLayoutPanel.Controls.Add(slrProlongTime, 0, 14);
            tableLayoutPanel.Controls.Add(slrGraceFading, 0, 15);
            tableLayoutPanel.Controls.Add(chkProlongTimeInfinite, 10, 14);
            tableLayoutPanel.Location = new Point(2, 2);
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.RowCount = 17;
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 6F));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 6F));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 6F));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            tableLayoutPanel.Size = new Size(524, 462);
            tableLayoutPanel.TabIndex = 2;
            // 
            // lblOccupancyMode
            // 
            lblOccupancyMode.AutoSize = false;
            lblOccupancyMode.BackColor = Color.FromArgb(33, 33, 33);
            lblOccupancyMode.Dock = DockStyle.Fill;
            lblOccupancyMode.Font = new Font("Microsoft Sans Serif", 8.25F);
            lblOccupancyMode.ForeColor = Color.FromArgb(28, 28, 28);
            lblOccupancyMode.Location = new Point(10, 53);
            lblOccupancyMode.Name = "lblOccupancyMode";
            lblOccupancyMode.Size = new Size(103, 23);
            lblOccupancyMode.TabIndex = 0;
            lblOccupancyMode.Text = "Occupancy Mode";
            lblOccupancyMode.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblFieldTaskLevel
            // 
            lblFieldTaskLevel.AutoSize = false;
            lblFieldTaskLevel.BackColor = Color.FromArgb(33, 33, 33);
            lblFieldTaskLevel.Dock = DockStyle.Fill;
            lblFieldTaskLevel.Font = new Font("Microsoft Sans Serif", 8.25F);
            lblFieldTaskLevel.ForeColor = Color.FromArgb(28, 28, 28);
            lblFieldTaskLevel.Location = new Point(10, 19);
            lblFieldTaskLevel.Name = "lblFieldTaskLevel";
            lblFieldTaskLevel.Size = new Size(103, 23);
            lblFieldTaskLevel.TabIndex = 3;
            lblFieldTaskLevel.Text = "Field Task Level";
            lblFieldTaskLevel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblEcoOnLevel
            // 
            lblEcoOnLevel.AutoSize = false;
            lblEcoOnLevel.BackColor = Color.FromArgb(33, 33, 33);
            lblEcoOnLevel.Dock = DockStyle.Fill;
            lblEcoOnLevel.Font = new Font("Microsoft Sans Serif", 8.25F);
            lblEcoOnLevel.ForeColor = Color.FromArgb(28, 28, 28);
            lblEcoOnLevel.Location = new Point(10, 141);
            lblEcoOnLevel.Name = "lblEcoOnLevel";
            lblEcoOnLevel.Size = new Size(103, 23);
            lblEcoOnLevel.TabIndex = 10;
            lblEcoOnLevel.Text = "Eco ON Level";
            lblEcoOnLevel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblBackgroundLightLevel
            // 
            lblBackgroundLightLevel.AutoSize = false;
            lblBackgroundLightLevel.BackColor = Color.FromArgb(33, 33, 33);
            lblBackgroundLightLevel.Dock = DockStyle.Fill;
            lblBackgroundLightLevel.Font = new Font("Microsoft Sans Serif", 8.25F);
            lblBackgroundLightLevel.ForeColor = Color.FromArgb(28, 28, 28);
            lblBackgroundLightLevel.Location = new Point(10, 67);
            lblBackgroundLightLevel.Name = "lblBackgroundLightLevel";
            lblBackgroundLightLevel.Size = new Size(103, 23);
            lblBackgroundLightLevel.TabIndex = 11;
            lblBackgroundLightLevel.Text = "Background Light Level";
            lblBackgroundLightLevel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblHoldTime
            // 
            lblHoldTime.AutoSize = false;
            lblHoldTime.BackColor = Color.FromArgb(33, 33, 33);
            lblHoldTime.Dock = DockStyle.Fill;
            lblHoldTime.Font = new Font("Microsoft Sans Serif", 8.25F);
            lblHoldTime.ForeColor = Color.FromArgb(28, 28, 28);
            lblHoldTime.Location = new Point(10, 675);
            lblHoldTime.Name = "lblHoldTime";
            lblHoldTime.Size = new Size(103, 23);
            lblHoldTime.TabIndex = 1;
            lblHoldTime.Text = "Hold Time";
            lblHoldTime.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblProlongTime
            // 
            lblProlongTime.AutoSize = false;
            lblProlongTime.BackColor = Color.FromArgb(33, 33, 33);
            lblProlongTime.Dock = DockStyle.Fill;
            lblProlongTime.Font = new Font("Microsoft Sans Serif", 8.25F);
            lblProlongTime.ForeColor = Color.FromArgb(28, 28, 28);
            lblProlongTime.Location = new Point(10, 676);
            lblProlongTime.Name = "lblProlongTime";
            lblProlongTime.Size = new Size(103, 23);
            lblProlongTime.TabIndex = 12;
            lblProlongTime.Text = "Prolong Time";
            lblProlongTime.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblGraceFading
            // 
            lblGraceFading.AutoSize = false;
            lblGraceFading.BackColor = Color.FromArgb(33, 33, 33);
            lblGraceFading.Dock = DockStyle.Fill;
            lblGraceFading.Font = new Font("Microsoft Sans Serif", 8.25F);
            lblGraceFading.ForeColor = Color.FromArgb(28, 28, 28);
            lblGraceFading.Location = new Point(10, 529);
            lblGraceFading.Name = "lblGraceFading";
            lblGraceFading.Size = new Size(103, 23);
            lblGraceFading.TabIndex = 13;
            lblGraceFading.Text = "Grace Fading";
            lblGraceFading.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // chkOccupancy
            // 
            chkOccupancy.Checked = false;
            chkOccupancy.ChildTag = null;
            tableLayoutPanel.SetColumnSpan(chkOccupancy, 3);
            chkOccupancy.Dock = DockStyle.Fill;
            chkOccupancy.Font = new Font("Microsoft Sans Serif", 8.25F);
            chkOccupancy.LabelText = "Occupancy";
            chkOccupancy.Location = new Point(10, 10);
            chkOccupancy.Name = "chkOccupancy";
            chkOccupancy.ParentTag = null;
            chkOccupancy.Size = new Size(32, 69);
            chkOccupancy.TabIndex = 0;
            chkOccupancy.WidgetStatus = BorderStatus.Enabled;
            chkOccupancy.CheckChangedEvent += chkOccupancy_CheckChanged;
            // 
            // chkDaylightBasedControl
            // 
            chkDaylightBasedControl.Checked = false;
            chkDaylightBasedControl.ChildTag = null;
            tableLayoutPanel.SetColumnSpan(chkDaylightBasedControl, 3);
            chkDaylightBasedControl.Dock = DockStyle.Fill;
            chkDaylightBasedControl.Font = new Font("Microsoft Sans Serif", 8.25F);
            chkDaylightBasedControl.LabelText = "Daylight Based Control";
            chkDaylightBasedControl.Location = new Point(10, 98);
            chkDaylightBasedControl.Name = "chkDaylightBasedControl";
            chkDaylightBasedControl.ParentTag = null;
            chkDaylightBasedControl.Size = new Size(32, 69);
            chkDaylightBasedControl.TabIndex = 3;
            chkDaylightBasedControl.WidgetStatus = BorderStatus.Enabled;
            chkDaylightBasedControl.CheckChangedEvent += chkDaylightBasedControl_CheckChanged;
            // 
            // chkLedIndicator
            // 
            chkLedIndicator.Checked = false;
            chkLedIndicator.ChildTag = null;
            tableLayoutPanel.SetColumnSpan(chkLedIndicator, 3);
            chkLedIndicator.Dock = DockStyle.Fill;
            chkLedIndicator.Font = new Font("Microsoft Sans Serif", 8.25F);
            chkLedIndicator.LabelText = "LED Indicator";
            chkLedIndicator.Location = new Point(10, 197);
            chkLedIndicator.Name = "chkLedIndicator";
            chkLedIndicator.ParentTag = null;
            chkLedIndicator.Size = new Size(32, 69);
            chkLedIndicator.TabIndex = 10;
            chkLedIndicator.WidgetStatus = BorderStatus.Enabled;
            chkLedIndicator.CheckChangedEvent += chkLedIndicator_CheckChanged;
            // 
            // cboOccupancyMode
            // 
            cboOccupancyMode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cboOccupancyMode.BackColor = Color.White;
            cboOccupancyMode.DropDownStyle = ComboBoxStyle.DropDownList;
            cboOccupancyMode.Font = new Font("Microsoft Sans Serif", 8.25F);
            cboOccupancyMode.ForeColor = Color.FromArgb(27, 27, 27);
            cboOccupancyMode.FormattingEnabled = false;
            cboOccupancyMode.Location = new Point(137, 43);
            cboOccupancyMode.Margin = new Padding(18, 10, 10, 10);
            cboOccupancyMode.Name = "cboOccupancyMode";
            cboOccupancyMode.Size = new Size(19, 76);
            cboOccupancyMode.TabIndex = 14;
            cboOccupancyMode.WidgetStatus = BorderStatus.Enabled;
            cboOccupancyMode.SelectedIndexChanged += cboOccupancyMode_SelectedIndexChanged;
            // 
            // slrProlongTime
            // 
            slrProlongTime.BackColor = Color.FromArgb(33, 33, 33);
            tableLayoutPanel.SetColumnSpan(slrProlongTime, 3);
            slrProlongTime.Dock = DockStyle.Fill;
            slrProlongTime.Location = new Point(231, 435);
            slrProlongTime.Name = "slrProlongTime";
            slrProlongTime.Size = new Size(225, 184);
            slrProlongTime.TabIndex = 87;
            slrProlongTime.Unit = "Min";
            slrProlongTime.WidgetStatus = BorderStatus.Enabled;
            slrProlongTime.ValueChangedEvent += slrProlongTime_ValueChanged;
            // 
            // slrGraceFading
            // 
            slrGraceFading.BackColor = Color.FromArgb(33, 33, 33);
            tableLayoutPanel.SetColumnSpan(slrGraceFading, 3);
            slrGraceFading.Dock = DockStyle.Fill;
            slrGraceFading.Location = new Point(231, 566);
            slrGraceFading.Name = "slrGraceFading";
            slrGraceFading.Size = new Size(225, 184);
            slrGraceFading.TabIndex = 69;
            slrGraceFading.Unit = "%";
            slrGraceFading.WidgetStatus = BorderStatus.Enabled;
            slrGraceFading.ValueChangedEvent += slrGraceFading_ValueChanged;
            // 
            // slrEcoOnLevel
            // 
            slrEcoOnLevel.BackColor = Color.FromArgb(33, 33, 33);
            tableLayoutPanel.SetColumnSpan(slrEcoOnLevel, 3);
            slrEcoOnLevel.Dock = DockStyle.Fill;
            slrEcoOnLevel.Location = new Point(231, 472);
            slrEcoOnLevel.Name = "slrEcoOnLevel";
            slrEcoOnLevel.Size = new Size(225, 184);
            slrEcoOnLevel.TabIndex = 16;
            slrEcoOnLevel.Unit = "%";
            slrEcoOnLevel.WidgetStatus = BorderStatus.Enabled;
            slrEcoOnLevel.ValueChangedEvent += slrEcoOnLevel_ValueChanged;
            // 
            // slrFieldTaskLevel
            // 
            slrFieldTaskLevel.BackColor = Color.FromArgb(33, 33, 33);
            tableLayoutPanel.SetColumnSpan(slrFieldTaskLevel, 3);
            slrFieldTaskLevel.Dock = DockStyle.Fill;
            slrFieldTaskLevel.Location = new Point(231, 325);
            slrFieldTaskLevel.Name = "slrFieldTaskLevel";
            slrFieldTaskLevel.Size = new Size(225, 184);
            slrFieldTaskLevel.TabIndex = 15;
            slrFieldTaskLevel.Unit = "%";
            slrFieldTaskLevel.WidgetStatus = BorderStatus.Enabled;
            slrFieldTaskLevel.ValueChangedEvent += slrFieldTaskLevel_ValueChanged;
            // 
            // slrBackgroundLightLevel
            // 
            slrBackgroundLightLevel.BackColor = Color.FromArgb(33, 33, 33);
            tableLayoutPanel.SetColumnSpan(slrBackgroundLightLevel, 3);
            slrBackgroundLightLevel.Dock = DockStyle.Fill;
            slrBackgroundLightLevel.Location = new Point(231, 458);
            slrBackgroundLightLevel.Name = "slrBackgroundLightLevel";
            slrBackgroundLightLevel.Size = new Size(225, 184);
            slrBackgroundLightLevel.TabIndex = 17;
            slrBackgroundLightLevel.Unit = "%";
            slrBackgroundLightLevel.WidgetStatus = BorderStatus.Enabled;
            slrBackgroundLightLevel.ValueChangedEvent += slrBackgroundLightLevel_ValueChanged;
            // 
            // slrHoldTime
            // 
            slrHoldTime.BackColor = Color.FromArgb(33, 33, 33);
            tableLayoutPanel.SetColumnSpan(slrHoldTime, 3);
            slrHoldTime.Dock = DockStyle.Fill;
            slrHoldTime.Location = new Point(231, 321);
            slrHoldTime.Name = "slrHoldTime";
            slrHoldTime.Size = new Size(225, 184);
            slrHoldTime.TabIndex = 18;
            slrHoldTime.Unit = "Min";
            slrHoldTime.WidgetStatus = BorderStatus.Enabled;
            slrHoldTime.ValueChangedEvent += slrHoldTime_ValueChanged;
            // 
            // chkProlongTimeInfinite
            // 
            chkProlongTimeInfinite.Checked = false;
            chkProlongTimeInfinite.ChildTag = null;
            chkProlongTimeInfinite.Dock = DockStyle.Fill;
            chkProlongTimeInfinite.Font = new Font("Microsoft Sans Serif", 8.25F);
            chkProlongTimeInfinite.LabelText = "Don't Prolong";
            chkProlongTimeInfinite.Location = new Point(525, 435);
            chkProlongTimeInfinite.Name = "chkProlongTimeInfinite";
            chkProlongTimeInfinite.ParentTag = null;
            chkProlongTimeInfinite.Size = new Size(97, 184);
            chkProlongTimeInfinite.TabIndex = 66;
            chkProlongTimeInfinite.WidgetStatus = BorderStatus.Enabled;
            chkProlongTimeInfinite.CheckChangedEvent += ChkProlongTimeInfinite_CheckChanged;
            // 
            // ZentevikFtt_OS_DH_V2_0
            // 
            AutoScaleDimensions = new SizeF(8F, 9F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(tableLayoutPanel);
            Name = "ZentevikFtt_OS_DH_V2_0";
            Size = new Size(524, 195);
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            ResumeLayout(false);
        }
    }
}
