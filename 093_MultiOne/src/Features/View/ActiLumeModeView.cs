using System.Collections.Generic;
using System.Linq;
using FeatureActiLume.ViewModel;
using FeatureGenerics.ViewModel;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the settings of one ActiLume mode, with its groups and linking values.
    /// </summary>
    internal class ActiLumeModeView : ActiLumeTableView
    {
        private readonly ActiLumeModeViewModel _viewModel;

        internal ActiLumeModeView(ActiLumeModeViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel, privileges, "ActiLumeModeView")
        {
            _viewModel = viewModel;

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
            Table.AddRow("Smart timer", _viewModel.SmartTimer);
            Table.AddRow("Grace timer", _viewModel.GraceTimer);
            Table.AddRow("Light status", _viewModel.LightStatus);
            Table.AddRow("Prolong time background level", _viewModel.ProlongTimeBackgroundLevel);
            Table.AddRow("Grace fading", _viewModel.GraceFading);
            Table.AddRow("Retention time", _viewModel.RetentionTime);
            var number = 1;
            foreach (var group in _viewModel.GroupData.Parameters)
            {
                Table.AddRow("Group " + number + ": Occupancy mode", group.OccupancyMode);
                Table.AddRow("Group " + number + ": Daylight offset", group.DaylightOffset);
                Table.AddRow("Group " + number + ": Daylight override", group.DaylightOverride);
                Table.AddRow("Group " + number + ": Daylight switching", group.DaylightSwitching);
                Table.AddRow("Group " + number + ": Daylight regulation", group.DaylightRegulation);
                Table.AddRow("Group " + number + ": Activate daylight regulation", group.ActivateDaylightRegulation);
                number++;
            }
            for (var index = 0; index < _viewModel.ModeBasedLinkingValues.Parameters.Count; index++)
            {
                var mode = "Mode " + (index + 1);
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
