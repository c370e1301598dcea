using System;
using System.Windows.Forms;
using FeatureGenerics.ViewModel;
using FeatureMotorControl;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the motor control settings: per motor (tilt, pan, zoom) the enabled flag, the
    /// range, the full range steps and the three speeds, all bound to view model parameters.
    /// </summary>
    internal class MotorControlView : ViewBase
    {
        private readonly MotorControlViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private ZentevikMotorControlControl _control;

        internal MotorControlView(MotorControlViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();
            _viewModel.FeatureEnabledChanged += OnViewModelReplaced;
        }

        protected override bool DisposeControls()
        {
            _viewModel.FeatureEnabledChanged -= OnViewModelReplaced;
            if (_control != null)
            {
                _control.MotorEnabledChanged -= ControlValueChanged;
                _control.MinRangeSliderValueChanged -= ControlValueChanged;
                _control.MaxRangeSliderValueChanged -= ControlValueChanged;
                _control.FullRangeStepsSliderValueChanged -= ControlValueChanged;
                _control.MinSpeedComboboxValueChanged -= ControlValueChanged;
                _control.MaxSpeedComboboxValueChanged -= ControlValueChanged;
                _control.CurrentSpeedComboboxValueChanged -= ControlValueChanged;
            }

            return true;
        }

        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            // Filling the widgets raises their change handlers; suspended, they do not write back.
            _control.SuspendEvents();
            _control.TiltData = ToMotorData(_viewModel.EnableTilt, _viewModel.MinTiltRange, _viewModel.MaxTiltRange,
                _viewModel.TiltFullRangeSteps, _viewModel.MinTiltSpeed, _viewModel.MaxTiltSpeed, _viewModel.CurrentTiltSpeed);
            _control.PanData = ToMotorData(_viewModel.EnablePan, _viewModel.MinPanRange, _viewModel.MaxPanRange,
                _viewModel.PanFullRangeSteps, _viewModel.MinPanSpeed, _viewModel.MaxPanSpeed, _viewModel.CurrentPanSpeed);
            _control.ZoomData = ToMotorData(_viewModel.EnableZoom, _viewModel.MinZoomRange, _viewModel.MaxZoomRange,
                _viewModel.ZoomFullRangeSteps, _viewModel.MinZoomSpeed, _viewModel.MaxZoomSpeed, _viewModel.CurrentZoomSpeed);
            _control.ResumeEvents();
        }

        private static MotorControlData ToMotorData(Parameter<bool> enable, Parameter<int> minRange, Parameter<int> maxRange,
            Parameter<int> steps, Parameter<int> minSpeed, Parameter<int> maxSpeed, Parameter<int> currentSpeed)
        {
            return new MotorControlData
            {
                Enable = enable.Value,
                MinRangeMin = minRange.Min,
                MinRangeMax = minRange.Max,
                MinRange = minRange.Value,
                MinRangeStatus = minRange.Status.ParameterStatusToBorderStatus(),
                MinRangeStatusMessage = minRange.StatusMessage,
                MaxRangeMin = maxRange.Min,
                MaxRangeMax = maxRange.Max,
                MaxRange = maxRange.Value,
                MaxRangeStatus = maxRange.Status.ParameterStatusToBorderStatus(),
                MaxRangeStatusMessage = maxRange.StatusMessage,
                FullRangeStepsMin = steps.Min,
                FullRangeStepsMax = steps.Max,
                FullRangeSteps = steps.Value,
                FullRangeStepsStatus = steps.Status.ParameterStatusToBorderStatus(),
                FullRangeStepsStatusMessage = steps.StatusMessage,
                MinSpeed = minSpeed.Value,
                MinSpeedStatus = minSpeed.Status.ParameterStatusToBorderStatus(),
                MinSpeedStatusMessage = minSpeed.StatusMessage,
                MaxSpeed = maxSpeed.Value,
                MaxSpeedStatus = maxSpeed.Status.ParameterStatusToBorderStatus(),
                MaxSpeedStatusMessage = maxSpeed.StatusMessage,
                CurrentSpeed = currentSpeed.Value,
                CurrentSpeedStatus = currentSpeed.Status.ParameterStatusToBorderStatus(),
                CurrentSpeedStatusMessage = currentSpeed.StatusMessage
            };
        }

        private void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikMotorControlControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            // Speed texts and the range factor go in first; rebinding the speed lists resets them.
            _control.SuspendEvents();
            _control.SetSpeedUnits(MotorControlViewModelDefaults.SpeedUnitsDefaults);
            _control.SetDegreeRangeFactor(_viewModel.RangeMultiplyFactor);
            _control.ResumeEvents();

            // Values are put in before the handlers are attached, so filling the control does not
            // echo them back into the view model.
            PutValuesInView();
            InitializePrivileges();

            _control.MotorEnabledChanged += ControlValueChanged;
            _control.MinRangeSliderValueChanged += ControlValueChanged;
            _control.MaxRangeSliderValueChanged += ControlValueChanged;
            _control.FullRangeStepsSliderValueChanged += ControlValueChanged;
            _control.MinSpeedComboboxValueChanged += ControlValueChanged;
            _control.MaxSpeedComboboxValueChanged += ControlValueChanged;
            _control.CurrentSpeedComboboxValueChanged += ControlValueChanged;
        }

        private void InitializePrivileges()
        {
            if (_control == null)
            {
                return;
            }

            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.MotorControl, FeatureOperation.ConfigurationModify);
        }

        /// <summary>
        /// The event names the motor in its MotorControlEventArgs; that motor's data is written back.
        /// </summary>
        private void ControlValueChanged(object sender, EventArgs e)
        {
            var args = e as MotorControlEventArgs;
            if (args == null)
            {
                return;
            }

            switch (args.MotorType)
            {
                case MotorControlType.Tilt:
                    FromMotorData(_control.TiltData, _viewModel.EnableTilt, _viewModel.MinTiltRange, _viewModel.MaxTiltRange,
                        _viewModel.TiltFullRangeSteps, _viewModel.MinTiltSpeed, _viewModel.MaxTiltSpeed, _viewModel.CurrentTiltSpeed);
                    break;
                case MotorControlType.Pan:
                    FromMotorData(_control.PanData, _viewModel.EnablePan, _viewModel.MinPanRange, _viewModel.MaxPanRange,
                        _viewModel.PanFullRangeSteps, _viewModel.MinPanSpeed, _viewModel.MaxPanSpeed, _viewModel.CurrentPanSpeed);
                    break;
                case MotorControlType.Zoom:
                    FromMotorData(_control.ZoomData, _viewModel.EnableZoom, _viewModel.MinZoomRange, _viewModel.MaxZoomRange,
                        _viewModel.ZoomFullRangeSteps, _viewModel.MinZoomSpeed, _viewModel.MaxZoomSpeed, _viewModel.CurrentZoomSpeed);
                    break;
            }
        }

        private static void FromMotorData(MotorControlData data, Parameter<bool> enable, Parameter<int> minRange, Parameter<int> maxRange,
            Parameter<int> steps, Parameter<int> minSpeed, Parameter<int> maxSpeed, Parameter<int> currentSpeed)
        {
            enable.Value = data.Enable;
            minRange.Value = data.MinRange;
            maxRange.Value = data.MaxRange;
            steps.Value = data.FullRangeSteps;
            minSpeed.Value = data.MinSpeed;
            maxSpeed.Value = data.MaxSpeed;
            currentSpeed.Value = data.CurrentSpeed;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "MotorControlView";
            ResumeLayout(false);
        }
    }
}
