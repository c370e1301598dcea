using FeatureDaliPowerSupply;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the DALI power supply: whether it is enabled. The value is read once,
    /// in the constructor.
    /// </summary>
    internal class DaliPowerSupplySummary : SummaryBase
    {
        #region Data Members

        private readonly DaliPowerSupplyViewModel _viewModel;

        private ZentevikLabel lblEnabled;
        private ZentevikLabel lblEnabledValue;
        private TableLayoutPanel tlpDaliPowerSupply;
        private ZentevikGroupBox grpDaliPowerSupply;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DaliPowerSupplySummary"/> class.
        /// </summary>
        public DaliPowerSupplySummary(DaliPowerSupplyViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpDaliPowerSupply.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblEnabledValue.Text = _viewModel.FeatureEnabled
                ? SummaryStrings.Yes
                : SummaryStrings.No;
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
            lblEnabledValue = NewLabel("lblEnabledValue", 1);
            tlpDaliPowerSupply = new TableLayoutPanel();
            grpDaliPowerSupply = new ZentevikGroupBox();
            tlpDaliPowerSupply.SuspendLayout();
            grpDaliPowerSupply.SuspendLayout();
            SuspendLayout();
            // 
            // tlpDaliPowerSupply
            // 
            tlpDaliPowerSupply.ColumnCount = 2;
            tlpDaliPowerSupply.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            tlpDaliPowerSupply.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpDaliPowerSupply.Controls.Add(lblEnabled, 0, 1);
            tlpDaliPowerSupply.Controls.Add(lblEnabledValue, 1, 1);
            tlpDaliPowerSupply.Dock = DockStyle.Fill;
            tlpDaliPowerSupply.Name = "tlpDaliPowerSupply";
            tlpDaliPowerSupply.RowCount = 3;
            tlpDaliPowerSupply.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            tlpDaliPowerSupply.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpDaliPowerSupply.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpDaliPowerSupply.TabIndex = 0;
            // 
            // grpDaliPowerSupply
            // 
            grpDaliPowerSupply.Controls.Add(tlpDaliPowerSupply);
            grpDaliPowerSupply.Dock = DockStyle.Fill;
            grpDaliPowerSupply.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpDaliPowerSupply.Name = "grpDaliPowerSupply";
            grpDaliPowerSupply.TabStop = false;
            grpDaliPowerSupply.Text = "DALI power supply";
            grpDaliPowerSupply.WidgetStatus = BorderStatus.Default;
            // 
            // DaliPowerSupplySummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpDaliPowerSupply);
            Name = "DaliPowerSupplySummary";
            Size = new System.Drawing.Size(258, 51);
            tlpDaliPowerSupply.ResumeLayout(false);
            tlpDaliPowerSupply.PerformLayout();
            grpDaliPowerSupply.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
