using FeatureGenerics.ViewModel;
using FeatureOccupancyDaylight;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the occupancy and daylight sensor settings, one row per setting; the
    /// occupancy mode and eco level rows only show with the script V2 values.
    /// </summary>
    internal class OccupancyDaylightSummary : SummaryBase
    {
        private readonly OccupancyDaylightViewModel _viewModel;

        private ZentevikGroupBox groupBoxOccupancyDaylight;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblHoldTimeValue;
        private Label lblProlongTimeValue;
        private Label lblGraceFadingValue;
        private Label lblBackgroundLightLevelValue;
        private Label lblOccupancyValue;
        private Label lblDaylightBasedControlValue;
        private Label lblLedIndicatorValue;
        private Label lblOccupancyModeValue;
        private Label lblEcoLevelValue;

        public OccupancyDaylightSummary(OccupancyDaylightViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();

            ViewType = SummaryViewType.RowLayout;

            _viewModel = viewModel;
            groupBoxOccupancyDaylight.Text = _viewModel.ReadableName;

            InitValues();
        }

        protected sealed override void InitValues()
        {
            lblHoldTimeValue.Text = WithUnit(_viewModel.HoldTime);
            lblProlongTimeValue.Text = _viewModel.ProlongTimeInfinite ? SummaryStrings.Infinite : WithUnit(_viewModel.ProlongTime);
            lblGraceFadingValue.Text = WithUnit(_viewModel.GraceFading);
            lblBackgroundLightLevelValue.Text = WithUnit(_viewModel.BackgroundLightLevel);
            lblOccupancyValue.Text = YesNo(_viewModel.Occupancy.Value);
            lblDaylightBasedControlValue.Text = YesNo(_viewModel.DaylightBasedControl.Value);
            lblLedIndicatorValue.Text = YesNo(_viewModel.LedIndicator.Value);
            lblOccupancyModeValue.Text = OccupancyModeText(_viewModel.OccupancyMode.Value);
            lblEcoLevelValue.Text = $"{_viewModel.EcoLevel.Value} {SummaryStrings.Percent}";

            // A value label and its caption share the row, so hiding the row's controls hides both.
            foreach (var label in new Control[] { lblOccupancyModeValue, lblEcoLevelValue })
            {
                label.Visible = _viewModel.HasScriptV2Values;
                tableLayoutPanel1.GetControlFromPosition(0, tableLayoutPanel1.GetRow(label)).Visible = _viewModel.HasScriptV2Values;
            }
        }

        private static string WithUnit(Parameter<int> parameter)
        {
            return $"{parameter.Value} {parameter.Unit}";
        }

        private static string YesNo(bool value)
        {
            return value ? SummaryStrings.Yes : SummaryStrings.No;
        }

        /// <summary>
        /// The three occupancy modes the control offers; any other code shows as unknown.
        /// </summary>
        private static string OccupancyModeText(byte mode)
        {
            switch (mode)
            {
                case 0:
                    return SummaryStrings.OccupancyDaylightOccupancyMode0;
                case 1:
                    return SummaryStrings.OccupancyDaylightOccupancyMode1;
                case 2:
                    return SummaryStrings.OccupancyDaylightOccupancyMode2;
                default:
                    return SummaryStrings.Unknown;
            }
        }

        /// <summary>
        /// Adds one caption and its value label as row <paramref name="row"/> of the table.
        /// </summary>
        private Label AddRow(int row, string caption)
        {
            var captionLabel = new Label
            {
                AutoSize = true,
                Font = new System.Drawing.Font("Verdana", 8F),
                Name = "lblCaption" + row,
                Text = caption
            };
            var valueLabel = new Label
            {
                AutoSize = true,
                Font = new System.Drawing.Font("Verdana", 8F),
                Name = "lblValue" + row
            };
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.Controls.Add(captionLabel, 0, row);
            tableLayoutPanel1.Controls.Add(valueLabel, 1, row);
            return valueLabel;
        }

        private void InitializeComponent()
        {
            groupBoxOccupancyDaylight = new ZentevikGroupBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            groupBoxOccupancyDaylight.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // groupBoxOccupancyDaylight
            // 
            groupBoxOccupancyDaylight.Controls.Add(tableLayoutPanel1);
            groupBoxOccupancyDaylight.Dock = DockStyle.Fill;
            groupBoxOccupancyDaylight.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            groupBoxOccupancyDaylight.Location = new System.Drawing.Point(0, 0);
            groupBoxOccupancyDaylight.Name = "groupBoxOccupancyDaylight";
            groupBoxOccupancyDaylight.Size = new System.Drawing.Size(380, 205);
            groupBoxOccupancyDaylight.TabIndex = 0;
            groupBoxOccupancyDaylight.TabStop = false;
            groupBoxOccupancyDaylight.WidgetStatus = BorderStatus.Default;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 9;
            tableLayoutPanel1.Size = new System.Drawing.Size(374, 186);
            tableLayoutPanel1.TabIndex = 0;
            lblHoldTimeValue = AddRow(0, SummaryStrings.OccupancyDaylightHoldTimeLabel);
            lblProlongTimeValue = AddRow(1, SummaryStrings.OccupancyDaylightProlongTimeLabel);
            lblGraceFadingValue = AddRow(2, SummaryStrings.OccupancyDaylightGraceFadingLabel);
            lblBackgroundLightLevelValue = AddRow(3, SummaryStrings.OccupancyDaylightBackgroundLightLevelLabel);
            lblOccupancyValue = AddRow(4, SummaryStrings.OccupancyDaylightOccupancyLabel);
            lblDaylightBasedControlValue = AddRow(5, SummaryStrings.OccupancyDaylightDaylightBasedControlLabel);
            lblLedIndicatorValue = AddRow(6, SummaryStrings.OccupancyDaylightLEDIndicatorLabel);
            lblOccupancyModeValue = AddRow(7, SummaryStrings.OccupancyDaylightOccupancyModeLabel);
            lblEcoLevelValue = AddRow(8, SummaryStrings.OccupancyDaylightEcoLevelLabel);
            // 
            // OccupancyDaylightSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupBoxOccupancyDaylight);
            Name = "OccupancyDaylightSummary";
            Size = new System.Drawing.Size(380, 205);
            groupBoxOccupancyDaylight.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
