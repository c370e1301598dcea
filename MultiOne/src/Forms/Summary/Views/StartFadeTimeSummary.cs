using FeatureStartFadeUpTime;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the start-up fade time: enabled and the fade time with its unit. The
    /// values are read once, in the constructor.
    /// </summary>
    internal class StartFadeTimeSummary : SummaryBase
    {
        #region Data Members

        private readonly AdjustableStartupTimeViewModel _viewModel;

        private ZentevikLabel lblEnabled;
        private ZentevikLabel lblEnabledValue;
        private ZentevikLabel lblFadeTime;
        private ZentevikLabel lblFadeTimeValue;
        private TableLayoutPanel tlpStartFadeTime;
        private ZentevikGroupBox grpStartFadeTime;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="StartFadeTimeSummary"/> class.
        /// </summary>
        public StartFadeTimeSummary(AdjustableStartupTimeViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpStartFadeTime.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblEnabled.Text = "Enabled:";
            lblEnabledValue.Text = _viewModel.FeatureEnabled ? SummaryStrings.Yes : SummaryStrings.No;
            lblFadeTime.Text = _viewModel.AstValue.ReadableName + ":";
            lblFadeTimeValue.Text = $"{_viewModel.AstValue.Value} {_viewModel.AstValue.Unit}";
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
            lblEnabled = NewLabel("lblEnabled", 0);
            lblEnabledValue = NewLabel("lblEnabledValue", 1);
            lblFadeTime = NewLabel("lblFadeTime", 2);
            lblFadeTimeValue = NewLabel("lblFadeTimeValue", 3);
            tlpStartFadeTime = new TableLayoutPanel();
            grpStartFadeTime = new ZentevikGroupBox();
            tlpStartFadeTime.SuspendLayout();
            grpStartFadeTime.SuspendLayout();
            SuspendLayout();
            // 
            // tlpStartFadeTime
            // 
            tlpStartFadeTime.ColumnCount = 2;
            tlpStartFadeTime.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            tlpStartFadeTime.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpStartFadeTime.Controls.Add(lblEnabled, 0, 1);
            tlpStartFadeTime.Controls.Add(lblEnabledValue, 1, 1);
            tlpStartFadeTime.Controls.Add(lblFadeTime, 0, 2);
            tlpStartFadeTime.Controls.Add(lblFadeTimeValue, 1, 2);
            tlpStartFadeTime.Dock = DockStyle.Fill;
            tlpStartFadeTime.Name = "tlpStartFadeTime";
            tlpStartFadeTime.RowCount = 4;
            tlpStartFadeTime.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            tlpStartFadeTime.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpStartFadeTime.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpStartFadeTime.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpStartFadeTime.TabIndex = 0;
            // 
            // grpStartFadeTime
            // 
            grpStartFadeTime.Controls.Add(tlpStartFadeTime);
            grpStartFadeTime.Dock = DockStyle.Fill;
            grpStartFadeTime.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpStartFadeTime.Name = "grpStartFadeTime";
            grpStartFadeTime.TabStop = false;
            grpStartFadeTime.Text = "Start fade time";
            grpStartFadeTime.WidgetStatus = BorderStatus.Default;
            // 
            // StartFadeTimeSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpStartFadeTime);
            Name = "StartFadeTimeSummary";
            Size = new System.Drawing.Size(258, 71);
            tlpStartFadeTime.ResumeLayout(false);
            tlpStartFadeTime.PerformLayout();
            grpStartFadeTime.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
