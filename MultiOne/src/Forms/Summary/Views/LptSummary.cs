using FeatureLpt;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of LPT: execution state, test id and test result. Values are read once,
    /// in the constructor.
    /// </summary>
    internal class LptSummary : SummaryBase
    {
        #region Data Members

        private const float ROW_HEIGHT = 20F;

        private readonly LptViewModel _viewModel;

        private ZentevikLabel[] lblValues;
        private TableLayoutPanel tlpLpt;
        private ZentevikGroupBox grpLpt;

        /// <summary>
        /// Captions of the rows, in row order.
        /// </summary>
        private static readonly string[] Captions =
        {
            "Execution state:", "Test id:", "Test result:"
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LptSummary"/> class.
        /// </summary>
        public LptSummary(LptViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpLpt.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblValues[0].Text = LptViewModelDefaults.ExecutionStateDefaults[_viewModel.ExecutionState.Value];
            lblValues[1].Text = _viewModel.TestId.Value.ToString();
            lblValues[2].Text = LptViewModelDefaults.TestResultDefaults[_viewModel.TestResult.Value];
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
            tlpLpt = new TableLayoutPanel();
            grpLpt = new ZentevikGroupBox();
            tlpLpt.SuspendLayout();
            grpLpt.SuspendLayout();
            SuspendLayout();
            // 
            // tlpLpt
            // 
            tlpLpt.ColumnCount = 2;
            tlpLpt.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tlpLpt.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpLpt.RowCount = Captions.Length + 2;
            tlpLpt.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            lblValues = new ZentevikLabel[Captions.Length];
            for (var row = 0; row < Captions.Length; row++)
            {
                lblValues[row] = NewLabel("lblValue" + row, Captions.Length + row);
                tlpLpt.Controls.Add(NewLabel("lblCaption" + row, row, Captions[row]), 0, row + 1);
                tlpLpt.Controls.Add(lblValues[row], 1, row + 1);
                tlpLpt.RowStyles.Add(new RowStyle(SizeType.Absolute, ROW_HEIGHT));
            }
            tlpLpt.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpLpt.Dock = DockStyle.Fill;
            tlpLpt.Name = "tlpLpt";
            tlpLpt.TabIndex = 0;
            // 
            // grpLpt
            // 
            grpLpt.Controls.Add(tlpLpt);
            grpLpt.Dock = DockStyle.Fill;
            grpLpt.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpLpt.Name = "grpLpt";
            grpLpt.TabStop = false;
            grpLpt.Text = "LPT";
            grpLpt.WidgetStatus = BorderStatus.Default;
            // 
            // LptSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpLpt);
            Name = "LptSummary";
            Size = new System.Drawing.Size(258, 111);
            tlpLpt.ResumeLayout(false);
            tlpLpt.PerformLayout();
            grpLpt.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
