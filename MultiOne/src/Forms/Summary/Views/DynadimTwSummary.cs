using FeatureDynadimmer;
using LordeMex;
using System;
using System.Linq;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the tunable-white dynadimmer: its settings as the dynadimmer summary
    /// shows them, then the schedule, one scene a line with its colour temperature power.
    /// </summary>
    internal class DynadimTwSummary : SummaryBase
    {
        #region Data Members

        private readonly DynadimmerViewModel _viewModel;

        private TableLayoutPanel tlpDynadimmerTw;
        private ZentevikGroupBox grpDynadimmerTw;

        #endregion

        #region Constructor

        public DynadimTwSummary(DynadimmerViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpDynadimmerTw.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            tlpDynadimmerTw.Controls.Clear();
            tlpDynadimmerTw.RowStyles.Clear();
            tlpDynadimmerTw.RowCount = 0;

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
            // Each scene reads as its start time (hh:mm), its output level and its CCT power.
            foreach (var scene in _viewModel.Schedule.Parameters)
            {
                AddRow(scene == _viewModel.Schedule.Parameters.First() ? "Schedule:" : string.Empty, $"{scene.Time.Value:HH:mm}  {scene.DimLevel.Value} {SummaryStrings.Percent}  CCT {scene.CctPower.Value} {SummaryStrings.Percent}");
            }

            Height = tlpDynadimmerTw.RowCount * 20 + 30;
        }

        #endregion

        #region Private Methods

        private void AddRow(string name, string value)
        {
            var row = tlpDynadimmerTw.RowCount;
            tlpDynadimmerTw.RowCount = row + 1;
            tlpDynadimmerTw.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpDynadimmerTw.Controls.Add(NewLabel(name), 0, row);
            tlpDynadimmerTw.Controls.Add(NewLabel(value), 1, row);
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
            tlpDynadimmerTw = new TableLayoutPanel();
            grpDynadimmerTw = new ZentevikGroupBox();
            tlpDynadimmerTw.SuspendLayout();
            grpDynadimmerTw.SuspendLayout();
            SuspendLayout();
            // 
            // tlpDynadimmerTw
            // 
            tlpDynadimmerTw.ColumnCount = 2;
            tlpDynadimmerTw.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180F));
            tlpDynadimmerTw.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpDynadimmerTw.Dock = DockStyle.Fill;
            tlpDynadimmerTw.Name = "tlpDynadimmerTw";
            tlpDynadimmerTw.TabIndex = 0;
            // 
            // grpDynadimmerTw
            // 
            grpDynadimmerTw.Controls.Add(tlpDynadimmerTw);
            grpDynadimmerTw.Dock = DockStyle.Fill;
            grpDynadimmerTw.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpDynadimmerTw.Name = "grpDynadimmerTw";
            grpDynadimmerTw.TabStop = false;
            grpDynadimmerTw.WidgetStatus = BorderStatus.Default;
            // 
            // DynadimTwSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpDynadimmerTw);
            Name = "DynadimTwSummary";
            Size = new System.Drawing.Size(380, 250);
            tlpDynadimmerTw.ResumeLayout(false);
            tlpDynadimmerTw.PerformLayout();
            grpDynadimmerTw.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
