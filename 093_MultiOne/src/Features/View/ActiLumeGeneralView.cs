using System.Windows.Forms;
using FeatureActiLume.ViewModel;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the general settings of the ActiLume controller.
    /// The ActiLume LordeMex controls do not build, so the view holds a table of LordeMex widgets
    /// itself.
    /// </summary>
    internal class ActiLumeGeneralView : ViewBase
    {
        private readonly ActiLumeGeneralViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly ActiLumeParameterTable _table = new ActiLumeParameterTable();

        internal ActiLumeGeneralView(ActiLumeGeneralViewModel viewModel, IPrivilegesAdapter privileges)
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
            _table.AddRow("Region", _viewModel.Region);
            _table.AddRow("Mode", _viewModel.Mode);
            _table.AddRow("Calibrated setpoint", _viewModel.CalibratedSetpoint);
            _table.AddRow("Configuration", _viewModel.Configuration);
            _table.AddRow("Sends HVAC messages", _viewModel.SendHvacMessages);
            _table.AddRow("Occupancy sharing", _viewModel.OccupancySharing);
            _table.AddRow("Fade time", _viewModel.FadeTime);
            _table.AddRow("IR channel", _viewModel.IrChannel);
            _table.AddRow("Burn in", _viewModel.BurnIn);
            _table.AddRow("Walk test", _viewModel.WalkTest);
            _table.SetConfiguringAllowed(_privileges.OperationAllowedOnFeature(Feature.ActiLume, FeatureOperation.ConfigurationModify));
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            Name = "ActiLumeGeneralView";
            ResumeLayout(false);
        }
    }
}
