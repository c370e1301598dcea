using FeatureAuxPowerSupply;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the auxiliary power supply: whether it is enabled and the chosen supply
    /// voltage. Values are read once, in the constructor.
    /// </summary>
    internal class AuxPowerSupplySummary : SummaryBase
    {
        #region Data Members

        private readonly AuxPowerSupplyViewModel _viewModel;

        private ZentevikLabel lblEnabledValue;
        private ZentevikLabel lblVoltageValue;
        private TableLayoutPanel tlpAuxPowerSupply;
        private ZentevikGroupBox grpAuxPowerSupply;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AuxPowerSupplySummary"/> class.
        /// </summary>
        public AuxPowerSupplySummary(AuxPowerSupplyViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;
            ViewType = SummaryViewType.RowLayout;

            grpAuxPowerSupply.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblEnabledValue.Text = _viewModel.FeatureEnabled ? SummaryStrings.Yes : SummaryStrings.No;

            // The voltage is stored as its key in the voltage list; a key the list lacks shows as
            // the raw value.
            string voltage;
            lblVoltageValue.Text = _viewModel.AuxSupplyVoltageList.TryGetValue(_viewModel.AuxSupplyVoltage.Value, out voltage)
                ? voltage
                : _viewModel.AuxSupplyVoltage.Value.ToString();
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
            lblEnabledValue = NewLabel("lblEnabledValue", 1);
            lblVoltageValue = NewLabel("lblVoltageValue", 3);
            tlpAuxPowerSupply = new TableLayoutPanel();
            grpAuxPowerSupply = new ZentevikGroupBox();
            tlpAuxPowerSupply.SuspendLayout();
            grpAuxPowerSupply.SuspendLayout();
            SuspendLayout();
            // 
            // tlpAuxPowerSupply
            // 
            tlpAuxPowerSupply.ColumnCount = 2;
            tlpAuxPowerSupply.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140F));
            tlpAuxPowerSupply.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpAuxPowerSupply.Controls.Add(NewLabel("lblEnabled", 0, SummaryStrings.EnabledAndSemiColumn), 0, 0);
            tlpAuxPowerSupply.Controls.Add(lblEnabledValue, 1, 0);
            tlpAuxPowerSupply.Controls.Add(NewLabel("lblVoltage", 2, "Aux supply voltage:"), 0, 1);
            tlpAuxPowerSupply.Controls.Add(lblVoltageValue, 1, 1);
            tlpAuxPowerSupply.Dock = DockStyle.Fill;
            tlpAuxPowerSupply.Name = "tlpAuxPowerSupply";
            tlpAuxPowerSupply.RowCount = 3;
            tlpAuxPowerSupply.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpAuxPowerSupply.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpAuxPowerSupply.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpAuxPowerSupply.TabIndex = 0;
            // 
            // grpAuxPowerSupply
            // 
            grpAuxPowerSupply.Controls.Add(tlpAuxPowerSupply);
            grpAuxPowerSupply.Dock = DockStyle.Fill;
            grpAuxPowerSupply.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpAuxPowerSupply.Name = "grpAuxPowerSupply";
            grpAuxPowerSupply.TabStop = false;
            grpAuxPowerSupply.Text = "Aux power supply";
            grpAuxPowerSupply.WidgetStatus = BorderStatus.Default;
            // 
            // AuxPowerSupplySummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpAuxPowerSupply);
            Name = "AuxPowerSupplySummary";
            Size = new System.Drawing.Size(276, 70);
            tlpAuxPowerSupply.ResumeLayout(false);
            tlpAuxPowerSupply.PerformLayout();
            grpAuxPowerSupply.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
