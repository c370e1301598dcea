using FeatureSrPowerSupply;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the SR power supply: enabled and the four options, each row shown only
    /// when the driver has that option. Values are read once, in the constructor.
    /// </summary>
    internal class SrPowerSupplySummary : SummaryBase
    {
        #region Data Members

        private const float ROW_HEIGHT = 20F;

        private readonly SrPowerSupplyViewModel _viewModel;

        private ZentevikLabel[] lblValues;
        private TableLayoutPanel tlpSrPowerSupply;
        private ZentevikGroupBox grpSrPowerSupply;

        /// <summary>
        /// Captions of the rows, in row order.
        /// </summary>
        private static readonly string[] Captions =
        {
            "Enabled:", "Current select:", "Auto disable:", "Heartbeat:", "Last gasp:"
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SrPowerSupplySummary"/> class.
        /// </summary>
        public SrPowerSupplySummary(SrPowerSupplyViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpSrPowerSupply.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblValues[0].Text = YesNo(_viewModel.FeatureEnabled);

            // Rows of options the driver does not have are collapsed.
            ShowRow(1, _viewModel.HasCurrentSelect);
            lblValues[1].Text = YesNo(_viewModel.CurrentSelect.Value);
            ShowRow(2, _viewModel.HasAutoDisable);
            lblValues[2].Text = YesNo(_viewModel.AutoDisable.Value);
            ShowRow(3, _viewModel.HasHeartBeat);
            lblValues[3].Text = YesNo(_viewModel.HeartBeat.Value);
            ShowRow(4, _viewModel.HasLastGasp);
            lblValues[4].Text = YesNo(_viewModel.LastGasp.Value);
        }

        #endregion

        #region Private Methods

        private static string YesNo(bool value)
        {
            return value ? SummaryStrings.Yes : SummaryStrings.No;
        }

        /// <summary>
        /// Row 0 of the table is the top margin, so caption row n is table row n + 1.
        /// </summary>
        private void ShowRow(int row, bool visible)
        {
            tlpSrPowerSupply.RowStyles[row + 1].Height = visible ? ROW_HEIGHT : 0F;
            tlpSrPowerSupply.GetControlFromPosition(0, row + 1).Visible = visible;
            lblValues[row].Visible = visible;
        }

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
            tlpSrPowerSupply = new TableLayoutPanel();
            grpSrPowerSupply = new ZentevikGroupBox();
            tlpSrPowerSupply.SuspendLayout();
            grpSrPowerSupply.SuspendLayout();
            SuspendLayout();
            // 
            // tlpSrPowerSupply
            // 
            tlpSrPowerSupply.ColumnCount = 2;
            tlpSrPowerSupply.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
            tlpSrPowerSupply.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpSrPowerSupply.RowCount = Captions.Length + 2;
            tlpSrPowerSupply.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            lblValues = new ZentevikLabel[Captions.Length];
            for (var row = 0; row < Captions.Length; row++)
            {
                lblValues[row] = NewLabel("lblValue" + row, Captions.Length + row);
                tlpSrPowerSupply.Controls.Add(NewLabel("lblCaption" + row, row, Captions[row]), 0, row + 1);
                tlpSrPowerSupply.Controls.Add(lblValues[row], 1, row + 1);
                tlpSrPowerSupply.RowStyles.Add(new RowStyle(SizeType.Absolute, ROW_HEIGHT));
            }
            tlpSrPowerSupply.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpSrPowerSupply.Dock = DockStyle.Fill;
            tlpSrPowerSupply.Name = "tlpSrPowerSupply";
            tlpSrPowerSupply.TabIndex = 0;
            // 
            // grpSrPowerSupply
            // 
            grpSrPowerSupply.Controls.Add(tlpSrPowerSupply);
            grpSrPowerSupply.Dock = DockStyle.Fill;
            grpSrPowerSupply.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpSrPowerSupply.Name = "grpSrPowerSupply";
            grpSrPowerSupply.TabStop = false;
            grpSrPowerSupply.Text = "SR power supply";
            grpSrPowerSupply.WidgetStatus = BorderStatus.Default;
            // 
            // SrPowerSupplySummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpSrPowerSupply);
            Name = "SrPowerSupplySummary";
            Size = new System.Drawing.Size(258, 131);
            tlpSrPowerSupply.ResumeLayout(false);
            tlpSrPowerSupply.PerformLayout();
            grpSrPowerSupply.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
