using System.Linq;
using FeatureSrBridgeZtvOutput;
using System.Windows.Forms;
using LordeMex;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the ZTV output: the selected curve and, for the user-specified curve,
    /// its points as output voltage and dim level. Values are read once, in the constructor.
    /// </summary>
    internal class SrBridgeZtvOutputSummary : SummaryBase
    {
        #region Data Members

        private readonly SrBridgeZtvOutputViewModel _viewModel;

        private TableLayoutPanel tlpSrBridgeZtvOutput;
        private ZentevikGroupBox grpSrBridgeZtvOutput;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SrBridgeZtvOutputSummary"/> class.
        /// </summary>
        public SrBridgeZtvOutputSummary(SrBridgeZtvOutputViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;
            ViewType = SummaryViewType.RowLayout;

            grpSrBridgeZtvOutput.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            tlpSrBridgeZtvOutput.SuspendLayout();
            tlpSrBridgeZtvOutput.Controls.Clear();
            tlpSrBridgeZtvOutput.RowStyles.Clear();
            tlpSrBridgeZtvOutput.RowCount = 0;
            byte selection = _viewModel.ZtvCurveSelection.Value;
            AddRow("Curve:", SrBridgeZtvOutputViewModelDefaults.ZtvCurves.TryGetValue(selection, out var curve) ? curve : selection.ToString());
            // The points are listed only while the user-specified curve is selected.
            if (selection == byte.MaxValue)
            {
                foreach (var point in _viewModel.UserSpecifiedCurves.Parameters.Select((p, i) => new { p, i }))
                {
                    AddRow($"Point {point.i}:", $"{point.p.OutputVoltage.Value * point.p.OutputVoltageMultiplyFactor:0.0} V, {point.p.DimLevel.Value}");
                }
            }
            tlpSrBridgeZtvOutput.ResumeLayout(false);
            tlpSrBridgeZtvOutput.PerformLayout();
            Height = tlpSrBridgeZtvOutput.RowCount * 20 + 30;
        }

        #endregion

        #region Private Methods

        private void AddRow(string name, string value)
        {
            int row = tlpSrBridgeZtvOutput.RowCount++;
            tlpSrBridgeZtvOutput.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpSrBridgeZtvOutput.Controls.Add(NewLabel(name), 0, row);
            tlpSrBridgeZtvOutput.Controls.Add(NewLabel(value), 1, row);
        }

        private ZentevikLabel NewLabel(string text)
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
            tlpSrBridgeZtvOutput = new TableLayoutPanel();
            grpSrBridgeZtvOutput = new ZentevikGroupBox();
            grpSrBridgeZtvOutput.SuspendLayout();
            SuspendLayout();
            // 
            // tlpSrBridgeZtvOutput
            // 
            tlpSrBridgeZtvOutput.ColumnCount = 2;
            tlpSrBridgeZtvOutput.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 220F));
            tlpSrBridgeZtvOutput.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpSrBridgeZtvOutput.Dock = DockStyle.Fill;
            tlpSrBridgeZtvOutput.Name = "tlpSrBridgeZtvOutput";
            tlpSrBridgeZtvOutput.RowCount = 0;
            tlpSrBridgeZtvOutput.TabIndex = 0;
            // 
            // grpSrBridgeZtvOutput
            // 
            grpSrBridgeZtvOutput.Controls.Add(tlpSrBridgeZtvOutput);
            grpSrBridgeZtvOutput.Dock = DockStyle.Fill;
            grpSrBridgeZtvOutput.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpSrBridgeZtvOutput.Name = "grpSrBridgeZtvOutput";
            grpSrBridgeZtvOutput.TabStop = false;
            grpSrBridgeZtvOutput.Text = "ZTV output";
            grpSrBridgeZtvOutput.WidgetStatus = BorderStatus.Default;
            // 
            // SrBridgeZtvOutputSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpSrBridgeZtvOutput);
            Name = "SrBridgeZtvOutputSummary";
            Size = new System.Drawing.Size(400, 100);
            grpSrBridgeZtvOutput.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
