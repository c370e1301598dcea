using FeatureCctMultiChannel;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the CCT multi channel feature: the CCT range and value, the
    /// efficacies and each active curve point. Values are read once, when InitValues runs.
    /// </summary>
    internal class CctMultiChannelSummary : SummaryBase
    {
        #region Data Members

        private readonly CctMultiChannelViewModel _viewModel;

        private TableLayoutPanel tlpCctMultiChannel;
        private ZentevikGroupBox grpCctMultiChannel;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CctMultiChannelSummary"/> class.
        /// </summary>
        public CctMultiChannelSummary(CctMultiChannelViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpCctMultiChannel.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// One row per parameter, named by its readable name, then one row per active curve,
        /// numbered from 1; curves beyond NumberOfActiveCurves are not shown.
        /// </summary>
        protected sealed override void InitValues()
        {
            tlpCctMultiChannel.Controls.Clear();
            tlpCctMultiChannel.RowStyles.Clear();
            tlpCctMultiChannel.RowCount = 0;

            AddRow(_viewModel.MinCctValue.ReadableName, $"{_viewModel.MinCctValue.Value} {SummaryStrings.Kelvin}");
            AddRow(_viewModel.MaxCctValue.ReadableName, $"{_viewModel.MaxCctValue.Value} {SummaryStrings.Kelvin}");
            AddRow(_viewModel.CctValue.ReadableName, $"{_viewModel.CctValue.Value} {SummaryStrings.Kelvin}");
            AddRow(_viewModel.WarmEfficacy.ReadableName, $"{_viewModel.WarmEfficacy.Value}");
            AddRow(_viewModel.ColdEfficacy.ReadableName, $"{_viewModel.ColdEfficacy.Value}");
            AddRow(_viewModel.NumberOfActiveCurves.ReadableName, $"{_viewModel.NumberOfActiveCurves.Value}");
            for (int i = 0; i < _viewModel.NumberOfActiveCurves.Value && i < _viewModel.CctCurves.Parameters.Count; i++)
            {
                var curve = _viewModel.CctCurves.Parameters[i];
                AddRow($"Curve {i + 1}:",
                    $"{curve.CctCurveValueParameter.Value} {SummaryStrings.Kelvin}, {curve.WarmPercentageParameter.Value} {SummaryStrings.Percent} / {curve.ColdPercentageParameter.Value} {SummaryStrings.Percent}");
            }

            // The group box header and margins take 31 pixels above and below the rows.
            Height = 31 + tlpCctMultiChannel.RowCount * 20;
        }

        #endregion

        #region Private Methods

        private void AddRow(string name, string value)
        {
            int row = tlpCctMultiChannel.RowCount;
            tlpCctMultiChannel.RowCount = row + 1;
            tlpCctMultiChannel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpCctMultiChannel.Controls.Add(CreateLabel(name), 0, row);
            tlpCctMultiChannel.Controls.Add(CreateLabel(value), 1, row);
        }

        private static ZentevikLabel CreateLabel(string text)
        {
            return new LordeMex.ZentevikLabel
            {
                AutoSize = true,
                BackColor = System.Drawing.Color.FromArgb(255, 255, 255),
                Dock = System.Windows.Forms.DockStyle.Fill,
                Font = new System.Drawing.Font("Verdana", 8F),
                ForeColor = System.Drawing.Color.FromArgb(75, 75, 75),
                Text = text,
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft
            };
        }

        private void InitializeComponent()
        {
            tlpCctMultiChannel = new System.Windows.Forms.TableLayoutPanel();
            grpCctMultiChannel = new LordeMex.ZentevikGroupBox();
            tlpCctMultiChannel.SuspendLayout();
            grpCctMultiChannel.SuspendLayout();
            SuspendLayout();
            // 
            // tlpCctMultiChannel
            // 
            tlpCctMultiChannel.ColumnCount = 2;
            tlpCctMultiChannel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            tlpCctMultiChannel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpCctMultiChannel.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpCctMultiChannel.Location = new System.Drawing.Point(3, 16);
            tlpCctMultiChannel.Name = "tlpCctMultiChannel";
            tlpCctMultiChannel.Size = new System.Drawing.Size(252, 92);
            tlpCctMultiChannel.TabIndex = 0;
            // 
            // grpCctMultiChannel
            // 
            grpCctMultiChannel.Controls.Add(tlpCctMultiChannel);
            grpCctMultiChannel.Dock = System.Windows.Forms.DockStyle.Fill;
            grpCctMultiChannel.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpCctMultiChannel.Location = new System.Drawing.Point(0, 0);
            grpCctMultiChannel.Name = "grpCctMultiChannel";
            grpCctMultiChannel.Size = new System.Drawing.Size(258, 111);
            grpCctMultiChannel.TabIndex = 2;
            grpCctMultiChannel.TabStop = false;
            grpCctMultiChannel.Text = "CCT multi channel";
            grpCctMultiChannel.WidgetStatus = LordeMex.BorderStatus.Default;
            // 
            // CctMultiChannelSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(grpCctMultiChannel);
            Name = "CctMultiChannelSummary";
            Size = new System.Drawing.Size(258, 111);
            tlpCctMultiChannel.ResumeLayout(false);
            tlpCctMultiChannel.PerformLayout();
            grpCctMultiChannel.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
