using FeatureMinDimLevel1To10V;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the 1-10V minimum dim level: enabled, light level, and the curve and
    /// dim to off settings when the feature offers them. Values are read once, in the
    /// constructor.
    /// </summary>
    internal class OneToTenVoltSummary : SummaryBase
    {
        #region Data Members

        private const float ROW_HEIGHT = 20F;

        private readonly MinDimLevel1To10VViewModel _viewModel;

        private ZentevikLabel lblEnabled;
        private ZentevikLabel lblEnabledValue;
        private ZentevikLabel lblLightLevel;
        private ZentevikLabel lblLightLevelValue;
        private ZentevikLabel lblCurve;
        private ZentevikLabel lblCurveValue;
        private ZentevikLabel lblDimToOff;
        private ZentevikLabel lblDimToOffValue;
        private ZentevikLabel lblFadeOnTime;
        private ZentevikLabel lblFadeOnTimeValue;
        private ZentevikLabel lblFadeOffTime;
        private ZentevikLabel lblFadeOffTimeValue;
        private TableLayoutPanel tlpOneToTenVolt;
        private ZentevikGroupBox grpOneToTenVolt;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="OneToTenVoltSummary"/> class.
        /// </summary>
        public OneToTenVoltSummary(MinDimLevel1To10VViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpOneToTenVolt.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblEnabledValue.Text = _viewModel.FeatureEnabled
                ? SummaryStrings.Yes
                : SummaryStrings.No;
            lblLightLevelValue.Text = $"{_viewModel.LightLevel.Value} {SummaryStrings.Percent}";

            // Rows of settings the feature does not offer are collapsed, not filled.
            ShowRow(2, _viewModel.HasCurveSelection);
            if (_viewModel.HasCurveSelection)
            {
                lblCurveValue.Text = _viewModel.GetSelectedCurve();
            }

            ShowRow(3, _viewModel.HasDimToOff);
            ShowRow(4, _viewModel.HasDimToOff);
            ShowRow(5, _viewModel.HasDimToOff);
            if (_viewModel.HasDimToOff)
            {
                lblDimToOffValue.Text = _viewModel.EnabledDimToOff.Value
                    ? SummaryStrings.Yes
                    : SummaryStrings.No;
                lblFadeOnTimeValue.Text = _viewModel.GetSelectedFadeOnTime();
                lblFadeOffTimeValue.Text = _viewModel.GetSelectedFadeOffTime();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Row 0 of the table is the top margin, so setting row n is table row n + 1.
        /// </summary>
        private void ShowRow(int row, bool visible)
        {
            tlpOneToTenVolt.RowStyles[row + 1].Height = visible ? ROW_HEIGHT : 0F;
            tlpOneToTenVolt.GetControlFromPosition(0, row + 1).Visible = visible;
            tlpOneToTenVolt.GetControlFromPosition(1, row + 1).Visible = visible;
        }

        private ZentevikLabel NewLabel(string name, int tabIndex, string text = null)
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
            lblEnabled = NewLabel("lblEnabled", 0, "Enabled:");
            lblLightLevel = NewLabel("lblLightLevel", 1, "Min dim level:");
            lblCurve = NewLabel("lblCurve", 2, "Curve:");
            lblDimToOff = NewLabel("lblDimToOff", 3, "Dim to off:");
            lblFadeOnTime = NewLabel("lblFadeOnTime", 4, "Fade on time:");
            lblFadeOffTime = NewLabel("lblFadeOffTime", 5, "Fade off time:");
            lblEnabledValue = NewLabel("lblEnabledValue", 6);
            lblLightLevelValue = NewLabel("lblLightLevelValue", 7);
            lblCurveValue = NewLabel("lblCurveValue", 8);
            lblDimToOffValue = NewLabel("lblDimToOffValue", 9);
            lblFadeOnTimeValue = NewLabel("lblFadeOnTimeValue", 10);
            lblFadeOffTimeValue = NewLabel("lblFadeOffTimeValue", 11);
            tlpOneToTenVolt = new TableLayoutPanel();
            grpOneToTenVolt = new ZentevikGroupBox();
            tlpOneToTenVolt.SuspendLayout();
            grpOneToTenVolt.SuspendLayout();
            SuspendLayout();
            // 
            // tlpOneToTenVolt
            // 
            tlpOneToTenVolt.ColumnCount = 2;
            tlpOneToTenVolt.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            tlpOneToTenVolt.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpOneToTenVolt.Controls.Add(lblEnabled, 0, 1);
            tlpOneToTenVolt.Controls.Add(lblEnabledValue, 1, 1);
            tlpOneToTenVolt.Controls.Add(lblLightLevel, 0, 2);
            tlpOneToTenVolt.Controls.Add(lblLightLevelValue, 1, 2);
            tlpOneToTenVolt.Controls.Add(lblCurve, 0, 3);
            tlpOneToTenVolt.Controls.Add(lblCurveValue, 1, 3);
            tlpOneToTenVolt.Controls.Add(lblDimToOff, 0, 4);
            tlpOneToTenVolt.Controls.Add(lblDimToOffValue, 1, 4);
            tlpOneToTenVolt.Controls.Add(lblFadeOnTime, 0, 5);
            tlpOneToTenVolt.Controls.Add(lblFadeOnTimeValue, 1, 5);
            tlpOneToTenVolt.Controls.Add(lblFadeOffTime, 0, 6);
            tlpOneToTenVolt.Controls.Add(lblFadeOffTimeValue, 1, 6);
            tlpOneToTenVolt.Dock = DockStyle.Fill;
            tlpOneToTenVolt.Name = "tlpOneToTenVolt";
            tlpOneToTenVolt.RowCount = 8;
            tlpOneToTenVolt.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            for (var row = 1; row <= 6; row++)
            {
                tlpOneToTenVolt.RowStyles.Add(new RowStyle(SizeType.Absolute, ROW_HEIGHT));
            }
            tlpOneToTenVolt.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpOneToTenVolt.TabIndex = 0;
            // 
            // grpOneToTenVolt
            // 
            grpOneToTenVolt.Controls.Add(tlpOneToTenVolt);
            grpOneToTenVolt.Dock = DockStyle.Fill;
            grpOneToTenVolt.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpOneToTenVolt.Name = "grpOneToTenVolt";
            grpOneToTenVolt.TabStop = false;
            grpOneToTenVolt.Text = "1-10V";
            grpOneToTenVolt.WidgetStatus = BorderStatus.Default;
            // 
            // OneToTenVoltSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpOneToTenVolt);
            Name = "OneToTenVoltSummary";
            Size = new System.Drawing.Size(258, 151);
            tlpOneToTenVolt.ResumeLayout(false);
            tlpOneToTenVolt.PerformLayout();
            grpOneToTenVolt.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
