using FeatureFenraraIndoor.Outdoor;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of FENRARA outdoor: enabled, the selected resistance and the schedule
    /// values. Values are read once, in the constructor.
    /// </summary>
    internal class FenraraOutdoorSummary : SummaryBase
    {
        #region Data Members

        private const float ROW_HEIGHT = 20F;

        private readonly FENRARAOutdoorViewModel _viewModel;

        private ZentevikLabel[] lblValues;
        private TableLayoutPanel tlpFenraraOutdoor;
        private ZentevikGroupBox grpFenraraOutdoor;

        /// <summary>
        /// Captions of the rows, in row order.
        /// </summary>
        private static readonly string[] Captions =
        {
            "Enabled:", "Resistance:", "Start dim:", "Stop dim:", "Dim level:"
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FenraraOutdoorSummary"/> class.
        /// </summary>
        public FenraraOutdoorSummary(FENRARAOutdoorViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpFenraraOutdoor.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblValues[0].Text = _viewModel.FeatureEnabled ? SummaryStrings.Yes : SummaryStrings.No;
            lblValues[1].Text = _viewModel.GetDisplayableSelectedResistanceName();
            lblValues[2].Text = WithUnit(_viewModel.Schedule.TempStartDim);
            lblValues[3].Text = WithUnit(_viewModel.Schedule.TempStopDim);
            lblValues[4].Text = WithUnit(_viewModel.Schedule.DimLevel);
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
            tlpFenraraOutdoor = new TableLayoutPanel();
            grpFenraraOutdoor = new ZentevikGroupBox();
            tlpFenraraOutdoor.SuspendLayout();
            grpFenraraOutdoor.SuspendLayout();
            SuspendLayout();
            // 
            // tlpFenraraOutdoor
            // 
            tlpFenraraOutdoor.ColumnCount = 2;
            tlpFenraraOutdoor.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tlpFenraraOutdoor.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpFenraraOutdoor.RowCount = Captions.Length + 2;
            tlpFenraraOutdoor.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            lblValues = new ZentevikLabel[Captions.Length];
            for (var row = 0; row < Captions.Length; row++)
            {
                lblValues[row] = NewLabel("lblValue" + row, Captions.Length + row);
                tlpFenraraOutdoor.Controls.Add(NewLabel("lblCaption" + row, row, Captions[row]), 0, row + 1);
                tlpFenraraOutdoor.Controls.Add(lblValues[row], 1, row + 1);
                tlpFenraraOutdoor.RowStyles.Add(new RowStyle(SizeType.Absolute, ROW_HEIGHT));
            }
            tlpFenraraOutdoor.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpFenraraOutdoor.Dock = DockStyle.Fill;
            tlpFenraraOutdoor.Name = "tlpFenraraOutdoor";
            tlpFenraraOutdoor.TabIndex = 0;
            // 
            // grpFenraraOutdoor
            // 
            grpFenraraOutdoor.Controls.Add(tlpFenraraOutdoor);
            grpFenraraOutdoor.Dock = DockStyle.Fill;
            grpFenraraOutdoor.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpFenraraOutdoor.Name = "grpFenraraOutdoor";
            grpFenraraOutdoor.TabStop = false;
            grpFenraraOutdoor.Text = "FENRARA outdoor";
            grpFenraraOutdoor.WidgetStatus = BorderStatus.Default;
            // 
            // FenraraOutdoorSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpFenraraOutdoor);
            Name = "FenraraOutdoorSummary";
            Size = new System.Drawing.Size(258, 131);
            tlpFenraraOutdoor.ResumeLayout(false);
            tlpFenraraOutdoor.PerformLayout();
            grpFenraraOutdoor.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
