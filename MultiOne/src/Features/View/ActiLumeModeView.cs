using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FeatureActiLume.ViewModel;
using FeatureActiLume.ViewModelDefaults;
using LordeMex;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the settings of one ActiLume mode, shown in one
    /// <see cref="ZentevikActiLumeModeControl"/>. Its combo boxes list the view model's default
    /// tables; the timers, light status, background level, group 5 occupancy mode and the daylight
    /// offsets select by key, the retention time and groups 1 to 4 occupancy modes by position.
    /// The per-group accessors are named Group{n}..., and are reached by that name. The mode-based
    /// linking values are not shown: the control's range for them comes from a hidden table.
    /// </summary>
    internal class ActiLumeModeView : ViewBase
    {
        private const int ControlGroups = 5;

        private readonly ActiLumeModeViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private ZentevikActiLumeModeControl _control;

        internal ActiLumeModeView(ActiLumeModeViewModel viewModel, IPrivilegesAdapter privileges)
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

        /// <summary>
        /// The control's event is detached while the values are written, so the refresh does not
        /// feed back into the view model.
        /// </summary>
        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            _control.ValuesChanged -= ControlValuesChanged;
            Put("HoldTimer", _viewModel.HoldTimer, _viewModel.HoldTimer.Value);
            Put("ProlongTimer", _viewModel.ProlongTimer, _viewModel.ProlongTimer.Value);
            Put("SmartTimer", _viewModel.SmartTimer, _viewModel.SmartTimer.Value);
            Put("GraceTimer", _viewModel.GraceTimer, _viewModel.GraceTimer.Value);
            Put("LightStatus", _viewModel.LightStatus, _viewModel.LightStatus.Value);
            Put("BackgroundLevel", _viewModel.ProlongTimeBackgroundLevel, _viewModel.ProlongTimeBackgroundLevel.Value);
            Put("GraceFading", _viewModel.GraceFading, _viewModel.GraceFading.Value);
            Put("RetentionTime", _viewModel.RetentionTime, IndexOf(ActiLumeModeViewModelDefaults.RetentionTimes, _viewModel.RetentionTime.Value));
            var number = 1;
            foreach (var group in _viewModel.GroupData.Parameters.Take(ControlGroups))
            {
                var prefix = "Group" + number;
                var occupancyMode = number == ControlGroups
                    ? group.OccupancyMode.Value
                    : IndexOf(ActiLumeModeViewModelDefaults.OccupancyModes, group.OccupancyMode.Value);
                Put(prefix + "OccupancyMode", group.OccupancyMode, occupancyMode);
                Put(prefix + "DaylightOverride", group.DaylightOverride, group.DaylightOverride.Value);
                Put(prefix + "ActivateRegulation", group.ActivateDaylightRegulation, group.ActivateDaylightRegulation.Value);
                Put(prefix + "DaylightSwitching", group.DaylightSwitching, group.DaylightSwitching.Value);
                Put(prefix + "DaylightRegulation", group.DaylightRegulation, group.DaylightRegulation.Value);
                if (number > 1)
                {
                    // Group 1 has no daylight offset box.
                    Put(prefix + "DaylightOffset", group.DaylightOffset, group.DaylightOffset.Value);
                }
                number++;
            }
            var groupLinking = _viewModel.GroupBasedLinkingValues.Parameters;
            _control.SetGroupBasedLinkingValue(0, groupLinking[0].Value);
            _control.SetGroupBasedLinkingValue(1, groupLinking[1].Value);
            _control.ValuesChanged += ControlValuesChanged;
        }

        private void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikActiLumeModeControl(_viewModel.FullFunctionality) { Dock = DockStyle.Fill };
            Controls.Add(_control);
            _control.SetHoldTimerValues(ActiLumeModeViewModelDefaults.HoldTimerValues);
            _control.SetProlongTimerValues(ActiLumeModeViewModelDefaults.ProlongTimerValues);
            _control.SetSmartTimerValues(ActiLumeModeViewModelDefaults.SmartTimerValues);
            _control.SetGraceTimerValues(ActiLumeModeViewModelDefaults.GraceTimerValues);
            _control.SetLightStatusValues(ActiLumeModeViewModelDefaults.LightStatusValues);
            _control.SetBackgroundLevels(ActiLumeModeViewModelDefaults.BackgroundLevels);
            _control.SetRetentionTimes(ActiLumeModeViewModelDefaults.RetentionTimes);
            _control.SetOccupancyModes(ActiLumeModeViewModelDefaults.OccupancyModes);
            _control.SetDaylightRegulationOffsets(ActiLumeModeViewModelDefaults.DaylightRegulationOffsets);
            _control.SetModeBasedLinkingOptions(ActiLumeModeViewModelDefaults.LinkingOptions);
            _control.SetGroupBasedLinkingOptions(ActiLumeModeViewModelDefaults.LinkingOptions);

            // PutValuesInView attaches ValuesChanged once the control is filled.
            PutValuesInView();
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.ActiLume, FeatureOperation.ConfigurationModify);
        }

        /// <summary>
        /// All values are read before any is written: each write makes the view model refresh the
        /// control.
        /// </summary>
        private void ControlValuesChanged(object sender, EventArgs e)
        {
            var holdTimer = _control.HoldTimer;
            var prolongTimer = _control.ProlongTimer;
            var smartTimer = _control.SmartTimer;
            var graceTimer = _control.GraceTimer;
            var lightStatus = _control.LightStatus;
            var backgroundLevel = _control.BackgroundLevel;
            var graceFading = _control.GraceFading;
            var retentionTime = KeyAt(ActiLumeModeViewModelDefaults.RetentionTimes, _control.RetentionTime, _viewModel.RetentionTime.Value);
            var groups = _viewModel.GroupData.Parameters.Take(ControlGroups).ToList();
            var values = groups.Select((group, index) =>
            {
                var prefix = "Group" + (index + 1);
                var occupancyMode = (int)Get(prefix + "OccupancyMode");
                return new
                {
                    Group = group,
                    OccupancyMode = index + 1 == ControlGroups
                        ? occupancyMode
                        : KeyAt(ActiLumeModeViewModelDefaults.OccupancyModes, occupancyMode, group.OccupancyMode.Value),
                    DaylightOffset = index == 0 ? group.DaylightOffset.Value : (int)Get(prefix + "DaylightOffset"),
                    DaylightOverride = (bool)Get(prefix + "DaylightOverride"),
                    ActivateRegulation = (bool)Get(prefix + "ActivateRegulation"),
                    DaylightSwitching = (bool)Get(prefix + "DaylightSwitching"),
                    DaylightRegulation = (bool)Get(prefix + "DaylightRegulation"),
                };
            }).ToList();
            var groupLinking = new[] { _control.GetGroupBasedLinkingValue(0), _control.GetGroupBasedLinkingValue(1) };

            _viewModel.HoldTimer.Value = holdTimer;
            _viewModel.ProlongTimer.Value = prolongTimer;
            _viewModel.SmartTimer.Value = smartTimer;
            _viewModel.GraceTimer.Value = graceTimer;
            _viewModel.LightStatus.Value = lightStatus;
            _viewModel.ProlongTimeBackgroundLevel.Value = backgroundLevel;
            _viewModel.GraceFading.Value = graceFading;
            _viewModel.RetentionTime.Value = retentionTime;
            foreach (var value in values)
            {
                value.Group.OccupancyMode.Value = value.OccupancyMode;
                value.Group.DaylightOffset.Value = value.DaylightOffset;
                value.Group.DaylightOverride.Value = value.DaylightOverride;
                value.Group.ActivateDaylightRegulation.Value = value.ActivateRegulation;
                value.Group.DaylightSwitching.Value = value.DaylightSwitching;
                value.Group.DaylightRegulation.Value = value.DaylightRegulation;
            }
            _viewModel.GroupBasedLinkingValues.Parameters[0].Value = groupLinking[0];
            _viewModel.GroupBasedLinkingValues.Parameters[1].Value = groupLinking[1];
        }

        /// <summary>
        /// Sets a control value with its border status and status message.
        /// </summary>
        private void Put(string property, FeatureGenerics.ViewModel.Parameter parameter, object value)
        {
            Set(property + "Status", parameter.Status.ParameterStatusToBorderStatus());
            Set(property + "StatusMessage", parameter.StatusMessage);
            Set(property, value);
        }

        private void Set(string property, object value)
        {
            typeof(ZentevikActiLumeModeControl).GetProperty(property).SetValue(_control, value);
        }

        private object Get(string property)
        {
            return typeof(ZentevikActiLumeModeControl).GetProperty(property).GetValue(_control);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ActiLumeModeView";
            ResumeLayout(false);
        }
    }
}
