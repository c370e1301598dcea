using FeatureDynadimmer;
using System;
using System.Linq;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the dynadimmer settings and its schedule, one scene a line.
    /// </summary>
    internal class DynadimSummary : SummaryBase
    {
        #region Data Members

        private readonly DynadimmerViewModel _viewModel;

        private ZentevikLabel lblEnabled;
        private ZentevikLabel lblEnabledValue;
        private ZentevikLabel lblTimeBased;
        private ZentevikLabel lblTimeBasedValue;
        private ZentevikLabel lblMidnightOffset;
        private ZentevikLabel lblMidnightOffsetValue;
        private ZentevikLabel lblOverride;
        private ZentevikLabel lblOverrideValue;
        private ZentevikLabel lblMinDimLevel;
        private ZentevikLabel lblMinDimLevelValue;
        private ZentevikLabel lblSchedule;
        private ZentevikLabel lblScheduleValue;
        private TableLayoutPanel tlpDynadim;
        private ZentevikGroupBox grpDynadim;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DynadimSummary"/> class.
        /// </summary>
        public DynadimSummary(DynadimmerViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpDynadim.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblEnabledValue.Text = _viewModel.FeatureEnabled
                ? SummaryStrings.Yes
                : SummaryStrings.No;
            lblTimeBasedValue.Text = _viewModel.TimeBased.Value
                ? SummaryStrings.Yes
                : SummaryStrings.No;
            lblMidnightOffsetValue.Text = $"{_viewModel.MidnightOffset.Value} {SummaryStrings.Minutes}";
            // Drivers without a dynadim override show none.
            lblOverrideValue.Text = !_viewModel.HasOverride
                ? SummaryStrings.NotApplicable
                : _viewModel.OverrideEnabled.Value
                    ? SummaryStrings.Enabled
                    : SummaryStrings.Disabled;
            lblMinDimLevelValue.Text = $"{_viewModel.MinDimLevel.Value} {SummaryStrings.Percent}";
            // Each scene reads as its start time (hh:mm) and its output level.
            lblScheduleValue.Text = string.Join(Environment.NewLine,
                _viewModel.Schedule.Parameters.Select(scene => $"{scene.Time.Value:HH:mm}  {scene.DimLevel.Value} {SummaryStrings.Percent}"));
        }

        #endregion

        #region Private Methods

        private void InitializeComponent()
        {
            lblEnabled = new LordeMex.ZentevikLabel();
            lblEnabledValue = new LordeMex.ZentevikLabel();
            lblTimeBased = new LordeMex.ZentevikLabel();
            lblTimeBasedValue = new LordeMex.ZentevikLabel();
            lblMidnightOffset = new LordeMex.ZentevikLabel();
            lblMidnightOffsetValue = new LordeMex.ZentevikLabel();
            lblOverride = new LordeMex.ZentevikLabel();
            lblOverrideValue = new LordeMex.ZentevikLabel();
            lblMinDimLevel = new LordeMex.ZentevikLabel();
            lblMinDimLevelValue = new LordeMex.ZentevikLabel();
            lblSchedule = new LordeMex.ZentevikLabel();
            lblScheduleValue = new LordeMex.ZentevikLabel();
            tlpDynadim = new System.Windows.Forms.TableLayoutPanel();
            grpDynadim = new LordeMex.ZentevikGroupBox();
            tlpDynadim.SuspendLayout();
            grpDynadim.SuspendLayout();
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
            lblEnabled.Size = new System.Drawing.Size(114, 20);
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
            lblEnabledValue.Location = new System.Drawing.Point(123, 8);
            lblEnabledValue.Name = "lblEnabledValue";
            lblEnabledValue.Size = new System.Drawing.Size(146, 20);
            lblEnabledValue.TabIndex = 1;
            lblEnabledValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTimeBased
            // 
            lblTimeBased.AutoSize = true;
            lblTimeBased.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblTimeBased.Dock = System.Windows.Forms.DockStyle.Fill;
            lblTimeBased.Font = new System.Drawing.Font("Verdana", 8F);
            lblTimeBased.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblTimeBased.Location = new System.Drawing.Point(3, 28);
            lblTimeBased.Name = "lblTimeBased";
            lblTimeBased.Size = new System.Drawing.Size(114, 20);
            lblTimeBased.TabIndex = 2;
            lblTimeBased.Text = "Time based:";
            lblTimeBased.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTimeBasedValue
            // 
            lblTimeBasedValue.AutoSize = true;
            lblTimeBasedValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblTimeBasedValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblTimeBasedValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblTimeBasedValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblTimeBasedValue.Location = new System.Drawing.Point(123, 28);
            lblTimeBasedValue.Name = "lblTimeBasedValue";
            lblTimeBasedValue.Size = new System.Drawing.Size(146, 20);
            lblTimeBasedValue.TabIndex = 3;
            lblTimeBasedValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMidnightOffset
            // 
            lblMidnightOffset.AutoSize = true;
            lblMidnightOffset.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblMidnightOffset.Dock = System.Windows.Forms.DockStyle.Fill;
            lblMidnightOffset.Font = new System.Drawing.Font("Verdana", 8F);
            lblMidnightOffset.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblMidnightOffset.Location = new System.Drawing.Point(3, 48);
            lblMidnightOffset.Name = "lblMidnightOffset";
            lblMidnightOffset.Size = new System.Drawing.Size(114, 20);
            lblMidnightOffset.TabIndex = 4;
            lblMidnightOffset.Text = "Midnight offset:";
            lblMidnightOffset.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMidnightOffsetValue
            // 
            lblMidnightOffsetValue.AutoSize = true;
            lblMidnightOffsetValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblMidnightOffsetValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblMidnightOffsetValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblMidnightOffsetValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblMidnightOffsetValue.Location = new System.Drawing.Point(123, 48);
            lblMidnightOffsetValue.Name = "lblMidnightOffsetValue";
            lblMidnightOffsetValue.Size = new System.Drawing.Size(146, 20);
            lblMidnightOffsetValue.TabIndex = 5;
            lblMidnightOffsetValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblOverride
            // 
            lblOverride.AutoSize = true;
            lblOverride.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblOverride.Dock = System.Windows.Forms.DockStyle.Fill;
            lblOverride.Font = new System.Drawing.Font("Verdana", 8F);
            lblOverride.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblOverride.Location = new System.Drawing.Point(3, 68);
            lblOverride.Name = "lblOverride";
            lblOverride.Size = new System.Drawing.Size(114, 20);
            lblOverride.TabIndex = 6;
            lblOverride.Text = "Override:";
            lblOverride.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblOverrideValue
            // 
            lblOverrideValue.AutoSize = true;
            lblOverrideValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblOverrideValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblOverrideValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblOverrideValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblOverrideValue.Location = new System.Drawing.Point(123, 68);
            lblOverrideValue.Name = "lblOverrideValue";
            lblOverrideValue.Size = new System.Drawing.Size(146, 20);
            lblOverrideValue.TabIndex = 7;
            lblOverrideValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMinDimLevel
            // 
            lblMinDimLevel.AutoSize = true;
            lblMinDimLevel.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblMinDimLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            lblMinDimLevel.Font = new System.Drawing.Font("Verdana", 8F);
            lblMinDimLevel.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblMinDimLevel.Location = new System.Drawing.Point(3, 88);
            lblMinDimLevel.Name = "lblMinDimLevel";
            lblMinDimLevel.Size = new System.Drawing.Size(114, 20);
            lblMinDimLevel.TabIndex = 8;
            lblMinDimLevel.Text = "Min dim level:";
            lblMinDimLevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMinDimLevelValue
            // 
            lblMinDimLevelValue.AutoSize = true;
            lblMinDimLevelValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblMinDimLevelValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblMinDimLevelValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblMinDimLevelValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblMinDimLevelValue.Location = new System.Drawing.Point(123, 88);
            lblMinDimLevelValue.Name = "lblMinDimLevelValue";
            lblMinDimLevelValue.Size = new System.Drawing.Size(146, 20);
            lblMinDimLevelValue.TabIndex = 9;
            lblMinDimLevelValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSchedule
            // 
            lblSchedule.AutoSize = true;
            lblSchedule.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblSchedule.Dock = System.Windows.Forms.DockStyle.Fill;
            lblSchedule.Font = new System.Drawing.Font("Verdana", 8F);
            lblSchedule.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblSchedule.Location = new System.Drawing.Point(3, 108);
            lblSchedule.Name = "lblSchedule";
            lblSchedule.Size = new System.Drawing.Size(114, 20);
            lblSchedule.TabIndex = 10;
            lblSchedule.Text = "Schedule:";
            lblSchedule.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblScheduleValue
            // 
            lblScheduleValue.AutoSize = true;
            lblScheduleValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblScheduleValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScheduleValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblScheduleValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblScheduleValue.Location = new System.Drawing.Point(123, 108);
            lblScheduleValue.Name = "lblScheduleValue";
            lblScheduleValue.Size = new System.Drawing.Size(146, 20);
            lblScheduleValue.TabIndex = 11;
            lblScheduleValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tlpDynadim
            // 
            tlpDynadim.ColumnCount = 2;
            tlpDynadim.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            tlpDynadim.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpDynadim.Controls.Add(lblEnabled, 0, 1);
            tlpDynadim.Controls.Add(lblEnabledValue, 1, 1);
            tlpDynadim.Controls.Add(lblTimeBased, 0, 2);
            tlpDynadim.Controls.Add(lblTimeBasedValue, 1, 2);
            tlpDynadim.Controls.Add(lblMidnightOffset, 0, 3);
            tlpDynadim.Controls.Add(lblMidnightOffsetValue, 1, 3);
            tlpDynadim.Controls.Add(lblOverride, 0, 4);
            tlpDynadim.Controls.Add(lblOverrideValue, 1, 4);
            tlpDynadim.Controls.Add(lblMinDimLevel, 0, 5);
            tlpDynadim.Controls.Add(lblMinDimLevelValue, 1, 5);
            tlpDynadim.Controls.Add(lblSchedule, 0, 6);
            tlpDynadim.Controls.Add(lblScheduleValue, 1, 6);
            tlpDynadim.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpDynadim.Location = new System.Drawing.Point(3, 16);
            tlpDynadim.Name = "tlpDynadim";
            tlpDynadim.RowCount = 8;
            tlpDynadim.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            tlpDynadim.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpDynadim.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpDynadim.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpDynadim.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpDynadim.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpDynadim.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            tlpDynadim.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpDynadim.Size = new System.Drawing.Size(272, 132);
            tlpDynadim.TabIndex = 0;
            // 
            // grpDynadim
            // 
            grpDynadim.Controls.Add(tlpDynadim);
            grpDynadim.Dock = System.Windows.Forms.DockStyle.Fill;
            grpDynadim.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpDynadim.Location = new System.Drawing.Point(0, 0);
            grpDynadim.Name = "grpDynadim";
            grpDynadim.Size = new System.Drawing.Size(278, 151);
            grpDynadim.TabIndex = 12;
            grpDynadim.TabStop = false;
            grpDynadim.Text = "Dynadimmer";
            grpDynadim.WidgetStatus = LordeMex.BorderStatus.Default;
            // 
            // DynadimSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(grpDynadim);
            Name = "DynadimSummary";
            Size = new System.Drawing.Size(278, 151);
            tlpDynadim.ResumeLayout(false);
            tlpDynadim.PerformLayout();
            grpDynadim.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
