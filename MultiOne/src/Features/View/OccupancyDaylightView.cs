using System;
using System.Windows.Forms;
using FeatureOccupancyDaylight;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the occupancy and daylight sensor settings, all shown in one
    /// <see cref="ZentevikOccupancyDaylightControl"/> that reports every edit through one event.
    /// </summary>
    internal class OccupancyDaylightView : ViewBase
    {
        private readonly OccupancyDaylightViewModel _viewModel;

        /// <summary>
        /// Kept like the other views; the licence has no occupancy/daylight entry to ask.
        /// </summary>
        private readonly IPrivilegesAdapter _privileges;

        private ZentevikOccupancyDaylightControl _control;

        internal OccupancyDaylightView(OccupancyDaylightViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();
        }

        protected override bool DisposeControls()
        {
            if (_control != null)
            {
                _control.ValuesChanged -= ControlValuesChanged;
            }

            return true;
        }

        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            // The control raises ValuesChanged for its own setters too, and the handler writes back
            // all values at once; it is detached so half-filled values never reach the view model.
            _control.ValuesChanged -= ControlValuesChanged;

            _control.HasScriptV2Values = _viewModel.HasScriptV2Values;
            _control.HoldTimeMultiplyFactor = _viewModel.HoldTimeMultiplyFactor;

            // Ranges are set before values, so a value is not clipped to the previous range.
            _control.HoldTimeMin = _viewModel.HoldTime.Min;
            _control.HoldTimeMax = _viewModel.HoldTime.Max;
            _control.HoldTimeStatus = _viewModel.HoldTime.Status.ParameterStatusToBorderStatus();
            _control.HoldTimeStatusMessage = _viewModel.HoldTime.StatusMessage;
            _control.HoldTime = _viewModel.HoldTime.Value;

            _control.ProlongTimeMin = _viewModel.ProlongTime.Min;
            _control.ProlongTimeMax = _viewModel.ProlongTime.Max;
            _control.ProlongTimeStatus = _viewModel.ProlongTime.Status.ParameterStatusToBorderStatus();
            _control.ProlongTimeStatusMessage = _viewModel.ProlongTime.StatusMessage;
            _control.ProlongTime = _viewModel.ProlongTime.Value;
            _control.ProlongTimeInfinite = _viewModel.ProlongTimeInfinite;

            _control.BackgroundLightLevelMin = _viewModel.BackgroundLightLevel.Min;
            _control.BackgroundLightLevelMax = _viewModel.BackgroundLightLevel.Max;
            _control.BackgroundLightLevelStatus = _viewModel.BackgroundLightLevel.Status.ParameterStatusToBorderStatus();
            _control.BackgroundLightLevelStatusMessage = _viewModel.BackgroundLightLevel.StatusMessage;
            _control.BackgroundLightLevel = _viewModel.BackgroundLightLevel.Value;

            _control.GraceFadingMin = _viewModel.GraceFading.Min;
            _control.GraceFadingMax = _viewModel.GraceFading.Max;
            _control.GraceFadingStatus = _viewModel.GraceFading.Status.ParameterStatusToBorderStatus();
            _control.GraceFadingStatusMessage = _viewModel.GraceFading.StatusMessage;
            _control.GraceFading = _viewModel.GraceFading.Value;

            _control.OccupancyStatus = _viewModel.Occupancy.Status.ParameterStatusToBorderStatus();
            _control.OccupancyStatusMessage = _viewModel.Occupancy.StatusMessage;
            _control.Occupancy = _viewModel.Occupancy.Value;

            _control.DaylightBasedControlStatus = _viewModel.DaylightBasedControl.Status.ParameterStatusToBorderStatus();
            _control.DaylightBasedControlStatusMessage = _viewModel.DaylightBasedControl.StatusMessage;
            _control.DaylightBasedControl = _viewModel.DaylightBasedControl.Value;

            _control.LedIndicatorStatus = _viewModel.LedIndicator.Status.ParameterStatusToBorderStatus();
            _control.LedIndicatorStatusMessage = _viewModel.LedIndicator.StatusMessage;
            _control.LedIndicator = _viewModel.LedIndicator.Value;

            _control.OccupancyModeStatus = _viewModel.OccupancyMode.Status.ParameterStatusToBorderStatus();
            _control.OccupancyModeStatusMessage = _viewModel.OccupancyMode.StatusMessage;
            _control.OccupancyMode = _viewModel.OccupancyMode.Value;

            _control.SetEcoLevelMin(_viewModel.EcoLevel.Min);
            _control.SetEcoLevelMax(_viewModel.EcoLevel.Max);
            _control.EcoLevelStatus = _viewModel.EcoLevel.Status.ParameterStatusToBorderStatus();
            _control.EcoLevelStatusMessage = _viewModel.EcoLevel.StatusMessage;
            _control.EcoLevel = _viewModel.EcoLevel.Value;

            _control.ValuesChanged += ControlValuesChanged;
        }

        private void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikOccupancyDaylightControl { Dock = DockStyle.Fill };
            Controls.Add(_control);

            // PutValuesInView attaches ValuesChanged once the control is filled.
            PutValuesInView();
        }

        private void ControlValuesChanged(object sender, EventArgs e)
        {
            _viewModel.HoldTime.Value = _control.HoldTime;
            _viewModel.ProlongTime.Value = _control.ProlongTime;
            _viewModel.ProlongTimeInfinite = _control.ProlongTimeInfinite;
            _viewModel.BackgroundLightLevel.Value = _control.BackgroundLightLevel;
            _viewModel.GraceFading.Value = _control.GraceFading;
            _viewModel.Occupancy.Value = _control.Occupancy;
            _viewModel.DaylightBasedControl.Value = _control.DaylightBasedControl;
            _viewModel.LedIndicator.Value = _control.LedIndicator;
            _viewModel.OccupancyMode.Value = _control.OccupancyMode;
            _viewModel.EcoLevel.Value = _control.EcoLevel;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "OccupancyDaylightView";
            ResumeLayout(false);
        }
    }
}
