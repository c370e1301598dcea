using FeatureFenraraIndoor;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of FENRARA indoor: enabled, LED light engines, NTC and the schedule
    /// values. Values are read once, in the constructor.
    /// </summary>
    internal class FenraraIndoorSummary : SummaryBase
    {
        #region Data Members

        private const float ROW_HEIGHT = 20F;

        private readonly FENRARAIndoorViewModel _viewModel;

        private ZentevikLabel[] lblValues;
        private TableLayoutPanel tlpFenraraIndoor;
        private ZentevikGroupBox grpFenraraIndoor;

        /// <summary>
        /// Captions of the rows, in row order.
        /// </summary>
        private static readonly string[] Captions =
        {
            "Enabled:", "LED light engines:", "NTC:", "Start dim:", "Stop dim:", "Turn off:", "Dim level:"
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FenraraIndoorSummary"/> class.
        /// </summary>
        public FenraraIndoorSummary(FENRARAIndoorViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpFenraraIndoor.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblValues[0].Text = YesNo(_viewModel.FeatureEnabled);
            lblValues[1].Text = YesNo(_viewModel.LightEnginesEnabled.Value);
            lblValues[2].Text = _viewModel.GetDisplayableSelectedResistanceName();
            lblValues[3].Text = WithUnit(_viewModel.Schedule.RStartDim);
            lblValues[4].Text = WithUnit(_viewModel.Schedule.RStopDim);
            lblValues[5].Text = WithUnit(_viewModel.Schedule.RTurnOff);
            lblValues[6].Text = WithUnit(_viewModel.Schedule.DimLevel);
        }

        private static string YesNo(bool value)
        {
            return value ? SummaryStrings.Yes : SummaryStrings.No;
        }

        private static string WithUnit(FeatureGenerics.ViewModel.Parameter<int> parameter)
        {
            return $"{parameter.Value} {parameter.Unit}";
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
            tlpFenraraIndoor = new TableLayoutPanel();
            grpFenraraIndoor = new ZentevikGroupBox();
            tlpFenraraIndoor.SuspendLayout();
            grpFenraraIndoor.SuspendLayout();
            SuspendLayout();
            // 
            // tlpFenraraIndoor
            // 
            tlpFenraraIndoor.ColumnCount = 2;
            tlpFenraraIndoor.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tlpFenraraIndoor.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpFenraraIndoor.RowCount = Captions.Length + 2;
            tlpFenraraIndoor.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            lblValues = new ZentevikLabel[Captions.Length];
            for (var row = 0; row < Captions.Length; row++)
            {
                lblValues[row] = NewLabel("lblValue" + row, Captions.Length + row);
                tlpFenraraIndoor.Controls.Add(NewLabel("lblCaption" + row, row, Captions[row]), 0, row + 1);
                tlpFenraraIndoor.Controls.Add(lblValues[row], 1, row + 1);
                tlpFenraraIndoor.RowStyles.Add(new RowStyle(SizeType.Absolute, ROW_HEIGHT));
            }
            tlpFenraraIndoor.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpFenraraIndoor.Dock = DockStyle.Fill;
            tlpFenraraIndoor.Name = "tlpFenraraIndoor";
            tlpFenraraIndoor.TabIndex = 0;
            // 
            // grpFenraraIndoor
            // 
            grpFenraraIndoor.Controls.Add(tlpFenraraIndoor);
            grpFenraraIndoor.Dock = DockStyle.Fill;
            grpFenraraIndoor.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpFenraraIndoor.Name = "grpFenraraIndoor";
            grpFenraraIndoor.TabStop = false;
            grpFenraraIndoor.Text = "FENRARA indoor";
            grpFenraraIndoor.WidgetStatus = BorderStatus.Default;
            // 
            // FenraraIndoorSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpFenraraIndoor);
            Name = "FenraraIndoorSummary";
            Size = new System.Drawing.Size(258, 171);
            tlpFenraraIndoor.ResumeLayout(false);
            tlpFenraraIndoor.PerformLayout();
            grpFenraraIndoor.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
