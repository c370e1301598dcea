using System.Collections.Generic;
using System.Linq;
using FeatureActiLume.ViewModel;
using FeatureGenerics.ViewModel;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the settings of one wired ActiLume mode, with its groups and linking values.
    /// </summary>
    internal class ActiLumeWiredModeView : ActiLumeTableView
    {
        private readonly ActiLumeWiredModeViewModel _viewModel;

        /// <summary>
        /// Names of the modes, in mode order, as the caller lists them for the linking values.
        /// </summary>
        private readonly List<string> _modes;

        internal ActiLumeWiredModeView(ActiLumeWiredModeViewModel viewModel, List<string> modes, IPrivilegesAdapter privileges)
            : base(viewModel, privileges, "ActiLumeWiredModeView")
        {
            _viewModel = viewModel;
            _modes = modes;

            ShowValues();
        }

        /// <summary>
        /// The group parameters the rows are built from.
        /// </summary>
        protected override IEnumerable<Parameter> Groups()
        {
            return _viewModel.GroupData.Parameters.Cast<Parameter>()
                .Concat(_viewModel.ModeBasedLinkingValues.Parameters)
                .Concat(_viewModel.GroupBasedLinkingValues.Parameters);
        }

        protected override void AddRows()
        {
            Table.AddRow("Hold timer", _viewModel.HoldTimer);
            Table.AddRow("Prolong timer", _viewModel.ProlongTimer);
            Table.AddRow("Prolong time infinite", _viewModel.ProlongTimeInfinite);
            Table.AddRow("Smart timer", _viewModel.SmartTimer);
            Table.AddRow("Light status", _viewModel.LightStatus);
            Table.AddRow("Background level", _viewModel.BackgroundLevel);
            Table.AddRow("Dwell time", _viewModel.DwellTime);
            Table.AddRow("Calibrated setpoint", _viewModel.CalibratedSetpoint);
            Table.AddRow("Grace timer", _viewModel.GraceTimer);
            Table.AddRow("Grace fading", _viewModel.GraceFading);
            Table.AddRow("Retention time", _viewModel.RetentionTime);
            var number = 1;
            foreach (var group in _viewModel.GroupData.Parameters)
            {
                Table.AddRow("Group " + number + ": Occupancy mode", group.OccupancyMode);
                Table.AddRow("Group " + number + ": Daylight override", group.DaylightOverride);
                Table.AddRow("Group " + number + ": Daylight switching", group.DaylightSwitching);
                Table.AddRow("Group " + number + ": Daylight regulation", group.DaylightRegulation);
                Table.AddRow("Group " + number + ": Daylight offset", group.DaylightOffset);
                Table.AddRow("Group " + number + ": Switch-on level", group.SwitchOnLevel);
                number++;
            }
            for (var index = 0; index < _viewModel.ModeBasedLinkingValues.Parameters.Count; index++)
            {
                var mode = _modes != null && index < _modes.Count ? _modes[index] : "Mode " + (index + 1);
                Table.AddRow("Mode based linking, " + mode, _viewModel.ModeBasedLinkingValues.Parameters[index]);
            }
            for (var index = 0; index < _viewModel.GroupBasedLinkingValues.Parameters.Count; index++)
            {
                Table.AddRow("Group based linking, group " + (index + 1), _viewModel.GroupBasedLinkingValues.Parameters[index]);
            }
            AllowConfiguring();
        }
    }
}
