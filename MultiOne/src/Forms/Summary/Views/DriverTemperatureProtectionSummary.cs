using FeatureDriverTemperatureProtection;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the driver temperature protection thresholds and dim level.
    /// </summary>
    internal class DriverTemperatureProtectionSummary : SummaryBase
    {
        #region Data Members

        private readonly DriverTemperatureProtectionViewModel _viewModel;

        private ZentevikLabel lblEnabled;
        private ZentevikLabel lblEnabledValue;
        private ZentevikLabel lblStartDim;
        private ZentevikLabel lblStartDimValue;
        private ZentevikLabel lblStopDim;
        private ZentevikLabel lblStopDimValue;
        private ZentevikLabel lblShutDown;
        private ZentevikLabel lblShutDownValue;
        private ZentevikLabel lblDimLevel;
        private ZentevikLabel lblDimLevelValue;
        private TableLayoutPanel tlpDriverTemperatureProtection;
        private ZentevikGroupBox grpDriverTemperatureProtection;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DriverTemperatureProtectionSummary"/> class.
        /// </summary>
        public DriverTemperatureProtectionSummary(DriverTemperatureProtectionViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpDriverTemperatureProtection.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblEnabledValue.Text = _viewModel.FeatureEnabled
                ? SummaryStrings.Yes
                : SummaryStrings.No;
            lblStartDimValue.Text = $"{_viewModel.StartDim.Value} {SummaryStrings.DegreesCelcius}";
            // Stop dim and shut-down are absent on some drivers, and a threshold at its disabled value
            // is switched off.
            lblStopDimValue.Text = !_viewModel.HasStopDim
                ? SummaryStrings.NotApplicable
                : _viewModel.StopDim.Value == _viewModel.StopDimDisabledValue
                    ? SummaryStrings.Disabled
                    : $"{_viewModel.StopDim.Value} {SummaryStrings.DegreesCelcius}";
            lblShutDownValue.Text = !_viewModel.HasShutdown
                ? SummaryStrings.NotApplicable
                : _viewModel.ShutDown.Value == _viewModel.ShutDownDisabledValue
                    ? SummaryStrings.Disabled
                    : $"{_viewModel.ShutDown.Value} {SummaryStrings.DegreesCelcius}";
            lblDimLevelValue.Text = $"{_viewModel.DimLevel.Value} {SummaryStrings.Percent}";
        }

        #endregion

        #region Private Methods

        private void InitializeComponent()
        {
            lblEnabled = new LordeMex.ZentevikLabel();
            lblEnabledValue = new LordeMex.ZentevikLabel();
            lblStartDim = new LordeMex.ZentevikLabel();
            lblStartDimValue = new LordeMex.ZentevikLabel();
            lblStopDim = new LordeMex.ZentevikLabel();
            lblStopDimValue = new LordeMex.ZentevikLabel();
            lblShutDown = new LordeMex.ZentevikLabel();
            lblShutDownValue = new LordeMex.ZentevikLabel();
            lblDimLevel = new LordeMex.ZentevikLabel();
            lblDimLevelValue = new LordeMex.ZentevikLabel();
            tlpDriverTemperatureProtection = new System.Windows.Forms.TableLayoutPanel();
            grpDriverTemperatureProtection = new LordeMex.ZentevikGroupBox();
            tlpDriverTemperatureProtection.SuspendLayout();
            grpDriverTemperatureProtection.SuspendLayout();
            SuspendLayout();
            // 
            // lblEnabled
            // 
            lblEnabled.AutoSize = true;
            lblEnabled.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblEnabled.Dock = System.Windows.Forms.DockStyle.Fill;
            lblEnabled.Font = new System.Drawing.Font("Verdana", 8F);
            lblEnabled.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblEnabled.Location = new System.Drawing.Point(3, 8);
            lblEnabled.Name = "lblEnabled";
            lblEnabled.Size = new System.Drawing.Size(104, 20);
            lblEnabled.TabIndex = 0;
            lblEnabled.Text = "Enabled:";
            lblEnabled.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblEnabledValue
            // 
            lblEnabledValue.AutoSize = true;
            lblEnabledValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblEnabledValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblEnabledValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblEnabledValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblEnabledValue.Location = new System.Drawing.Point(113, 8);
            lblEnabledValue.Name = "lblEnabledValue";
            lblEnabledValue.Size = new System.Drawing.Size(146, 20);
            lblEnabledValue.TabIndex = 1;
            lblEnabledValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStartDim
            // 
            lblStartDim.AutoSize = true;
            lblStartDim.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblStartDim.Dock = System.Windows.Forms.DockStyle.Fill;
            lblStartDim.Font = new System.Drawing.Font("Verdana", 8F);
            lblStartDim.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblStartDim.Location = new System.Drawing.Point(3, 28);
            lblStartDim.Name = "lblStartDim";
            lblStartDim.Size = new System.Drawing.Size(104, 20);
            lblStartDim.TabIndex = 2;
            lblStartDim.Text = "Start dim:";
            lblStartDim.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStartDimValue
            // 
            lblStartDimValue.AutoSize = true;
            lblStartDimValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblStartDimValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblStartDimValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblStartDimValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblStartDimValue.Location = new System.Drawing.Point(113, 28);
            lblStartDimValue.Name = "lblStartDimValue";
            lblStartDimValue.Size = new System.Drawing.Size(146, 20);
            lblStartDimValue.TabIndex = 3;
            lblStartDimValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStopDim
            // 
            lblStopDim.AutoSize = true;
            lblStopDim.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblStopDim.Dock = System.Windows.Forms.DockStyle.Fill;
            lblStopDim.Font = new System.Drawing.Font("Verdana", 8F);
            lblStopDim.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblStopDim.Location = new System.Drawing.Point(3, 48);
            lblStopDim.Name = "lblStopDim";
            lblStopDim.Size = new System.Drawing.Size(104, 20);
            lblStopDim.TabIndex = 4;
            lblStopDim.Text = "Stop dim:";
            lblStopDim.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStopDimValue
            // 
            lblStopDimValue.AutoSize = true;
            lblStopDimValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblStopDimValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblStopDimValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblStopDimValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblStopDimValue.Location = new System.Drawing.Point(113, 48);
            lblStopDimValue.Name = "lblStopDimValue";
            lblStopDimValue.Size = new System.Drawing.Size(146, 20);
            lblStopDimValue.TabIndex = 5;
            lblStopDimValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblShutDown
            // 
            lblShutDown.AutoSize = true;
            lblShutDown.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblShutDown.Dock = System.Windows.Forms.DockStyle.Fill;
            lblShutDown.Font = new System.Drawing.Font("Verdana", 8F);
            lblShutDown.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblShutDown.Location = new System.Drawing.Point(3, 68);
            lblShutDown.Name = "lblShutDown";
            lblShutDown.Size = new System.Drawing.Size(104, 20);
            lblShutDown.TabIndex = 6;
            lblShutDown.Text = "Shut down:";
            lblShutDown.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblShutDownValue
            // 
            lblShutDownValue.AutoSize = true;
            lblShutDownValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblShutDownValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblShutDownValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblShutDownValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblShutDownValue.Location = new System.Drawing.Point(113, 68);
            lblShutDownValue.Name = "lblShutDownValue";
            lblShutDownValue.Size = new System.Drawing.Size(146, 20);
            lblShutDownValue.TabIndex = 7;
            lblShutDownValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDimLevel
            // 
            lblDimLevel.AutoSize = true;
            lblDimLevel.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblDimLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            lblDimLevel.Font = new System.Drawing.Font("Verdana", 8F);
            lblDimLevel.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblDimLevel.Location = new System.Drawing.Point(3, 88);
            lblDimLevel.Name = "lblDimLevel";
            lblDimLevel.Size = new System.Drawing.Size(104, 20);
            lblDimLevel.TabIndex = 8;
            lblDimLevel.Text = "Dim level:";
            lblDimLevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDimLevelValue
            // 
            lblDimLevelValue.AutoSize = true;
            lblDimLevelValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblDimLevelValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblDimLevelValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblDimLevelValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblDimLevelValue.Location = new System.Drawing.Point(113, 88);
            lblDimLevelValue.Name = "lblDimLevelValue";
            lblDimLevelValue.Size = new System.Drawing.Size(146, 20);
            lblDimLevelValue.TabIndex = 9;
            lblDimLevelValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tlpDriverTemperatureProtection
            // 
            tlpDriverTemperatureProtection.ColumnCount = 2;
            tlpDriverTemperatureProtection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            tlpDriverTemperatureProtection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpDriverTemperatureProtection.Controls.Add(lblEnabled, 0, 1);
            tlpDriverTemperatureProtection.Controls.Add(lblEnabledValue, 1, 1);
            tlpDriverTemperatureProtection.Controls.Add(lblStartDim, 0, 2);
            tlpDriverTemperatureProtection.Controls.Add(lblStartDimValue, 1, 2);
            tlpDriverTemperatureProtection.Controls.Add(lblStopDim, 0, 3);
            tlpDriverTemperatureProtection.Controls.Add(lblStopDimValue, 1, 3);
            tlpDriverTemperatureProtection.Controls.Add(lblShutDown, 0, 4);
            tlpDriverTemperatureProtection.Controls.Add(lblShutDownValue, 1, 4);
            tlpDriverTemperatureProtection.Controls.Add(lblDimLevel, 0, 5);
            tlpDriverTemperatureProtection.Controls.Add(lblDimLevelValue, 1, 5);
            tlpDriverTemperatureProtection.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpDriverTemperatureProtection.Location = new System.Drawing.Point(3, 16);
            tlpDriverTemperatureProtection.Name = "tlpDriverTemperatureProtection";
            tlpDriverTemperatureProtection.RowCount = 7;
            tlpDriverTemperatureProtection.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            tlpDriverTemperatureProtection.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpDriverTemperatureProtection.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpDriverTemperatureProtection.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpDriverTemperatureProtection.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpDriverTemperatureProtection.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpDriverTemperatureProtection.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpDriverTemperatureProtection.Size = new System.Drawing.Size(262, 112);
            tlpDriverTemperatureProtection.TabIndex = 0;
            // 
            // grpDriverTemperatureProtection
            // 
            grpDriverTemperatureProtection.Controls.Add(tlpDriverTemperatureProtection);
            grpDriverTemperatureProtection.Dock = System.Windows.Forms.DockStyle.Fill;
            grpDriverTemperatureProtection.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpDriverTemperatureProtection.Location = new System.Drawing.Point(0, 0);
            grpDriverTemperatureProtection.Name = "grpDriverTemperatureProtection";
            grpDriverTemperatureProtection.Size = new System.Drawing.Size(268, 131);
            grpDriverTemperatureProtection.TabIndex = 10;
            grpDriverTemperatureProtection.TabStop = false;
            grpDriverTemperatureProtection.Text = "Driver temperature protection";
            grpDriverTemperatureProtection.WidgetStatus = LordeMex.BorderStatus.Default;
            // 
            // DriverTemperatureProtectionSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(grpDriverTemperatureProtection);
            Name = "DriverTemperatureProtectionSummary";
            Size = new System.Drawing.Size(268, 131);
            tlpDriverTemperatureProtection.ResumeLayout(false);
            tlpDriverTemperatureProtection.PerformLayout();
            grpDriverTemperatureProtection.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
