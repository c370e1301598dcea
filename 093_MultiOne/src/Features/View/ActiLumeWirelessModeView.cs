using System.Collections.Generic;
using FeatureActiLume.ViewModel;
using FeatureGenerics.ViewModel;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the settings of one wireless ActiLume mode.
    /// </summary>
    internal class ActiLumeWirelessModeView : ActiLumeTableView
    {
        private readonly ActiLumeWirelessModeViewModel _viewModel;

        internal ActiLumeWirelessModeView(ActiLumeWirelessModeViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel, privileges, "ActiLumeWirelessModeView")
        {
            _viewModel = viewModel;

            ShowValues();
        }

        /// <summary>
        /// The group parameters the rows are built from.
        /// </summary>
        protected override IEnumerable<Parameter> Groups()
        {
            return _viewModel.GroupData.Parameters;
        }

        protected override void AddRows()
        {
            Table.AddRow("Hold timer", _viewModel.HoldTimer);
            Table.AddRow("Prolong timer", _viewModel.ProlongTimer);
            Table.AddRow("Prolong time infinite", _viewModel.ProlongTimeInfinite);
            Table.AddRow("Light status", _viewModel.LightStatus);
            Table.AddRow("Prolong time background level", _viewModel.ProlongTimeBackgroundLevel);
            Table.AddRow("Calibrated setpoint", _viewModel.CalibratedSetpoint);
            Table.AddRow("Retention time", _viewModel.RetentionTime);
            var number = 1;
            foreach (var group in _viewModel.GroupData.Parameters)
            {
                Table.AddRow("Group " + number + ": Occupancy mode", group.OccupancyMode);
                number++;
            }
            AllowConfiguring();
        }
    }
}
