using FeatureGenerics.ViewModel;
using FeatureZenmetix;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of Zenmetix: enabled, mode by its name, polarity, the dim levels, the fade
    /// and delay times and the output-off switch. Values are read once, in the constructor.
    /// </summary>
    internal class ZenmetixSummary : SummaryBase
    {
        #region Data Members

        private const float ROW_HEIGHT = 20F;

        private readonly ZenmetixViewModel _viewModel;

        private ZentevikLabel[] lblValues;
        private TableLayoutPanel tlpZenmetix;
        private ZentevikGroupBox grpZenmetix;

        /// <summary>
        /// Captions of the rows, in row order.
        /// </summary>
        private static readonly string[] Captions =
        {
            "Enabled:", "Mode:", "Polarity:", "Active dim level:", "Inactive dim level:", "Fade on time:",
            "Hold off delay:", "Fade off time:", "Switch off delay:", "Enable output off:"
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ZenmetixSummary"/> class.
        /// </summary>
        public ZenmetixSummary(ZenmetixViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpZenmetix.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            string mode;

            lblValues[0].Text = YesNo(_viewModel.FeatureEnabled);
            // A mode that is no key of the defaults is shown as its number.
            lblValues[1].Text = ZenmetixViewModelDefaults.Modes.TryGetValue(_viewModel.Mode.Value, out mode)
                ? mode
                : _viewModel.Mode.Value.ToString();
            lblValues[2].Text = _viewModel.Polarity.Value.ToString();
            lblValues[3].Text = WithUnit(_viewModel.ActiveDimLevel);
            lblValues[4].Text = WithUnit(_viewModel.InactiveDimLevel);
            lblValues[5].Text = WithUnit(_viewModel.FadeOnTime);
            lblValues[6].Text = WithUnit(_viewModel.HoldOffDelay);
            lblValues[7].Text = WithUnit(_viewModel.FadeOffTime);
            lblValues[8].Text = WithUnit(_viewModel.SwitchOffDelay);
            lblValues[9].Text = YesNo(_viewModel.EnableOutputOff.Value);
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
            tlpZenmetix = new TableLayoutPanel();
            grpZenmetix = new ZentevikGroupBox();
            tlpZenmetix.SuspendLayout();
            grpZenmetix.SuspendLayout();
            SuspendLayout();
            // 
            // tlpZenmetix
            // 
            tlpZenmetix.ColumnCount = 2;
            tlpZenmetix.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tlpZenmetix.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpZenmetix.RowCount = Captions.Length + 2;
            tlpZenmetix.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            lblValues = new ZentevikLabel[Captions.Length];
            for (var row = 0; row < Captions.Length; row++)
            {
                lblValues[row] = NewLabel("lblValue" + row, Captions.Length + row);
                tlpZenmetix.Controls.Add(NewLabel("lblCaption" + row, row, Captions[row]), 0, row + 1);
                tlpZenmetix.Controls.Add(lblValues[row], 1, row + 1);
                tlpZenmetix.RowStyles.Add(new RowStyle(SizeType.Absolute, ROW_HEIGHT));
            }
            tlpZenmetix.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpZenmetix.Dock = DockStyle.Fill;
            tlpZenmetix.Name = "tlpZenmetix";
            tlpZenmetix.TabIndex = 0;
            // 
            // grpZenmetix
            // 
            grpZenmetix.Controls.Add(tlpZenmetix);
            grpZenmetix.Dock = DockStyle.Fill;
            grpZenmetix.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpZenmetix.Name = "grpZenmetix";
            grpZenmetix.TabStop = false;
            grpZenmetix.Text = "Zenmetix";
            grpZenmetix.WidgetStatus = BorderStatus.Default;
            // 
            // ZenmetixSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpZenmetix);
            Name = "ZenmetixSummary";
            Size = new System.Drawing.Size(258, 231);
            tlpZenmetix.ResumeLayout(false);
            tlpZenmetix.PerformLayout();
            grpZenmetix.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
