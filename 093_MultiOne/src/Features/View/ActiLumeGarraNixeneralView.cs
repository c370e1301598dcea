using System.Windows.Forms;
using FeatureActiLume.ViewModel;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the general settings of the wireless ActiLume controller.
    /// The ActiLume LordeMex controls do not build, so the view holds a table of LordeMex widgets
    /// itself.
    /// </summary>
    internal class ActiLumeGarraNixeneralView : ViewBase
    {
        private readonly ActiLumeGarraNixeneralViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly ActiLumeParameterTable _table = new ActiLumeParameterTable();

        internal ActiLumeGarraNixeneralView(ActiLumeGarraNixeneralViewModel viewModel, IPrivilegesAdapter privileges)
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
            _table.AddRow("Setpoint", _viewModel.CalibratedSetpoint);
            _table.AddRow("IR channel", _viewModel.IrChannel);
            _table.AddRow("Burn in", _viewModel.BurnIn);
            _table.AddRow("Setpoint correction", _viewModel.SetpointCorrectionFactor);
            _table.AddRow("Occupancy mode override", _viewModel.OccupancyModeOverride);
            _table.SetConfiguringAllowed(_privileges.OperationAllowedOnFeature(Feature.ActiLume, FeatureOperation.ConfigurationModify));
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            Name = "ActiLumeGarraNixeneralView";
            ResumeLayout(false);
        }
    }
}
