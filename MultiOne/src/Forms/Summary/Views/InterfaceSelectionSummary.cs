using System.Windows.Forms;
using FeatureInterfaceSelection;
using LordeMex;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the interface selection: the selected interface and dimming curve,
    /// followed by the summaries of the interfaces' own features added through
    /// <see cref="AddInterfaceSummary"/>. Values are read once, in the constructor.
    /// </summary>
    internal class InterfaceSelectionSummary : SummaryBase
    {
        #region Data Members

        private readonly InterfaceSelectionViewModel _viewModel;

        private ZentevikLabel lblInterface;
        private ZentevikLabel lblInterfaceValue;
        private ZentevikLabel lblDimmingCurve;
        private ZentevikLabel lblDimmingCurveValue;
        private TableLayoutPanel tlpInterfaceSelection;
        private ZentevikGroupBox grpInterfaceSelection;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="InterfaceSelectionSummary"/> class.
        /// </summary>
        public InterfaceSelectionSummary(InterfaceSelectionViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;
            ViewType = SummaryViewType.RowLayout;

            grpInterfaceSelection.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Shows the summary of an interface's feature below the interface selection.
        /// </summary>
        internal void AddInterfaceSummary(string featureId, Control summary)
        {
            summary.Name = featureId;
            summary.Dock = DockStyle.Fill;
            int row = tlpInterfaceSelection.RowCount++;
            tlpInterfaceSelection.RowStyles.Add(new RowStyle(SizeType.Absolute, summary.Height));
            tlpInterfaceSelection.Controls.Add(summary, 0, row);
            tlpInterfaceSelection.SetColumnSpan(summary, 2);
            Height += summary.Height;
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblInterface.Text = $"{_viewModel.SelectedInterface.ReadableName}:";
            lblInterfaceValue.Text = _viewModel.SelectedInterface.Value.ToString();
            lblDimmingCurve.Text = $"{_viewModel.SelectedDimmingCurve.ReadableName}:";
            // 0 is the logarithmic curve, any other value the linear one.
            lblDimmingCurveValue.Text = _viewModel.SelectedDimmingCurve.Value == 0 ? "Logarithmic" : "Linear";
        }

        #endregion

        #region Private Methods

        private ZentevikLabel NewLabel(string name, int tabIndex)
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
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft
            };
        }

        private void InitializeComponent()
        {
            lblInterface = NewLabel("lblInterface", 0);
            lblDimmingCurve = NewLabel("lblDimmingCurve", 1);
            lblInterfaceValue = NewLabel("lblInterfaceValue", 2);
            lblDimmingCurveValue = NewLabel("lblDimmingCurveValue", 3);
            tlpInterfaceSelection = new TableLayoutPanel();
            grpInterfaceSelection = new ZentevikGroupBox();
            tlpInterfaceSelection.SuspendLayout();
            grpInterfaceSelection.SuspendLayout();
            SuspendLayout();
            // 
            // tlpInterfaceSelection
            // 
            tlpInterfaceSelection.ColumnCount = 2;
            tlpInterfaceSelection.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140F));
            tlpInterfaceSelection.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpInterfaceSelection.Controls.Add(lblInterface, 0, 1);
            tlpInterfaceSelection.Controls.Add(lblInterfaceValue, 1, 1);
            tlpInterfaceSelection.Controls.Add(lblDimmingCurve, 0, 2);
            tlpInterfaceSelection.Controls.Add(lblDimmingCurveValue, 1, 2);
            tlpInterfaceSelection.Dock = DockStyle.Fill;
            tlpInterfaceSelection.Name = "tlpInterfaceSelection";
            tlpInterfaceSelection.RowCount = 3;
            tlpInterfaceSelection.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            tlpInterfaceSelection.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpInterfaceSelection.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpInterfaceSelection.TabIndex = 0;
            // 
            // grpInterfaceSelection
            // 
            grpInterfaceSelection.Controls.Add(tlpInterfaceSelection);
            grpInterfaceSelection.Dock = DockStyle.Fill;
            grpInterfaceSelection.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpInterfaceSelection.Name = "grpInterfaceSelection";
            grpInterfaceSelection.TabStop = false;
            grpInterfaceSelection.Text = "Interface selection";
            grpInterfaceSelection.WidgetStatus = BorderStatus.Default;
            // 
            // InterfaceSelectionSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpInterfaceSelection);
            Name = "InterfaceSelectionSummary";
            Size = new System.Drawing.Size(258, 71);
            tlpInterfaceSelection.ResumeLayout(false);
            tlpInterfaceSelection.PerformLayout();
            grpInterfaceSelection.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
