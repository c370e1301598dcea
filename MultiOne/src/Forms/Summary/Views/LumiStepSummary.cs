using FeatureLumiStep;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of LumiStep: enabled, the dim period by its configuration name and the
    /// dim level. Values are read once, in the constructor.
    /// </summary>
    internal class LumiStepSummary : SummaryBase
    {
        #region Data Members

        private const float ROW_HEIGHT = 20F;

        private readonly LumiStepViewModel _viewModel;

        private ZentevikLabel[] lblValues;
        private TableLayoutPanel tlpLumiStep;
        private ZentevikGroupBox grpLumiStep;

        /// <summary>
        /// Captions of the rows, in row order.
        /// </summary>
        private static readonly string[] Captions =
        {
            "Enabled:", "Dim period:", "Dim level:"
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LumiStepSummary"/> class.
        /// </summary>
        public LumiStepSummary(LumiStepViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpLumiStep.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            string period;

            lblValues[0].Text = _viewModel.FeatureEnabled ? SummaryStrings.Yes : SummaryStrings.No;
            // A period that is no configuration key is shown as its number.
            lblValues[1].Text = LumiStepViewModelDefaults.Configurations.TryGetValue(_viewModel.DimPeriod.Value, out period)
                ? period
                : _viewModel.DimPeriod.Value.ToString();
            lblValues[2].Text = $"{_viewModel.DimLevel.Value} {_viewModel.DimLevel.Unit}";
        }

        #endregion

        #region Private Methods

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
            tlpLumiStep = new TableLayoutPanel();
            grpLumiStep = new ZentevikGroupBox();
            tlpLumiStep.SuspendLayout();
            grpLumiStep.SuspendLayout();
            SuspendLayout();
            // 
            // tlpLumiStep
            // 
            tlpLumiStep.ColumnCount = 2;
            tlpLumiStep.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tlpLumiStep.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpLumiStep.RowCount = Captions.Length + 2;
            tlpLumiStep.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            lblValues = new ZentevikLabel[Captions.Length];
            for (var row = 0; row < Captions.Length; row++)
            {
                lblValues[row] = NewLabel("lblValue" + row, Captions.Length + row);
                tlpLumiStep.Controls.Add(NewLabel("lblCaption" + row, row, Captions[row]), 0, row + 1);
                tlpLumiStep.Controls.Add(lblValues[row], 1, row + 1);
                tlpLumiStep.RowStyles.Add(new RowStyle(SizeType.Absolute, ROW_HEIGHT));
            }
            tlpLumiStep.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpLumiStep.Dock = DockStyle.Fill;
            tlpLumiStep.Name = "tlpLumiStep";
            tlpLumiStep.TabIndex = 0;
            // 
            // grpLumiStep
            // 
            grpLumiStep.Controls.Add(tlpLumiStep);
            grpLumiStep.Dock = DockStyle.Fill;
            grpLumiStep.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpLumiStep.Name = "grpLumiStep";
            grpLumiStep.TabStop = false;
            grpLumiStep.Text = "LumiStep";
            grpLumiStep.WidgetStatus = BorderStatus.Default;
            // 
            // LumiStepSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpLumiStep);
            Name = "LumiStepSummary";
            Size = new System.Drawing.Size(258, 111);
            tlpLumiStep.ResumeLayout(false);
            tlpLumiStep.PerformLayout();
            grpLumiStep.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
