using FeatureDali207DC;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of Dali207DC. The values are read once, in the constructor.
    /// </summary>
    internal class Dali207DCSummary : SummaryBase
    {
        #region Data Members

        private readonly Dali207DCViewModel _viewModel;

        private ZentevikLabel lblFastFadeTime;
        private ZentevikLabel lblFastFadeTimeValue;
        private ZentevikLabel lblDimmingCurve;
        private ZentevikLabel lblDimmingCurveValue;
        private ZentevikLabel lblFastFadeTime2;
        private ZentevikLabel lblFastFadeTime2Value;
        private ZentevikLabel lblDimmingCurve2;
        private ZentevikLabel lblDimmingCurve2Value;
        private TableLayoutPanel tlpDali207DC;
        private ZentevikGroupBox grpDali207DC;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Dali207DCSummary"/> class.
        /// </summary>
        public Dali207DCSummary(Dali207DCViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpDali207DC.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblFastFadeTime.Text = $"{_viewModel.FastFadeTime.ReadableName}:";
            lblFastFadeTimeValue.Text = $"{_viewModel.FastFadeTime.Value} {_viewModel.FastFadeTime.Unit}";
            lblDimmingCurve.Text = $"{_viewModel.DimmingCurve.ReadableName}:";
            lblDimmingCurveValue.Text = $"{_viewModel.DimmingCurve.Value} {_viewModel.DimmingCurve.Unit}";
            lblFastFadeTime2.Text = $"{_viewModel.FastFadeTime2.ReadableName}:";
            lblFastFadeTime2Value.Text = $"{_viewModel.FastFadeTime2.Value} {_viewModel.FastFadeTime2.Unit}";
            lblDimmingCurve2.Text = $"{_viewModel.DimmingCurve2.ReadableName}:";
            lblDimmingCurve2Value.Text = $"{_viewModel.DimmingCurve2.Value} {_viewModel.DimmingCurve2.Unit}";
        }

        #endregion

        #region Private Methods

        private ZentevikLabel NewLabel(string name, int tabIndex)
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
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft
            };
        }

        private void InitializeComponent()
        {
            lblFastFadeTime = NewLabel("lblFastFadeTime", 0);
            lblFastFadeTimeValue = NewLabel("lblFastFadeTimeValue", 1);
            lblDimmingCurve = NewLabel("lblDimmingCurve", 2);
            lblDimmingCurveValue = NewLabel("lblDimmingCurveValue", 3);
            lblFastFadeTime2 = NewLabel("lblFastFadeTime2", 4);
            lblFastFadeTime2Value = NewLabel("lblFastFadeTime2Value", 5);
            lblDimmingCurve2 = NewLabel("lblDimmingCurve2", 6);
            lblDimmingCurve2Value = NewLabel("lblDimmingCurve2Value", 7);
            tlpDali207DC = new TableLayoutPanel();
            grpDali207DC = new ZentevikGroupBox();
            tlpDali207DC.SuspendLayout();
            grpDali207DC.SuspendLayout();
            SuspendLayout();
            // 
            // tlpDali207DC
            // 
            tlpDali207DC.ColumnCount = 2;
            tlpDali207DC.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            tlpDali207DC.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpDali207DC.Controls.Add(lblFastFadeTime, 0, 1);
            tlpDali207DC.Controls.Add(lblFastFadeTimeValue, 1, 1);
            tlpDali207DC.Controls.Add(lblDimmingCurve, 0, 2);
            tlpDali207DC.Controls.Add(lblDimmingCurveValue, 1, 2);
            tlpDali207DC.Controls.Add(lblFastFadeTime2, 0, 3);
            tlpDali207DC.Controls.Add(lblFastFadeTime2Value, 1, 3);
            tlpDali207DC.Controls.Add(lblDimmingCurve2, 0, 4);
            tlpDali207DC.Controls.Add(lblDimmingCurve2Value, 1, 4);
            tlpDali207DC.Dock = DockStyle.Fill;
            tlpDali207DC.Name = "tlpDali207DC";
            tlpDali207DC.RowCount = 6;
            tlpDali207DC.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            tlpDali207DC.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpDali207DC.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpDali207DC.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpDali207DC.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpDali207DC.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpDali207DC.TabIndex = 0;
            // 
            // grpDali207DC
            // 
            grpDali207DC.Controls.Add(tlpDali207DC);
            grpDali207DC.Dock = DockStyle.Fill;
            grpDali207DC.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpDali207DC.Name = "grpDali207DC";
            grpDali207DC.TabStop = false;
            grpDali207DC.Text = "Dali207DC";
            grpDali207DC.WidgetStatus = BorderStatus.Default;
            // 
            // Dali207DCSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpDali207DC);
            Name = "Dali207DCSummary";
            Size = new System.Drawing.Size(258, 111);
            tlpDali207DC.ResumeLayout(false);
            tlpDali207DC.PerformLayout();
            grpDali207DC.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
