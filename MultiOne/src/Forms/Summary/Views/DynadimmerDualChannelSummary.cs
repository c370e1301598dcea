using FeatureDynadimmerDualChannel;
using LordeMex;
using System;
using System.Linq;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the dual-channel dynadimmer: its settings as the dynadimmer summary
    /// shows them, then the schedule of each channel, one scene a line.
    /// </summary>
    internal class DynadimmerDualChannelSummary : SummaryBase
    {
        #region Data Members

        private readonly DynadimmerDualChannelViewModel _viewModel;

        private TableLayoutPanel tlpDynadimmerDualChannel;
        private ZentevikGroupBox grpDynadimmerDualChannel;

        #endregion

        #region Constructor

        public DynadimmerDualChannelSummary(DynadimmerDualChannelViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpDynadimmerDualChannel.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            tlpDynadimmerDualChannel.Controls.Clear();
            tlpDynadimmerDualChannel.RowStyles.Clear();
            tlpDynadimmerDualChannel.RowCount = 0;

            AddRow("Enabled:", _viewModel.FeatureEnabled ? SummaryStrings.Yes : SummaryStrings.No);
            AddRow("Time based:", _viewModel.TimeBased.Value ? SummaryStrings.Yes : SummaryStrings.No);
            AddRow("Midnight offset:", $"{_viewModel.MidnightOffset.Value} {SummaryStrings.Minutes}");
            // Drivers without a dynadim override show none.
            AddRow("Override:", !_viewModel.HasOverride
                ? SummaryStrings.NotApplicable
                : _viewModel.OverrideEnabled.Value
                    ? SummaryStrings.Enabled
                    : SummaryStrings.Disabled);
            AddRow("Min dim level:", $"{_viewModel.MinDimLevel.Value} {SummaryStrings.Percent}");
            // Each scene reads as its start time (hh:mm) and its output level.
            foreach (var scene in _viewModel.Schedule.Parameters)
            {
                AddRow(scene == _viewModel.Schedule.Parameters.First() ? "Schedule channel 1:" : string.Empty, $"{scene.Time.Value:HH:mm}  {scene.DimLevel.Value} {SummaryStrings.Percent}");
            }
            foreach (var scene in _viewModel.ScheduleTwo.Parameters)
            {
                AddRow(scene == _viewModel.ScheduleTwo.Parameters.First() ? "Schedule channel 2:" : string.Empty, $"{scene.Time.Value:HH:mm}  {scene.DimLevel.Value} {SummaryStrings.Percent}");
            }

            Height = tlpDynadimmerDualChannel.RowCount * 20 + 30;
        }

        #endregion

        #region Private Methods

        private void AddRow(string name, string value)
        {
            var row = tlpDynadimmerDualChannel.RowCount;
            tlpDynadimmerDualChannel.RowCount = row + 1;
            tlpDynadimmerDualChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpDynadimmerDualChannel.Controls.Add(NewLabel(name), 0, row);
            tlpDynadimmerDualChannel.Controls.Add(NewLabel(value), 1, row);
        }

        private static ZentevikLabel NewLabel(string text)
        {
            return new ZentevikLabel
            {
                AutoSize = true,
                BackColor = System.Drawing.Color.FromArgb(255, 255, 255),
                Dock = DockStyle.Fill,
                Font = new System.Drawing.Font("Verdana", 8F),
                ForeColor = System.Drawing.Color.FromArgb(75, 75, 75),
                Text = text,
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft
            };
        }

        private void InitializeComponent()
        {
            tlpDynadimmerDualChannel = new TableLayoutPanel();
            grpDynadimmerDualChannel = new ZentevikGroupBox();
            tlpDynadimmerDualChannel.SuspendLayout();
            grpDynadimmerDualChannel.SuspendLayout();
            SuspendLayout();
            // 
            // tlpDynadimmerDualChannel
            // 
            tlpDynadimmerDualChannel.ColumnCount = 2;
            tlpDynadimmerDualChannel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180F));
            tlpDynadimmerDualChannel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpDynadimmerDualChannel.Dock = DockStyle.Fill;
            tlpDynadimmerDualChannel.Name = "tlpDynadimmerDualChannel";
            tlpDynadimmerDualChannel.TabIndex = 0;
            // 
            // grpDynadimmerDualChannel
            // 
            grpDynadimmerDualChannel.Controls.Add(tlpDynadimmerDualChannel);
            grpDynadimmerDualChannel.Dock = DockStyle.Fill;
            grpDynadimmerDualChannel.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpDynadimmerDualChannel.Name = "grpDynadimmerDualChannel";
            grpDynadimmerDualChannel.TabStop = false;
            grpDynadimmerDualChannel.WidgetStatus = BorderStatus.Default;
            // 
            // DynadimmerDualChannelSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpDynadimmerDualChannel);
            Name = "DynadimmerDualChannelSummary";
            Size = new System.Drawing.Size(380, 250);
            tlpDynadimmerDualChannel.ResumeLayout(false);
            tlpDynadimmerDualChannel.PerformLayout();
            grpDynadimmerDualChannel.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
