using FeatureActiLume.ViewModel;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the general settings of the ActiLume controller.
    /// </summary>
    internal class ActiLumeGeneralView : ActiLumeTableView
    {
        private readonly ActiLumeGeneralViewModel _viewModel;

        internal ActiLumeGeneralView(ActiLumeGeneralViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel, privileges, "ActiLumeGeneralView")
        {
            _viewModel = viewModel;

            ShowValues();
        }

        protected override void AddRows()
        {
            Table.AddRow("Region", _viewModel.Region);
            Table.AddRow("Mode", _viewModel.Mode);
            Table.AddRow("Calibrated setpoint", _viewModel.CalibratedSetpoint);
            Table.AddRow("Configuration", _viewModel.Configuration);
            Table.AddRow("Sends HVAC messages", _viewModel.SendHvacMessages);
            Table.AddRow("Occupancy sharing", _viewModel.OccupancySharing);
            Table.AddRow("Fade time", _viewModel.FadeTime);
            Table.AddRow("IR channel", _viewModel.IrChannel);
            Table.AddRow("Burn in", _viewModel.BurnIn);
            Table.AddRow("Walk test", _viewModel.WalkTest);
            AllowConfiguring();
        }
    }
}
