using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FeatureActiLume.ViewModel;
using FeatureActiLume.ViewModelDefaults;
using FeatureGenerics.ViewModel;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the settings of one wired ActiLume mode, with its groups and linking values,
    /// shown in one <see cref="ZentevikActiLumeWiredModeControl"/>. Its accessors are named per
    /// value and group (Group{n}OccupancyMode and so on, each with its Status and StatusMessage)
    /// and are reached by that name. The occupancy modes of groups 1 to 3 and the daylight offset
    /// of group 2 are combo box indexes in the control, the others keys. The mode-based linking
    /// values are not put in: the control's index bounds and mode offset come from its hidden
    /// table, whose stand-in refuses the first modes.
    /// </summary>
    internal class ActiLumeWiredModeView : ViewBase
    {
        private const int ControlGroups = 5;

        private static readonly string[] IndexedNames = { "Group1OccupancyMode", "Group2OccupancyMode", "Group3OccupancyMode", "Group2DaylightOffset" };

        private readonly ActiLumeWiredModeViewModel _viewModel;

        /// <summary>
        /// Names of the modes, in mode order, as the caller lists them for the linking values.
        /// </summary>
        private readonly List<string> _modes;

        private readonly IPrivilegesAdapter _privileges;

        private ZentevikActiLumeWiredModeControl _control;

        internal ActiLumeWiredModeView(ActiLumeWiredModeViewModel viewModel, List<string> modes, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _modes = modes;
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
            var model = _viewModel;
            _control.HasGroupBasedLinking = model.HasGroupBasedLinking;
            _control.HasModeBasedLinking = model.HasModeBasedLinking;
            _control.HasGroup5 = model.HasGroup5;
            foreach (var value in Values())
            {
                Set(value.Key + "Status", value.Value.Status.ParameterStatusToBorderStatus());
                Set(value.Key + "StatusMessage", value.Value.StatusMessage);
                // The control cannot show a retention time: no method fills its combo box.
                if (value.Key != "RetentionTime")
                {
                    var number = value.Value.GetType().GetProperty("Value").GetValue(value.Value);
                    Set(value.Key, IndexedNames.Contains(value.Key) ? IndexOf(value.Key, (int)number) : number);
                }
            }
            _control.ProlongTimerInfiniteChecked = model.ProlongTimeInfinite.Value;
            _control.GroupBasedLinkingStatus = model.GroupBasedLinkingValues.Status.ParameterStatusToBorderStatus();
            _control.GroupBasedLinkingStatusMessage = model.GroupBasedLinkingValues.StatusMessage;
            _control.SetGroupBasedLinkingValue(0, model.GroupBasedLinkingValues.Parameters[0].Value);
            _control.ModeBasedLinkingStatus = model.ModeBasedLinkingValues.Status.ParameterStatusToBorderStatus();
            _control.ModeBasedLinkingStatusMessage = model.ModeBasedLinkingValues.StatusMessage;
            _control.ValuesChanged += ControlValuesChanged;
        }

        /// <summary>
        /// The view-model values the control shows, by the name of its accessor.
        /// </summary>
        private IEnumerable<KeyValuePair<string, Parameter>> Values()
        {
            var model = _viewModel;
            var values = new Dictionary<string, Parameter>
            {
                { "HoldTimer", model.HoldTimer }, { "ProlongTimer", model.ProlongTimer }, { "SmartTimer", model.SmartTimer },
                { "LightStatus", model.LightStatus }, { "BackgroundLevel", model.BackgroundLevel }, { "DwellTime", model.DwellTime },
                { "CalibratedSetpoint", model.CalibratedSetpoint }, { "DaylightRegulationCutoff", model.DaylightRegulationCutoff },
                { "GraceTimer", model.GraceTimer }, { "GraceFading", model.GraceFading }, { "RetentionTime", model.RetentionTime },
            };
            var number = 1;
            foreach (var group in model.GroupData.Parameters.Take(ControlGroups))
            {
                var prefix = "Group" + number;
                values.Add(prefix + "OccupancyMode", group.OccupancyMode);
                values.Add(prefix + "DaylightOverride", group.DaylightOverride);
                values.Add(prefix + "DaylightSwitching", group.DaylightSwitching);
                values.Add(prefix + "DaylightRegulation", group.DaylightRegulation);
                // Group 1 has no daylight offset in the control.
                if (number > 1)
                {
                    values.Add(prefix + "DaylightOffset", group.DaylightOffset);
                }
                values.Add(prefix + "SwitchOnLevel", group.SwitchOnLevel);
                number++;
            }
            return values;
        }

        private void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikActiLumeWiredModeControl(_viewModel.FullFunctionality, _modes) { Dock = DockStyle.Fill };
            _control.SetLightStatusValues(ActiLumeWiredModeViewModelDefaults.LightStatusValues);
            _control.SetOccupancyModes(ActiLumeWiredModeViewModelDefaults.OccupancyModes);
            _control.SetDaylightRegulationOffsets(ActiLumeWiredModeViewModelDefaults.DaylightRegulationOffsets);
            // The mode-based options are set first: the group-based combo boxes are filled from
            // the options stored before.
            _control.SetModeBasedLinkingOptions(ActiLumeWiredModeViewModelDefaults.LinkingOptions);
            _control.SetGroupBasedLinkingOptions(ActiLumeWiredModeViewModelDefaults.LinkingOptions);
            _control.SetGraceTimerValues(ActiLumeWiredModeViewModelDefaults.GraceTimerValues);
            Controls.Add(_control);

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
            var values = Values().Where(value => value.Key != "RetentionTime").Select(value => new
            {
                Parameter = value.Value,
                Value = IndexedNames.Contains(value.Key) ? KeyAt(value.Key, (int)Get(value.Key), value.Value) : Get(value.Key),
            }).ToList();
            var prolongTimeInfinite = _control.ProlongTimerInfiniteChecked;
            var groupBasedLinking = _control.GetGroupBasedLinkingValue(0);

            foreach (var value in values)
            {
                value.Parameter.GetType().GetProperty("Value").SetValue(value.Parameter, value.Value);
            }
            _viewModel.ProlongTimeInfinite.Value = prolongTimeInfinite;
            _viewModel.GroupBasedLinkingValues.Parameters[0].Value = groupBasedLinking;
        }

        private static Dictionary<int, string> Names(string property)
        {
            return property.EndsWith("DaylightOffset", StringComparison.Ordinal)
                ? ActiLumeWiredModeViewModelDefaults.DaylightRegulationOffsets
                : ActiLumeWiredModeViewModelDefaults.OccupancyModes;
        }

        private static int IndexOf(string property, int key)
        {
            return Names(property).Keys.ToList().IndexOf(key);
        }

        private static object KeyAt(string property, int index, Parameter current)
        {
            var names = Names(property);
            return index >= 0 && index < names.Count ? names.Keys.ElementAt(index) : ((Parameter<int>)current).Value;
        }

        private void Set(string property, object value)
        {
            typeof(ZentevikActiLumeWiredModeControl).GetProperty(property).SetValue(_control, value);
        }

        private object Get(string property)
        {
            return typeof(ZentevikActiLumeWiredModeControl).GetProperty(property).GetValue(_control);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ActiLumeWiredModeView";
            ResumeLayout(false);
        }
    }
}
