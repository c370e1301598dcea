using System;
using System.Linq;
using System.Windows.Forms;
using FeatureGenerics.ViewModel;
using FeatureOwp;
using LordeMex.Features;
using PrivilegesWrapper;
using Utility;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the OEM write protection: the features the password protects and the four
    /// password and verify parts, all bound to the view model.
    /// </summary>
    internal class OwpView : ViewBase
    {
        private readonly OwpViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private ZentevikOwpControl _control;

        internal OwpView(OwpViewModel viewModel, IPrivilegesAdapter privileges)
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
                _control.FeatureEnabledChanged -= ControlFeatureEnabledChanged;
                _control.Password0Changed -= ControlPasswordChanged;
                _control.Password1Changed -= ControlPasswordChanged;
                _control.Password2Changed -= ControlPasswordChanged;
                _control.Password3Changed -= ControlPasswordChanged;
                _control.Verify0Changed -= ControlPasswordChanged;
                _control.Verify1Changed -= ControlPasswordChanged;
                _control.Verify2Changed -= ControlPasswordChanged;
                _control.Verify3Changed -= ControlPasswordChanged;
            }

            return true;
        }

        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            // Events stay off while filling, so the values are not echoed back into the model.
            _control.FireEvents = false;
            _control.FeatureEnabled = _viewModel.FeatureEnabled;
            _control.EnabledFeatures = _viewModel.Features.Where(f => f.Selected).Select(f => f.FeatureId).ToList();

            _control.Password0 = _viewModel.Password0.Value;
            _control.Password1 = _viewModel.Password1.Value;
            _control.Password2 = _viewModel.Password2.Value;
            _control.Password3 = _viewModel.Password3.Value;
            _control.Verify0 = _viewModel.Verify0.Value;
            _control.Verify1 = _viewModel.Verify1.Value;
            _control.Verify2 = _viewModel.Verify2.Value;
            _control.Verify3 = _viewModel.Verify3.Value;

            _control.Password0ValueStatus = _viewModel.Password0.Status.ParameterStatusToBorderStatus();
            _control.Password1ValueStatus = _viewModel.Password1.Status.ParameterStatusToBorderStatus();
            _control.Password2ValueStatus = _viewModel.Password2.Status.ParameterStatusToBorderStatus();
            _control.Password3ValueStatus = _viewModel.Password3.Status.ParameterStatusToBorderStatus();
            _control.Verify0ValueStatus = _viewModel.Verify0.Status.ParameterStatusToBorderStatus();
            _control.Verify1ValueStatus = _viewModel.Verify1.Status.ParameterStatusToBorderStatus();
            _control.Verify2ValueStatus = _viewModel.Verify2.Status.ParameterStatusToBorderStatus();
            _control.Verify3ValueStatus = _viewModel.Verify3.Status.ParameterStatusToBorderStatus();

            // The control shows one message per row: the first part that has one.
            _control.PasswordValueStatusMessage = FirstMessage(_viewModel.Password0, _viewModel.Password1, _viewModel.Password2, _viewModel.Password3);
            _control.VerifyPasswordValueStatusMessage = FirstMessage(_viewModel.Verify0, _viewModel.Verify1, _viewModel.Verify2, _viewModel.Verify3);
            _control.FireEvents = true;
        }

        private static string FirstMessage(params Parameter<string>[] parameters)
        {
            return parameters.Select(p => p.StatusMessage).FirstOrDefault(m => !string.IsNullOrEmpty(m));
        }

        private void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            // The control removes the OWP entry from the list it is given, so it gets its own list.
            var features = _viewModel.Features
                .Select(f => new ZentevikOwpControlFeature(f.FeatureId, FeatureSet.GetShortNameByFeatureId(f.FeatureId), f.Selected))
                .ToList();
            _control = new ZentevikOwpControl(features)
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            PutValuesInView();
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.Owp, FeatureOperation.ConfigurationModify);

            _control.FeatureEnabledChanged += ControlFeatureEnabledChanged;
            _control.Password0Changed += ControlPasswordChanged;
            _control.Password1Changed += ControlPasswordChanged;
            _control.Password2Changed += ControlPasswordChanged;
            _control.Password3Changed += ControlPasswordChanged;
            _control.Verify0Changed += ControlPasswordChanged;
            _control.Verify1Changed += ControlPasswordChanged;
            _control.Verify2Changed += ControlPasswordChanged;
            _control.Verify3Changed += ControlPasswordChanged;
        }

        /// <summary>
        /// With a feature list the selection goes to the model; without one the single enabled box
        /// decides.
        /// </summary>
        private void ControlFeatureEnabledChanged(object sender, EventArgs e)
        {
            if (_viewModel.Features.Any())
            {
                _viewModel.SetEnabledFeatures(_control.EnabledFeatures);
            }
            else
            {
                _viewModel.FeatureEnabled = _control.FeatureEnabled;
            }
        }

        /// <summary>
        /// One handler covers all eight boxes; every part is written back.
        /// </summary>
        private void ControlPasswordChanged(object sender, EventArgs e)
        {
            _viewModel.Password0.Value = _control.Password0;
            _viewModel.Password1.Value = _control.Password1;
            _viewModel.Password2.Value = _control.Password2;
            _viewModel.Password3.Value = _control.Password3;
            _viewModel.Verify0.Value = _control.Verify0;
            _viewModel.Verify1.Value = _control.Verify1;
            _viewModel.Verify2.Value = _control.Verify2;
            _viewModel.Verify3.Value = _control.Verify3;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "OwpView";
            ResumeLayout(false);
        }
    }
}
