using FeatureDali209;
using FeatureGenerics.ViewModel;
using System.Windows.Forms;
using LordeMex;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the DALI 209 colour temperatures, one row each; the MASK value (no
    /// colour temperature) shows as an empty value, as on the DALI 209 screen. Values are read
    /// once, in the constructor.
    /// </summary>
    internal class Dali209Summary : SummaryBase
    {
        #region Data Members

        private readonly Dali209ViewModel _viewModel;

        private TableLayoutPanel tlpDali209;
        private ZentevikGroupBox grpDali209;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Dali209Summary"/> class.
        /// </summary>
        public Dali209Summary(Dali209ViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;
            ViewType = SummaryViewType.RowLayout;

            grpDali209.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            tlpDali209.SuspendLayout();
            tlpDali209.Controls.Clear();
            tlpDali209.RowStyles.Clear();
            tlpDali209.RowCount = 0;
            AddRow("Power on colour temperature:", Text(_viewModel.PowerOnCCT));
            AddRow("System failure colour temperature:", Text(_viewModel.SystemFailureCCT));
            AddRow("Coolest colour temperature:", Text(_viewModel.CCTCoolest));
            AddRow("Warmest colour temperature:", Text(_viewModel.CCTWarmest));
            AddRow("Colour temperature step:", _viewModel.CCTStep.Value.ToString());
            var scenes = new[]
            {
                _viewModel.Scene0, _viewModel.Scene1, _viewModel.Scene2, _viewModel.Scene3,
                _viewModel.Scene4, _viewModel.Scene5, _viewModel.Scene6, _viewModel.Scene7,
                _viewModel.Scene8, _viewModel.Scene9, _viewModel.Scene10, _viewModel.Scene11,
                _viewModel.Scene12, _viewModel.Scene13, _viewModel.Scene14, _viewModel.Scene15
            };
            for (int i = 0; i < scenes.Length; i++)
            {
                AddRow($"Scene {i}:", Text(scenes[i]));
            }
            tlpDali209.ResumeLayout(false);
            tlpDali209.PerformLayout();
            Height = tlpDali209.RowCount * 20 + 30;
        }

        #endregion

        #region Private Methods

        private static string Text(Parameter<int> parameter)
        {
            return parameter.Value == Dali209ViewModelData.MASK_VALUE ? string.Empty : parameter.Value.ToString();
        }

        private void AddRow(string name, string value)
        {
            int row = tlpDali209.RowCount++;
            tlpDali209.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpDali209.Controls.Add(NewLabel(name), 0, row);
            tlpDali209.Controls.Add(NewLabel(value), 1, row);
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
            tlpDali209 = new TableLayoutPanel();
            grpDali209 = new ZentevikGroupBox();
            grpDali209.SuspendLayout();
            SuspendLayout();
            // 
            // tlpDali209
            // 
            tlpDali209.ColumnCount = 2;
            tlpDali209.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 220F));
            tlpDali209.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpDali209.Dock = DockStyle.Fill;
            tlpDali209.Name = "tlpDali209";
            tlpDali209.RowCount = 0;
            tlpDali209.TabIndex = 0;
            // 
            // grpDali209
            // 
            grpDali209.Controls.Add(tlpDali209);
            grpDali209.Dock = DockStyle.Fill;
            grpDali209.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpDali209.Name = "grpDali209";
            grpDali209.TabStop = false;
            grpDali209.Text = "DALI 209";
            grpDali209.WidgetStatus = BorderStatus.Default;
            // 
            // Dali209Summary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpDali209);
            Name = "Dali209Summary";
            Size = new System.Drawing.Size(400, 100);
            grpDali209.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
