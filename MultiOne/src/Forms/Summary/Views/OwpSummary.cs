using System.Linq;
using FeatureOwp;
using LordeMex;
using System.Windows.Forms;
using Utility;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the OEM write protection: enabled, and the short names of the features
    /// the password protects. Values are read once, in the constructor.
    /// </summary>
    internal class OwpSummary : SummaryBase
    {
        #region Data Members

        private const float ROW_HEIGHT = 20F;

        private readonly OwpViewModel _viewModel;

        private ZentevikLabel[] lblValues;
        private TableLayoutPanel tlpOwp;
        private ZentevikGroupBox grpOwp;

        /// <summary>
        /// Captions of the rows, in row order.
        /// </summary>
        private static readonly string[] Captions = { "Enabled:", "Protected features:" };

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="OwpSummary"/> class.
        /// </summary>
        public OwpSummary(OwpViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpOwp.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblValues[0].Text = _viewModel.FeatureEnabled ? SummaryStrings.Yes : SummaryStrings.No;
            // The OWP entry itself is no protected feature, so it is not listed.
            lblValues[1].Text = string.Join(", ", _viewModel.Features
                .Where(f => f.Selected && f.FeatureId != FeatureSet.Owp.FeatureId)
                .Select(f => FeatureSet.GetShortNameByFeatureId(f.FeatureId)));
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
            tlpOwp = new TableLayoutPanel();
            grpOwp = new ZentevikGroupBox();
            tlpOwp.SuspendLayout();
            grpOwp.SuspendLayout();
            SuspendLayout();
            // 
            // tlpOwp
            // 
            tlpOwp.ColumnCount = 2;
            tlpOwp.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
            tlpOwp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpOwp.RowCount = Captions.Length + 2;
            tlpOwp.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            lblValues = new ZentevikLabel[Captions.Length];
            for (var row = 0; row < Captions.Length; row++)
            {
                lblValues[row] = NewLabel("lblValue" + row, Captions.Length + row);
                tlpOwp.Controls.Add(NewLabel("lblCaption" + row, row, Captions[row]), 0, row + 1);
                tlpOwp.Controls.Add(lblValues[row], 1, row + 1);
                tlpOwp.RowStyles.Add(new RowStyle(SizeType.Absolute, ROW_HEIGHT));
            }
            tlpOwp.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpOwp.Dock = DockStyle.Fill;
            tlpOwp.Name = "tlpOwp";
            tlpOwp.TabIndex = 0;
            // 
            // grpOwp
            // 
            grpOwp.Controls.Add(tlpOwp);
            grpOwp.Dock = DockStyle.Fill;
            grpOwp.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpOwp.Name = "grpOwp";
            grpOwp.TabStop = false;
            grpOwp.Text = "OEM write protection";
            grpOwp.WidgetStatus = BorderStatus.Default;
            // 
            // OwpSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpOwp);
            Name = "OwpSummary";
            Size = new System.Drawing.Size(258, 91);
            tlpOwp.ResumeLayout(false);
            tlpOwp.PerformLayout();
            grpOwp.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
