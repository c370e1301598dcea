using FeatureLampSelection;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of LampSelection. The values are read once, in the constructor.
    /// </summary>
    internal class LampSelectionSummary : SummaryBase
    {
        #region Data Members

        private readonly LampSelectionViewModel _viewModel;

        private ZentevikLabel lblSelectedLamp;
        private ZentevikLabel lblSelectedLampValue;
        private TableLayoutPanel tlpLampSelection;
        private ZentevikGroupBox grpLampSelection;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LampSelectionSummary"/> class.
        /// </summary>
        public LampSelectionSummary(LampSelectionViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpLampSelection.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblSelectedLamp.Text = $"{_viewModel.SelectableLamps.ReadableName}:";
            lblSelectedLampValue.Text = SelectedLampType();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Type of the lamp at SelectedLampIndex; empty while the index points at no lamp.
        /// </summary>
        private string SelectedLampType()
        {
            int index = _viewModel.SelectedLampIndex.Value;
            var lamps = _viewModel.SelectableLamps.Parameters;
            return index >= 0 && index < lamps.Count ? lamps[index].Type : string.Empty;
        }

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
            lblSelectedLamp = NewLabel("lblSelectedLamp", 0);
            lblSelectedLampValue = NewLabel("lblSelectedLampValue", 1);
            tlpLampSelection = new TableLayoutPanel();
            grpLampSelection = new ZentevikGroupBox();
            tlpLampSelection.SuspendLayout();
            grpLampSelection.SuspendLayout();
            SuspendLayout();
            // 
            // tlpLampSelection
            // 
            tlpLampSelection.ColumnCount = 2;
            tlpLampSelection.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            tlpLampSelection.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpLampSelection.Controls.Add(lblSelectedLamp, 0, 1);
            tlpLampSelection.Controls.Add(lblSelectedLampValue, 1, 1);
            tlpLampSelection.Dock = DockStyle.Fill;
            tlpLampSelection.Name = "tlpLampSelection";
            tlpLampSelection.RowCount = 3;
            tlpLampSelection.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            tlpLampSelection.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpLampSelection.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpLampSelection.TabIndex = 0;
            // 
            // grpLampSelection
            // 
            grpLampSelection.Controls.Add(tlpLampSelection);
            grpLampSelection.Dock = DockStyle.Fill;
            grpLampSelection.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpLampSelection.Name = "grpLampSelection";
            grpLampSelection.TabStop = false;
            grpLampSelection.Text = "LampSelection";
            grpLampSelection.WidgetStatus = BorderStatus.Default;
            // 
            // LampSelectionSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpLampSelection);
            Name = "LampSelectionSummary";
            Size = new System.Drawing.Size(258, 51);
            tlpLampSelection.ResumeLayout(false);
            tlpLampSelection.PerformLayout();
            grpLampSelection.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
