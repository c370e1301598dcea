using FeatureActiLume.ViewModel;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the general settings of the wired ActiLume controller.
    /// </summary>
    internal class ActiLumeWiredGeneralView : ActiLumeTableView
    {
        private readonly ActiLumeWiredGeneralViewModel _viewModel;

        internal ActiLumeWiredGeneralView(ActiLumeWiredGeneralViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel, privileges, "ActiLumeWiredGeneralView")
        {
            _viewModel = viewModel;

            ShowValues();
        }

        protected override void AddRows()
        {
            Table.AddRow("Configuration", _viewModel.Configuration);
            Table.AddRow("Mode", _viewModel.Mode);
            Table.AddRow("IR channel", _viewModel.IrChannel);
            Table.AddRow("Region", _viewModel.Region);
            Table.AddRow("Occupancy sharing", _viewModel.OccupancySharing);
            Table.AddRow("Local daylight sensing", _viewModel.LocalDaylightSensing);
            Table.AddRow("Local presence sensing", _viewModel.LocalPresenceSensing);
            Table.AddRow("Presence sensor sensitivity", _viewModel.PresenceSensorSensitivity);
            Table.AddRow("Calibrated setpoint", _viewModel.CalibratedSetpoint);
            Table.AddRow("Night mode hold time", _viewModel.NightModeHoldTime);
            Table.AddRow("Night mode background level", _viewModel.NightModeBackgroundLevel);
            Table.AddRow("Night mode prolong time", _viewModel.NightModeProlongTime);
            Table.AddRow("Sends HVAC messages", _viewModel.SendHvacMessages);
            Table.AddRow("DALI occupancy reporting", _viewModel.DaliOccupancyReporting);
            AllowConfiguring();
        }
    }
}
