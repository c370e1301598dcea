using FeatureMinDimLevel;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the minimum dim level: whether the feature is enabled and its level.
    /// Values are read once, in the constructor.
    /// </summary>
    internal class MinDimLevelSummary : SummaryBase
    {
        #region Data Members

        private readonly MinDimLevelViewModel _viewModel;

        private ZentevikLabel lblEnabled;
        private ZentevikLabel lblEnabledValue;
        private ZentevikLabel lblMinDimLevel;
        private ZentevikLabel lblMinDimLevelValue;
        private TableLayoutPanel tlpMinDimLevel;
        private ZentevikGroupBox grpMinDimLevel;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MinDimLevelSummary"/> class.
        /// </summary>
        public MinDimLevelSummary(MinDimLevelViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpMinDimLevel.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblEnabledValue.Text = _viewModel.FeatureEnabled
                ? SummaryStrings.Yes
                : SummaryStrings.No;
            lblMinDimLevel.Text = $"{_viewModel.MinDimLevelValue.ReadableName}:";
            lblMinDimLevelValue.Text = $"{_viewModel.MinDimLevelValue.Value} {SummaryStrings.Percent}";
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
            lblEnabled.Text = "Enabled:";
            lblMinDimLevel = NewLabel("lblMinDimLevel", 1);
            lblEnabledValue = NewLabel("lblEnabledValue", 2);
            lblMinDimLevelValue = NewLabel("lblMinDimLevelValue", 3);
            tlpMinDimLevel = new TableLayoutPanel();
            grpMinDimLevel = new ZentevikGroupBox();
            tlpMinDimLevel.SuspendLayout();
            grpMinDimLevel.SuspendLayout();
            SuspendLayout();
            // 
            // tlpMinDimLevel
            // 
            tlpMinDimLevel.ColumnCount = 2;
            tlpMinDimLevel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            tlpMinDimLevel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpMinDimLevel.Controls.Add(lblEnabled, 0, 1);
            tlpMinDimLevel.Controls.Add(lblEnabledValue, 1, 1);
            tlpMinDimLevel.Controls.Add(lblMinDimLevel, 0, 2);
            tlpMinDimLevel.Controls.Add(lblMinDimLevelValue, 1, 2);
            tlpMinDimLevel.Dock = DockStyle.Fill;
            tlpMinDimLevel.Name = "tlpMinDimLevel";
            tlpMinDimLevel.RowCount = 4;
            tlpMinDimLevel.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            tlpMinDimLevel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpMinDimLevel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpMinDimLevel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpMinDimLevel.TabIndex = 0;
            // 
            // grpMinDimLevel
            // 
            grpMinDimLevel.Controls.Add(tlpMinDimLevel);
            grpMinDimLevel.Dock = DockStyle.Fill;
            grpMinDimLevel.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpMinDimLevel.Name = "grpMinDimLevel";
            grpMinDimLevel.TabStop = false;
            grpMinDimLevel.Text = "Min dim level";
            grpMinDimLevel.WidgetStatus = BorderStatus.Default;
            // 
            // MinDimLevelSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpMinDimLevel);
            Name = "MinDimLevelSummary";
            Size = new System.Drawing.Size(258, 71);
            tlpMinDimLevel.ResumeLayout(false);
            tlpMinDimLevel.PerformLayout();
            grpMinDimLevel.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
