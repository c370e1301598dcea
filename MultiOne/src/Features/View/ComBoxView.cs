using System;
using System.Windows.Forms;
using FeatureComBox;
using FeatureGenerics.ViewModel;
using LordeMex;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the ComBox settings: the enable switch above ZentevikComBoxControl, which shows
    /// switching, photocell on and off levels, lamp life time, dimming interface, number of drivers
    /// and lamps, lamp technology, lux/lum gain and the invalbeto luminaire.
    /// </summary>
    internal class ComBoxView : ViewBase
    {
        private readonly ComBoxViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private ZentevikCheckBox _chkEnabled;
        private ZentevikComBoxControl _control;

        /// <summary>
        /// True while the view fills the control, so its change events are not written back.
        /// </summary>
        private bool _filling;

        internal ComBoxView(ComBoxViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();
        }

        protected override bool DisposeControls()
        {
            _chkEnabled.CheckChangedEvent -= EnabledChanged;
            _control.ValuesChanged -= ControlValuesChanged;
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            _filling = true;
            _control.SuspendEvents();

            _chkEnabled.Visible = _viewModel.HasEnabled;
            _chkEnabled.Checked = _viewModel.FeatureEnabled;

            // The limits are set before the values, so each value is taken inside its range.
            _control.SetInvalbetoLuminairMin(_viewModel.InvalbetoLuminaire.Min);
            _control.SetInvalbetoLuminairMax(_viewModel.InvalbetoLuminaire.Max);
            _control.SetPhotocellOnLevelMin(_viewModel.PhotocellOnLevel.Min);
            _control.SetPhotocellOnLevelMax(_viewModel.PhotocellOnLevel.Max);
            _control.SetPhotocellOffLevelMin(_viewModel.PhotocellOffLevel.Min);
            _control.SetPhotocellOffLevelMax(_viewModel.PhotocellOffLevel.Max);
            _control.SetLampLifeTimeMin(_viewModel.LampLifeTime.Min);
            _control.SetLampLifeTimeMax(_viewModel.LampLifeTime.Max);
            _control.SetDimmingInterfaceMin(_viewModel.DimmingInterface.Min);
            _control.SetDimmingInterfaceMax(_viewModel.DimmingInterface.Max);
            _control.SetNumberOfDriversMin(_viewModel.NumberOfDrivers.Min);
            _control.SetNumberOfDriversMax(_viewModel.NumberOfDrivers.Max);
            _control.SetNumberOfLampsMin(_viewModel.NumberOfLamps.Min);
            _control.SetNumberOfLampsMax(_viewModel.NumberOfLamps.Max);
            _control.SetLampTechnologyMin(_viewModel.LampTechnology.Min);
            _control.SetLampTechnologyMax(_viewModel.LampTechnology.Max);
            _control.SetLuxLumGainMin(_viewModel.LuxLumGain.Min);
            _control.SetLuxLumGainMax(_viewModel.LuxLumGain.Max);

            _control.InvalbetoLuminair = _viewModel.InvalbetoLuminaire.Value;
            _control.Switching = _viewModel.Switching.Value;
            _control.PhotocellOnLevel = _viewModel.PhotocellOnLevel.Value;
            _control.PhotocellOffLevel = _viewModel.PhotocellOffLevel.Value;
            _control.LampLifeTime = _viewModel.LampLifeTime.Value;
            _control.DimmingInterface = _viewModel.DimmingInterface.Value;
            _control.NumberOfDrivers = _viewModel.NumberOfDrivers.Value;
            _control.NumberOfLamps = _viewModel.NumberOfLamps.Value;
            _control.LampTechnology = _viewModel.LampTechnology.Value;
            _control.LuxLumGain = _viewModel.LuxLumGain.Value;

            _control.InvalbetoLuminairStatus = Status(_viewModel.InvalbetoLuminaire);
            _control.InvalbetoLuminairStatusMessage = _viewModel.InvalbetoLuminaire.StatusMessage;
            _control.SwitchingStatus = Status(_viewModel.Switching);
            _control.SwitchingStatusMessage = _viewModel.Switching.StatusMessage;
            _control.PhotocellOnLevelStatus = Status(_viewModel.PhotocellOnLevel);
            _control.PhotocellOnLevelStatusMessage = _viewModel.PhotocellOnLevel.StatusMessage;
            _control.PhotocellOffLevelStatus = Status(_viewModel.PhotocellOffLevel);
            _control.PhotocellOffLevelStatusMessage = _viewModel.PhotocellOffLevel.StatusMessage;
            _control.LampLifeTimeStatus = Status(_viewModel.LampLifeTime);
            _control.LampLifeTimeStatusMessage = _viewModel.LampLifeTime.StatusMessage;
            _control.DimmingInterfaceStatus = Status(_viewModel.DimmingInterface);
            _control.DimmingInterfaceStatusMessage = _viewModel.DimmingInterface.StatusMessage;
            _control.NumberOfDriversStatus = Status(_viewModel.NumberOfDrivers);
            _control.NumberOfDriversStatusMessage = _viewModel.NumberOfDrivers.StatusMessage;
            _control.NumberOfLampsStatus = Status(_viewModel.NumberOfLamps);
            _control.NumberOfLampsStatusMessage = _viewModel.NumberOfLamps.StatusMessage;
            _control.LampTechnologyStatus = Status(_viewModel.LampTechnology);
            _control.LampTechnologyStatusMessage = _viewModel.LampTechnology.StatusMessage;
            _control.LuxLumGainStatus = Status(_viewModel.LuxLumGain);
            _control.LuxLumGainStatusMessage = _viewModel.LuxLumGain.StatusMessage;

            // Resuming raises one ValuesChanged, which the fill flag keeps from being written back.
            _control.ResumeEvents();
            _filling = false;
        }

        private static BorderStatus Status(Parameter<int> parameter)
        {
            return parameter.Status.ParameterStatusToBorderStatus();
        }

        private void AddControls()
        {
            _chkEnabled = new ZentevikCheckBox { LabelText = _viewModel.ReadableName, Dock = DockStyle.Top, Height = 24 };
            _control = new ZentevikComBoxControl { Dock = DockStyle.Top };
            _control.InitializeSwitchingComboBox(ComBoxViewModelDefaults.SwitchingOptions);
            Controls.Add(_control);
            Controls.Add(_chkEnabled);

            PutValuesInView();

            _chkEnabled.Enabled = _privileges.OperationAllowedOnFeature(Feature.ComBox, FeatureOperation.EnabledModify);
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.ComBox, FeatureOperation.ConfigurationModify);

            _chkEnabled.CheckChangedEvent += EnabledChanged;
            _control.ValuesChanged += ControlValuesChanged;
        }

        private void EnabledChanged(object sender, EventArgs e)
        {
            if (!_filling)
                _viewModel.FeatureEnabled = _chkEnabled.Checked;
        }

        /// <summary>
        /// The control reports that values changed, not which; every setting is written back.
        /// </summary>
        private void ControlValuesChanged(object sender, EventArgs e)
        {
            if (_filling)
                return;

            _viewModel.InvalbetoLuminaire.Value = _control.InvalbetoLuminair;
            _viewModel.Switching.Value = _control.Switching;
            _viewModel.PhotocellOnLevel.Value = _control.PhotocellOnLevel;
            _viewModel.PhotocellOffLevel.Value = _control.PhotocellOffLevel;
            _viewModel.LampLifeTime.Value = _control.LampLifeTime;
            _viewModel.DimmingInterface.Value = _control.DimmingInterface;
            _viewModel.NumberOfDrivers.Value = _control.NumberOfDrivers;
            _viewModel.NumberOfLamps.Value = _control.NumberOfLamps;
            _viewModel.LampTechnology.Value = _control.LampTechnology;
            _viewModel.LuxLumGain.Value = _control.LuxLumGain;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "ComBoxView";
            ResumeLayout(false);
        }
    }
}
