using System;
using System.Windows.Forms;
using FeatureOsGlb;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the OsGlb settings: occupancy sharing and the group light behavior, both bound
    /// to view model parameters.
    /// </summary>
    internal class OsGlbView : ViewBase
    {
        private readonly OsGlbViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private ZentevikOsGlbControl _control;

        internal OsGlbView(OsGlbViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();
            _viewModel.FeatureEnabledChanged += OnViewModelReplaced;
        }

        protected override bool DisposeControls()
        {
            _viewModel.FeatureEnabledChanged -= OnViewModelReplaced;
            if (_control != null)
            {
                _control.ChangedOccupancySharingEnabled -= ControlOccupancySharingEnabledChanged;
                _control.ChangedGroupLightBehavior -= ControlGroupLightBehaviorChanged;
            }

            return true;
        }

        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            _control.OccupancySharingEnabledStatus = _viewModel.OccupancySharingEnabled.Status.ParameterStatusToBorderStatus();
            _control.OccupancySharingEnabledStatusMessage = _viewModel.OccupancySharingEnabled.StatusMessage;
            _control.OccupancySharingEnabled = _viewModel.OccupancySharingEnabled.Value;
            _control.GroupLightBehaviorStatus = _viewModel.GroupLightBehavior.Status.ParameterStatusToBorderStatus();
            _control.GroupLightBehaviorStatusMessage = _viewModel.GroupLightBehavior.StatusMessage;
            _control.GroupLightBehavior = _viewModel.GroupLightBehavior.Value;
        }

        private void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikOsGlbControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            // The list is bound before any value is put in, since the value selects a list entry.
            _control.InitializeComboBoxes(OsGlbViewModelDefaults.GroupLightBehavior);

            // Values are put in before the handlers are attached, so filling the control does not
            // echo them back into the view model.
            PutValuesInView();
            InitializePrivileges();

            _control.ChangedOccupancySharingEnabled += ControlOccupancySharingEnabledChanged;
            _control.ChangedGroupLightBehavior += ControlGroupLightBehaviorChanged;
        }

        private void InitializePrivileges()
        {
            if (_control == null)
            {
                return;
            }

            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.OsGlb, FeatureOperation.ConfigurationModify);
        }

        private void ControlOccupancySharingEnabledChanged(object sender, EventArgs e)
        {
            _viewModel.OccupancySharingEnabled.Value = _control.OccupancySharingEnabled;
        }

        private void ControlGroupLightBehaviorChanged(object sender, EventArgs e)
        {
            _viewModel.GroupLightBehavior.Value = _control.GroupLightBehavior;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "OsGlbView";
            ResumeLayout(false);
        }
    }
}
