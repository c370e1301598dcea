using FeatureQuickLampStart;
using System.Windows.Forms;
using LordeMex;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the quick lamp start feature, which has only its enabled state. The
    /// value is read once, in the constructor.
    /// </summary>
    internal class QuickLampSummary : SummaryBase
    {
        #region Data Members

        private readonly QuickLampStartViewModel _viewModel;

        private TableLayoutPanel tlpQuickLamp;
        private ZentevikGroupBox grpQuickLamp;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="QuickLampSummary"/> class.
        /// </summary>
        public QuickLampSummary(QuickLampStartViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;
            ViewType = SummaryViewType.RowLayout;

            grpQuickLamp.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            tlpQuickLamp.SuspendLayout();
            tlpQuickLamp.Controls.Clear();
            tlpQuickLamp.RowStyles.Clear();
            tlpQuickLamp.RowCount = 0;
            AddRow("Enabled:", _viewModel.FeatureEnabled ? SummaryStrings.Yes : SummaryStrings.No);
            tlpQuickLamp.ResumeLayout(false);
            tlpQuickLamp.PerformLayout();
            Height = tlpQuickLamp.RowCount * 20 + 30;
        }

        #endregion

        #region Private Methods

        private void AddRow(string name, string value)
        {
            int row = tlpQuickLamp.RowCount++;
            tlpQuickLamp.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpQuickLamp.Controls.Add(NewLabel(name), 0, row);
            tlpQuickLamp.Controls.Add(NewLabel(value), 1, row);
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
            tlpQuickLamp = new TableLayoutPanel();
            grpQuickLamp = new ZentevikGroupBox();
            grpQuickLamp.SuspendLayout();
            SuspendLayout();
            // 
            // tlpQuickLamp
            // 
            tlpQuickLamp.ColumnCount = 2;
            tlpQuickLamp.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 220F));
            tlpQuickLamp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpQuickLamp.Dock = DockStyle.Fill;
            tlpQuickLamp.Name = "tlpQuickLamp";
            tlpQuickLamp.RowCount = 0;
            tlpQuickLamp.TabIndex = 0;
            // 
            // grpQuickLamp
            // 
            grpQuickLamp.Controls.Add(tlpQuickLamp);
            grpQuickLamp.Dock = DockStyle.Fill;
            grpQuickLamp.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpQuickLamp.Name = "grpQuickLamp";
            grpQuickLamp.TabStop = false;
            grpQuickLamp.Text = "Quick lamp start";
            grpQuickLamp.WidgetStatus = BorderStatus.Default;
            // 
            // QuickLampSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpQuickLamp);
            Name = "QuickLampSummary";
            Size = new System.Drawing.Size(400, 100);
            grpQuickLamp.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
