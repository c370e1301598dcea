using System;
using System.Windows.Forms;
using FeatureLanralin;
using FeatureGenerics.ViewModel;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the Lanralin current: one slider for the value and the enabled check box, whose
    /// meaning follows the view model's enabling mode.
    /// </summary>
    internal class LanralinView : ViewBase
    {
        private readonly LanralinViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private ZentevikLanralinControl _control;

        internal LanralinView(LanralinViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();

            _viewModel.FeatureEnabledChanged += ViewModelFeatureEnabledChanged;
        }

        protected override bool DisposeControls()
        {
            _viewModel.FeatureEnabledChanged -= ViewModelFeatureEnabledChanged;

            if (_control != null)
            {
                _control.ValueChanged -= ControlValueChanged;
                _control.FeatureEnabledChanged -= ControlFeatureEnabledChanged;
            }

            return true;
        }

        /// <summary>
        /// Events of the control are suspended while the values are written, so the refresh does
        /// not feed back into the view model.
        /// </summary>
        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            _control.SuspendEvents();
            // The mode is set before the enabled flag, since the control reads the check box
            // against the mode.
            _control.EnablingMode = GetLanralinEnablingMode(_viewModel.EnablingMode);
            _control.FeatureEnabled = _viewModel.FeatureEnabled;
            // The limits go in before the value, so the slider accepts the value.
            _control.Minimum = _viewModel.LanralinValue.Min;
            _control.Maximum = _viewModel.LanralinValue.Max;
            _control.Unit = _viewModel.LanralinValue.Unit;
            _control.Value = _viewModel.LanralinValue.Value;
            _control.ValueStatus = _viewModel.LanralinValue.Status.ParameterStatusToBorderStatus();
            _control.ValueStatusMessage = _viewModel.LanralinValue.StatusMessage;
            _control.SetShowNtcOnLedSetWarning(_viewModel.ShowNtcOnLedSetWarning);
            _control.ResumeEvents();
        }

        private void AddControls()
        {
            // The guard makes repeated calls a no-op once the control is in place.
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikLanralinControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            _control.ShowEnabled = _viewModel.HasEnabled;
            PutValuesInView();
            InitializePrivileges();
            // Control events are attached last, so writing the initial values does not echo back
            // into the view model.
            _control.ValueChanged += ControlValueChanged;
            _control.FeatureEnabledChanged += ControlFeatureEnabledChanged;
        }

        private void InitializePrivileges()
        {
            if (_control == null)
            {
                return;
            }

            _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.Lanralin,
                FeatureOperation.EnabledModify);
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.Lanralin,
                FeatureOperation.ConfigurationModify);
        }

        private void ViewModelFeatureEnabledChanged(object sender, EventArgs e)
        {
            if (_control != null)
            {
                // Only the enabled flag is refreshed, and events are not suspended here.
                _control.FeatureEnabled = _viewModel.FeatureEnabled;
            }
        }

        private void ControlValueChanged(object sender, EventArgs e)
        {
            _viewModel.LanralinValue.Value = _control.Value;
        }

        private void ControlFeatureEnabledChanged(object sender, EventArgs e)
        {
            _viewModel.FeatureEnabled = _control.FeatureEnabled;
        }

        private static ZentevikLanralinControl.LanralinEnablingMode GetLanralinEnablingMode(LanralinViewModelData.LanralinEnablingMode enablingMode)
        {
            switch (enablingMode)
            {
                case LanralinViewModelData.LanralinEnablingMode.Enable:
                    return ZentevikLanralinControl.LanralinEnablingMode.Enable;

                case LanralinViewModelData.LanralinEnablingMode.ExternalRSet:
                    return ZentevikLanralinControl.LanralinEnablingMode.ExternalRSet;
            }

            // Reached for any enum value without a case.
            throw new ArgumentException("Unknown LanralinEnablingMode");
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "LanralinView";
            Size = new System.Drawing.Size(616, 125);
            ResumeLayout(false);
        }
    }
}
