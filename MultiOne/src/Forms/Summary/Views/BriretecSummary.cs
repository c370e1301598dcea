using FeatureBriretec;
using FeatureBriretecMin;
using System.Windows.Forms;
using LordeMex;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the BRIRETEC feature: the enabled state, the percentage and, when the
    /// device has one, the BriretecMin minimum. Values are read once, in the constructor.
    /// </summary>
    internal class BriretecSummary : SummaryBase
    {
        #region Data Members

        private readonly BriretecViewModel _viewModel;

        private readonly BriretecMinViewModel _briretecMinViewModel;

        private TableLayoutPanel tlpBriretec;
        private ZentevikGroupBox grpBriretec;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="BriretecSummary"/> class.
        /// </summary>
        public BriretecSummary(BriretecViewModel viewModel, BriretecMinViewModel briretecMinViewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;
            _briretecMinViewModel = briretecMinViewModel;
            ViewType = SummaryViewType.RowLayout;

            grpBriretec.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            tlpBriretec.SuspendLayout();
            tlpBriretec.Controls.Clear();
            tlpBriretec.RowStyles.Clear();
            tlpBriretec.RowCount = 0;
            AddRow("Enabled:", _viewModel.FeatureEnabled ? SummaryStrings.Yes : SummaryStrings.No);
            AddRow("Value:", $"{_viewModel.BriretecValue.Value} {SummaryStrings.Percent}");
            // The minimum is shown only when the device has the BriretecMin feature.
            if (_briretecMinViewModel != null)
            {
                AddRow("Minimum value:", $"{_briretecMinViewModel.BriretecMinValue.Value} {SummaryStrings.Percent}");
            }
            tlpBriretec.ResumeLayout(false);
            tlpBriretec.PerformLayout();
            Height = tlpBriretec.RowCount * 20 + 30;
        }

        #endregion

        #region Private Methods

        private void AddRow(string name, string value)
        {
            int row = tlpBriretec.RowCount++;
            tlpBriretec.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpBriretec.Controls.Add(NewLabel(name), 0, row);
            tlpBriretec.Controls.Add(NewLabel(value), 1, row);
        }

        private ZentevikLabel NewLabel(string text)
        {
            return new ZentevikLabel
            {
                AutoSize = true,
                BackColor = System.Drawing.Color.FromArgb(255, 255, 255),
                Dock = DockStyle.Fill,
                Font = new System.Drawing.Font("Verdana", 8F),
                ForeColor = System.Drawing.Color.FromArgb(75, 75, 75),
                Text = text,
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft
            };
        }

        private void InitializeComponent()
        {
            tlpBriretec = new TableLayoutPanel();
            grpBriretec = new ZentevikGroupBox();
            grpBriretec.SuspendLayout();
            SuspendLayout();
            // 
            // tlpBriretec
            // 
            tlpBriretec.ColumnCount = 2;
            tlpBriretec.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 220F));
            tlpBriretec.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpBriretec.Dock = DockStyle.Fill;
            tlpBriretec.Name = "tlpBriretec";
            tlpBriretec.RowCount = 0;
            tlpBriretec.TabIndex = 0;
            // 
            // grpBriretec
            // 
            grpBriretec.Controls.Add(tlpBriretec);
            grpBriretec.Dock = DockStyle.Fill;
            grpBriretec.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpBriretec.Name = "grpBriretec";
            grpBriretec.TabStop = false;
            grpBriretec.Text = "BRIRETEC";
            grpBriretec.WidgetStatus = BorderStatus.Default;
            // 
            // BriretecSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpBriretec);
            Name = "BriretecSummary";
            Size = new System.Drawing.Size(400, 100);
            grpBriretec.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
