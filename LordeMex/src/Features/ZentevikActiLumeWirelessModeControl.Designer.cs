namespace LordeMex.Features
{
    public partial class ZentevikActiLumeWirelessModeControl
    {
        private ZentevikComboBox cboGroup1OccupancyMode;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private ZentevikComboBox cboLightStatus;
        private ZentevikTextBox tbHoldTime;
        private ZentevikTextBox tbBackgroundLevel;
        private ZentevikTextBox tbProlongTime;
        private ZentevikCheckBox chkProlongTimeInfinite;
        private ZentevikTextBox tbCalibratedSetpoint;
        private ZentevikLabel lblRetentionTimeUnit;
        private ZentevikLabel lblRetentionTime;
        private ZentevikComboBox cboRetentionTime;

        private void InitializeComponent()
        {
            this.cboGroup1OccupancyMode = new ZentevikComboBox();
            this.cboLightStatus = new ZentevikComboBox();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.lblRetentionTimeUnit = new ZentevikLabel();
            this.cboRetentionTime = new ZentevikComboBox();
            this.lblRetentionTime = new ZentevikLabel();
            this.tbHoldTime = new ZentevikTextBox();
            this.tbProlongTime = new ZentevikTextBox();
            this.chkProlongTimeInfinite = new ZentevikCheckBox();
            this.tbBackgroundLevel = new ZentevikTextBox();
            this.tbCalibratedSetpoint = new ZentevikTextBox();
            var lblGroup1OccupancyMode = new ZentevikLabel();
            var lblTimerAfterOccupancy = new ZentevikLabel();
            var lblBackgroundLevel = new ZentevikLabel();
            var lblUnit2 = new ZentevikLabel();
            var lblProlongTime = new ZentevikLabel();
            var lblUnit1 = new ZentevikLabel();
            var lblTimerAfterVacancy = new ZentevikLabel();
            var lblLightStatus = new ZentevikLabel();
            var lblCalibratedSetpoint = new ZentevikLabel();
            var lblUnit4 = new ZentevikLabel();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblGroup1OccupancyMode
            // 
            lblGroup1OccupancyMode.AutoSize = true;
            lblGroup1OccupancyMode.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblGroup1OccupancyMode.Dock = System.Windows.Forms.DockStyle.Fill;
            lblGroup1OccupancyMode.Font = new System.Drawing.Font("Gulim", 9F);
            lblGroup1OccupancyMode.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblGroup1OccupancyMode.Location = new System.Drawing.Point(3, 125);
            lblGroup1OccupancyMode.Name = "lblPresenceMode";
            lblGroup1OccupancyMode.Size = new System.Drawing.Size(234, 25);
            lblGroup1OccupancyMode.TabIndex = 73;
            lblGroup1OccupancyMode.Text = "GROUP_1_OCCUPANCY_MODE";
            lblGroup1OccupancyMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTimerAfterOccupancy
            // 
            lblTimerAfterOccupancy.AutoSize = true;
            lblTimerAfterOccupancy.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblTimerAfterOccupancy.Dock = System.Windows.Forms.DockStyle.Fill;
            lblTimerAfterOccupancy.Font = new System.Drawing.Font("Gulim", 9F);
            lblTimerAfterOccupancy.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblTimerAfterOccupancy.Location = new System.Drawing.Point(3, 0);
            lblTimerAfterOccupancy.Name = "lblTimerAfterOccupancy";
            lblTimerAfterOccupancy.Size = new System.Drawing.Size(234, 25);
            lblTimerAfterOccupancy.TabIndex = 0;
            lblTimerAfterOccupancy.Text = "HOLD_TIME";
            lblTimerAfterOccupancy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBackgroundLevel
            // 
            lblBackgroundLevel.AutoSize = true;
            lblBackgroundLevel.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblBackgroundLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            lblBackgroundLevel.Font = new System.Drawing.Font("Gulim", 9F);
            lblBackgroundLevel.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblBackgroundLevel.Location = new System.Drawing.Point(3, 75);
            lblBackgroundLevel.Name = "lblBackgroundLevel";
            lblBackgroundLevel.Size = new System.Drawing.Size(234, 25);
            lblBackgroundLevel.TabIndex = 183;
            lblBackgroundLevel.Text = "BACKGROUND_LEVEL";
            lblBackgroundLevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUnit2
            // 
            lblUnit2.AutoSize = true;
            lblUnit2.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblUnit2.Dock = System.Windows.Forms.DockStyle.Fill;
            lblUnit2.Font = new System.Drawing.Font("Gulim", 9F);
            lblUnit2.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblUnit2.Location = new System.Drawing.Point(536, 75);
            lblUnit2.Name = "lblUnit2";
            lblUnit2.Size = new System.Drawing.Size(7, 25);
            lblUnit2.TabIndex = 51;
            lblUnit2.Text = "PERCENTAGE";
            lblUnit2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblProlongTime
            // 
            lblProlongTime.AutoSize = true;
            lblProlongTime.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblProlongTime.Dock = System.Windows.Forms.DockStyle.Fill;
            lblProlongTime.Font = new System.Drawing.Font("Gulim", 9F);
            lblProlongTime.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblProlongTime.Location = new System.Drawing.Point(536, 25);
            lblProlongTime.Name = "lblTimerAfterOccupancy.Overlay";
            lblProlongTime.Size = new System.Drawing.Size(7, 25);
            lblProlongTime.TabIndex = 108;
            lblProlongTime.Text = "SECONDS_SHORT";
            lblProlongTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUnit1
            // 
            lblUnit1.AutoSize = true;
            lblUnit1.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblUnit1.Dock = System.Windows.Forms.DockStyle.Fill;
            lblUnit1.Font = new System.Drawing.Font("Gulim", 9F);
            lblUnit1.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblUnit1.Location = new System.Drawing.Point(536, 0);
            lblUnit1.Name = "lblTimerAfterVacancy_Overlay";
            lblUnit1.Size = new System.Drawing.Size(7, 25);
            lblUnit1.TabIndex = 53;
            lblUnit1.Text = "SECONDS_SHORT";
            lblUnit1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTimerAfterVacancy
            // 
            lblTimerAfterVacancy.AutoSize = true;
            lblTimerAfterVacancy.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblTimerAfterVacancy.Dock = System.Windows.Forms.DockStyle.Fill;
            lblTimerAfterVacancy.Font = new System.Drawing.Font("Gulim", 9F);
            lblTimerAfterVacancy.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblTimerAfterVacancy.Location = new System.Drawing.Point(3, 25);
            lblTimerAfterVacancy.Name = "lblTimerAfterVacancy";
            lblTimerAfterVacancy.Size = new System.Drawing.Size(234, 25);
            lblTimerAfterVacancy.TabIndex = 1;
            lblTimerAfterVacancy.Text = "PROLONG_TIMER";
            lblTimerAfterVacancy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLightStatus
            // 
            lblLightStatus.AutoSize = true;
            lblLightStatus.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblLightStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            lblLightStatus.Font = new System.Drawing.Font("Gulim", 9F);
            lblLightStatus.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblLightStatus.Location = new System.Drawing.Point(3, 50);
            lblLightStatus.Name = "lblLightStatus";
            lblLightStatus.Size = new System.Drawing.Size(234, 25);
            lblLightStatus.TabIndex = 4;
            lblLightStatus.Text = "ALS_LIGHT_STATUS";
            lblLightStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCalibratedSetpoint
            // 
            lblCalibratedSetpoint.AutoSize = true;
            lblCalibratedSetpoint.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblCalibratedSetpoint.Dock = System.Windows.Forms.DockStyle.Fill;
            lblCalibratedSetpoint.Font = new System.Drawing.Font("Gulim", 9F);
            lblCalibratedSetpoint.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblCalibratedSetpoint.Location = new System.Drawing.Point(3, 150);
            lblCalibratedSetpoint.Name = "lblCalibratedSetpoint";
            lblCalibratedSetpoint.Size = new System.Drawing.Size(234, 25);
            lblCalibratedSetpoint.TabIndex = 178;
            lblCalibratedSetpoint.Text = "CALIBRATED_SETPOINT";
            lblCalibratedSetpoint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUnit4
            // 
            lblUnit4.AutoSize = true;
            lblUnit4.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblUnit4.Dock = System.Windows.Forms.DockStyle.Fill;
            lblUnit4.Font = new System.Drawing.Font("Gulim", 9F);
            lblUnit4.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblUnit4.Location = new System.Drawing.Point(536, 150);
            lblUnit4.Name = "lblUnit4";
            lblUnit4.Size = new System.Drawing.Size(7, 25);
            lblUnit4.TabIndex = 7;
            lblUnit4.Text = "PERCENTAGE";
            lblUnit4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboGroup1OccupancyMode
            // 
            this.cboGroup1OccupancyMode.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel.SetColumnSpan(this.cboGroup1OccupancyMode, 2);
            this.cboGroup1OccupancyMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboGroup1OccupancyMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGroup1OccupancyMode.Font = new System.Drawing.Font("Gulim", 9F);
            this.cboGroup1OccupancyMode.ForeColor = System.Drawing.Color.FromArgb(25, 25, 25);
            this.cboGroup1OccupancyMode.FormattingEnabled = true;
            this.cboGroup1OccupancyMode.Location = new System.Drawing.Point(451, 128);
            this.cboGroup1OccupancyMode.Name = "cboPresenceMode";
            this.cboGroup1OccupancyMode.Size = new System.Drawing.Size(106, 76);
            this.cboGroup1OccupancyMode.TabIndex = 6;
            this.cboGroup1OccupancyMode.WidgetStatus = BorderStatus.Editable;
            this.cboGroup1OccupancyMode.SelectedIndexChanged += new System.EventHandler(this.WirelessModeControl_ValuesChanged);
            // 
            // cboLightStatus
            // 
            this.cboLightStatus.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel.SetColumnSpan(this.cboLightStatus, 2);
            this.cboLightStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboLightStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLightStatus.Font = new System.Drawing.Font("Gulim", 9F);
            this.cboLightStatus.ForeColor = System.Drawing.Color.FromArgb(25, 25, 25);
            this.cboLightStatus.FormattingEnabled = true;
            this.cboLightStatus.Location = new System.Drawing.Point(451, 53);
            this.cboLightStatus.Name = "cboLightStatus";
            this.cboLightStatus.Size = new System.Drawing.Size(106, 76);
            this.cboLightStatus.TabIndex = 4;
            this.cboLightStatus.WidgetStatus = BorderStatus.Editable;
            this.cboLightStatus.SelectedIndexChanged += new System.EventHandler(this.WirelessModeControl_ValuesChanged);
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 6;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 164F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 134F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 134F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 134F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.lblRetentionTimeUnit, 3, 4);
            this.tableLayoutPanel.Controls.Add(this.cboRetentionTime, 1, 4);
            this.tableLayoutPanel.Controls.Add(this.lblRetentionTime, 0, 4);
            this.tableLayoutPanel.Controls.Add(lblUnit1, 3, 0);
            this.tableLayoutPanel.Controls.Add(lblTimerAfterOccupancy, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.cboGroup1OccupancyMode, 1, 5);
            this.tableLayoutPanel.Controls.Add(this.tbHoldTime, 1, 0);
            this.tableLayoutPanel.Controls.Add(lblGroup1OccupancyMode, 0, 5);
            this.tableLayoutPanel.Controls.Add(lblTimerAfterVacancy, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.tbProlongTime, 1, 1);
            this.tableLayoutPanel.Controls.Add(lblProlongTime, 3, 1);
            this.tableLayoutPanel.Controls.Add(this.chkProlongTimeInfinite, 4, 1);
            this.tableLayoutPanel.Controls.Add(lblBackgroundLevel, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.tbBackgroundLevel, 1, 3);
            this.tableLayoutPanel.Controls.Add(lblUnit2, 3, 3);
            this.tableLayoutPanel.Controls.Add(lblLightStatus, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.cboLightStatus, 1, 2);
            this.tableLayoutPanel.Controls.Add(lblCalibratedSetpoint, 0, 6);
            this.tableLayoutPanel.Controls.Add(this.tbCalibratedSetpoint, 1, 6);
            this.tableLayoutPanel.Controls.Add(lblUnit4, 3, 6);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanelLightingSettings";
            this.tableLayoutPanel.RowCount = 8;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(572, 573);
            this.tableLayoutPanel.TabIndex = 620;
            // 
            // lblRetentionTimeUnit
            // 
            this.lblRetentionTimeUnit.AutoSize = true;
            this.lblRetentionTimeUnit.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            this.lblRetentionTimeUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblRetentionTimeUnit.Font = new System.Drawing.Font("Gulim", 9F);
            this.lblRetentionTimeUnit.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            this.lblRetentionTimeUnit.Location = new System.Drawing.Point(536, 100);
            this.lblRetentionTimeUnit.Name = "lblSeconds";
            this.lblRetentionTimeUnit.Size = new System.Drawing.Size(7, 25);
            this.lblRetentionTimeUnit.TabIndex = 112;
            this.lblRetentionTimeUnit.Text = "SECONDS_SHORT";
            this.lblRetentionTimeUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboRetentionTime
            // 
            this.cboRetentionTime.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel.SetColumnSpan(this.cboRetentionTime, 2);
            this.cboRetentionTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboRetentionTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRetentionTime.Font = new System.Drawing.Font("Gulim", 9F);
            this.cboRetentionTime.ForeColor = System.Drawing.Color.FromArgb(25, 25, 25);
            this.cboRetentionTime.FormattingEnabled = true;
            this.cboRetentionTime.Location = new System.Drawing.Point(451, 103);
            this.cboRetentionTime.Name = "cboDaylightThreshold";
            this.cboRetentionTime.Size = new System.Drawing.Size(106, 76);
            this.cboRetentionTime.TabIndex = 246;
            this.cboRetentionTime.WidgetStatus = BorderStatus.Editable;
            this.cboRetentionTime.SelectedIndexChanged += new System.EventHandler(this.WirelessModeControl_ValuesChanged);
            // 
            // lblRetentionTime
            // 
            this.lblRetentionTime.AutoSize = true;
            this.lblRetentionTime.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            this.lblRetentionTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblRetentionTime.Font = new System.Drawing.Font("Gulim", 9F);
            this.lblRetentionTime.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            this.lblRetentionTime.Location = new System.Drawing.Point(3, 100);
            this.lblRetentionTime.Name = "lblRetentionTime";
            this.lblRetentionTime.Size = new System.Drawing.Size(234, 25);
            this.lblRetentionTime.TabIndex = 65;
            this.lblRetentionTime.Text = "RETENTION_TIME";
            this.lblRetentionTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbHoldTime
            // 
            this.tbHoldTime.AcceptsTab = true;
            this.tbHoldTime.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            this.tbHoldTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tableLayoutPanel.SetColumnSpan(this.tbHoldTime, 2);
            this.tbHoldTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbHoldTime.Font = new System.Drawing.Font("Gulim", 9F);
            this.tbHoldTime.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            this.tbHoldTime.Location = new System.Drawing.Point(451, 3);
            this.tbHoldTime.MaxLength = 3;
            this.tbHoldTime.Name = "tbHoldTime";
            this.tbHoldTime.Size = new System.Drawing.Size(106, 230);
            this.tbHoldTime.TabIndex = 1;
            this.tbHoldTime.WidgetStatus = BorderStatus.Editable;
            this.tbHoldTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tosAttributes_KeyPress);
            this.tbHoldTime.Validating += new System.ComponentModel.CancelEventHandler(this.tosAttributes_Validating);
            this.tbHoldTime.Validated += new System.EventHandler(this.tbHoldTime_Validated);
            // 
            // tbProlongTime
            // 
            this.tbProlongTime.AcceptsTab = true;
            this.tbProlongTime.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            this.tbProlongTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tableLayoutPanel.SetColumnSpan(this.tbProlongTime, 2);
            this.tbProlongTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbProlongTime.Font = new System.Drawing.Font("Gulim", 9F);
            this.tbProlongTime.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            this.tbProlongTime.Location = new System.Drawing.Point(451, 28);
            this.tbProlongTime.MaxLength = 3;
            this.tbProlongTime.Name = "tbProlongTime";
            this.tbProlongTime.Size = new System.Drawing.Size(106, 230);
            this.tbProlongTime.TabIndex = 2;
            this.tbProlongTime.WidgetStatus = BorderStatus.Editable;
            this.tbProlongTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tosAttributes_KeyPress);
            this.tbProlongTime.Validating += new System.ComponentModel.CancelEventHandler(this.tosAttributes_Validating);
            this.tbProlongTime.Validated += new System.EventHandler(this.tbProlongTime_Validated);
            // 
            // chkProlongTimeInfinite
            // 
            this.chkProlongTimeInfinite.Checked = false;
            this.chkProlongTimeInfinite.ChildTag = null;
            this.chkProlongTimeInfinite.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkProlongTimeInfinite.Font = new System.Drawing.Font("Gulim", 9F);
            this.chkProlongTimeInfinite.LabelText = "∞";
            this.chkProlongTimeInfinite.Location = new System.Drawing.Point(149, 28);
            this.chkProlongTimeInfinite.Name = "chkProlongTimeInfinite";
            this.chkProlongTimeInfinite.ParentTag = null;
            this.chkProlongTimeInfinite.Size = new System.Drawing.Size(7, 230);
            this.chkProlongTimeInfinite.TabIndex = 3;
            this.chkProlongTimeInfinite.WidgetStatus = BorderStatus.Editable;
            this.chkProlongTimeInfinite.CheckChangedEvent += new System.EventHandler(this.chkProlongTimeInfinite_CheckChangedEvent);
            // 
            // tbBackgroundLevel
            // 
            this.tbBackgroundLevel.AcceptsTab = true;
            this.tbBackgroundLevel.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            this.tbBackgroundLevel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tableLayoutPanel.SetColumnSpan(this.tbBackgroundLevel, 2);
            this.tbBackgroundLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbBackgroundLevel.Font = new System.Drawing.Font("Gulim", 9F);
            this.tbBackgroundLevel.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            this.tbBackgroundLevel.Location = new System.Drawing.Point(451, 78);
            this.tbBackgroundLevel.MaxLength = 3;
            this.tbBackgroundLevel.Name = "tbBackgroundLevel";
            this.tbBackgroundLevel.Size = new System.Drawing.Size(106, 230);
            this.tbBackgroundLevel.TabIndex = 5;
            this.tbBackgroundLevel.WidgetStatus = BorderStatus.Editable;
            this.tbBackgroundLevel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tosAttributes_KeyPress);
            this.tbBackgroundLevel.Validating += new System.ComponentModel.CancelEventHandler(this.tosAttributes_Validating);
            this.tbBackgroundLevel.Validated += new System.EventHandler(this.tbBackgroundLevel_Validated);
            // 
            // tbCalibratedSetpoint
            // 
            this.tbCalibratedSetpoint.AcceptsTab = true;
            this.tbCalibratedSetpoint.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            this.tbCalibratedSetpoint.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tableLayoutPanel.SetColumnSpan(this.tbCalibratedSetpoint, 2);
            this.tbCalibratedSetpoint.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbCalibratedSetpoint.Font = new System.Drawing.Font("Gulim", 9F);
            this.tbCalibratedSetpoint.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            this.tbCalibratedSetpoint.Location = new System.Drawing.Point(451, 153);
            this.tbCalibratedSetpoint.MaxLength = 5;
            this.tbCalibratedSetpoint.Name = "tbCalibratedSetpoint";
            this.tbCalibratedSetpoint.Size = new System.Drawing.Size(106, 230);
            this.tbCalibratedSetpoint.TabIndex = 13;
            this.tbCalibratedSetpoint.WidgetStatus = BorderStatus.Editable;
            this.tbCalibratedSetpoint.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tosAttributes_KeyPress);
            this.tbCalibratedSetpoint.Validating += new System.ComponentModel.CancelEventHandler(this.tosAttributes_Validating);
            this.tbCalibratedSetpoint.Validated += new System.EventHandler(this.tbCalibratedSetpoint_Validated);
            // 
            // ZentevikActiLumeWirelessModeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 9F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "GreenBeamSettingsControl";
            this.Size = new System.Drawing.Size(572, 573);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
