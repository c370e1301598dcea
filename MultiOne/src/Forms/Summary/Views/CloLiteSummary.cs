using FeatureGenerics.ViewModel;
using FeatureClo;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of CLO lite: enabled, maximum working hours and initial power level. Values are read once, in the constructor.
    /// </summary>
    internal class CloLiteSummary : SummaryBase
    {
        #region Data Members

        private const float ROW_HEIGHT = 20F;

        private readonly CloLiteViewModel _viewModel;

        private ZentevikLabel[] lblValues;
        private TableLayoutPanel tlpCloLite;
        private ZentevikGroupBox grpCloLite;

        /// <summary>
        /// Captions of the rows, in row order.
        /// </summary>
        private static readonly string[] Captions =
        {
            "Enabled:", "Max. working hours:", "Initial power level:"
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CloLiteSummary"/> class.
        /// </summary>
        public CloLiteSummary(CloLiteViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpCloLite.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblValues[0].Text = YesNo(_viewModel.FeatureEnabled);
            lblValues[1].Text = WithUnit(_viewModel.MaximumWorkingHours);
            lblValues[2].Text = WithUnit(_viewModel.InitialPowerLevel);
        }

        #endregion

        #region Private Methods

        private static string YesNo(bool value)
        {
            return value ? SummaryStrings.Yes : SummaryStrings.No;
        }

        private static string WithUnit(Parameter<int> parameter)
        {
            return $"{parameter.Value} {parameter.Unit}";
        }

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
            tlpCloLite = new TableLayoutPanel();
            grpCloLite = new ZentevikGroupBox();
            tlpCloLite.SuspendLayout();
            grpCloLite.SuspendLayout();
            SuspendLayout();
            // 
            // tlpCloLite
            // 
            tlpCloLite.ColumnCount = 2;
            tlpCloLite.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tlpCloLite.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpCloLite.RowCount = Captions.Length + 2;
            tlpCloLite.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            lblValues = new ZentevikLabel[Captions.Length];
            for (var row = 0; row < Captions.Length; row++)
            {
                lblValues[row] = NewLabel("lblValue" + row, Captions.Length + row);
                tlpCloLite.Controls.Add(NewLabel("lblCaption" + row, row, Captions[row]), 0, row + 1);
                tlpCloLite.Controls.Add(lblValues[row], 1, row + 1);
                tlpCloLite.RowStyles.Add(new RowStyle(SizeType.Absolute, ROW_HEIGHT));
            }
            tlpCloLite.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpCloLite.Dock = DockStyle.Fill;
            tlpCloLite.Name = "tlpCloLite";
            tlpCloLite.TabIndex = 0;
            // 
            // grpCloLite
            // 
            grpCloLite.Controls.Add(tlpCloLite);
            grpCloLite.Dock = DockStyle.Fill;
            grpCloLite.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpCloLite.Name = "grpCloLite";
            grpCloLite.TabStop = false;
            grpCloLite.Text = "CLO lite";
            grpCloLite.WidgetStatus = BorderStatus.Default;
            // 
            // CloLiteSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpCloLite);
            Name = "CloLiteSummary";
            Size = new System.Drawing.Size(258, 99);
            tlpCloLite.ResumeLayout(false);
            tlpCloLite.PerformLayout();
            grpCloLite.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
