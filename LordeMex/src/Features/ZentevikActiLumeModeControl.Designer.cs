namespace LordeMex.Features
{
    using System;

    public partial class ZentevikActiLumeModeControl : ZentevikActiLumeParentControl
    {
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.chkGraceFading = new ZentevikCheckBox();
            this.lblHoldTimerUnit = new ZentevikLabel();
            this.lblProlongTimerUnit = new ZentevikLabel();
            this.lblSmartTimerUnit = new ZentevikLabel();
            this.lblBackgroundLevelUnit = new ZentevikLabel();
            this.lblGroup4DaylightOffsetUnit = new ZentevikLabel();
            this.lblGraceTimerUnit = new ZentevikLabel();
            this.cboBackgroundLevel = new ZentevikComboBox();
            this.lblGroup3DaylightOffsetUnit = new ZentevikLabel();
            this.lblBackgroundLevel = new ZentevikLabel();
            this.lblGroup2DaylightOffsetUnit = new ZentevikLabel();
            this.lblHoldTimer = new ZentevikLabel();
            this.lblProlongTimer = new ZentevikLabel();
            this.lblSmartTimer = new ZentevikLabel();
            this.lblGraceTimer = new ZentevikLabel();
            this.lblGroup1 = new ZentevikLabel();
            this.lblGroup2 = new ZentevikLabel();
            this.lblGroup3 = new ZentevikLabel();
            this.lblGroup4 = new ZentevikLabel();
            this.chkGroup2DaylightSwitching = new ZentevikCheckBox();
            this.lblDaylightOffset = new ZentevikLabel();
            this.lblLightStatus = new ZentevikLabel();
            this.chkGroup4DaylightRegulation = new ZentevikCheckBox();
            this.chkGroup4DaylightSwitching = new ZentevikCheckBox();
            this.chkGroup3DaylightRegulation = new ZentevikCheckBox();
            this.chkGroup4DaylightOverride = new ZentevikCheckBox();
            this.lblOccupancyMode = new ZentevikLabel();
            this.lblDaylightOverride = new ZentevikLabel();
            this.chkGroup2DaylightOverride = new ZentevikCheckBox();
            this.chkGroup2DaylightRegulation = new ZentevikCheckBox();
            this.chkGroup3DaylightSwitching = new ZentevikCheckBox();
            this.chkGroup1DaylightRegulation = new ZentevikCheckBox();
            this.chkGroup1DaylightSwitching = new ZentevikCheckBox();
            this.lblDaylightSwitching = new ZentevikLabel();
            this.lblDaylightRegulation = new ZentevikLabel();
            this.chkGroup1DaylightOverride = new ZentevikCheckBox();
            this.chkGroup3DaylightOverride = new ZentevikCheckBox();
            this.lblRetentionTime = new ZentevikLabel();
            this.lblRetentionTimeUnit = new ZentevikLabel();
            this.cboRetentionTime = new ZentevikComboBox();
            this.lblActivate = new ZentevikLabel();
            this.chkGroup1Activate = new ZentevikCheckBox();
            this.chkGroup2Activate = new ZentevikCheckBox();
            this.chkGroup3Activate = new ZentevikCheckBox();
            this.chkGroup4Activate = new ZentevikCheckBox();
            this.cboGroup5OccupancyMode = new ZentevikComboBox();
            this.lblGroup5 = new ZentevikLabel();
            this.chkGroup5DaylightOverride = new ZentevikCheckBox();
            this.chkGroup5Activate = new ZentevikCheckBox();
            this.chkGroup5DaylightSwitching = new ZentevikCheckBox();
            this.chkGroup5DaylightRegulation = new ZentevikCheckBox();
            this.cboGroup5DaylightOffset = new ZentevikComboBox();
            this.lblGroup5DaylightOffsetUnit = new ZentevikLabel();
            this.gbGroupBasedLinking = new ZentevikGroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.zentevikLabel1 = new ZentevikLabel();
            this.zentevikLabel2 = new ZentevikLabel();
            this.cboBaseGroup = new ZentevikComboBox();
            this.cboSecondaryGroup = new ZentevikComboBox();
            this.gbModeBasedLink = new ZentevikGroupBox();
            this.tableModeBasedLinking = new System.Windows.Forms.TableLayoutPanel();
            this.zentevikLabel3 = new ZentevikLabel();
            this.cboHoldTimer = new ZentevikComboBox();
            this.cboProlongTimer = new ZentevikComboBox();
            this.cboSmartTimer = new ZentevikComboBox();
            this.cboGraceTimer = new ZentevikComboBox();
            this.cboLightStatus = new ZentevikComboBox();
            this.cboGroup4OccupancyMode = new ZentevikComboBox();
            this.cboGroup3OccupancyMode = new ZentevikComboBox();
            this.cboGroup2OccupancyMode = new ZentevikComboBox();
            this.cboGroup1OccupancyMode = new ZentevikComboBox();
            this.cboGroup4DaylightOffset = new ZentevikComboBox();
            this.cboGroup3DaylightOffset = new ZentevikComboBox();
            this.cboGroup2DaylightOffset = new ZentevikComboBox();
            this.tableLayoutPanel.SuspendLayout();
            this.gbGroupBasedLinking.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.gbModeBasedLink.SuspendLayout();
            this.tableModeBasedLinking.SuspendLayout();
            this.SuspendLayout();
            // 
            // cboHoldTimer
            // 
            this.cboHoldTimer.BackColor = System.Drawing.Color.White;
            this.cboHoldTimer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboHoldTimer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHoldTimer.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.cboHoldTimer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboHoldTimer.FormattingEnabled = false;
            this.cboHoldTimer.Location = new System.Drawing.Point(451, 10);
            this.cboHoldTimer.Name = "cboHoldTimer";
            this.cboHoldTimer.Size = new System.Drawing.Size(249, 76);
            this.cboHoldTimer.TabIndex = 0;
            this.cboHoldTimer.WidgetStatus = BorderStatus.Disabled;
            this.cboHoldTimer.SelectedIndexChanged += new System.EventHandler(this.CboHoldTimer_SelectedIndexChanged);
            // 
            // cboProlongTimer
            // 
            this.cboProlongTimer.BackColor = System.Drawing.Color.White;
            this.cboProlongTimer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboProlongTimer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboProlongTimer.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.cboProlongTimer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboProlongTimer.FormattingEnabled = false;
            this.cboProlongTimer.Location = new System.Drawing.Point(451, 130);
            this.cboProlongTimer.Name = "cboProlongTimer";
            this.cboProlongTimer.Size = new System.Drawing.Size(249, 76);
            this.cboProlongTimer.TabIndex = 3;
            this.cboProlongTimer.WidgetStatus = BorderStatus.Disabled;
            this.cboProlongTimer.SelectedIndexChanged += new System.EventHandler(this.CboProlongTimer_SelectedIndexChanged);
            // 
            // cboSmartTimer
            // 
            this.cboSmartTimer.BackColor = System.Drawing.Color.White;
            this.cboSmartTimer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboSmartTimer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSmartTimer.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.cboSmartTimer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboSmartTimer.FormattingEnabled = false;
            this.cboSmartTimer.Location = new System.Drawing.Point(451, 304);
            this.cboSmartTimer.Name = "cboSmartTimer";
            this.cboSmartTimer.Size = new System.Drawing.Size(249, 76);
            this.cboSmartTimer.TabIndex = 10;
            this.cboSmartTimer.WidgetStatus = BorderStatus.Disabled;
            this.cboSmartTimer.SelectedIndexChanged += new System.EventHandler(this.CboSmartTimer_SelectedIndexChanged);
            // 
            // cboGraceTimer
            // 
            this.cboGraceTimer.BackColor = System.Drawing.Color.White;
            this.cboGraceTimer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboGraceTimer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGraceTimer.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.cboGraceTimer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboGraceTimer.FormattingEnabled = false;
            this.cboGraceTimer.Location = new System.Drawing.Point(451, 232);
            this.cboGraceTimer.Name = "cboGraceTimer";
            this.cboGraceTimer.Size = new System.Drawing.Size(249, 76);
            this.cboGraceTimer.TabIndex = 11;
            this.cboGraceTimer.WidgetStatus = BorderStatus.Disabled;
            this.cboGraceTimer.SelectedIndexChanged += new System.EventHandler(this.CboGraceTimer_SelectedIndexChanged);
            // 
            // cboLightStatus
            // 
            this.cboLightStatus.BackColor = System.Drawing.Color.White;
            this.cboLightStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboLightStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLightStatus.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.cboLightStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboLightStatus.FormattingEnabled = false;
            this.cboLightStatus.Location = new System.Drawing.Point(451, 325);
            this.cboLightStatus.Name = "cboLightStatus";
            this.cboLightStatus.Size = new System.Drawing.Size(249, 76);
            this.cboLightStatus.TabIndex = 12;
            this.cboLightStatus.WidgetStatus = BorderStatus.Disabled;
            this.cboLightStatus.SelectedIndexChanged += new System.EventHandler(this.CboLightStatus_SelectedIndexChanged);
            // 
            // cboGroup4OccupancyMode
            // 
            this.cboGroup4OccupancyMode.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel.SetColumnSpan(this.cboGroup4OccupancyMode, 3);
            this.cboGroup4OccupancyMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGroup4OccupancyMode.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.cboGroup4OccupancyMode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboGroup4OccupancyMode.FormattingEnabled = false;
            this.cboGroup4OccupancyMode.Location = new System.Drawing.Point(540, 416);
            this.cboGroup4OccupancyMode.Name = "cboGroup4OccupancyMode";
            this.cboGroup4OccupancyMode.Size = new System.Drawing.Size(141, 76);
            this.cboGroup4OccupancyMode.TabIndex = 73;
            this.cboGroup4OccupancyMode.WidgetStatus = BorderStatus.Disabled;
            this.cboGroup4OccupancyMode.SelectedIndexChanged += new System.EventHandler(this.ActivationModeComboBox_SelectedIndexChanged);
            // 
            // cboGroup3OccupancyMode
            // 
            this.cboGroup3OccupancyMode.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel.SetColumnSpan(this.cboGroup3OccupancyMode, 3);
            this.cboGroup3OccupancyMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGroup3OccupancyMode.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.cboGroup3OccupancyMode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboGroup3OccupancyMode.FormattingEnabled = false;
            this.cboGroup3OccupancyMode.Location = new System.Drawing.Point(498, 416);
            this.cboGroup3OccupancyMode.Name = "cboGroup3OccupancyMode";
            this.cboGroup3OccupancyMode.Size = new System.Drawing.Size(141, 76);
            this.cboGroup3OccupancyMode.TabIndex = 76;
            this.cboGroup3OccupancyMode.WidgetStatus = BorderStatus.Disabled;
            this.cboGroup3OccupancyMode.SelectedIndexChanged += new System.EventHandler(this.ActivationModeComboBox_SelectedIndexChanged);
            // 
            // cboGroup2OccupancyMode
            // 
            this.cboGroup2OccupancyMode.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel.SetColumnSpan(this.cboGroup2OccupancyMode, 3);
            this.cboGroup2OccupancyMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGroup2OccupancyMode.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.cboGroup2OccupancyMode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboGroup2OccupancyMode.FormattingEnabled = false;
            this.cboGroup2OccupancyMode.Location = new System.Drawing.Point(536, 416);
            this.cboGroup2OccupancyMode.Name = "cboGroup2OccupancyMode";
            this.cboGroup2OccupancyMode.Size = new System.Drawing.Size(141, 76);
            this.cboGroup2OccupancyMode.TabIndex = 66;
            this.cboGroup2OccupancyMode.WidgetStatus = BorderStatus.Disabled;
            this.cboGroup2OccupancyMode.SelectedIndexChanged += new System.EventHandler(this.ActivationModeComboBox_SelectedIndexChanged);
            // 
            // cboGroup1OccupancyMode
            // 
            this.cboGroup1OccupancyMode.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel.SetColumnSpan(this.cboGroup1OccupancyMode, 3);
            this.cboGroup1OccupancyMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGroup1OccupancyMode.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.cboGroup1OccupancyMode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboGroup1OccupancyMode.FormattingEnabled = false;
            this.cboGroup1OccupancyMode.Location = new System.Drawing.Point(451, 416);
            this.cboGroup1OccupancyMode.Name = "cboGroup1OccupancyMode";
            this.cboGroup1OccupancyMode.Size = new System.Drawing.Size(141, 76);
            this.cboGroup1OccupancyMode.TabIndex = 16;
            this.cboGroup1OccupancyMode.WidgetStatus = BorderStatus.Disabled;
            this.cboGroup1OccupancyMode.SelectedIndexChanged += new System.EventHandler(this.ActivationModeComboBox_SelectedIndexChanged);
            // 
            // cboGroup4DaylightOffset
            // 
            this.cboGroup4DaylightOffset.BackColor = System.Drawing.Color.White;
            this.cboGroup4DaylightOffset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboGroup4DaylightOffset.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGroup4DaylightOffset.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.cboGroup4DaylightOffset.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboGroup4DaylightOffset.FormattingEnabled = false;
            this.cboGroup4DaylightOffset.Location = new System.Drawing.Point(540, 341);
            this.cboGroup4DaylightOffset.Name = "cboGroup4DaylightOffset";
            this.cboGroup4DaylightOffset.Size = new System.Drawing.Size(249, 76);
            this.cboGroup4DaylightOffset.TabIndex = 4;
            this.cboGroup4DaylightOffset.WidgetStatus = BorderStatus.Disabled;
            this.cboGroup4DaylightOffset.SelectedIndexChanged += new System.EventHandler(this.CboGroupDaylightOffset_SelectedIndexChanged);
            // 
            // cboGroup3DaylightOffset
            // 
            this.cboGroup3DaylightOffset.BackColor = System.Drawing.Color.White;
            this.cboGroup3DaylightOffset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboGroup3DaylightOffset.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGroup3DaylightOffset.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.cboGroup3DaylightOffset.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboGroup3DaylightOffset.FormattingEnabled = false;
            this.cboGroup3DaylightOffset.Location = new System.Drawing.Point(498, 341);
            this.cboGroup3DaylightOffset.Name = "cboGroup3DaylightOffset";
            this.cboGroup3DaylightOffset.Size = new System.Drawing.Size(249, 76);
            this.cboGroup3DaylightOffset.TabIndex = 186;
            this.cboGroup3DaylightOffset.WidgetStatus = BorderStatus.Disabled;
            this.cboGroup3DaylightOffset.SelectedIndexChanged += new System.EventHandler(this.CboGroupDaylightOffset_SelectedIndexChanged);
            // 
            // cboGroup2DaylightOffset
            // 
            this.cboGroup2DaylightOffset.BackColor = System.Drawing.Color.White;
            this.cboGroup2DaylightOffset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboGroup2DaylightOffset.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGroup2DaylightOffset.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.cboGroup2DaylightOffset.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboGroup2DaylightOffset.FormattingEnabled = false;
            this.cboGroup2DaylightOffset.Location = new System.Drawing.Point(536, 341);
            this.cboGroup2DaylightOffset.Name = "cboGroup2DaylightOffset";
            this.cboGroup2DaylightOffset.Size = new System.Drawing.Size(249, 76);
            this.cboGroup2DaylightOffset.TabIndex = 21;
            this.cboGroup2DaylightOffset.WidgetStatus = BorderStatus.Disabled;
            this.cboGroup2DaylightOffset.SelectedIndexChanged += new System.EventHandler(this.CboGroupDaylightOffset_SelectedIndexChanged);
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 18;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 164F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 26F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 134F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 26F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 134F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 26F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 134F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 26F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 134F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 26F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 134F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel.Controls.Add(this.chkGraceFading, 10, 10);
            this.tableLayoutPanel.Controls.Add(this.lblHoldTimerUnit, 3, 2);
            this.tableLayoutPanel.Controls.Add(this.lblProlongTimerUnit, 3, 0);
            this.tableLayoutPanel.Controls.Add(this.lblSmartTimerUnit, 3, 3);
            this.tableLayoutPanel.Controls.Add(this.lblBackgroundLevelUnit, 3, 1);
            this.tableLayoutPanel.Controls.Add(this.lblGroup4DaylightOffsetUnit, 14, 87);
            this.tableLayoutPanel.Controls.Add(this.cboHoldTimer, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.cboProlongTimer, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.lblGraceTimerUnit, 3, 10);
            this.tableLayoutPanel.Controls.Add(this.cboBackgroundLevel, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.cboSmartTimer, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.lblGroup3DaylightOffsetUnit, 12, 87);
            this.tableLayoutPanel.Controls.Add(this.lblBackgroundLevel, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.lblGroup2DaylightOffsetUnit, 11, 87);
            this.tableLayoutPanel.Controls.Add(this.lblHoldTimer, 2, 2);
            this.tableLayoutPanel.Controls.Add(this.lblProlongTimer, 2, 0);
            this.tableLayoutPanel.Controls.Add(this.lblSmartTimer, 2, 3);
            this.tableLayoutPanel.Controls.Add(this.lblGraceTimer, 2, 10);
            this.tableLayoutPanel.Controls.Add(this.lblGroup1, 0, 13);
            this.tableLayoutPanel.Controls.Add(this.cboGraceTimer, 0, 10);
            this.tableLayoutPanel.Controls.Add(this.cboLightStatus, 0, 11);
            this.tableLayoutPanel.Controls.Add(this.lblGroup2, 10, 13);
            this.tableLayoutPanel.Controls.Add(this.lblGroup3, 1, 13);
            this.tableLayoutPanel.Controls.Add(this.lblGroup4, 13, 13);
            this.tableLayoutPanel.Controls.Add(this.cboGroup4DaylightOffset, 13, 87);
            this.tableLayoutPanel.Controls.Add(this.lblDaylightOffset, 2, 87);
            this.tableLayoutPanel.Controls.Add(this.lblLightStatus, 2, 11);
            this.tableLayoutPanel.Controls.Add(this.cboGroup3DaylightOffset, 1, 87);
            this.tableLayoutPanel.Controls.Add(this.cboGroup2DaylightOffset, 10, 87);
            this.tableLayoutPanel.Controls.Add(this.chkGroup4DaylightRegulation, 13, 18);
            this.tableLayoutPanel.Controls.Add(this.chkGroup4DaylightSwitching, 13, 17);
            this.tableLayoutPanel.Controls.Add(this.chkGroup3DaylightRegulation, 1, 18);
            this.tableLayoutPanel.Controls.Add(this.chkGroup4DaylightOverride, 13, 15);
            this.tableLayoutPanel.Controls.Add(this.lblOccupancyMode, 2, 14);
            this.tableLayoutPanel.Controls.Add(this.chkGroup2DaylightRegulation, 10, 18);
            this.tableLayoutPanel.Controls.Add(this.chkGroup3DaylightSwitching, 1, 17);
            this.tableLayoutPanel.Controls.Add(this.cboGroup1OccupancyMode, 0, 14);
            this.tableLayoutPanel.Controls.Add(this.chkGroup1DaylightRegulation, 0, 18);
            this.tableLayoutPanel.Controls.Add(this.chkGroup3DaylightOverride, 1, 15);
            this.tableLayoutPanel.Controls.Add(this.cboGroup2OccupancyMode, 10, 14);
            this.tableLayoutPanel.Controls.Add(this.chkGroup2DaylightSwitching, 10, 17);
            this.tableLayoutPanel.Controls.Add(this.cboGroup3OccupancyMode, 1, 14);
            this.tableLayoutPanel.Controls.Add(this.cboGroup4OccupancyMode, 13, 14);
            this.tableLayoutPanel.Controls.Add(this.lblDaylightOverride, 2, 15);
            this.tableLayoutPanel.Controls.Add(this.chkGroup2DaylightOverride, 10, 15);
            this.tableLayoutPanel.Controls.Add(this.chkGroup1DaylightSwitching, 0, 17);
            this.tableLayoutPanel.Controls.Add(this.lblDaylightSwitching, 2, 17);
            this.tableLayoutPanel.Controls.Add(this.lblDaylightRegulation, 2, 18);
            this.tableLayoutPanel.Controls.Add(this.chkGroup1DaylightOverride, 0, 15);
            this.tableLayoutPanel.Controls.Add(this.lblRetentionTime, 2, 12);
            this.tableLayoutPanel.Controls.Add(this.lblRetentionTimeUnit, 3, 12);
            this.tableLayoutPanel.Controls.Add(this.cboRetentionTime, 0, 12);
            this.tableLayoutPanel.Controls.Add(this.lblActivate, 2, 16);
            this.tableLayoutPanel.Controls.Add(this.chkGroup1Activate, 0, 16);
            this.tableLayoutPanel.Controls.Add(this.chkGroup2Activate, 10, 16);
            this.tableLayoutPanel.Controls.Add(this.chkGroup3Activate, 1, 16);
            this.tableLayoutPanel.Controls.Add(this.chkGroup4Activate, 13, 16);
            this.tableLayoutPanel.Controls.Add(this.cboGroup5OccupancyMode, 15, 14);
            this.tableLayoutPanel.Controls.Add(this.lblGroup5, 15, 13);
            this.tableLayoutPanel.Controls.Add(this.chkGroup5DaylightOverride, 15, 15);
            this.tableLayoutPanel.Controls.Add(this.chkGroup5Activate, 15, 16);
            this.tableLayoutPanel.Controls.Add(this.chkGroup5DaylightSwitching, 15, 17);
            this.tableLayoutPanel.Controls.Add(this.chkGroup5DaylightRegulation, 15, 18);
            this.tableLayoutPanel.Controls.Add(this.cboGroup5DaylightOffset, 15, 87);
            this.tableLayoutPanel.Controls.Add(this.lblGroup5DaylightOffsetUnit, 16, 87);
            this.tableLayoutPanel.Controls.Add(this.gbGroupBasedLinking, 2, 5);
            this.tableLayoutPanel.Controls.Add(this.gbModeBasedLink, 2, 66);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(2, 2);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 79;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 2F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 161F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 6F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(620, 621);
            this.tableLayoutPanel.TabIndex = 182;
            // 
            // chkGraceFading
            // 
            this.chkGraceFading.Checked = false;
            this.tableLayoutPanel.SetColumnSpan(this.chkGraceFading, 10);
            this.chkGraceFading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGraceFading.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.chkGraceFading.LabelText = "Grace timer fading";
            this.chkGraceFading.Location = new System.Drawing.Point(536, 232);
            this.chkGraceFading.Name = "chkGraceFading";
            this.chkGraceFading.Size = new System.Drawing.Size(55, 230);
            this.chkGraceFading.TabIndex = 1;
            this.chkGraceFading.WidgetStatus = BorderStatus.Disabled;
            this.chkGraceFading.CheckChangedEvent += new System.EventHandler(this.ChkGraceFading_CheckChangedEvent);
            // 
            // lblHoldTimerUnit
            // 
            this.lblHoldTimerUnit.AutoSize = false;
            this.lblHoldTimerUnit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblHoldTimerUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHoldTimerUnit.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblHoldTimerUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblHoldTimerUnit.Location = new System.Drawing.Point(541, 2);
            this.lblHoldTimerUnit.Name = "lblHoldTimerUnit";
            this.lblHoldTimerUnit.Size = new System.Drawing.Size(7, 27);
            this.lblHoldTimerUnit.TabIndex = 304;
            this.lblHoldTimerUnit.Text = "min";
            this.lblHoldTimerUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblProlongTimerUnit
            // 
            this.lblProlongTimerUnit.AutoSize = false;
            this.lblProlongTimerUnit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblProlongTimerUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblProlongTimerUnit.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblProlongTimerUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblProlongTimerUnit.Location = new System.Drawing.Point(541, 27);
            this.lblProlongTimerUnit.Name = "lblProlongTimerUnit";
            this.lblProlongTimerUnit.Size = new System.Drawing.Size(7, 27);
            this.lblProlongTimerUnit.TabIndex = 108;
            this.lblProlongTimerUnit.Text = "min";
            this.lblProlongTimerUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSmartTimerUnit
            // 
            this.lblSmartTimerUnit.AutoSize = false;
            this.lblSmartTimerUnit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblSmartTimerUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSmartTimerUnit.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblSmartTimerUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblSmartTimerUnit.Location = new System.Drawing.Point(541, 20);
            this.lblSmartTimerUnit.Name = "lblSmartTimerUnit";
            this.lblSmartTimerUnit.Size = new System.Drawing.Size(7, 27);
            this.lblSmartTimerUnit.TabIndex = 48;
            this.lblSmartTimerUnit.Text = "min";
            this.lblSmartTimerUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBackgroundLevelUnit
            // 
            this.lblBackgroundLevelUnit.AutoSize = false;
            this.lblBackgroundLevelUnit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblBackgroundLevelUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblBackgroundLevelUnit.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblBackgroundLevelUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblBackgroundLevelUnit.Location = new System.Drawing.Point(541, 29);
            this.lblBackgroundLevelUnit.Name = "lblBackgroundLevelUnit";
            this.lblBackgroundLevelUnit.Size = new System.Drawing.Size(7, 27);
            this.lblBackgroundLevelUnit.TabIndex = 51;
            this.lblBackgroundLevelUnit.Text = "lx";
            this.lblBackgroundLevelUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblGroup4DaylightOffsetUnit
            // 
            this.lblGroup4DaylightOffsetUnit.AutoSize = false;
            this.lblGroup4DaylightOffsetUnit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblGroup4DaylightOffsetUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGroup4DaylightOffsetUnit.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblGroup4DaylightOffsetUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblGroup4DaylightOffsetUnit.Location = new System.Drawing.Point(420, 146);
            this.lblGroup4DaylightOffsetUnit.Name = "lblGroup4DaylightOffsetUnit";
            this.lblGroup4DaylightOffsetUnit.Size = new System.Drawing.Size(7, 27);
            this.lblGroup4DaylightOffsetUnit.TabIndex = 180;
            this.lblGroup4DaylightOffsetUnit.Text = "lx";
            this.lblGroup4DaylightOffsetUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblGraceTimerUnit
            // 
            this.lblGraceTimerUnit.AutoSize = false;
            this.lblGraceTimerUnit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblGraceTimerUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGraceTimerUnit.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblGraceTimerUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblGraceTimerUnit.Location = new System.Drawing.Point(541, 28);
            this.lblGraceTimerUnit.Name = "lblGraceTimerUnit";
            this.lblGraceTimerUnit.Size = new System.Drawing.Size(7, 27);
            this.lblGraceTimerUnit.TabIndex = 50;
            this.lblGraceTimerUnit.Text = "sec";
            this.lblGraceTimerUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cboBackgroundLevel
            // 
            this.cboBackgroundLevel.BackColor = System.Drawing.Color.White;
            this.cboBackgroundLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboBackgroundLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBackgroundLevel.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.cboBackgroundLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboBackgroundLevel.FormattingEnabled = false;
            this.cboBackgroundLevel.Location = new System.Drawing.Point(451, 137);
            this.cboBackgroundLevel.Name = "cboBackgroundLevel";
            this.cboBackgroundLevel.Size = new System.Drawing.Size(249, 76);
            this.cboBackgroundLevel.TabIndex = 13;
            this.cboBackgroundLevel.WidgetStatus = BorderStatus.Disabled;
            this.cboBackgroundLevel.SelectedIndexChanged += new System.EventHandler(this.CboBackgroundLevel_SelectedIndexChanged);
            // 
            // lblGroup3DaylightOffsetUnit
            // 
            this.lblGroup3DaylightOffsetUnit.AutoSize = false;
            this.lblGroup3DaylightOffsetUnit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblGroup3DaylightOffsetUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGroup3DaylightOffsetUnit.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblGroup3DaylightOffsetUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblGroup3DaylightOffsetUnit.Location = new System.Drawing.Point(539, 146);
            this.lblGroup3DaylightOffsetUnit.Name = "lblGroup3DaylightOffsetUnit";
            this.lblGroup3DaylightOffsetUnit.Size = new System.Drawing.Size(7, 27);
            this.lblGroup3DaylightOffsetUnit.TabIndex = 180;
            this.lblGroup3DaylightOffsetUnit.Text = "lx";
            this.lblGroup3DaylightOffsetUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBackgroundLevel
            // 
            this.lblBackgroundLevel.AutoSize = false;
            this.lblBackgroundLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblBackgroundLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblBackgroundLevel.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblBackgroundLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblBackgroundLevel.Location = new System.Drawing.Point(10, 29);
            this.lblBackgroundLevel.Name = "lblBackgroundLevel";
            this.lblBackgroundLevel.Size = new System.Drawing.Size(234, 27);
            this.lblBackgroundLevel.TabIndex = 183;
            this.lblBackgroundLevel.Text = "Background level";
            this.lblBackgroundLevel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblGroup2DaylightOffsetUnit
            // 
            this.lblGroup2DaylightOffsetUnit.AutoSize = false;
            this.lblGroup2DaylightOffsetUnit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblGroup2DaylightOffsetUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGroup2DaylightOffsetUnit.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblGroup2DaylightOffsetUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblGroup2DaylightOffsetUnit.Location = new System.Drawing.Point(383, 146);
            this.lblGroup2DaylightOffsetUnit.Name = "lblGroup2DaylightOffsetUnit";
            this.lblGroup2DaylightOffsetUnit.Size = new System.Drawing.Size(7, 27);
            this.lblGroup2DaylightOffsetUnit.TabIndex = 180;
            this.lblGroup2DaylightOffsetUnit.Text = "lx";
            this.lblGroup2DaylightOffsetUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHoldTimer
            // 
            this.lblHoldTimer.AutoSize = false;
            this.lblHoldTimer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblHoldTimer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHoldTimer.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblHoldTimer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblHoldTimer.Location = new System.Drawing.Point(10, 2);
            this.lblHoldTimer.Name = "lblHoldTimer";
            this.lblHoldTimer.Size = new System.Drawing.Size(234, 27);
            this.lblHoldTimer.TabIndex = 2;
            this.lblHoldTimer.Text = "Hold timer";
            this.lblHoldTimer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblProlongTimer
            // 
            this.lblProlongTimer.AutoSize = false;
            this.lblProlongTimer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblProlongTimer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblProlongTimer.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblProlongTimer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblProlongTimer.Location = new System.Drawing.Point(10, 27);
            this.lblProlongTimer.Name = "lblProlongTimer";
            this.lblProlongTimer.Size = new System.Drawing.Size(234, 27);
            this.lblProlongTimer.TabIndex = 0;
            this.lblProlongTimer.Text = "Prolong timer";
            this.lblProlongTimer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSmartTimer
            // 
            this.lblSmartTimer.AutoSize = false;
            this.lblSmartTimer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblSmartTimer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSmartTimer.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblSmartTimer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblSmartTimer.Location = new System.Drawing.Point(10, 20);
            this.lblSmartTimer.Name = "lblSmartTimer";
            this.lblSmartTimer.Size = new System.Drawing.Size(234, 27);
            this.lblSmartTimer.TabIndex = 3;
            this.lblSmartTimer.Text = "Smart timer";
            this.lblSmartTimer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblGraceTimer
            // 
            this.lblGraceTimer.AutoSize = false;
            this.lblGraceTimer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblGraceTimer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGraceTimer.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblGraceTimer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblGraceTimer.Location = new System.Drawing.Point(10, 28);
            this.lblGraceTimer.Name = "lblGraceTimer";
            this.lblGraceTimer.Size = new System.Drawing.Size(234, 27);
            this.lblGraceTimer.TabIndex = 10;
            this.lblGraceTimer.Text = "Grace timer";
            this.lblGraceTimer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblGroup1
            // 
            this.lblGroup1.AutoSize = false;
            this.lblGroup1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblGroup1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGroup1.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblGroup1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblGroup1.Location = new System.Drawing.Point(451, 155);
            this.lblGroup1.Name = "lblGroup1";
            this.lblGroup1.Size = new System.Drawing.Size(249, 27);
            this.lblGroup1.TabIndex = 16;
            this.lblGroup1.Text = "Group 1";
            this.lblGroup1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblGroup2
            // 
            this.lblGroup2.AutoSize = false;
            this.lblGroup2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblGroup2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGroup2.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblGroup2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblGroup2.Location = new System.Drawing.Point(536, 155);
            this.lblGroup2.Name = "lblGroup2";
            this.lblGroup2.Size = new System.Drawing.Size(249, 27);
            this.lblGroup2.TabIndex = 18;
            this.lblGroup2.Text = "Group 2";
            this.lblGroup2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblGroup3
            // 
            this.lblGroup3.AutoSize = false;
            this.lblGroup3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblGroup3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGroup3.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblGroup3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblGroup3.Location = new System.Drawing.Point(498, 155);
            this.lblGroup3.Name = "lblGroup3";
            this.lblGroup3.Size = new System.Drawing.Size(249, 27);
            this.lblGroup3.TabIndex = 87;
            this.lblGroup3.Text = "Group 3";
            this.lblGroup3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblGroup4
            // 
            this.lblGroup4.AutoSize = false;
            this.lblGroup4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblGroup4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGroup4.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblGroup4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblGroup4.Location = new System.Drawing.Point(540, 155);
            this.lblGroup4.Name = "lblGroup4";
            this.lblGroup4.Size = new System.Drawing.Size(249, 27);
            this.lblGroup4.TabIndex = 69;
            this.lblGroup4.Text = "Group 4";
            this.lblGroup4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // chkGroup2DaylightSwitching
            // 
            this.chkGroup2DaylightSwitching.Checked = false;
            this.chkGroup2DaylightSwitching.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup2DaylightSwitching.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.chkGroup2DaylightSwitching.LabelText = null;
            this.chkGroup2DaylightSwitching.Location = new System.Drawing.Point(536, 541);
            this.chkGroup2DaylightSwitching.Name = "chkGroup2DaylightSwitching";
            this.chkGroup2DaylightSwitching.Size = new System.Drawing.Size(249, 230);
            this.chkGroup2DaylightSwitching.TabIndex = 79;
            this.chkGroup2DaylightSwitching.WidgetStatus = BorderStatus.Disabled;
            this.chkGroup2DaylightSwitching.CheckChangedEvent += new System.EventHandler(this.ChkDaylightSwitching_CheckChangedEvent);
            // 
            // lblDaylightOffset
            // 
            this.lblDaylightOffset.AutoSize = false;
            this.lblDaylightOffset.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblDaylightOffset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDaylightOffset.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblDaylightOffset.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblDaylightOffset.Location = new System.Drawing.Point(10, 146);
            this.lblDaylightOffset.Name = "lblDaylightOffset";
            this.lblDaylightOffset.Size = new System.Drawing.Size(234, 27);
            this.lblDaylightOffset.TabIndex = 41;
            this.lblDaylightOffset.Text = "Daylight Offset";
            this.lblDaylightOffset.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLightStatus
            // 
            this.lblLightStatus.AutoSize = false;
            this.lblLightStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblLightStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLightStatus.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblLightStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblLightStatus.Location = new System.Drawing.Point(10, 19);
            this.lblLightStatus.Name = "lblLightStatus";
            this.lblLightStatus.Size = new System.Drawing.Size(234, 27);
            this.lblLightStatus.TabIndex = 11;
            this.lblLightStatus.Text = "Light status";
            this.lblLightStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // chkGroup4DaylightRegulation
            // 
            this.chkGroup4DaylightRegulation.Checked = false;
            this.chkGroup4DaylightRegulation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup4DaylightRegulation.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.chkGroup4DaylightRegulation.LabelText = null;
            this.chkGroup4DaylightRegulation.Location = new System.Drawing.Point(540, 566);
            this.chkGroup4DaylightRegulation.Name = "chkGroup4DaylightRegulation";
            this.chkGroup4DaylightRegulation.Size = new System.Drawing.Size(249, 230);
            this.chkGroup4DaylightRegulation.TabIndex = 185;
            this.chkGroup4DaylightRegulation.WidgetStatus = BorderStatus.Disabled;
            this.chkGroup4DaylightRegulation.CheckChangedEvent += new System.EventHandler(this.ChkDaylightRegulation_CheckChangedEvent);
            // 
            // chkGroup4DaylightSwitching
            // 
            this.chkGroup4DaylightSwitching.Checked = false;
            this.chkGroup4DaylightSwitching.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup4DaylightSwitching.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.chkGroup4DaylightSwitching.LabelText = null;
            this.chkGroup4DaylightSwitching.Location = new System.Drawing.Point(540, 541);
            this.chkGroup4DaylightSwitching.Name = "chkGroup4DaylightSwitching";
            this.chkGroup4DaylightSwitching.Size = new System.Drawing.Size(249, 230);
            this.chkGroup4DaylightSwitching.TabIndex = 24;
            this.chkGroup4DaylightSwitching.WidgetStatus = BorderStatus.Disabled;
            this.chkGroup4DaylightSwitching.CheckChangedEvent += new System.EventHandler(this.ChkDaylightSwitching_CheckChangedEvent);
            // 
            // chkGroup3DaylightRegulation
            // 
            this.chkGroup3DaylightRegulation.Checked = false;
            this.chkGroup3DaylightRegulation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup3DaylightRegulation.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.chkGroup3DaylightRegulation.LabelText = null;
            this.chkGroup3DaylightRegulation.Location = new System.Drawing.Point(498, 566);
            this.chkGroup3DaylightRegulation.Name = "chkGroup3DaylightRegulation";
            this.chkGroup3DaylightRegulation.Size = new System.Drawing.Size(249, 230);
            this.chkGroup3DaylightRegulation.TabIndex = 27;
            this.chkGroup3DaylightRegulation.WidgetStatus = BorderStatus.Disabled;
            this.chkGroup3DaylightRegulation.CheckChangedEvent += new System.EventHandler(this.ChkDaylightRegulation_CheckChangedEvent);
            // 
            // chkGroup4DaylightOverride
            // 
            this.chkGroup4DaylightOverride.Checked = false;
            this.chkGroup4DaylightOverride.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup4DaylightOverride.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.chkGroup4DaylightOverride.LabelText = null;
            this.chkGroup4DaylightOverride.Location = new System.Drawing.Point(540, 452);
            this.chkGroup4DaylightOverride.Name = "chkGroup4DaylightOverride";
            this.chkGroup4DaylightOverride.Size = new System.Drawing.Size(249, 230);
            this.chkGroup4DaylightOverride.TabIndex = 130;
            this.chkGroup4DaylightOverride.WidgetStatus = BorderStatus.Disabled;
            this.chkGroup4DaylightOverride.CheckChangedEvent += new System.EventHandler(this.ChkDaylightOverride_CheckChangedEvent);
            // 
            // lblOccupancyMode
            // 
            this.lblOccupancyMode.AutoSize = false;
            this.lblOccupancyMode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblOccupancyMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblOccupancyMode.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblOccupancyMode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblOccupancyMode.Location = new System.Drawing.Point(10, 31);
            this.lblOccupancyMode.Name = "lblOccupancyMode";
            this.lblOccupancyMode.Size = new System.Drawing.Size(234, 27);
            this.lblOccupancyMode.TabIndex = 73;
            this.lblOccupancyMode.Text = "Occupancy Mode";
            this.lblOccupancyMode.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDaylightOverride
            // 
            this.lblDaylightOverride.AutoSize = false;
            this.lblDaylightOverride.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblDaylightOverride.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDaylightOverride.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblDaylightOverride.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblDaylightOverride.Location = new System.Drawing.Point(10, 32);
            this.lblDaylightOverride.Name = "lblDaylightOverride";
            this.lblDaylightOverride.Size = new System.Drawing.Size(234, 27);
            this.lblDaylightOverride.TabIndex = 83;
            this.lblDaylightOverride.Text = "Daylight Override";
            this.lblDaylightOverride.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // chkGroup2DaylightOverride
            // 
            this.chkGroup2DaylightOverride.Checked = false;
            this.chkGroup2DaylightOverride.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup2DaylightOverride.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.chkGroup2DaylightOverride.LabelText = null;
            this.chkGroup2DaylightOverride.Location = new System.Drawing.Point(536, 452);
            this.chkGroup2DaylightOverride.Name = "chkGroup2DaylightOverride";
            this.chkGroup2DaylightOverride.Size = new System.Drawing.Size(249, 230);
            this.chkGroup2DaylightOverride.TabIndex = 5;
            this.chkGroup2DaylightOverride.WidgetStatus = BorderStatus.Disabled;
            this.chkGroup2DaylightOverride.CheckChangedEvent += new System.EventHandler(this.ChkDaylightOverride_CheckChangedEvent);
            // 
            // chkGroup2DaylightRegulation
            // 
            this.chkGroup2DaylightRegulation.Checked = false;
            this.chkGroup2DaylightRegulation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup2DaylightRegulation.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.chkGroup2DaylightRegulation.LabelText = null;
            this.chkGroup2DaylightRegulation.Location = new System.Drawing.Point(536, 566);
            this.chkGroup2DaylightRegulation.Name = "chkGroup2DaylightRegulation";
            this.chkGroup2DaylightRegulation.Size = new System.Drawing.Size(249, 230);
            this.chkGroup2DaylightRegulation.TabIndex = 230;
            this.chkGroup2DaylightRegulation.WidgetStatus = BorderStatus.Disabled;
            this.chkGroup2DaylightRegulation.CheckChangedEvent += new System.EventHandler(this.ChkDaylightRegulation_CheckChangedEvent);
            // 
            // chkGroup3DaylightSwitching
            // 
            this.chkGroup3DaylightSwitching.Checked = false;
            this.chkGroup3DaylightSwitching.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup3DaylightSwitching.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.chkGroup3DaylightSwitching.LabelText = null;
            this.chkGroup3DaylightSwitching.Location = new System.Drawing.Point(498, 541);
            this.chkGroup3DaylightSwitching.Name = "chkGroup3DaylightSwitching";
            this.chkGroup3DaylightSwitching.Size = new System.Drawing.Size(249, 230);
            this.chkGroup3DaylightSwitching.TabIndex = 89;
            this.chkGroup3DaylightSwitching.WidgetStatus = BorderStatus.Disabled;
            this.chkGroup3DaylightSwitching.CheckChangedEvent += new System.EventHandler(this.ChkDaylightSwitching_CheckChangedEvent);
            // 
            // chkGroup1DaylightRegulation
            // 
            this.chkGroup1DaylightRegulation.Checked = false;
            this.chkGroup1DaylightRegulation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup1DaylightRegulation.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.chkGroup1DaylightRegulation.LabelText = null;
            this.chkGroup1DaylightRegulation.Location = new System.Drawing.Point(451, 566);
            this.chkGroup1DaylightRegulation.Name = "chkGroup1DaylightRegulation";
            this.chkGroup1DaylightRegulation.Size = new System.Drawing.Size(249, 230);
            this.chkGroup1DaylightRegulation.TabIndex = 69;
            this.chkGroup1DaylightRegulation.WidgetStatus = BorderStatus.Disabled;
            this.chkGroup1DaylightRegulation.CheckChangedEvent += new System.EventHandler(this.ChkDaylightRegulation_CheckChangedEvent);
            // 
            // chkGroup3DaylightOverride
            // 
            this.chkGroup3DaylightOverride.Checked = false;
            this.chkGroup3DaylightOverride.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup3DaylightOverride.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.chkGroup3DaylightOverride.LabelText = null;
            this.chkGroup3DaylightOverride.Location = new System.Drawing.Point(498, 452);
            this.chkGroup3DaylightOverride.Name = "chkGroup3DaylightOverride";
            this.chkGroup3DaylightOverride.Size = new System.Drawing.Size(249, 230);
            this.chkGroup3DaylightOverride.TabIndex = 165;
            this.chkGroup3DaylightOverride.WidgetStatus = BorderStatus.Disabled;
            this.chkGroup3DaylightOverride.CheckChangedEvent += new System.EventHandler(this.ChkDaylightOverride_CheckChangedEvent);
            // 
            // chkGroup1DaylightSwitching
            // 
            this.chkGroup1DaylightSwitching.Checked = false;
            this.chkGroup1DaylightSwitching.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup1DaylightSwitching.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.chkGroup1DaylightSwitching.LabelText = null;
            this.chkGroup1DaylightSwitching.Location = new System.Drawing.Point(451, 541);
            this.chkGroup1DaylightSwitching.Name = "chkGroup1DaylightSwitching";
            this.chkGroup1DaylightSwitching.Size = new System.Drawing.Size(249, 230);
            this.chkGroup1DaylightSwitching.TabIndex = 87;
            this.chkGroup1DaylightSwitching.WidgetStatus = BorderStatus.Disabled;
            this.chkGroup1DaylightSwitching.CheckChangedEvent += new System.EventHandler(this.ChkDaylightSwitching_CheckChangedEvent);
            // 
            // lblDaylightSwitching
            // 
            this.lblDaylightSwitching.AutoSize = false;
            this.lblDaylightSwitching.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblDaylightSwitching.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDaylightSwitching.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblDaylightSwitching.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblDaylightSwitching.Location = new System.Drawing.Point(10, 493);
            this.lblDaylightSwitching.Name = "lblDaylightSwitching";
            this.lblDaylightSwitching.Size = new System.Drawing.Size(234, 27);
            this.lblDaylightSwitching.TabIndex = 24;
            this.lblDaylightSwitching.Text = "Daylight switching";
            this.lblDaylightSwitching.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDaylightRegulation
            // 
            this.lblDaylightRegulation.AutoSize = false;
            this.lblDaylightRegulation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblDaylightRegulation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDaylightRegulation.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblDaylightRegulation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblDaylightRegulation.Location = new System.Drawing.Point(10, 529);
            this.lblDaylightRegulation.Name = "lblDaylightRegulation";
            this.lblDaylightRegulation.Size = new System.Drawing.Size(234, 27);
            this.lblDaylightRegulation.TabIndex = 185;
            this.lblDaylightRegulation.Text = "Daylight regulation";
            this.lblDaylightRegulation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // chkGroup1DaylightOverride
            // 
            this.chkGroup1DaylightOverride.Checked = false;
            this.chkGroup1DaylightOverride.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup1DaylightOverride.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.chkGroup1DaylightOverride.LabelText = null;
            this.chkGroup1DaylightOverride.Location = new System.Drawing.Point(451, 452);
            this.chkGroup1DaylightOverride.Name = "chkGroup1DaylightOverride";
            this.chkGroup1DaylightOverride.Size = new System.Drawing.Size(249, 230);
            this.chkGroup1DaylightOverride.TabIndex = 17;
            this.chkGroup1DaylightOverride.WidgetStatus = BorderStatus.Disabled;
            this.chkGroup1DaylightOverride.CheckChangedEvent += new System.EventHandler(this.ChkDaylightOverride_CheckChangedEvent);
            // 
            // lblRetentionTime
            // 
            this.lblRetentionTime.AutoSize = false;
            this.lblRetentionTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblRetentionTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblRetentionTime.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblRetentionTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblRetentionTime.Location = new System.Drawing.Point(10, 30);
            this.lblRetentionTime.Name = "lblRetentionTime";
            this.lblRetentionTime.Size = new System.Drawing.Size(234, 27);
            this.lblRetentionTime.TabIndex = 178;
            this.lblRetentionTime.Text = "Retention time";
            this.lblRetentionTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblRetentionTimeUnit
            // 
            this.lblRetentionTimeUnit.AutoSize = false;
            this.lblRetentionTimeUnit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblRetentionTimeUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblRetentionTimeUnit.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblRetentionTimeUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblRetentionTimeUnit.Location = new System.Drawing.Point(541, 30);
            this.lblRetentionTimeUnit.Name = "lblRetentionTimeUnit";
            this.lblRetentionTimeUnit.Size = new System.Drawing.Size(7, 27);
            this.lblRetentionTimeUnit.TabIndex = 157;
            this.lblRetentionTimeUnit.Text = "min";
            this.lblRetentionTimeUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cboRetentionTime
            // 
            this.cboRetentionTime.BackColor = System.Drawing.Color.White;
            this.cboRetentionTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboRetentionTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRetentionTime.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.cboRetentionTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboRetentionTime.FormattingEnabled = false;
            this.cboRetentionTime.Location = new System.Drawing.Point(451, 35);
            this.cboRetentionTime.Name = "cboRetentionTime";
            this.cboRetentionTime.Size = new System.Drawing.Size(249, 76);
            this.cboRetentionTime.TabIndex = 14;
            this.cboRetentionTime.WidgetStatus = BorderStatus.Disabled;
            this.cboRetentionTime.SelectedIndexChanged += new System.EventHandler(this.CboRetentionTime_SelectedIndexChanged);
            // 
            // lblActivate
            // 
            this.lblActivate.AutoSize = false;
            this.lblActivate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblActivate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblActivate.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblActivate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblActivate.Location = new System.Drawing.Point(10, 323);
            this.lblActivate.Name = "lblActivate";
            this.lblActivate.Size = new System.Drawing.Size(234, 27);
            this.lblActivate.TabIndex = 65;
            this.lblActivate.Text = "Activate";
            this.lblActivate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // chkGroup1Activate
            // 
            this.chkGroup1Activate.Checked = false;
            this.chkGroup1Activate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup1Activate.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.chkGroup1Activate.LabelText = null;
            this.chkGroup1Activate.Location = new System.Drawing.Point(451, 622);
            this.chkGroup1Activate.Name = "chkGroup1Activate";
            this.chkGroup1Activate.Size = new System.Drawing.Size(249, 230);
            this.chkGroup1Activate.TabIndex = 18;
            this.chkGroup1Activate.WidgetStatus = BorderStatus.Disabled;
            this.chkGroup1Activate.CheckChangedEvent += new System.EventHandler(this.ChkGroupActivate_CheckChangedEvent);
            // 
            // chkGroup2Activate
            // 
            this.chkGroup2Activate.Checked = false;
            this.chkGroup2Activate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup2Activate.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.chkGroup2Activate.LabelText = null;
            this.chkGroup2Activate.Location = new System.Drawing.Point(536, 622);
            this.chkGroup2Activate.Name = "chkGroup2Activate";
            this.chkGroup2Activate.Size = new System.Drawing.Size(249, 230);
            this.chkGroup2Activate.TabIndex = 78;
            this.chkGroup2Activate.WidgetStatus = BorderStatus.Disabled;
            this.chkGroup2Activate.CheckChangedEvent += new System.EventHandler(this.ChkGroupActivate_CheckChangedEvent);
            // 
            // chkGroup3Activate
            // 
            this.chkGroup3Activate.Checked = false;
            this.chkGroup3Activate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup3Activate.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.chkGroup3Activate.LabelText = null;
            this.chkGroup3Activate.Location = new System.Drawing.Point(498, 622);
            this.chkGroup3Activate.Name = "chkGroup3Activate";
            this.chkGroup3Activate.Size = new System.Drawing.Size(249, 230);
            this.chkGroup3Activate.TabIndex = 98;
            this.chkGroup3Activate.WidgetStatus = BorderStatus.Disabled;
            this.chkGroup3Activate.CheckChangedEvent += new System.EventHandler(this.ChkGroupActivate_CheckChangedEvent);
            // 
            // chkGroup4Activate
            // 
            this.chkGroup4Activate.Checked = false;
            this.chkGroup4Activate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup4Activate.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.chkGroup4Activate.LabelText = null;
            this.chkGroup4Activate.Location = new System.Drawing.Point(540, 622);
            this.chkGroup4Activate.Name = "chkGroup4Activate";
            this.chkGroup4Activate.Size = new System.Drawing.Size(249, 230);
            this.chkGroup4Activate.TabIndex = 83;
            this.chkGroup4Activate.WidgetStatus = BorderStatus.Disabled;
            this.chkGroup4Activate.CheckChangedEvent += new System.EventHandler(this.ChkGroupActivate_CheckChangedEvent);
            // 
            // cboGroup5OccupancyMode
            // 
            this.cboGroup5OccupancyMode.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel.SetColumnSpan(this.cboGroup5OccupancyMode, 3);
            this.cboGroup5OccupancyMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGroup5OccupancyMode.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.cboGroup5OccupancyMode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboGroup5OccupancyMode.FormattingEnabled = false;
            this.cboGroup5OccupancyMode.Location = new System.Drawing.Point(543, 416);
            this.cboGroup5OccupancyMode.Name = "cboGroup5OccupancyMode";
            this.cboGroup5OccupancyMode.Size = new System.Drawing.Size(141, 76);
            this.cboGroup5OccupancyMode.TabIndex = 154;
            this.cboGroup5OccupancyMode.WidgetStatus = BorderStatus.Disabled;
            this.cboGroup5OccupancyMode.SelectedIndexChanged += new System.EventHandler(this.ActivationModeComboBox_SelectedIndexChanged);
            // 
            // lblGroup5
            // 
            this.lblGroup5.AutoSize = false;
            this.lblGroup5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblGroup5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGroup5.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblGroup5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblGroup5.Location = new System.Drawing.Point(543, 155);
            this.lblGroup5.Name = "lblGroup5";
            this.lblGroup5.Size = new System.Drawing.Size(249, 27);
            this.lblGroup5.TabIndex = 66;
            this.lblGroup5.Text = "Group 5";
            this.lblGroup5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // chkGroup5DaylightOverride
            // 
            this.chkGroup5DaylightOverride.Checked = false;
            this.chkGroup5DaylightOverride.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup5DaylightOverride.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.chkGroup5DaylightOverride.LabelText = null;
            this.chkGroup5DaylightOverride.Location = new System.Drawing.Point(543, 452);
            this.chkGroup5DaylightOverride.Name = "chkGroup5DaylightOverride";
            this.chkGroup5DaylightOverride.Size = new System.Drawing.Size(249, 230);
            this.chkGroup5DaylightOverride.TabIndex = 184;
            this.chkGroup5DaylightOverride.WidgetStatus = BorderStatus.Disabled;
            this.chkGroup5DaylightOverride.CheckChangedEvent += new System.EventHandler(this.ChkDaylightOverride_CheckChangedEvent);
            // 
            // chkGroup5Activate
            // 
            this.chkGroup5Activate.Checked = false;
            this.chkGroup5Activate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup5Activate.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.chkGroup5Activate.LabelText = null;
            this.chkGroup5Activate.Location = new System.Drawing.Point(543, 622);
            this.chkGroup5Activate.Name = "chkGroup5Activate";
            this.chkGroup5Activate.Size = new System.Drawing.Size(249, 230);
            this.chkGroup5Activate.TabIndex = 119;
            this.chkGroup5Activate.WidgetStatus = BorderStatus.Disabled;
            this.chkGroup5Activate.CheckChangedEvent += new System.EventHandler(this.ChkGroupActivate_CheckChangedEvent);
            // 
            // chkGroup5DaylightSwitching
            // 
            this.chkGroup5DaylightSwitching.Checked = false;
            this.chkGroup5DaylightSwitching.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup5DaylightSwitching.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.chkGroup5DaylightSwitching.LabelText = null;
            this.chkGroup5DaylightSwitching.Location = new System.Drawing.Point(543, 541);
            this.chkGroup5DaylightSwitching.Name = "chkGroup5DaylightSwitching";
            this.chkGroup5DaylightSwitching.Size = new System.Drawing.Size(249, 230);
            this.chkGroup5DaylightSwitching.TabIndex = 91;
            this.chkGroup5DaylightSwitching.WidgetStatus = BorderStatus.Disabled;
            this.chkGroup5DaylightSwitching.CheckChangedEvent += new System.EventHandler(this.ChkDaylightSwitching_CheckChangedEvent);
            // 
            // chkGroup5DaylightRegulation
            // 
            this.chkGroup5DaylightRegulation.Checked = false;
            this.chkGroup5DaylightRegulation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup5DaylightRegulation.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.chkGroup5DaylightRegulation.LabelText = null;
            this.chkGroup5DaylightRegulation.Location = new System.Drawing.Point(543, 566);
            this.chkGroup5DaylightRegulation.Name = "chkGroup5DaylightRegulation";
            this.chkGroup5DaylightRegulation.Size = new System.Drawing.Size(249, 230);
            this.chkGroup5DaylightRegulation.TabIndex = 94;
            this.chkGroup5DaylightRegulation.WidgetStatus = BorderStatus.Disabled;
            this.chkGroup5DaylightRegulation.CheckChangedEvent += new System.EventHandler(this.ChkDaylightRegulation_CheckChangedEvent);
            // 
            // cboGroup5DaylightOffset
            // 
            this.cboGroup5DaylightOffset.BackColor = System.Drawing.Color.White;
            this.cboGroup5DaylightOffset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboGroup5DaylightOffset.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGroup5DaylightOffset.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.cboGroup5DaylightOffset.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboGroup5DaylightOffset.FormattingEnabled = false;
            this.cboGroup5DaylightOffset.Location = new System.Drawing.Point(543, 341);
            this.cboGroup5DaylightOffset.Name = "cboGroup5DaylightOffset";
            this.cboGroup5DaylightOffset.Size = new System.Drawing.Size(249, 76);
            this.cboGroup5DaylightOffset.TabIndex = 125;
            this.cboGroup5DaylightOffset.WidgetStatus = BorderStatus.Disabled;
            this.cboGroup5DaylightOffset.SelectedIndexChanged += new System.EventHandler(this.CboGroupDaylightOffset_SelectedIndexChanged);
            // 
            // lblGroup5DaylightOffsetUnit
            // 
            this.lblGroup5DaylightOffsetUnit.AutoSize = false;
            this.lblGroup5DaylightOffsetUnit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblGroup5DaylightOffsetUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGroup5DaylightOffsetUnit.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblGroup5DaylightOffsetUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblGroup5DaylightOffsetUnit.Location = new System.Drawing.Point(545, 146);
            this.lblGroup5DaylightOffsetUnit.Name = "lblGroup5DaylightOffsetUnit";
            this.lblGroup5DaylightOffsetUnit.Size = new System.Drawing.Size(7, 27);
            this.lblGroup5DaylightOffsetUnit.TabIndex = 379;
            this.lblGroup5DaylightOffsetUnit.Text = "lx";
            this.lblGroup5DaylightOffsetUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gbGroupBasedLinking
            // 
            this.tableLayoutPanel.SetColumnSpan(this.gbGroupBasedLinking, 18);
            this.gbGroupBasedLinking.Controls.Add(this.tableLayoutPanel1);
            this.gbGroupBasedLinking.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbGroupBasedLinking.Font = new System.Drawing.Font("Verdana", 9.75F, ((System.Drawing.FontStyle)(((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic)))));
            this.gbGroupBasedLinking.Location = new System.Drawing.Point(10, 405);
            this.gbGroupBasedLinking.Name = "gbGroupBasedLinking";
            this.gbGroupBasedLinking.Size = new System.Drawing.Size(623, 97);
            this.gbGroupBasedLinking.TabIndex = 232;
            this.gbGroupBasedLinking.TabStop = false;
            this.gbGroupBasedLinking.Text = "Group based linking";
            this.gbGroupBasedLinking.WidgetStatus = BorderStatus.Disabled;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 10;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 162F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 163F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 6F));
            this.tableLayoutPanel1.Controls.Add(this.zentevikLabel1, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.zentevikLabel2, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.cboBaseGroup, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.cboSecondaryGroup, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 10;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(624, 48);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // zentevikLabel1
            // 
            this.zentevikLabel1.AutoSize = false;
            this.zentevikLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zentevikLabel1.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.zentevikLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel1.Location = new System.Drawing.Point(10, 2);
            this.zentevikLabel1.Name = "zentevikLabel1";
            this.zentevikLabel1.Size = new System.Drawing.Size(99, 27);
            this.zentevikLabel1.TabIndex = 2;
            this.zentevikLabel1.Text = "Base group:";
            this.zentevikLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel2
            // 
            this.zentevikLabel2.AutoSize = false;
            this.zentevikLabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zentevikLabel2.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.zentevikLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel2.Location = new System.Drawing.Point(10, 27);
            this.zentevikLabel2.Name = "zentevikLabel2";
            this.zentevikLabel2.Size = new System.Drawing.Size(99, 27);
            this.zentevikLabel2.TabIndex = 0;
            this.zentevikLabel2.Text = "Secondary:";
            this.zentevikLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cboBaseGroup
            // 
            this.cboBaseGroup.BackColor = System.Drawing.Color.White;
            this.cboBaseGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBaseGroup.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.cboBaseGroup.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboBaseGroup.FormattingEnabled = false;
            this.cboBaseGroup.Location = new System.Drawing.Point(150, 10);
            this.cboBaseGroup.Name = "cboBaseGroup";
            this.cboBaseGroup.Size = new System.Drawing.Size(141, 76);
            this.cboBaseGroup.TabIndex = 19;
            this.cboBaseGroup.WidgetStatus = BorderStatus.Disabled;
            this.cboBaseGroup.SelectedIndexChanged += new System.EventHandler(this.CboBaseGroup_IndexChanged);
            // 
            // cboSecondaryGroup
            // 
            this.cboSecondaryGroup.BackColor = System.Drawing.Color.White;
            this.cboSecondaryGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSecondaryGroup.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.cboSecondaryGroup.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboSecondaryGroup.FormattingEnabled = false;
            this.cboSecondaryGroup.Location = new System.Drawing.Point(150, 130);
            this.cboSecondaryGroup.Name = "cboSecondaryGroup";
            this.cboSecondaryGroup.Size = new System.Drawing.Size(141, 76);
            this.cboSecondaryGroup.TabIndex = 39;
            this.cboSecondaryGroup.WidgetStatus = BorderStatus.Disabled;
            this.cboSecondaryGroup.SelectedIndexChanged += new System.EventHandler(this.CboBaseGroup_IndexChanged);
            // 
            // gbModeBasedLink
            // 
            this.tableLayoutPanel.SetColumnSpan(this.gbModeBasedLink, 18);
            this.gbModeBasedLink.Controls.Add(this.tableModeBasedLinking);
            this.gbModeBasedLink.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbModeBasedLink.Font = new System.Drawing.Font("Verdana", 9.75F, ((System.Drawing.FontStyle)(((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic)))));
            this.gbModeBasedLink.Location = new System.Drawing.Point(10, 625);
            this.gbModeBasedLink.Name = "gbModeBasedLink";
            this.gbModeBasedLink.Size = new System.Drawing.Size(623, 84);
            this.gbModeBasedLink.TabIndex = 237;
            this.gbModeBasedLink.TabStop = false;
            this.gbModeBasedLink.Text = "Mode based linking";
            this.gbModeBasedLink.WidgetStatus = BorderStatus.Disabled;
            // 
            // tableModeBasedLinking
            // 
            this.tableModeBasedLinking.ColumnCount = 87;
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 166F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 167F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 167F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 167F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 113F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableModeBasedLinking.Controls.Add(this.zentevikLabel3, 2, 2);
            this.tableModeBasedLinking.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableModeBasedLinking.Location = new System.Drawing.Point(10, 5);
            this.tableModeBasedLinking.Name = "tableModeBasedLinking";
            this.tableModeBasedLinking.RowCount = 1;
            this.tableModeBasedLinking.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableModeBasedLinking.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableModeBasedLinking.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableModeBasedLinking.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableModeBasedLinking.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableModeBasedLinking.Size = new System.Drawing.Size(624, 322);
            this.tableModeBasedLinking.TabIndex = 2;
            // 
            // zentevikLabel3
            // 
            this.zentevikLabel3.AutoSize = false;
            this.zentevikLabel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zentevikLabel3.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.zentevikLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel3.Location = new System.Drawing.Point(10, 2);
            this.zentevikLabel3.Name = "zentevikLabel3";
            this.zentevikLabel3.Size = new System.Drawing.Size(209, 27);
            this.zentevikLabel3.TabIndex = 2;
            this.zentevikLabel3.Text = "Linked modes:";
            this.zentevikLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ZentevikActiLumeModeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 9F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "ZentevikActiLumeModeControl";
            this.Size = new System.Drawing.Size(620, 621);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.gbGroupBasedLinking.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.gbModeBasedLink.ResumeLayout(false);
            this.tableModeBasedLinking.ResumeLayout(false);
            this.tableModeBasedLinking.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
