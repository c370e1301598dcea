using FeatureTxPower;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the transmit power. The value is read once, in the constructor.
    /// </summary>
    internal class TxPowerSummary : SummaryBase
    {
        #region Data Members

        private const float ROW_HEIGHT = 20F;

        private readonly TxPowerViewModel _viewModel;

        private ZentevikLabel[] lblValues;
        private TableLayoutPanel tlpTxPower;
        private ZentevikGroupBox grpTxPower;

        /// <summary>
        /// Captions of the rows, in row order.
        /// </summary>
        private static readonly string[] Captions =
        {
            "Tx power:"
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TxPowerSummary"/> class.
        /// </summary>
        public TxPowerSummary(TxPowerViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpTxPower.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblValues[0].Text = $"{_viewModel.TxPower.Value} {_viewModel.TxPower.Unit}";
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
            tlpTxPower = new TableLayoutPanel();
            grpTxPower = new ZentevikGroupBox();
            tlpTxPower.SuspendLayout();
            grpTxPower.SuspendLayout();
            SuspendLayout();
            // 
            // tlpTxPower
            // 
            tlpTxPower.ColumnCount = 2;
            tlpTxPower.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tlpTxPower.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpTxPower.RowCount = Captions.Length + 2;
            tlpTxPower.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            lblValues = new ZentevikLabel[Captions.Length];
            for (var row = 0; row < Captions.Length; row++)
            {
                lblValues[row] = NewLabel("lblValue" + row, Captions.Length + row);
                tlpTxPower.Controls.Add(NewLabel("lblCaption" + row, row, Captions[row]), 0, row + 1);
                tlpTxPower.Controls.Add(lblValues[row], 1, row + 1);
                tlpTxPower.RowStyles.Add(new RowStyle(SizeType.Absolute, ROW_HEIGHT));
            }
            tlpTxPower.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpTxPower.Dock = DockStyle.Fill;
            tlpTxPower.Name = "tlpTxPower";
            tlpTxPower.TabIndex = 0;
            // 
            // grpTxPower
            // 
            grpTxPower.Controls.Add(tlpTxPower);
            grpTxPower.Dock = DockStyle.Fill;
            grpTxPower.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpTxPower.Name = "grpTxPower";
            grpTxPower.TabStop = false;
            grpTxPower.Text = "TxPower";
            grpTxPower.WidgetStatus = BorderStatus.Default;
            // 
            // TxPowerSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpTxPower);
            Name = "TxPowerSummary";
            Size = new System.Drawing.Size(258, 211);
            tlpTxPower.ResumeLayout(false);
            tlpTxPower.PerformLayout();
            grpTxPower.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
