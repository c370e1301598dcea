using FeatureGenerics.ViewModel;
using FeatureStepDimming;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of step dimming: enabled, mode and the active dim levels.
    /// Values are read once, in the constructor.
    /// </summary>
    internal class StepDimmingSummary : SummaryBase
    {
        #region Data Members

        private const float ROW_HEIGHT = 20F;

        /// <summary>Mode value of tri-level dimming; any other value is bi-level, as in the view.</summary>
        private const byte TRI_LEVEL = 1;

        private readonly StepDimmingViewModel _viewModel;

        private ZentevikLabel[] lblValues;
        private TableLayoutPanel tlpStepDimming;
        private ZentevikGroupBox grpStepDimming;

        /// <summary>
        /// Captions of the rows, in row order; row 2 is the bi-level value and rows 3 and 4 the
        /// tri-level values.
        /// </summary>
        private static readonly string[] Captions =
        {
            "Enabled:", "Mode:", "Bi-level dim level:", "Tri-level line 1:", "Tri-level line 2:"
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="StepDimmingSummary"/> class.
        /// </summary>
        public StepDimmingSummary(StepDimmingViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpStepDimming.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            var triLevel = _viewModel.Mode.Value == TRI_LEVEL;

            lblValues[0].Text = YesNo(_viewModel.FeatureEnabled);
            lblValues[1].Text = triLevel ? "Tri-level" : "Bi-level";

            // As in the step dimming control, the tri-level rows are collapsed in bi-level mode.
            ShowRow(3, triLevel);
            ShowRow(4, triLevel);
            lblValues[2].Text = WithUnit(_viewModel.BiLevelActiveDimLevel);
            lblValues[3].Text = WithUnit(_viewModel.TriLevelLine1ActiveDimLevel);
            lblValues[4].Text = WithUnit(_viewModel.TriLevelLine2ActiveDimLevel);
        }

        #endregion

        #region Private Methods

        private static string YesNo(bool value)
        {
            return value ? SummaryStrings.Yes : SummaryStrings.No;
        }

        private static string WithUnit(Parameter<byte> parameter)
        {
            return $"{parameter.Value} {parameter.Unit}";
        }

        /// <summary>
        /// Row 0 of the table is the top margin, so caption row n is table row n + 1.
        /// </summary>
        private void ShowRow(int row, bool visible)
        {
            tlpStepDimming.RowStyles[row + 1].Height = visible ? ROW_HEIGHT : 0F;
            tlpStepDimming.GetControlFromPosition(0, row + 1).Visible = visible;
            lblValues[row].Visible = visible;
        }

        private static ZentevikLabel NewLabel(string name, int tabIndex, string text = null)
        {
            return new ZentevikLabel
            {
                AutoSize = true,
                BackColor = System.Drawing.Color.FromArgb(255, 255, 255),
                Dock = DockStyle.Fill,
                Font = new System.Drawing.Font("Verdana", 8F),
                ForeColor = System.Drawing.Color.FromArgb(75, 75, 75),
                Name = name,
                TabIndex = tabIndex,
                Text = text,
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft
            };
        }

        private void InitializeComponent()
        {
            tlpStepDimming = new TableLayoutPanel();
            grpStepDimming = new ZentevikGroupBox();
            tlpStepDimming.SuspendLayout();
            grpStepDimming.SuspendLayout();
            SuspendLayout();
            // 
            // tlpStepDimming
            // 
            tlpStepDimming.ColumnCount = 2;
            tlpStepDimming.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tlpStepDimming.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpStepDimming.RowCount = Captions.Length + 2;
            tlpStepDimming.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            lblValues = new ZentevikLabel[Captions.Length];
            for (var row = 0; row < Captions.Length; row++)
            {
                lblValues[row] = NewLabel("lblValue" + row, Captions.Length + row);
                tlpStepDimming.Controls.Add(NewLabel("lblCaption" + row, row, Captions[row]), 0, row + 1);
                tlpStepDimming.Controls.Add(lblValues[row], 1, row + 1);
                tlpStepDimming.RowStyles.Add(new RowStyle(SizeType.Absolute, ROW_HEIGHT));
            }
            tlpStepDimming.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpStepDimming.Dock = DockStyle.Fill;
            tlpStepDimming.Name = "tlpStepDimming";
            tlpStepDimming.TabIndex = 0;
            // 
            // grpStepDimming
            // 
            grpStepDimming.Controls.Add(tlpStepDimming);
            grpStepDimming.Dock = DockStyle.Fill;
            grpStepDimming.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpStepDimming.Name = "grpStepDimming";
            grpStepDimming.TabStop = false;
            grpStepDimming.Text = "Step dimming";
            grpStepDimming.WidgetStatus = BorderStatus.Default;
            // 
            // StepDimmingSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpStepDimming);
            Name = "StepDimmingSummary";
            Size = new System.Drawing.Size(258, 211);
            tlpStepDimming.ResumeLayout(false);
            tlpStepDimming.PerformLayout();
            grpStepDimming.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
