using FeatureGenerics.ViewModel;
using FeatureTouchAndDim;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of touch and dim: enabled, brown-out level, last known level and ignore
    /// toggle limits, and the tunable white rows when the driver has them. Values are read once, in
    /// the constructor.
    /// </summary>
    internal class TouchAndDimSummary : SummaryBase
    {
        #region Data Members

        private const float ROW_HEIGHT = 20F;

        private readonly TouchAndDimViewModel _viewModel;

        private ZentevikLabel[] lblValues;
        private TableLayoutPanel tlpTouchAndDim;
        private ZentevikGroupBox grpTouchAndDim;

        /// <summary>
        /// Captions of the rows, in row order.
        /// </summary>
        private static readonly string[] Captions = 
        {
            "Enabled:", "Brown-out level:", "Last known level:", "Ignore toggle limits:",
            "Tunable white enabled:", "Power-on CCT:"
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TouchAndDimSummary"/> class.
        /// </summary>
        public TouchAndDimSummary(TouchAndDimViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpTouchAndDim.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblValues[0].Text = YesNo(_viewModel.FeatureEnabled);
            lblValues[1].Text = WithUnit(_viewModel.BrownOutLevel);
            lblValues[2].Text = YesNo(_viewModel.UseLastKnownLevel.Value);

            ShowRow(3, _viewModel.HasIgnoreToggleLimits);
            lblValues[3].Text = YesNo(_viewModel.IgnoreToggleLimits.Value);

            // Rows of settings the driver does not offer are collapsed.
            ShowRow(4, _viewModel.HasTWEnabled);
            ShowRow(5, _viewModel.HasTWEnabled);
            lblValues[4].Text = YesNo(_viewModel.TouchAndDimTWEnabled.Value);
            lblValues[5].Text = WithUnit(_viewModel.PowerOnCCT);
        }

        #endregion

        #region Private Methods

        private static string YesNo(bool value)
        {
            return value ? SummaryStrings.Yes : SummaryStrings.No;
        }

        private static string WithUnit(Parameter<int> parameter)
        {
            return $"{parameter.Value} {parameter.Unit}";
        }

        /// <summary>
        /// Row 0 of the table is the top margin, so caption row n is table row n + 1.
        /// </summary>
        private void ShowRow(int row, bool visible)
        {
            tlpTouchAndDim.RowStyles[row + 1].Height = visible ? ROW_HEIGHT : 0F;
            tlpTouchAndDim.GetControlFromPosition(0, row + 1).Visible = visible;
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
            tlpTouchAndDim = new TableLayoutPanel();
            grpTouchAndDim = new ZentevikGroupBox();
            tlpTouchAndDim.SuspendLayout();
            grpTouchAndDim.SuspendLayout();
            SuspendLayout();
            // 
            // tlpTouchAndDim
            // 
            tlpTouchAndDim.ColumnCount = 2;
            tlpTouchAndDim.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
            tlpTouchAndDim.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpTouchAndDim.RowCount = Captions.Length + 2;
            tlpTouchAndDim.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            lblValues = new ZentevikLabel[Captions.Length];
            for (var row = 0; row < Captions.Length; row++)
            {
                lblValues[row] = NewLabel("lblValue" + row, Captions.Length + row);
                tlpTouchAndDim.Controls.Add(NewLabel("lblCaption" + row, row, Captions[row]), 0, row + 1);
                tlpTouchAndDim.Controls.Add(lblValues[row], 1, row + 1);
                tlpTouchAndDim.RowStyles.Add(new RowStyle(SizeType.Absolute, ROW_HEIGHT));
            }
            tlpTouchAndDim.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpTouchAndDim.Dock = DockStyle.Fill;
            tlpTouchAndDim.Name = "tlpTouchAndDim";
            tlpTouchAndDim.TabIndex = 0;
            // 
            // grpTouchAndDim
            // 
            grpTouchAndDim.Controls.Add(tlpTouchAndDim);
            grpTouchAndDim.Dock = DockStyle.Fill;
            grpTouchAndDim.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpTouchAndDim.Name = "grpTouchAndDim";
            grpTouchAndDim.TabStop = false;
            grpTouchAndDim.Text = "Touch and dim";
            grpTouchAndDim.WidgetStatus = BorderStatus.Default;
            // 
            // TouchAndDimSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpTouchAndDim);
            Name = "TouchAndDimSummary";
            Size = new System.Drawing.Size(258, 151);
            tlpTouchAndDim.ResumeLayout(false);
            tlpTouchAndDim.PerformLayout();
            grpTouchAndDim.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
