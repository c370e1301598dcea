using FeatureControlsInterfaceSelection;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the controls interface selection: the selected dimming interface,
    /// then each override interface with whether it is switched on.
    /// </summary>
    internal class ControlsInterfaceSelectionSummary : SummaryBase
    {
        #region Data Members

        private readonly ControlsInterfaceSelectionViewModel _viewModel;

        private TableLayoutPanel tlpControlsInterfaceSelection;
        private ZentevikGroupBox grpControlsInterfaceSelection;

        #endregion

        #region Constructor

        public ControlsInterfaceSelectionSummary(ControlsInterfaceSelectionViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpControlsInterfaceSelection.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            tlpControlsInterfaceSelection.Controls.Clear();
            tlpControlsInterfaceSelection.RowStyles.Clear();
            tlpControlsInterfaceSelection.RowCount = 0;

            AddRow($"{_viewModel.SelectedInterface.ReadableName}:", _viewModel.SelectedInterfaceText);
            if (_viewModel.HasOverrideFunctionality)
            {
                foreach (var overrideInterface in _viewModel.OverrideInterfacesWithValues)
                {
                    AddRow($"{overrideInterface.Key}:", overrideInterface.Value ? SummaryStrings.Enabled : SummaryStrings.Disabled);
                }
            }

            Height = tlpControlsInterfaceSelection.RowCount * 20 + 30;
        }

        #endregion

        #region Private Methods

        private void AddRow(string name, string value)
        {
            var row = tlpControlsInterfaceSelection.RowCount;
            tlpControlsInterfaceSelection.RowCount = row + 1;
            tlpControlsInterfaceSelection.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpControlsInterfaceSelection.Controls.Add(NewLabel(name), 0, row);
            tlpControlsInterfaceSelection.Controls.Add(NewLabel(value), 1, row);
        }

        private static ZentevikLabel NewLabel(string text)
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
            tlpControlsInterfaceSelection = new TableLayoutPanel();
            grpControlsInterfaceSelection = new ZentevikGroupBox();
            tlpControlsInterfaceSelection.SuspendLayout();
            grpControlsInterfaceSelection.SuspendLayout();
            SuspendLayout();
            // 
            // tlpControlsInterfaceSelection
            // 
            tlpControlsInterfaceSelection.ColumnCount = 2;
            tlpControlsInterfaceSelection.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180F));
            tlpControlsInterfaceSelection.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpControlsInterfaceSelection.Dock = DockStyle.Fill;
            tlpControlsInterfaceSelection.Name = "tlpControlsInterfaceSelection";
            tlpControlsInterfaceSelection.TabIndex = 0;
            // 
            // grpControlsInterfaceSelection
            // 
            grpControlsInterfaceSelection.Controls.Add(tlpControlsInterfaceSelection);
            grpControlsInterfaceSelection.Dock = DockStyle.Fill;
            grpControlsInterfaceSelection.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpControlsInterfaceSelection.Name = "grpControlsInterfaceSelection";
            grpControlsInterfaceSelection.TabStop = false;
            grpControlsInterfaceSelection.WidgetStatus = BorderStatus.Default;
            // 
            // ControlsInterfaceSelectionSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpControlsInterfaceSelection);
            Name = "ControlsInterfaceSelectionSummary";
            Size = new System.Drawing.Size(380, 250);
            tlpControlsInterfaceSelection.ResumeLayout(false);
            tlpControlsInterfaceSelection.PerformLayout();
            grpControlsInterfaceSelection.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
