using System;
using System.Windows.Forms;
using FeatureWorkingHours;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the working hours counter, bound straight to the view model's WorkingHours
    /// parameter.
    /// </summary>
    internal class WorkingHoursView : ViewBase
    {
        private readonly WorkingHoursViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly ZentevikWorkingHoursControl _control;

        internal WorkingHoursView(WorkingHoursViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            _privileges = privileges;

            _control = new ZentevikWorkingHoursControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            PutValuesInView();
            InitializePrivileges();

            // Attached after the initial fill, so filling the control does not echo the value back
            // into the view model.
            _control.WorkingHoursChanged += ControlWorkingHoursChanged;
        }

        protected override bool DisposeControls()
        {
            _control.WorkingHoursChanged -= ControlWorkingHoursChanged;
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            // The range is set before the value, so the box does not clip the value against an
            // old range.
            _control.MinWorkingHours = _viewModel.WorkingHours.Min;
            _control.MaxWorkingHours = _viewModel.WorkingHours.Max;
            _control.Unit = _viewModel.WorkingHours.Unit;
            _control.WorkingHoursStatus = _viewModel.WorkingHours.Status.ParameterStatusToBorderStatus();
            _control.WorkingHoursStatusMessage = _viewModel.WorkingHours.StatusMessage;
            _control.WorkingHours = _viewModel.WorkingHours.Value;
        }

        private void InitializePrivileges()
        {
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.WorkingHours,
                FeatureOperation.ConfigurationModify);
        }

        private void ControlWorkingHoursChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.WorkingHours.Value = _control.WorkingHours;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "WorkingHoursView";
            ResumeLayout(false);
        }
    }
}
