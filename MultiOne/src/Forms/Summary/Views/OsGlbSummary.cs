using FeatureOsGlb;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of OsGlb: occupancy sharing and the group light behavior. Values are read
    /// once, in the constructor.
    /// </summary>
    internal class OsGlbSummary : SummaryBase
    {
        #region Data Members

        private const float ROW_HEIGHT = 20F;

        private readonly OsGlbViewModel _viewModel;

        private ZentevikLabel[] lblValues;
        private TableLayoutPanel tlpOsGlb;
        private ZentevikGroupBox grpOsGlb;

        /// <summary>
        /// Captions of the rows, in row order.
        /// </summary>
        private static readonly string[] Captions =
        {
            "Occupancy sharing:", "Group light behavior:"
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="OsGlbSummary"/> class.
        /// </summary>
        public OsGlbSummary(OsGlbViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpOsGlb.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblValues[0].Text = _viewModel.OccupancySharingEnabled.Value ? SummaryStrings.Yes : SummaryStrings.No;
            // The behavior shows as its list text; a value the list lacks shows as its number.
            var behaviors = OsGlbViewModelDefaults.GroupLightBehavior;
            var behavior = _viewModel.GroupLightBehavior.Value;
            lblValues[1].Text = behaviors.ContainsKey(behavior) ? behaviors[behavior] : behavior.ToString();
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
            tlpOsGlb = new TableLayoutPanel();
            grpOsGlb = new ZentevikGroupBox();
            tlpOsGlb.SuspendLayout();
            grpOsGlb.SuspendLayout();
            SuspendLayout();
            // 
            // tlpOsGlb
            // 
            tlpOsGlb.ColumnCount = 2;
            tlpOsGlb.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140F));
            tlpOsGlb.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpOsGlb.RowCount = Captions.Length + 2;
            tlpOsGlb.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            lblValues = new ZentevikLabel[Captions.Length];
            for (var row = 0; row < Captions.Length; row++)
            {
                lblValues[row] = NewLabel("lblValue" + row, Captions.Length + row);
                tlpOsGlb.Controls.Add(NewLabel("lblCaption" + row, row, Captions[row]), 0, row + 1);
                tlpOsGlb.Controls.Add(lblValues[row], 1, row + 1);
                tlpOsGlb.RowStyles.Add(new RowStyle(SizeType.Absolute, ROW_HEIGHT));
            }
            tlpOsGlb.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpOsGlb.Dock = DockStyle.Fill;
            tlpOsGlb.Name = "tlpOsGlb";
            tlpOsGlb.TabIndex = 0;
            // 
            // grpOsGlb
            // 
            grpOsGlb.Controls.Add(tlpOsGlb);
            grpOsGlb.Dock = DockStyle.Fill;
            grpOsGlb.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpOsGlb.Name = "grpOsGlb";
            grpOsGlb.TabStop = false;
            grpOsGlb.Text = "OsGlb";
            grpOsGlb.WidgetStatus = BorderStatus.Default;
            // 
            // OsGlbSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpOsGlb);
            Name = "OsGlbSummary";
            Size = new System.Drawing.Size(258, 91);
            tlpOsGlb.ResumeLayout(false);
            tlpOsGlb.PerformLayout();
            grpOsGlb.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
