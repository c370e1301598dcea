using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeWiredGeneralControl : ZentevikActiLumeParentControl
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.cboRegion = new ZentevikComboBox();
            this.cboIrChannel = new ZentevikComboBox();
            this.cboMode = new ZentevikComboBox();
            this.cboConfiguration = new ZentevikComboBox();
            this.cboOccupancySharing = new ZentevikComboBox();
            this.chkLocalDaylightSensing = new ZentevikCheckBox();
            this.chkLocalPresenceSensing = new ZentevikCheckBox();
            this.cboPresenceSensorSensitivity = new ZentevikComboBox();
            this.gbNightMode = new ZentevikGroupBox();
            this.tlpNightMode = new System.Windows.Forms.TableLayoutPanel();
            this.cboNightModeProlongTime = new ZentevikComboBox();
            this.cboNightModeBackgroundLevel = new ZentevikComboBox();
            this.cboNightModeHoldTime = new ZentevikComboBox();
            this.gbBms = new ZentevikGroupBox();
            this.tlpBms = new System.Windows.Forms.TableLayoutPanel();
            this.chkDaliOccupancyReporting = new ZentevikCheckBox();
            this.chkSendHvacMessages = new ZentevikCheckBox();
            this.lblCalibratedSetpoint = new ZentevikLabel();

            ZentevikLabel lblRegion = new ZentevikLabel();
            ZentevikLabel lblIrChannel = new ZentevikLabel();
            ZentevikLabel lblMode = new ZentevikLabel();
            ZentevikLabel lblSystem = new ZentevikLabel();
            ZentevikLabel lblOccupancySharing = new ZentevikLabel();
            ZentevikLabel lblSensitivity = new ZentevikLabel();
            ZentevikLabel lblNightModeHoldTime = new ZentevikLabel();
            ZentevikLabel lblBackgroundLightLevel = new ZentevikLabel();
            ZentevikLabel lblNightModeProlongTime = new ZentevikLabel();
            ZentevikLabel lblCalibratedSetpointCaption = new ZentevikLabel();
            ZentevikLabel lblIrExisting = new ZentevikLabel();

            this.tlpMain.SuspendLayout();
            this.gbNightMode.SuspendLayout();
            this.tlpNightMode.SuspendLayout();
            this.gbBms.SuspendLayout();
            this.tlpBms.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblRegion
            // 
            lblRegion.AutoSize = true;
            lblRegion.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblRegion.Dock = System.Windows.Forms.DockStyle.Fill;
            lblRegion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblRegion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblRegion.Location = new System.Drawing.Point(10, 28);
            lblRegion.Name = "lblRegion";
            lblRegion.Size = new System.Drawing.Size(85, 27);
            lblRegion.TabIndex = 27;
            lblRegion.Text = "Region:";
            lblRegion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblIrChannel
            // 
            lblIrChannel.AutoSize = true;
            lblIrChannel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblIrChannel.Dock = System.Windows.Forms.DockStyle.Fill;
            lblIrChannel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblIrChannel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblIrChannel.Location = new System.Drawing.Point(10, 20);
            lblIrChannel.Name = "lblIrChannel";
            lblIrChannel.Size = new System.Drawing.Size(85, 27);
            lblIrChannel.TabIndex = 21;
            lblIrChannel.Text = "Channel:";
            lblIrChannel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblMode
            // 
            lblMode.AutoSize = true;
            lblMode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblMode.Dock = System.Windows.Forms.DockStyle.Fill;
            lblMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblMode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblMode.Location = new System.Drawing.Point(10, 27);
            lblMode.Name = "lblMode";
            lblMode.Size = new System.Drawing.Size(85, 27);
            lblMode.TabIndex = 14;
            lblMode.Text = "Mode:";
            lblMode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSystem
            // 
            lblSystem.AutoSize = true;
            lblSystem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblSystem.Dock = System.Windows.Forms.DockStyle.Fill;
            lblSystem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblSystem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblSystem.Location = new System.Drawing.Point(10, 0);
            lblSystem.Name = "lblSystem";
            lblSystem.Size = new System.Drawing.Size(85, 27);
            lblSystem.TabIndex = 24;
            lblSystem.Text = "System:";
            lblSystem.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblOccupancySharing
            // 
            lblOccupancySharing.AutoSize = true;
            lblOccupancySharing.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblOccupancySharing.Dock = System.Windows.Forms.DockStyle.Fill;
            lblOccupancySharing.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblOccupancySharing.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblOccupancySharing.Location = new System.Drawing.Point(10, 19);
            lblOccupancySharing.Name = "lblOccupancySharing";
            lblOccupancySharing.Size = new System.Drawing.Size(85, 27);
            lblOccupancySharing.TabIndex = 4;
            lblOccupancySharing.Text = "Occupancy sharing:";
            lblOccupancySharing.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSensitivity
            // 
            lblSensitivity.AutoSize = true;
            lblSensitivity.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblSensitivity.Dock = System.Windows.Forms.DockStyle.Fill;
            lblSensitivity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblSensitivity.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblSensitivity.Location = new System.Drawing.Point(10, 155);
            lblSensitivity.Name = "lblSensitivity";
            lblSensitivity.Size = new System.Drawing.Size(85, 27);
            lblSensitivity.TabIndex = 94;
            lblSensitivity.Text = "Sensitivity:";
            lblSensitivity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblNightModeHoldTime
            // 
            lblNightModeHoldTime.AutoSize = true;
            lblNightModeHoldTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblNightModeHoldTime.Dock = System.Windows.Forms.DockStyle.Fill;
            lblNightModeHoldTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblNightModeHoldTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblNightModeHoldTime.Location = new System.Drawing.Point(10, 0);
            lblNightModeHoldTime.Name = "lblNightModeHoldTime";
            lblNightModeHoldTime.Size = new System.Drawing.Size(274, 27);
            lblNightModeHoldTime.TabIndex = 93;
            lblNightModeHoldTime.Text = "Hold time:";
            lblNightModeHoldTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblBackgroundLightLevel
            // 
            lblBackgroundLightLevel.AutoSize = true;
            lblBackgroundLightLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblBackgroundLightLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            lblBackgroundLightLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblBackgroundLightLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblBackgroundLightLevel.Location = new System.Drawing.Point(10, 27);
            lblBackgroundLightLevel.Name = "lblBackgroundLightLevel";
            lblBackgroundLightLevel.Size = new System.Drawing.Size(274, 27);
            lblBackgroundLightLevel.TabIndex = 197;
            lblBackgroundLightLevel.Text = "Background light level:";
            lblBackgroundLightLevel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblNightModeProlongTime
            // 
            lblNightModeProlongTime.AutoSize = true;
            lblNightModeProlongTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblNightModeProlongTime.Dock = System.Windows.Forms.DockStyle.Fill;
            lblNightModeProlongTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblNightModeProlongTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblNightModeProlongTime.Location = new System.Drawing.Point(10, 20);
            lblNightModeProlongTime.Name = "lblNightModeProlongTime";
            lblNightModeProlongTime.Size = new System.Drawing.Size(274, 27);
            lblNightModeProlongTime.TabIndex = 62;
            lblNightModeProlongTime.Text = "Fade time:";
            lblNightModeProlongTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCalibratedSetpointCaption
            // 
            lblCalibratedSetpointCaption.AutoSize = true;
            lblCalibratedSetpointCaption.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblCalibratedSetpointCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            lblCalibratedSetpointCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblCalibratedSetpointCaption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblCalibratedSetpointCaption.Location = new System.Drawing.Point(10, 31);
            lblCalibratedSetpointCaption.Name = "lblCalibratedSetpointCaption";
            lblCalibratedSetpointCaption.Size = new System.Drawing.Size(85, 27);
            lblCalibratedSetpointCaption.TabIndex = 73;
            lblCalibratedSetpointCaption.Text = "Calibrated setpoint:";
            lblCalibratedSetpointCaption.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblIrExisting
            // 
            lblIrExisting.AutoSize = true;
            lblIrExisting.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblIrExisting.Dock = System.Windows.Forms.DockStyle.Fill;
            lblIrExisting.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblIrExisting.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblIrExisting.Location = new System.Drawing.Point(164, 31);
            lblIrExisting.Name = "lblIrExisting";
            lblIrExisting.Size = new System.Drawing.Size(22, 27);
            lblIrExisting.TabIndex = 197;
            lblIrExisting.Text = "No";
            lblIrExisting.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 5;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 158F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 96F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tlpMain.Controls.Add(lblRegion, 0, 10);
            this.tlpMain.Controls.Add(this.cboRegion, 1, 10);
            this.tlpMain.Controls.Add(lblIrChannel, 0, 2);
            this.tlpMain.Controls.Add(this.cboIrChannel, 1, 2);
            this.tlpMain.Controls.Add(lblMode, 0, 1);
            this.tlpMain.Controls.Add(this.cboMode, 1, 1);
            this.tlpMain.Controls.Add(lblSystem, 0, 0);
            this.tlpMain.Controls.Add(this.cboConfiguration, 1, 0);
            this.tlpMain.Controls.Add(lblOccupancySharing, 0, 11);
            this.tlpMain.Controls.Add(this.cboOccupancySharing, 1, 11);
            this.tlpMain.Controls.Add(this.chkLocalDaylightSensing, 0, 5);
            this.tlpMain.Controls.Add(this.chkLocalPresenceSensing, 0, 12);
            this.tlpMain.Controls.Add(lblSensitivity, 0, 13);
            this.tlpMain.Controls.Add(this.cboPresenceSensorSensitivity, 1, 13);
            this.tlpMain.Controls.Add(this.gbNightMode, 0, 16);
            this.tlpMain.Controls.Add(this.gbBms, 0, 18);
            this.tlpMain.Controls.Add(lblCalibratedSetpointCaption, 0, 14);
            this.tlpMain.Controls.Add(this.lblCalibratedSetpoint, 1, 14);
            this.tlpMain.Controls.Add(lblIrExisting, 2, 14);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 69;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 151F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tlpMain.Size = new System.Drawing.Size(532, 533);
            this.tlpMain.TabIndex = 24;
            // 
            // cboRegion
            // 
            this.cboRegion.BackColor = System.Drawing.Color.White;
            this.tlpMain.SetColumnSpan(this.cboRegion, 2);
            this.cboRegion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboRegion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRegion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cboRegion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboRegion.FormattingEnabled = true;
            this.cboRegion.Location = new System.Drawing.Point(458, 232);
            this.cboRegion.Name = "cboRegion";
            this.cboRegion.Size = new System.Drawing.Size(141, 76);
            this.cboRegion.TabIndex = 11;
            this.cboRegion.WidgetStatus = BorderStatus.Normal;
            this.cboRegion.SelectedIndexChanged += new System.EventHandler(this.HandleValuesChanged);
            // 
            // cboIrChannel
            // 
            this.cboIrChannel.BackColor = System.Drawing.Color.White;
            this.tlpMain.SetColumnSpan(this.cboIrChannel, 2);
            this.cboIrChannel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboIrChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboIrChannel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cboIrChannel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboIrChannel.FormattingEnabled = true;
            this.cboIrChannel.Location = new System.Drawing.Point(458, 304);
            this.cboIrChannel.Name = "cboIrChannel";
            this.cboIrChannel.Size = new System.Drawing.Size(141, 76);
            this.cboIrChannel.TabIndex = 10;
            this.cboIrChannel.WidgetStatus = BorderStatus.Normal;
            this.cboIrChannel.SelectedIndexChanged += new System.EventHandler(this.HandleValuesChanged);
            // 
            // cboMode
            // 
            this.cboMode.BackColor = System.Drawing.Color.White;
            this.tlpMain.SetColumnSpan(this.cboMode, 2);
            this.cboMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cboMode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboMode.FormattingEnabled = true;
            this.cboMode.Location = new System.Drawing.Point(458, 130);
            this.cboMode.Name = "cboMode";
            this.cboMode.Size = new System.Drawing.Size(141, 76);
            this.cboMode.TabIndex = 2;
            this.cboMode.WidgetStatus = BorderStatus.Normal;
            this.cboMode.SelectedIndexChanged += new System.EventHandler(this.HandleValuesChanged);
            // 
            // cboConfiguration
            // 
            this.cboConfiguration.BackColor = System.Drawing.Color.White;
            this.tlpMain.SetColumnSpan(this.cboConfiguration, 2);
            this.cboConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboConfiguration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboConfiguration.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cboConfiguration.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboConfiguration.FormattingEnabled = true;
            this.cboConfiguration.Location = new System.Drawing.Point(458, 10);
            this.cboConfiguration.Name = "cboConfiguration";
            this.cboConfiguration.Size = new System.Drawing.Size(141, 76);
            this.cboConfiguration.TabIndex = 1;
            this.cboConfiguration.WidgetStatus = BorderStatus.Normal;
            this.cboConfiguration.SelectedIndexChanged += new System.EventHandler(this.HandleValuesChanged);
            // 
            // cboOccupancySharing
            // 
            this.cboOccupancySharing.BackColor = System.Drawing.Color.White;
            this.tlpMain.SetColumnSpan(this.cboOccupancySharing, 2);
            this.cboOccupancySharing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboOccupancySharing.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOccupancySharing.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cboOccupancySharing.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboOccupancySharing.FormattingEnabled = true;
            this.cboOccupancySharing.Location = new System.Drawing.Point(458, 325);
            this.cboOccupancySharing.Name = "cboOccupancySharing";
            this.cboOccupancySharing.Size = new System.Drawing.Size(141, 76);
            this.cboOccupancySharing.TabIndex = 5;
            this.cboOccupancySharing.WidgetStatus = BorderStatus.Normal;
            this.cboOccupancySharing.SelectedIndexChanged += new System.EventHandler(this.HandleValuesChanged);
            // 
            // chkLocalDaylightSensing
            // 
            this.chkLocalDaylightSensing.Checked = false;
            this.chkLocalDaylightSensing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkLocalDaylightSensing.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.chkLocalDaylightSensing.LabelText = "Local daylight sensing:";
            this.chkLocalDaylightSensing.Location = new System.Drawing.Point(10, 137);
            this.chkLocalDaylightSensing.Name = "chkLocalDaylightSensing";
            this.chkLocalDaylightSensing.Size = new System.Drawing.Size(85, 230);
            this.chkLocalDaylightSensing.TabIndex = 14;
            this.chkLocalDaylightSensing.WidgetStatus = BorderStatus.Normal;
            this.chkLocalDaylightSensing.CheckChangedEvent += new System.EventHandler(this.HandleValuesChanged);
            // 
            // chkLocalPresenceSensing
            // 
            this.chkLocalPresenceSensing.Checked = false;
            this.chkLocalPresenceSensing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkLocalPresenceSensing.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.chkLocalPresenceSensing.LabelText = "Local presence sensing:";
            this.chkLocalPresenceSensing.Location = new System.Drawing.Point(10, 35);
            this.chkLocalPresenceSensing.Name = "chkLocalPresenceSensing";
            this.chkLocalPresenceSensing.Size = new System.Drawing.Size(85, 230);
            this.chkLocalPresenceSensing.TabIndex = 15;
            this.chkLocalPresenceSensing.WidgetStatus = BorderStatus.Normal;
            this.chkLocalPresenceSensing.CheckChangedEvent += new System.EventHandler(this.HandleValuesChanged);
            // 
            // cboPresenceSensorSensitivity
            // 
            this.cboPresenceSensorSensitivity.BackColor = System.Drawing.Color.White;
            this.tlpMain.SetColumnSpan(this.cboPresenceSensorSensitivity, 2);
            this.cboPresenceSensorSensitivity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboPresenceSensorSensitivity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPresenceSensorSensitivity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cboPresenceSensorSensitivity.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboPresenceSensorSensitivity.FormattingEnabled = true;
            this.cboPresenceSensorSensitivity.Location = new System.Drawing.Point(458, 99);
            this.cboPresenceSensorSensitivity.Name = "cboPresenceSensorSensitivity";
            this.cboPresenceSensorSensitivity.Size = new System.Drawing.Size(141, 76);
            this.cboPresenceSensorSensitivity.TabIndex = 16;
            this.cboPresenceSensorSensitivity.WidgetStatus = BorderStatus.Normal;
            this.cboPresenceSensorSensitivity.SelectedIndexChanged += new System.EventHandler(this.HandleValuesChanged);
            // 
            // gbNightMode
            // 
            this.tlpMain.SetColumnSpan(this.gbNightMode, 11);
            this.gbNightMode.Controls.Add(this.tlpNightMode);
            this.gbNightMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbNightMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.gbNightMode.Location = new System.Drawing.Point(10, 534);
            this.gbNightMode.Name = "gbNightMode";
            this.gbNightMode.Size = new System.Drawing.Size(535, 37);
            this.gbNightMode.TabIndex = 86;
            this.gbNightMode.TabStop = false;
            this.gbNightMode.Text = "Nightmode";
            this.gbNightMode.WidgetStatus = BorderStatus.Normal;
            // 
            // tlpNightMode
            // 
            this.tlpNightMode.ColumnCount = 10;
            this.tlpNightMode.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpNightMode.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 159F));
            this.tlpNightMode.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tlpNightMode.Controls.Add(this.cboNightModeProlongTime, 1, 2);
            this.tlpNightMode.Controls.Add(this.cboNightModeBackgroundLevel, 1, 1);
            this.tlpNightMode.Controls.Add(this.cboNightModeHoldTime, 1, 0);
            this.tlpNightMode.Controls.Add(lblNightModeHoldTime, 0, 0);
            this.tlpNightMode.Controls.Add(lblBackgroundLightLevel, 0, 1);
            this.tlpNightMode.Controls.Add(lblNightModeProlongTime, 0, 2);
            this.tlpNightMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpNightMode.Location = new System.Drawing.Point(10, 5);
            this.tlpNightMode.Name = "tlpNightMode";
            this.tlpNightMode.RowCount = 10;
            this.tlpNightMode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tlpNightMode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tlpNightMode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tlpNightMode.Size = new System.Drawing.Size(132, 28);
            this.tlpNightMode.TabIndex = 0;
            // 
            // cboNightModeProlongTime
            // 
            this.cboNightModeProlongTime.BackColor = System.Drawing.Color.White;
            this.cboNightModeProlongTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboNightModeProlongTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNightModeProlongTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cboNightModeProlongTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboNightModeProlongTime.FormattingEnabled = true;
            this.cboNightModeProlongTime.Location = new System.Drawing.Point(99, 304);
            this.cboNightModeProlongTime.Name = "cboNightModeProlongTime";
            this.cboNightModeProlongTime.Size = new System.Drawing.Size(141, 76);
            this.cboNightModeProlongTime.TabIndex = 87;
            this.cboNightModeProlongTime.WidgetStatus = BorderStatus.Normal;
            this.cboNightModeProlongTime.SelectedIndexChanged += new System.EventHandler(this.HandleValuesChanged);
            // 
            // cboNightModeBackgroundLevel
            // 
            this.cboNightModeBackgroundLevel.BackColor = System.Drawing.Color.White;
            this.cboNightModeBackgroundLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboNightModeBackgroundLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNightModeBackgroundLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cboNightModeBackgroundLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboNightModeBackgroundLevel.FormattingEnabled = true;
            this.cboNightModeBackgroundLevel.Location = new System.Drawing.Point(99, 130);
            this.cboNightModeBackgroundLevel.Name = "cboNightModeBackgroundLevel";
            this.cboNightModeBackgroundLevel.Size = new System.Drawing.Size(141, 76);
            this.cboNightModeBackgroundLevel.TabIndex = 18;
            this.cboNightModeBackgroundLevel.WidgetStatus = BorderStatus.Normal;
            this.cboNightModeBackgroundLevel.SelectedIndexChanged += new System.EventHandler(this.HandleValuesChanged);
            // 
            // cboNightModeHoldTime
            // 
            this.cboNightModeHoldTime.BackColor = System.Drawing.Color.White;
            this.cboNightModeHoldTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboNightModeHoldTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNightModeHoldTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cboNightModeHoldTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboNightModeHoldTime.FormattingEnabled = true;
            this.cboNightModeHoldTime.Location = new System.Drawing.Point(99, 10);
            this.cboNightModeHoldTime.Name = "cboNightModeHoldTime";
            this.cboNightModeHoldTime.Size = new System.Drawing.Size(141, 76);
            this.cboNightModeHoldTime.TabIndex = 17;
            this.cboNightModeHoldTime.WidgetStatus = BorderStatus.Normal;
            this.cboNightModeHoldTime.SelectedIndexChanged += new System.EventHandler(this.HandleValuesChanged);
            // 
            // gbBms
            // 
            this.tlpMain.SetColumnSpan(this.gbBms, 11);
            this.gbBms.Controls.Add(this.tlpBms);
            this.gbBms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbBms.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.gbBms.Location = new System.Drawing.Point(10, 536);
            this.gbBms.Name = "gbBms";
            this.gbBms.Size = new System.Drawing.Size(535, 43);
            this.gbBms.TabIndex = 93;
            this.gbBms.TabStop = false;
            this.gbBms.Text = "BACnet MS/TP";
            this.gbBms.WidgetStatus = BorderStatus.Normal;
            // 
            // tlpBms
            // 
            this.tlpBms.ColumnCount = 2;
            this.tlpBms.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.tlpBms.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tlpBms.Controls.Add(this.chkDaliOccupancyReporting, 0, 1);
            this.tlpBms.Controls.Add(this.chkSendHvacMessages, 0, 0);
            this.tlpBms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBms.Location = new System.Drawing.Point(10, 5);
            this.tlpBms.Name = "tlpBms";
            this.tlpBms.RowCount = 2;
            this.tlpBms.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 31F));
            this.tlpBms.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 31F));
            this.tlpBms.Size = new System.Drawing.Size(132, 20);
            this.tlpBms.TabIndex = 0;
            // 
            // chkDaliOccupancyReporting
            // 
            this.chkDaliOccupancyReporting.Checked = false;
            this.chkDaliOccupancyReporting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkDaliOccupancyReporting.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.chkDaliOccupancyReporting.LabelText = "DALI occupancy reporting:";
            this.chkDaliOccupancyReporting.Location = new System.Drawing.Point(10, 130);
            this.chkDaliOccupancyReporting.Name = "chkDaliOccupancyReporting";
            this.chkDaliOccupancyReporting.Size = new System.Drawing.Size(250, 230);
            this.chkDaliOccupancyReporting.TabIndex = 66;
            this.chkDaliOccupancyReporting.WidgetStatus = BorderStatus.Normal;
            this.chkDaliOccupancyReporting.CheckChangedEvent += new System.EventHandler(this.HandleValuesChanged);
            // 
            // chkSendHvacMessages
            // 
            this.chkSendHvacMessages.Checked = false;
            this.chkSendHvacMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkSendHvacMessages.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.chkSendHvacMessages.LabelText = "Send HVAC messages:";
            this.chkSendHvacMessages.Location = new System.Drawing.Point(10, 10);
            this.chkSendHvacMessages.Name = "chkSendHvacMessages";
            this.chkSendHvacMessages.Size = new System.Drawing.Size(250, 230);
            this.chkSendHvacMessages.TabIndex = 69;
            this.chkSendHvacMessages.WidgetStatus = BorderStatus.Normal;
            this.chkSendHvacMessages.CheckChangedEvent += new System.EventHandler(this.HandleValuesChanged);
            // 
            // lblCalibratedSetpoint
            // 
            this.lblCalibratedSetpoint.AutoSize = true;
            this.lblCalibratedSetpoint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblCalibratedSetpoint.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblCalibratedSetpoint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblCalibratedSetpoint.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblCalibratedSetpoint.Location = new System.Drawing.Point(458, 537);
            this.lblCalibratedSetpoint.Margin = new System.Windows.Forms.Padding(10, 2, 10, 2);
            this.lblCalibratedSetpoint.Name = "lblCalibratedSetpoint";
            this.lblCalibratedSetpoint.Size = new System.Drawing.Size(108, 76);
            this.lblCalibratedSetpoint.TabIndex = 126;
            this.lblCalibratedSetpoint.Text = "0";
            this.lblCalibratedSetpoint.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ZentevikActiLumeWiredGeneralControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpMain);
            this.Name = "ZentevikActiLumeWiredGeneralControl";
            this.Size = new System.Drawing.Size(532, 533);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.gbNightMode.ResumeLayout(false);
            this.tlpNightMode.ResumeLayout(false);
            this.tlpNightMode.PerformLayout();
            this.gbBms.ResumeLayout(false);
            this.tlpBms.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
