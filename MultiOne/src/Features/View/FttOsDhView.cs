using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using FeatureFieldTaskTuning;
using FeatureOccupancyDaylight;
using LordeMex.Features;
using MultiOne.Forms.Summary.Views;
using PrivilegesWrapper;
using Utility;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the combined field task tuning and occupancy/daylight feature, shown in one
    /// <see cref="ZentevikFttOsDh"/>: the occupancy/daylight values come from the first view
    /// model, the field task level from the second.
    /// </summary>
    internal class FttOsDhView : ViewBase
    {
        private readonly OccupancyDaylightViewModel _occupancyDaylightViewModel;
        private readonly FieldTaskTuningViewModel _fieldTaskTuningViewModel;

        /// <summary>
        /// Kept like the other views; the licence has no field task tuning or occupancy/daylight
        /// entry to ask.
        /// </summary>
        private readonly IPrivilegesAdapter _privileges;

        private ZentevikFttOsDh _control;

        internal FttOsDhView(OccupancyDaylightViewModel occupancyDaylightViewModel, FieldTaskTuningViewModel fieldTaskTuningViewModel, IPrivilegesAdapter privileges)
            : base(occupancyDaylightViewModel)
        {
            _occupancyDaylightViewModel = occupancyDaylightViewModel;
            _fieldTaskTuningViewModel = fieldTaskTuningViewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();

            _fieldTaskTuningViewModel.PropertyChanged += OnPropertyChanged;
        }

        protected override bool DisposeControls()
        {
            _fieldTaskTuningViewModel.PropertyChanged -= OnPropertyChanged;
            if (_control != null)
            {
                SubscribeControlEvents(false);
            }

            return true;
        }

        /// <summary>
        /// The control's events are detached while the values are written, so the refresh does not
        /// feed back into the view models.
        /// </summary>
        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            SubscribeControlEvents(false);
            var model = _occupancyDaylightViewModel;

            // Ranges are set before values, so a value is not clipped to the previous range.
            _control.HoldTimeMultiplyFactor = model.HoldTimeMultiplyFactor;
            _control.HoldTimeMin = model.HoldTime.Min;
            _control.HoldTimeMax = model.HoldTime.Max;
            _control.HoldTimeStatus = model.HoldTime.Status.ParameterStatusToBorderStatus();
            _control.HoldTimeStatusMessage = model.HoldTime.StatusMessage;
            _control.HoldTime = model.HoldTime.Value;

            _control.ProlongTimeMin = model.ProlongTime.Min;
            _control.ProlongTimeMax = model.ProlongTime.Max;
            _control.ProlongTimeStatus = model.ProlongTime.Status.ParameterStatusToBorderStatus();
            _control.ProlongTimeStatusMessage = model.ProlongTime.StatusMessage;
            _control.ProlongTime = model.ProlongTime.Value;
            _control.ProlongTimeInfinite = model.ProlongTimeInfinite;

            _control.BackgroundLightLevelMin = model.BackgroundLightLevel.Min;
            _control.BackgroundLightLevelMax = model.BackgroundLightLevel.Max;
            _control.BackgroundLightLevelStatus = model.BackgroundLightLevel.Status.ParameterStatusToBorderStatus();
            _control.BackgroundLightLevelStatusMessage = model.BackgroundLightLevel.StatusMessage;
            _control.BackgroundLightLevel = model.BackgroundLightLevel.Value;

            _control.GraceFadingMin = model.GraceFading.Min;
            _control.GraceFadingMax = model.GraceFading.Max;
            _control.GraceFadingStatus = model.GraceFading.Status.ParameterStatusToBorderStatus();
            _control.GraceFadingStatusMessage = model.GraceFading.StatusMessage;
            _control.GraceFading = model.GraceFading.Value;

            _control.OccupancyStatus = model.Occupancy.Status.ParameterStatusToBorderStatus();
            _control.OccupancyStatusMessage = model.Occupancy.StatusMessage;
            _control.Occupancy = model.Occupancy.Value;

            _control.DaylightBasedControlStatus = model.DaylightBasedControl.Status.ParameterStatusToBorderStatus();
            _control.DaylightBasedControlStatusMessage = model.DaylightBasedControl.StatusMessage;
            _control.DaylightBasedControl = model.DaylightBasedControl.Value;

            _control.LedIndicatorStatus = model.LedIndicator.Status.ParameterStatusToBorderStatus();
            _control.LedIndicatorStatusMessage = model.LedIndicator.StatusMessage;
            _control.LedIndicator = model.LedIndicator.Value;

            _control.OccupancyModeStatus = model.OccupancyMode.Status.ParameterStatusToBorderStatus();
            _control.OccupancyModeStatusMessage = model.OccupancyMode.StatusMessage;
            _control.OccupancyMode = model.OccupancyMode.Value;

            _control.EcoOnLevelMin = model.EcoLevel.Min;
            _control.EcoOnLevelMax = model.EcoLevel.Max;
            _control.EcoOnLevelStatus = model.EcoLevel.Status.ParameterStatusToBorderStatus();
            _control.EcoOnLevelStatusMessage = model.EcoLevel.StatusMessage;
            _control.EcoOnLevel = model.EcoLevel.Value;

            var tuning = _fieldTaskTuningViewModel.FieldTaskTuningValue;
            _control.FieldTaskLevelMin = tuning.Min;
            _control.FieldTaskLevelMax = tuning.Max;
            _control.FieldTaskLevelStatus = tuning.Status.ParameterStatusToBorderStatus();
            _control.FieldTaskLevelStatusMessage = tuning.StatusMessage;
            _control.FieldTaskLevel = tuning.Value;

            SubscribeControlEvents(true);
        }

        /// <summary>
        /// A change of either view model refreshes the control.
        /// </summary>
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Created)
            {
                Threading.ExecuteAction(PutValuesInView, this);
            }
        }

        private void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            // The occupancy mode names are the ones the summary shows for the same codes.
            var occupancyModes = new Dictionary<byte, string>
            {
                { 0, SummaryStrings.OccupancyDaylightOccupancyMode0 },
                { 1, SummaryStrings.OccupancyDaylightOccupancyMode1 },
                { 2, SummaryStrings.OccupancyDaylightOccupancyMode2 },
            };
            _control = new ZentevikFttOsDh(occupancyModes) { Dock = DockStyle.Fill };
            Controls.Add(_control);

            // PutValuesInView attaches the control's events once the control is filled.
            PutValuesInView();
        }

        private void SubscribeControlEvents(bool subscribe)
        {
            if (subscribe)
            {
                _control.HoldTimeChanged += ControlValueChanged;
                _control.ProlongTimeChanged += ControlValueChanged;
                _control.ProlongTimeInfiniteChanged += ControlValueChanged;
                _control.BackgroundLightLevelChanged += ControlValueChanged;
                _control.GraceFadingChanged += ControlValueChanged;
                _control.OccupancyChanged += ControlValueChanged;
                _control.DaylightBasedControlChanged += ControlValueChanged;
                _control.LedIndicatorChanged += ControlValueChanged;
                _control.OccupancyModeChanged += ControlValueChanged;
                _control.EcoOnLevelChanged += ControlValueChanged;
                _control.FieldTaskLevelChanged += ControlFieldTaskLevelChanged;
            }
            else
            {
                _control.HoldTimeChanged -= ControlValueChanged;
                _control.ProlongTimeChanged -= ControlValueChanged;
                _control.ProlongTimeInfiniteChanged -= ControlValueChanged;
                _control.BackgroundLightLevelChanged -= ControlValueChanged;
                _control.GraceFadingChanged -= ControlValueChanged;
                _control.OccupancyChanged -= ControlValueChanged;
                _control.DaylightBasedControlChanged -= ControlValueChanged;
                _control.LedIndicatorChanged -= ControlValueChanged;
                _control.OccupancyModeChanged -= ControlValueChanged;
                _control.EcoOnLevelChanged -= ControlValueChanged;
                _control.FieldTaskLevelChanged -= ControlFieldTaskLevelChanged;
            }
        }

        private void ControlValueChanged(object sender, EventArgs e)
        {
            _occupancyDaylightViewModel.HoldTime.Value = _control.HoldTime;
            _occupancyDaylightViewModel.ProlongTime.Value = _control.ProlongTime;
            _occupancyDaylightViewModel.ProlongTimeInfinite = _control.ProlongTimeInfinite;
            _occupancyDaylightViewModel.BackgroundLightLevel.Value = _control.BackgroundLightLevel;
            _occupancyDaylightViewModel.GraceFading.Value = _control.GraceFading;
            _occupancyDaylightViewModel.Occupancy.Value = _control.Occupancy;
            _occupancyDaylightViewModel.DaylightBasedControl.Value = _control.DaylightBasedControl;
            _occupancyDaylightViewModel.LedIndicator.Value = _control.LedIndicator;
            _occupancyDaylightViewModel.OccupancyMode.Value = _control.OccupancyMode;
            _occupancyDaylightViewModel.EcoLevel.Value = _control.EcoOnLevel;
        }

        private void ControlFieldTaskLevelChanged(object sender, EventArgs e)
        {
            _fieldTaskTuningViewModel.FieldTaskTuningValue.Value = _control.FieldTaskLevel;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "FttOsDhView";
            ResumeLayout(false);
        }
    }
}
