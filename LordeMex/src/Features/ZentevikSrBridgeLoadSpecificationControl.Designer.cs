namespace LordeMex.Features
{
    partial class ZentevikSrBridgeLoadSpecificationControl
    {
        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.sldPowerLimit = new LordeMex.ZentevikSlider();
            this.sldMinimumLampDetectionDimLevel = new LordeMex.ZentevikSlider();
            this.lblPowerLimit = new LordeMex.ZentevikLabel();
            this.lblMinimumLampDetectionDimLevel = new LordeMex.ZentevikLabel();
            this.lblSRBridgeNote = new LordeMex.ZentevikLabel();
            this.chkEnabled = new LordeMex.ZentevikCheckBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.lblSRBridgeNote, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.chkEnabled, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.sldMinimumLampDetectionDimLevel, 0, 11);
            this.tableLayoutPanel1.Controls.Add(this.sldPowerLimit, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblPowerLimit, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblMinimumLampDetectionDimLevel, 0, 10);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(2, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 13;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.128561F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.578563F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.578563F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.578563F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.578563F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.578563F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.578563F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.578563F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.7132F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(492, 493);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // sldPowerLimit
            // 
            this.sldPowerLimit.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            this.sldPowerLimit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sldPowerLimit.InnerMaxValue = 380;
            this.sldPowerLimit.InnerMinValue = 0;
            this.sldPowerLimit.Location = new System.Drawing.Point(10, 157);
            this.sldPowerLimit.Maximum = 380;
            this.sldPowerLimit.Minimum = 0;
            this.sldPowerLimit.Name = "sldPowerLimit";
            this.sldPowerLimit.Size = new System.Drawing.Size(494, 184);
            this.sldPowerLimit.TabIndex = 2;
            this.sldPowerLimit.Unit = "";
            this.sldPowerLimit.Value = 0;
            this.sldPowerLimit.WidgetStatus = BorderStatus.Normal;
            this.sldPowerLimit.ValueChangedEvent += new System.EventHandler(this.sldPowerLimit_ValueChangedEvent);
            // 
            // sldMinimumLampDetectionDimLevel
            // 
            this.sldMinimumLampDetectionDimLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sldMinimumLampDetectionDimLevel.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            this.sldMinimumLampDetectionDimLevel.InnerMinValue = 0;
            this.sldMinimumLampDetectionDimLevel.Location = new System.Drawing.Point(11, 145);
            this.sldMinimumLampDetectionDimLevel.Margin = new System.Windows.Forms.Padding(11);
            this.sldMinimumLampDetectionDimLevel.Minimum = 0;
            this.sldMinimumLampDetectionDimLevel.Name = "sldMinimumLampDetectionDimLevel";
            this.sldMinimumLampDetectionDimLevel.Size = new System.Drawing.Size(495, 4);
            this.sldMinimumLampDetectionDimLevel.TabIndex = 11;
            this.sldMinimumLampDetectionDimLevel.Unit = "";
            this.sldMinimumLampDetectionDimLevel.Value = 0;
            this.sldMinimumLampDetectionDimLevel.WidgetStatus = BorderStatus.Normal;
            this.sldMinimumLampDetectionDimLevel.ValueChangedEvent += new System.EventHandler(this.sldMinimumLampDetectionDimLevel_ValueChangedEvent);
            // 
            // lblPowerLimit
            // 
            this.lblPowerLimit.AutoSize = true;
            this.lblPowerLimit.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            this.lblPowerLimit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPowerLimit.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblPowerLimit.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            this.lblPowerLimit.Location = new System.Drawing.Point(11, 89);
            this.lblPowerLimit.Margin = new System.Windows.Forms.Padding(11);
            this.lblPowerLimit.Name = "lblPowerLimit";
            this.lblPowerLimit.Size = new System.Drawing.Size(495, 4);
            this.lblPowerLimit.TabIndex = 3;
            this.lblPowerLimit.Text = "rm_PowerLimit";
            this.lblPowerLimit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMinimumLampDetectionDimLevel
            // 
            this.lblMinimumLampDetectionDimLevel.AutoSize = true;
            this.lblMinimumLampDetectionDimLevel.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            this.lblMinimumLampDetectionDimLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMinimumLampDetectionDimLevel.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblMinimumLampDetectionDimLevel.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            this.lblMinimumLampDetectionDimLevel.Location = new System.Drawing.Point(11, 322);
            this.lblMinimumLampDetectionDimLevel.Margin = new System.Windows.Forms.Padding(11);
            this.lblMinimumLampDetectionDimLevel.Name = "lblMinimumLampDetectionDimLevel";
            this.lblMinimumLampDetectionDimLevel.Size = new System.Drawing.Size(495, 4);
            this.lblMinimumLampDetectionDimLevel.TabIndex = 10;
            this.lblMinimumLampDetectionDimLevel.Text = "rm_MinimumLampDetectionDimLevel";
            this.lblMinimumLampDetectionDimLevel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSRBridgeNote
            // 
            this.lblSRBridgeNote.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            this.lblSRBridgeNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSRBridgeNote.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblSRBridgeNote.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            this.lblSRBridgeNote.Location = new System.Drawing.Point(11, 234);
            this.lblSRBridgeNote.Margin = new System.Windows.Forms.Padding(11);
            this.lblSRBridgeNote.Name = "lblSRBridgeNote";
            this.lblSRBridgeNote.Size = new System.Drawing.Size(495, 41);
            this.lblSRBridgeNote.TabIndex = 11;
            this.lblSRBridgeNote.Text = "rm_SRBridgeConfigurationNote";
            this.lblSRBridgeNote.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // chkEnabled
            // 
            this.chkEnabled.LabelText = "rm_SRBridgeConfigurationEnabled";
            this.chkEnabled.Location = new System.Drawing.Point(10, 10);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Size = new System.Drawing.Size(37, 83);
            this.chkEnabled.TabIndex = 0;
            this.chkEnabled.Checked = false;
            this.chkEnabled.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkEnabled.Font = new System.Drawing.Font("Arial", 8.25F);
            this.chkEnabled.WidgetStatus = BorderStatus.Disabled;
            this.chkEnabled.CheckChangedEvent += new System.EventHandler(this.chkEnabled_CheckChangedEvent);
            // 
            // ZentevikSrBridgeLoadSpecificationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 9F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ZentevikSrBridgeLoadSpecificationControl";
            this.Size = new System.Drawing.Size(492, 493);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private LordeMex.ZentevikSlider sldPowerLimit;
        private LordeMex.ZentevikSlider sldMinimumLampDetectionDimLevel;
        private LordeMex.ZentevikLabel lblPowerLimit;
        private LordeMex.ZentevikLabel lblSRBridgeNote;
        private LordeMex.ZentevikLabel lblMinimumLampDetectionDimLevel;
        private LordeMex.ZentevikCheckBox chkEnabled;
    }
}
