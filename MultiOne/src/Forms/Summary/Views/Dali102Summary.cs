using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FeatureDali102;
using FeatureGenerics.ViewModel;
using LordeMex;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the DALI 102 settings: one row per level, fade, mode and address
    /// parameter and per scene, and one row naming the gear groups the device belongs to. Values
    /// are read once, in the constructor.
    /// </summary>
    internal class Dali102Summary : SummaryBase
    {
        #region Data Members

        private readonly Dali102ViewModel _viewModel;

        private TableLayoutPanel tlpDali102;
        private ZentevikGroupBox grpDali102;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Dali102Summary"/> class.
        /// </summary>
        public Dali102Summary(Dali102ViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;
            ViewType = SummaryViewType.RowLayout;

            grpDali102.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            var parameters = new List<Parameter<byte>>
            {
                _viewModel.PowerOnLevel, _viewModel.SystemFailureLevel, _viewModel.MinLevel, _viewModel.MaxLevel,
                _viewModel.FadeTime, _viewModel.FadeRate, _viewModel.ExtendedFadeTimeBase, _viewModel.ExtendedFadeTimeMultiplier,
                _viewModel.OperatingMode, _viewModel.ShortAddress,
                _viewModel.Scene0, _viewModel.Scene1, _viewModel.Scene2, _viewModel.Scene3,
                _viewModel.Scene4, _viewModel.Scene5, _viewModel.Scene6, _viewModel.Scene7,
                _viewModel.Scene8, _viewModel.Scene9, _viewModel.Scene10, _viewModel.Scene11,
                _viewModel.Scene12, _viewModel.Scene13, _viewModel.Scene14, _viewModel.Scene15
            };
            var groups = new[]
            {
                _viewModel.GearGroup0, _viewModel.GearGroup1, _viewModel.GearGroup2, _viewModel.GearGroup3,
                _viewModel.GearGroup4, _viewModel.GearGroup5, _viewModel.GearGroup6, _viewModel.GearGroup7,
                _viewModel.GearGroup8, _viewModel.GearGroup9, _viewModel.GearGroup10, _viewModel.GearGroup11,
                _viewModel.GearGroup12, _viewModel.GearGroup13, _viewModel.GearGroup14, _viewModel.GearGroup15
            };

            tlpDali102.SuspendLayout();
            tlpDali102.Controls.Clear();
            tlpDali102.RowStyles.Clear();
            foreach (var parameter in parameters)
            {
                AddRow($"{parameter.ReadableName}:", parameter.Value.ToString());
            }
            // Lists the numbers of the groups the device is a member of.
            AddRow("Gear groups:", string.Join(", ", Enumerable.Range(0, groups.Length).Where(i => groups[i])));
            tlpDali102.ResumeLayout(false);
            tlpDali102.PerformLayout();
            Height = tlpDali102.RowCount * 20 + 30;
        }

        #endregion

        #region Private Methods

        private void AddRow(string name, string value)
        {
            int row = tlpDali102.RowCount++;
            tlpDali102.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpDali102.Controls.Add(NewLabel(name), 0, row);
            tlpDali102.Controls.Add(NewLabel(value), 1, row);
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
            tlpDali102 = new TableLayoutPanel();
            grpDali102 = new ZentevikGroupBox();
            grpDali102.SuspendLayout();
            SuspendLayout();
            // 
            // tlpDali102
            // 
            tlpDali102.ColumnCount = 2;
            tlpDali102.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 220F));
            tlpDali102.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpDali102.Dock = DockStyle.Fill;
            tlpDali102.Name = "tlpDali102";
            tlpDali102.RowCount = 0;
            tlpDali102.TabIndex = 0;
            // 
            // grpDali102
            // 
            grpDali102.Controls.Add(tlpDali102);
            grpDali102.Dock = DockStyle.Fill;
            grpDali102.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpDali102.Name = "grpDali102";
            grpDali102.TabStop = false;
            grpDali102.Text = "DALI 102";
            grpDali102.WidgetStatus = BorderStatus.Default;
            // 
            // Dali102Summary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpDali102);
            Name = "Dali102Summary";
            Size = new System.Drawing.Size(400, 580);
            grpDali102.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
