using FeatureCodedLightInjector;
using FeatureGenerics.ViewModel;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the coded light injector: whether it is enabled, then each setting
    /// with its readable name, value and unit, one a line.
    /// </summary>
    internal class CodedLightInjectorSummary : SummaryBase
    {
        #region Data Members

        private readonly CodedLightInjectorViewModel _viewModel;

        private TableLayoutPanel tlpCodedLightInjector;
        private ZentevikGroupBox grpCodedLightInjector;

        #endregion

        #region Constructor

        public CodedLightInjectorSummary(CodedLightInjectorViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpCodedLightInjector.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            tlpCodedLightInjector.Controls.Clear();
            tlpCodedLightInjector.RowStyles.Clear();
            tlpCodedLightInjector.RowCount = 0;

            AddRow(SummaryStrings.EnabledAndSemiColumn, _viewModel.FeatureEnabled ? SummaryStrings.Yes : SummaryStrings.No);
            AddRow(_viewModel.UseCrc);
            AddRow(_viewModel.CrcPreloadValue);
            AddRow(_viewModel.Imi);
            AddRow(_viewModel.Ipi);
            AddRow(_viewModel.UseRandomData);
            AddRow(_viewModel.SymbolRate);
            AddRow(_viewModel.ModulationDepth);
            AddRow(_viewModel.AbsRel);
            AddRow(_viewModel.DataLength);
            AddRow(_viewModel.CodedLightData);

            Height = tlpCodedLightInjector.RowCount * 20 + 30;
        }

        #endregion

        #region Private Methods

        private void AddRow(Parameter<bool> parameter)
        {
            AddRow($"{parameter.ReadableName}", parameter.Value ? SummaryStrings.Yes : SummaryStrings.No);
        }

        private void AddRow<T>(Parameter<T> parameter) where T : System.IComparable, System.IEquatable<T>
        {
            AddRow($"{parameter.ReadableName}", $"{parameter.Value} {parameter.Unit}");
        }

        private void AddRow(string name, string value)
        {
            var row = tlpCodedLightInjector.RowCount;
            tlpCodedLightInjector.RowCount = row + 1;
            tlpCodedLightInjector.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpCodedLightInjector.Controls.Add(NewLabel(name), 0, row);
            tlpCodedLightInjector.Controls.Add(NewLabel(value), 1, row);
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
            tlpCodedLightInjector = new TableLayoutPanel();
            grpCodedLightInjector = new ZentevikGroupBox();
            tlpCodedLightInjector.SuspendLayout();
            grpCodedLightInjector.SuspendLayout();
            SuspendLayout();
            // 
            // tlpCodedLightInjector
            // 
            tlpCodedLightInjector.ColumnCount = 2;
            tlpCodedLightInjector.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180F));
            tlpCodedLightInjector.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpCodedLightInjector.Dock = DockStyle.Fill;
            tlpCodedLightInjector.Name = "tlpCodedLightInjector";
            tlpCodedLightInjector.TabIndex = 0;
            // 
            // grpCodedLightInjector
            // 
            grpCodedLightInjector.Controls.Add(tlpCodedLightInjector);
            grpCodedLightInjector.Dock = DockStyle.Fill;
            grpCodedLightInjector.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpCodedLightInjector.Name = "grpCodedLightInjector";
            grpCodedLightInjector.TabStop = false;
            grpCodedLightInjector.WidgetStatus = BorderStatus.Default;
            // 
            // CodedLightInjectorSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpCodedLightInjector);
            Name = "CodedLightInjectorSummary";
            Size = new System.Drawing.Size(380, 250);
            tlpCodedLightInjector.ResumeLayout(false);
            tlpCodedLightInjector.PerformLayout();
            grpCodedLightInjector.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
