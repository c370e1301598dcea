using FeatureGenerics.ViewModel;
using FeatureMotorControl;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the motor control: per motor (tilt, pan, zoom) enabled, range, full
    /// range steps and the min, max and current speed. Values are read once, in the constructor.
    /// </summary>
    internal class MotorControlSummary : SummaryBase
    {
        #region Data Members

        private const float ROW_HEIGHT = 20F;

        private readonly MotorControlViewModel _viewModel;

        private ZentevikLabel[] lblValues;
        private TableLayoutPanel tlpMotorControl;
        private ZentevikGroupBox grpMotorControl;

        /// <summary>
        /// Captions of the rows, in row order; four rows per motor.
        /// </summary>
        private static readonly string[] Captions =
        {
            "Tilt enabled:", "Tilt range:", "Tilt steps:", "Tilt speed (min/max/current):",
            "Pan enabled:", "Pan range:", "Pan steps:", "Pan speed (min/max/current):",
            "Zoom enabled:", "Zoom range:", "Zoom steps:", "Zoom speed (min/max/current):"
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MotorControlSummary"/> class.
        /// </summary>
        public MotorControlSummary(MotorControlViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpMotorControl.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            PutMotor(0, _viewModel.EnableTilt, _viewModel.MinTiltRange, _viewModel.MaxTiltRange, _viewModel.TiltFullRangeSteps,
                _viewModel.MinTiltSpeed, _viewModel.MaxTiltSpeed, _viewModel.CurrentTiltSpeed);
            PutMotor(4, _viewModel.EnablePan, _viewModel.MinPanRange, _viewModel.MaxPanRange, _viewModel.PanFullRangeSteps,
                _viewModel.MinPanSpeed, _viewModel.MaxPanSpeed, _viewModel.CurrentPanSpeed);
            PutMotor(8, _viewModel.EnableZoom, _viewModel.MinZoomRange, _viewModel.MaxZoomRange, _viewModel.ZoomFullRangeSteps,
                _viewModel.MinZoomSpeed, _viewModel.MaxZoomSpeed, _viewModel.CurrentZoomSpeed);
        }

        #endregion

        #region Private Methods

        private void PutMotor(int row, Parameter<bool> enable, Parameter<int> minRange, Parameter<int> maxRange, Parameter<int> steps,
            Parameter<int> minSpeed, Parameter<int> maxSpeed, Parameter<int> currentSpeed)
        {
            lblValues[row].Text = enable.Value ? SummaryStrings.Yes : SummaryStrings.No;
            lblValues[row + 1].Text = $"{minRange.Value} .. {maxRange.Value} {minRange.Unit}";
            lblValues[row + 2].Text = steps.Value.ToString();
            lblValues[row + 3].Text = $"{SpeedText(minSpeed)} / {SpeedText(maxSpeed)} / {SpeedText(currentSpeed)}";
        }

        /// <summary>
        /// A speed is a speed unit code; its text comes from the view model defaults.
        /// </summary>
        private static string SpeedText(Parameter<int> speed)
        {
            var units = MotorControlViewModelDefaults.SpeedUnitsDefaults;
            return speed.Value >= byte.MinValue && speed.Value <= byte.MaxValue && units.ContainsKey((byte)speed.Value)
                ? units[(byte)speed.Value]
                : speed.Value.ToString();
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
            tlpMotorControl = new TableLayoutPanel();
            grpMotorControl = new ZentevikGroupBox();
            tlpMotorControl.SuspendLayout();
            grpMotorControl.SuspendLayout();
            SuspendLayout();
            // 
            // tlpMotorControl
            // 
            tlpMotorControl.ColumnCount = 2;
            tlpMotorControl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180F));
            tlpMotorControl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpMotorControl.RowCount = Captions.Length + 2;
            tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            lblValues = new ZentevikLabel[Captions.Length];
            for (var row = 0; row < Captions.Length; row++)
            {
                lblValues[row] = NewLabel("lblValue" + row, Captions.Length + row);
                tlpMotorControl.Controls.Add(NewLabel("lblCaption" + row, row, Captions[row]), 0, row + 1);
                tlpMotorControl.Controls.Add(lblValues[row], 1, row + 1);
                tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Absolute, ROW_HEIGHT));
            }
            tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpMotorControl.Dock = DockStyle.Fill;
            tlpMotorControl.Name = "tlpMotorControl";
            tlpMotorControl.TabIndex = 0;
            // 
            // grpMotorControl
            // 
            grpMotorControl.Controls.Add(tlpMotorControl);
            grpMotorControl.Dock = DockStyle.Fill;
            grpMotorControl.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpMotorControl.Name = "grpMotorControl";
            grpMotorControl.TabStop = false;
            grpMotorControl.Text = "Motor control";
            grpMotorControl.WidgetStatus = BorderStatus.Default;
            // 
            // MotorControlSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpMotorControl);
            Name = "MotorControlSummary";
            Size = new System.Drawing.Size(318, 271);
            tlpMotorControl.ResumeLayout(false);
            tlpMotorControl.PerformLayout();
            grpMotorControl.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
