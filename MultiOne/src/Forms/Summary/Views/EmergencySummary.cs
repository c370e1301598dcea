using FeatureEmergency;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the emergency feature: enabled, emergency level and, when the device
    /// offers it, dimming in emergency. Values are read once, in the constructor.
    /// </summary>
    internal class EmergencySummary : SummaryBase
    {
        #region Data Members

        private const float ROW_HEIGHT = 20F;

        private readonly EmergencyViewModel _viewModel;

        private ZentevikLabel[] lblValues;
        private TableLayoutPanel tlpEmergency;
        private ZentevikGroupBox grpEmergency;

        /// <summary>
        /// Captions of the rows, in row order.
        /// </summary>
        private static readonly string[] Captions =
        {
            "Enabled:", "Emergency level:", "Dimming enabled:"
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EmergencySummary"/> class.
        /// </summary>
        public EmergencySummary(EmergencyViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpEmergency.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblValues[0].Text = _viewModel.FeatureEnabled ? SummaryStrings.Yes : SummaryStrings.No;
            // The level is an arc power value or a percentage, as the view model says.
            lblValues[1].Text = _viewModel.LevelInArcPower
                ? _viewModel.EmergencyLevel.Value.ToString()
                : $"{_viewModel.EmergencyLevel.Value} %";

            // The dimming row is collapsed when the device does not offer dimming; row 0 of the
            // table is the top margin.
            tlpEmergency.RowStyles[3].Height = _viewModel.HasDimmingOption ? ROW_HEIGHT : 0F;
            tlpEmergency.GetControlFromPosition(0, 3).Visible = _viewModel.HasDimmingOption;
            lblValues[2].Visible = _viewModel.HasDimmingOption;
            lblValues[2].Text = _viewModel.DimmingEnabled.Value ? SummaryStrings.Yes : SummaryStrings.No;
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
            tlpEmergency = new TableLayoutPanel();
            grpEmergency = new ZentevikGroupBox();
            tlpEmergency.SuspendLayout();
            grpEmergency.SuspendLayout();
            SuspendLayout();
            // 
            // tlpEmergency
            // 
            tlpEmergency.ColumnCount = 2;
            tlpEmergency.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tlpEmergency.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpEmergency.RowCount = Captions.Length + 2;
            tlpEmergency.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            lblValues = new ZentevikLabel[Captions.Length];
            for (var row = 0; row < Captions.Length; row++)
            {
                lblValues[row] = NewLabel("lblValue" + row, Captions.Length + row);
                tlpEmergency.Controls.Add(NewLabel("lblCaption" + row, row, Captions[row]), 0, row + 1);
                tlpEmergency.Controls.Add(lblValues[row], 1, row + 1);
                tlpEmergency.RowStyles.Add(new RowStyle(SizeType.Absolute, ROW_HEIGHT));
            }
            tlpEmergency.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpEmergency.Dock = DockStyle.Fill;
            tlpEmergency.Name = "tlpEmergency";
            tlpEmergency.TabIndex = 0;
            // 
            // grpEmergency
            // 
            grpEmergency.Controls.Add(tlpEmergency);
            grpEmergency.Dock = DockStyle.Fill;
            grpEmergency.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpEmergency.Name = "grpEmergency";
            grpEmergency.TabStop = false;
            grpEmergency.Text = "Emergency";
            grpEmergency.WidgetStatus = BorderStatus.Default;
            // 
            // EmergencySummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpEmergency);
            Name = "EmergencySummary";
            Size = new System.Drawing.Size(258, 111);
            tlpEmergency.ResumeLayout(false);
            tlpEmergency.PerformLayout();
            grpEmergency.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
