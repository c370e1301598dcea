using System;
using System.Windows.Forms;
using FeatureDali207DC;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the DALI 207 fast fade time and dimming curve of both channels of a DC device.
    /// </summary>
    internal class Dali207DCView : ViewBase
    {
        private readonly Dali207DCViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly ZentevikDali207DCControl _control;

        internal Dali207DCView(Dali207DCViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            _privileges = privileges;

            _control = new ZentevikDali207DCControl
            {
                Dock = DockStyle.Top
            };
            Controls.Add(_control);

            // The option lists are bound with events held, so binding does not push the first
            // entry into the view model before the current values are shown.
            _control.SuspentEvents();
            _control.FadeTimeConfigurations(Dali207DCViewModelDefaults.DefaultConfigurations);
            _control.DimmingCurveConfigurations(Dali207DCViewModelDefaults.DimmingCurveConfigurations);
            _control.ResumeEvents();

            PutValuesInView();
            InitializePrivileges();

            _control.ChangedFastFadeTime += ControlChangedFastFadeTime;
            _control.ChangedDimmingCurve += ControlChangedDimmingCurve;
            _control.ChangedFastFadeTime2 += ControlChangedFastFadeTime2;
            _control.ChangedDimmingCurve2 += ControlChangedDimmingCurve2;
        }

        protected override bool DisposeControls()
        {
            _control.ChangedFastFadeTime -= ControlChangedFastFadeTime;
            _control.ChangedDimmingCurve -= ControlChangedDimmingCurve;
            _control.ChangedFastFadeTime2 -= ControlChangedFastFadeTime2;
            _control.ChangedDimmingCurve2 -= ControlChangedDimmingCurve2;
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            // Events stay held while the values are shown, so they are not written straight back
            // into the view model.
            _control.SuspentEvents();

            _control.FastFadeTime = _viewModel.FastFadeTime.Value;
            _control.FastFadeTimeStatus = _viewModel.FastFadeTime.Status.ParameterStatusToBorderStatus();
            _control.FadeTimeStatusMessage = _viewModel.FastFadeTime.StatusMessage;

            _control.DimmingCurve = _viewModel.DimmingCurve.Value;
            _control.DimmingCurveStatus = _viewModel.DimmingCurve.Status.ParameterStatusToBorderStatus();
            _control.DimmingCurveStatusMessage = _viewModel.DimmingCurve.StatusMessage;

            _control.FastFadeTime2 = _viewModel.FastFadeTime2.Value;
            _control.FastFadeTimeStatus2 = _viewModel.FastFadeTime2.Status.ParameterStatusToBorderStatus();
            _control.FadeTimeStatusMessage2 = _viewModel.FastFadeTime2.StatusMessage;

            _control.DimmingCurve2 = _viewModel.DimmingCurve2.Value;
            _control.DimmingCurveStatus2 = _viewModel.DimmingCurve2.Status.ParameterStatusToBorderStatus();
            _control.DimmingCurveStatusMessage2 = _viewModel.DimmingCurve2.StatusMessage;

            _control.ResumeEvents();
        }

        private void InitializePrivileges()
        {
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.Dali207DC,
                FeatureOperation.ConfigurationModify);
        }

        // The model holds bytes; the control only offers values that fit in one.
        private void ControlChangedFastFadeTime(object sender, EventArgs eventArgs)
        {
            _viewModel.FastFadeTime.Value = (byte)_control.FastFadeTime;
        }

        private void ControlChangedDimmingCurve(object sender, EventArgs eventArgs)
        {
            _viewModel.DimmingCurve.Value = (byte)_control.DimmingCurve;
        }

        private void ControlChangedFastFadeTime2(object sender, EventArgs eventArgs)
        {
            _viewModel.FastFadeTime2.Value = (byte)_control.FastFadeTime2;
        }

        private void ControlChangedDimmingCurve2(object sender, EventArgs eventArgs)
        {
            _viewModel.DimmingCurve2.Value = (byte)_control.DimmingCurve2;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "Dali207DCView";
            ResumeLayout(false);
        }
    }
}
