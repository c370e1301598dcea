using FeatureUARTControlInterface;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the UART control interface: the number of active channels, the
    /// control protocol, the failure detection timeout and the slave address. Values are read
    /// once, in the constructor.
    /// </summary>
    internal class UARTSummary : SummaryBase
    {
        #region Data Members

        private const float ROW_HEIGHT = 20F;

        private readonly UARTViewModel _viewModel;

        private ZentevikLabel[] lblValues;
        private TableLayoutPanel tlpUart;
        private ZentevikGroupBox grpUart;

        /// <summary>
        /// Captions of the rows, in row order.
        /// </summary>
        private static readonly string[] Captions =
        {
            "Active channels:", "Control protocol:", "Failure detection timeout:", "Slave address:"
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UARTSummary"/> class.
        /// </summary>
        public UARTSummary(UARTViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpUart.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblValues[0].Text = _viewModel.NumberOfActiveChannels.Value.ToString();
            lblValues[1].Text = _viewModel.ControlProtocol.Value.ToString();
            lblValues[2].Text = _viewModel.FailureDetectionTimeout.Value;
            lblValues[3].Text = _viewModel.SlaveAddress.Value;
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
            tlpUart = new TableLayoutPanel();
            grpUart = new ZentevikGroupBox();
            tlpUart.SuspendLayout();
            grpUart.SuspendLayout();
            SuspendLayout();
            // 
            // tlpUart
            // 
            tlpUart.ColumnCount = 2;
            tlpUart.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tlpUart.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpUart.RowCount = Captions.Length + 2;
            tlpUart.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            lblValues = new ZentevikLabel[Captions.Length];
            for (var row = 0; row < Captions.Length; row++)
            {
                lblValues[row] = NewLabel("lblValue" + row, Captions.Length + row);
                tlpUart.Controls.Add(NewLabel("lblCaption" + row, row, Captions[row]), 0, row + 1);
                tlpUart.Controls.Add(lblValues[row], 1, row + 1);
                tlpUart.RowStyles.Add(new RowStyle(SizeType.Absolute, ROW_HEIGHT));
            }
            tlpUart.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpUart.Dock = DockStyle.Fill;
            tlpUart.Name = "tlpUart";
            tlpUart.TabIndex = 0;
            // 
            // grpUart
            // 
            grpUart.Controls.Add(tlpUart);
            grpUart.Dock = DockStyle.Fill;
            grpUart.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpUart.Name = "grpUart";
            grpUart.TabStop = false;
            grpUart.Text = "UART";
            grpUart.WidgetStatus = BorderStatus.Default;
            // 
            // UARTSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpUart);
            Name = "UARTSummary";
            Size = new System.Drawing.Size(258, 211);
            tlpUart.ResumeLayout(false);
            tlpUart.PerformLayout();
            grpUart.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
