using FeatureSrBridgeRelaySwitchedOutput;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the SR bridge relay switched output: enabled and the relay behaviour,
    /// shown by its name where the behaviour is a known one. Values are read once, in the
    /// constructor.
    /// </summary>
    internal class SrBridgeRelaySwitchedOutputSummary : SummaryBase
    {
        #region Data Members

        private const float ROW_HEIGHT = 20F;

        private readonly SrBridgeRelaySwitchedOutputViewModel _viewModel;

        private ZentevikLabel[] lblValues;
        private TableLayoutPanel tlpRelay;
        private ZentevikGroupBox grpRelay;

        /// <summary>
        /// Captions of the rows, in row order.
        /// </summary>
        private static readonly string[] Captions = { "Enabled:", "Relay behavior:" };

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SrBridgeRelaySwitchedOutputSummary"/> class.
        /// </summary>
        public SrBridgeRelaySwitchedOutputSummary(SrBridgeRelaySwitchedOutputViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpRelay.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblValues[0].Text = _viewModel.FeatureEnabled ? SummaryStrings.Yes : SummaryStrings.No;
            string behavior;
            lblValues[1].Text = SrBridgeRelaySwitchedOutputViewModelDefaults.RelayBehavior.TryGetValue(_viewModel.RelayBehavior.Value, out behavior)
                ? behavior
                : _viewModel.RelayBehavior.Value.ToString();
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
            tlpRelay = new TableLayoutPanel();
            grpRelay = new ZentevikGroupBox();
            tlpRelay.SuspendLayout();
            grpRelay.SuspendLayout();
            SuspendLayout();
            // 
            // tlpRelay
            // 
            tlpRelay.ColumnCount = 2;
            tlpRelay.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
            tlpRelay.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpRelay.RowCount = Captions.Length + 2;
            tlpRelay.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            lblValues = new ZentevikLabel[Captions.Length];
            for (var row = 0; row < Captions.Length; row++)
            {
                lblValues[row] = NewLabel("lblValue" + row, Captions.Length + row);
                tlpRelay.Controls.Add(NewLabel("lblCaption" + row, row, Captions[row]), 0, row + 1);
                tlpRelay.Controls.Add(lblValues[row], 1, row + 1);
                tlpRelay.RowStyles.Add(new RowStyle(SizeType.Absolute, ROW_HEIGHT));
            }
            tlpRelay.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpRelay.Dock = DockStyle.Fill;
            tlpRelay.Name = "tlpRelay";
            tlpRelay.TabIndex = 0;
            // 
            // grpRelay
            // 
            grpRelay.Controls.Add(tlpRelay);
            grpRelay.Dock = DockStyle.Fill;
            grpRelay.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpRelay.Name = "grpRelay";
            grpRelay.TabStop = false;
            grpRelay.Text = "Relay switched output";
            grpRelay.WidgetStatus = BorderStatus.Default;
            // 
            // SrBridgeRelaySwitchedOutputSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpRelay);
            Name = "SrBridgeRelaySwitchedOutputSummary";
            Size = new System.Drawing.Size(258, 91);
            tlpRelay.ResumeLayout(false);
            tlpRelay.PerformLayout();
            grpRelay.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
