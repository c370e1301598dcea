using FeatureGenerics.ViewModel;
using FeatureActiveCooling;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of active cooling: enabled, the fan levels, the fan start and full-speed temperatures and the sensor values. Values are read once, in the constructor.
    /// </summary>
    internal class ActiveCoolingSummary : SummaryBase
    {
        #region Data Members

        private const float ROW_HEIGHT = 20F;

        private readonly ActiveCoolingViewModel _viewModel;

        private ZentevikLabel[] lblValues;
        private TableLayoutPanel tlpActiveCooling;
        private ZentevikGroupBox grpActiveCooling;

        /// <summary>
        /// Captions of the rows, in row order.
        /// </summary>
        private static readonly string[] Captions =
        {
            "Enabled:", "Fan min. level:", "Fan start level:", "Fan max. level:", "Fan start temp.:", "Fan max. temp.:", "Beta value:", "Resistance value:"
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveCoolingSummary"/> class.
        /// </summary>
        public ActiveCoolingSummary(ActiveCoolingViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpActiveCooling.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblValues[0].Text = YesNo(_viewModel.FeatureEnabled);
            lblValues[1].Text = WithUnit(_viewModel.Schedule.FanMinLevel);
            lblValues[2].Text = WithUnit(_viewModel.Schedule.FanStartLevel);
            lblValues[3].Text = WithUnit(_viewModel.Schedule.FanMaxLevel);
            // The temperatures are the ones derived from the stored sensor resistances.
            lblValues[4].Text = _viewModel.TempSchedule.FanStart.ToString();
            lblValues[5].Text = _viewModel.TempSchedule.FanMax.ToString();
            lblValues[6].Text = WithUnit(_viewModel.BetaValue);
            lblValues[7].Text = WithUnit(_viewModel.ResistanceValue);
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
            tlpActiveCooling = new TableLayoutPanel();
            grpActiveCooling = new ZentevikGroupBox();
            tlpActiveCooling.SuspendLayout();
            grpActiveCooling.SuspendLayout();
            SuspendLayout();
            // 
            // tlpActiveCooling
            // 
            tlpActiveCooling.ColumnCount = 2;
            tlpActiveCooling.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tlpActiveCooling.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpActiveCooling.RowCount = Captions.Length + 2;
            tlpActiveCooling.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            lblValues = new ZentevikLabel[Captions.Length];
            for (var row = 0; row < Captions.Length; row++)
            {
                lblValues[row] = NewLabel("lblValue" + row, Captions.Length + row);
                tlpActiveCooling.Controls.Add(NewLabel("lblCaption" + row, row, Captions[row]), 0, row + 1);
                tlpActiveCooling.Controls.Add(lblValues[row], 1, row + 1);
                tlpActiveCooling.RowStyles.Add(new RowStyle(SizeType.Absolute, ROW_HEIGHT));
            }
            tlpActiveCooling.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpActiveCooling.Dock = DockStyle.Fill;
            tlpActiveCooling.Name = "tlpActiveCooling";
            tlpActiveCooling.TabIndex = 0;
            // 
            // grpActiveCooling
            // 
            grpActiveCooling.Controls.Add(tlpActiveCooling);
            grpActiveCooling.Dock = DockStyle.Fill;
            grpActiveCooling.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpActiveCooling.Name = "grpActiveCooling";
            grpActiveCooling.TabStop = false;
            grpActiveCooling.Text = "Active cooling";
            grpActiveCooling.WidgetStatus = BorderStatus.Default;
            // 
            // ActiveCoolingSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpActiveCooling);
            Name = "ActiveCoolingSummary";
            Size = new System.Drawing.Size(258, 199);
            tlpActiveCooling.ResumeLayout(false);
            tlpActiveCooling.PerformLayout();
            grpActiveCooling.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
