using System.Windows.Forms;
using FeatureActiLume.ViewModel;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the general settings of the wired ActiLume controller.
    /// The ActiLume LordeMex controls do not build, so the view holds a table of LordeMex widgets
    /// itself.
    /// </summary>
    internal class ActiLumeWiredGeneralView : ViewBase
    {
        private readonly ActiLumeWiredGeneralViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly ActiLumeParameterTable _table = new ActiLumeParameterTable();

        internal ActiLumeWiredGeneralView(ActiLumeWiredGeneralViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            Controls.Add(_table);
            AddRows();
            PutValuesInView();
        }

        protected override bool DisposeControls()
        {
            _table.DetachWidgets();
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            SetUpdateState(true);
            _table.PutValues();
            SetUpdateState(false);
            InvokeViewUpdateCompleted();
        }

        private void AddRows()
        {
            _table.AddRow("Configuration", _viewModel.Configuration);
            _table.AddRow("Mode", _viewModel.Mode);
            _table.AddRow("IR channel", _viewModel.IrChannel);
            _table.AddRow("Region", _viewModel.Region);
            _table.AddRow("Occupancy sharing", _viewModel.OccupancySharing);
            _table.AddRow("Local daylight sensing", _viewModel.LocalDaylightSensing);
            _table.AddRow("Local presence sensing", _viewModel.LocalPresenceSensing);
            _table.AddRow("Presence sensor sensitivity", _viewModel.PresenceSensorSensitivity);
            _table.AddRow("Calibrated setpoint", _viewModel.CalibratedSetpoint);
            _table.AddRow("Night mode hold time", _viewModel.NightModeHoldTime);
            _table.AddRow("Night mode background level", _viewModel.NightModeBackgroundLevel);
            _table.AddRow("Night mode prolong time", _viewModel.NightModeProlongTime);
            _table.AddRow("Sends HVAC messages", _viewModel.SendHvacMessages);
            _table.AddRow("DALI occupancy reporting", _viewModel.DaliOccupancyReporting);
            _table.SetConfiguringAllowed(_privileges.OperationAllowedOnFeature(Feature.ActiLume, FeatureOperation.ConfigurationModify));
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            Name = "ActiLumeWiredGeneralView";
            ResumeLayout(false);
        }
    }
}
