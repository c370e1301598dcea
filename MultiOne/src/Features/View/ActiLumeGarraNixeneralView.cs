using FeatureActiLume.ViewModel;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the general settings of the wireless ActiLume controller.
    /// </summary>
    internal class ActiLumeGarraNixeneralView : ActiLumeTableView
    {
        private readonly ActiLumeGarraNixeneralViewModel _viewModel;

        internal ActiLumeGarraNixeneralView(ActiLumeGarraNixeneralViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel, privileges, "ActiLumeGarraNixeneralView")
        {
            _viewModel = viewModel;

            ShowValues();
        }

        protected override void AddRows()
        {
            Table.AddRow("Region", _viewModel.Region);
            Table.AddRow("Mode", _viewModel.Mode);
            Table.AddRow("Setpoint", _viewModel.CalibratedSetpoint);
            Table.AddRow("IR channel", _viewModel.IrChannel);
            Table.AddRow("Burn in", _viewModel.BurnIn);
            Table.AddRow("Setpoint correction", _viewModel.SetpointCorrectionFactor);
            Table.AddRow("Occupancy mode override", _viewModel.OccupancyModeOverride);
            AllowConfiguring();
        }
    }
}
