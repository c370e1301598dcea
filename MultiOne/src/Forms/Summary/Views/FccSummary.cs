using FeatureFcc;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of Fcc. The values are read once, in the constructor.
    /// </summary>
    internal class FccSummary : SummaryBase
    {
        #region Data Members

        private readonly FccViewModel _viewModel;

        private ZentevikLabel lblTestId;
        private ZentevikLabel lblTestIdValue;
        private ZentevikLabel lblZigBeeChannel;
        private ZentevikLabel lblZigBeeChannelValue;
        private ZentevikLabel lblTxPower;
        private ZentevikLabel lblTxPowerValue;
        private ZentevikLabel lblLightLevel;
        private ZentevikLabel lblLightLevelValue;
        private TableLayoutPanel tlpFcc;
        private ZentevikGroupBox grpFcc;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FccSummary"/> class.
        /// </summary>
        public FccSummary(FccViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpFcc.Text = SummaryStrings.FccHeader;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblTestId.Text = SummaryStrings.FccTestIdLabel;
            lblTestIdValue.Text = TestIdText();
            lblZigBeeChannel.Text = SummaryStrings.FccZigBeeChannelLabel;
            lblZigBeeChannelValue.Text = $"{_viewModel.ZigBeeChannel.Value}";
            lblTxPower.Text = SummaryStrings.FccTxPowerLabel;
            lblTxPowerValue.Text = $"{_viewModel.TxPower.Value} {_viewModel.TxPower.Unit}";
            lblLightLevel.Text = SummaryStrings.FccLightLevelLabel;
            lblLightLevelValue.Text = $"{_viewModel.LightLevel.Value} {_viewModel.LightLevel.Unit}";
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The name of the test id; FccUnknownTestId for an id the test list does not hold.
        /// </summary>
        private string TestIdText()
        {
            return FccViewModelDefaults.FccTestIds.TryGetValue(_viewModel.TestId.Value, out string text) ? text : SummaryStrings.FccUnknownTestId;
        }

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
            lblTestId = NewLabel("lblTestId", 0);
            lblTestIdValue = NewLabel("lblTestIdValue", 1);
            lblZigBeeChannel = NewLabel("lblZigBeeChannel", 2);
            lblZigBeeChannelValue = NewLabel("lblZigBeeChannelValue", 3);
            lblTxPower = NewLabel("lblTxPower", 4);
            lblTxPowerValue = NewLabel("lblTxPowerValue", 5);
            lblLightLevel = NewLabel("lblLightLevel", 6);
            lblLightLevelValue = NewLabel("lblLightLevelValue", 7);
            tlpFcc = new TableLayoutPanel();
            grpFcc = new ZentevikGroupBox();
            tlpFcc.SuspendLayout();
            grpFcc.SuspendLayout();
            SuspendLayout();
            // 
            // tlpFcc
            // 
            tlpFcc.ColumnCount = 2;
            tlpFcc.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            tlpFcc.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpFcc.Controls.Add(lblTestId, 0, 1);
            tlpFcc.Controls.Add(lblTestIdValue, 1, 1);
            tlpFcc.Controls.Add(lblZigBeeChannel, 0, 2);
            tlpFcc.Controls.Add(lblZigBeeChannelValue, 1, 2);
            tlpFcc.Controls.Add(lblTxPower, 0, 3);
            tlpFcc.Controls.Add(lblTxPowerValue, 1, 3);
            tlpFcc.Controls.Add(lblLightLevel, 0, 4);
            tlpFcc.Controls.Add(lblLightLevelValue, 1, 4);
            tlpFcc.Dock = DockStyle.Fill;
            tlpFcc.Name = "tlpFcc";
            tlpFcc.RowCount = 6;
            tlpFcc.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            tlpFcc.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpFcc.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpFcc.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpFcc.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpFcc.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpFcc.TabIndex = 0;
            // 
            // grpFcc
            // 
            grpFcc.Controls.Add(tlpFcc);
            grpFcc.Dock = DockStyle.Fill;
            grpFcc.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpFcc.Name = "grpFcc";
            grpFcc.TabStop = false;
            grpFcc.Text = "Fcc";
            grpFcc.WidgetStatus = BorderStatus.Default;
            // 
            // FccSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpFcc);
            Name = "FccSummary";
            Size = new System.Drawing.Size(258, 111);
            tlpFcc.ResumeLayout(false);
            tlpFcc.PerformLayout();
            grpFcc.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
