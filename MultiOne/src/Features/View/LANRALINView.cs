/*
 * Keeps a ZentevikLANRALINControl and a LANRALINViewModel in step in both directions. View-model
 * replacement and property-change events rewrite every value in the control. An enabled-change
 * event copies only the enabled flag, and the control's value and enabled events write back into
 * the view model. The control is built once, filled and given its privileges before its own events
 * are hooked, so that first fill does not reach the view model. Dispose detaches the handlers
 * again.
 */
using System;
using System.Windows.Forms;
using FeatureLanralin;
using FeatureGenerics.ViewModel;
using MultiOne.Properties;
using LordeMex.Features;
using PrivilegesWrapper;
using SaveImplLib;

namespace MultiOne.Features.View
{
    internal partial class LANRALINView : UserControl
    {
        private readonly LANRALINViewModel _viewModel;
        private readonly IPrivilegesAdapter _privileges;
        /// <summary>
        /// Created in AddControls. Each view-model handler checks it for null, because those events
        /// are hooked in the constructor before the control exists.
        /// </summary>
        private ZentevikLANRALINControl _control;

        internal LANRALINView(LANRALINViewModel viewModel, IPrivilegesAdapter privileges)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            _viewModel.ViewModelReplaced += ViewModelValuesReplaced;
            _viewModel.FeatureEnabledChanged += ViewModelFeatureEnabledChanged;
            // PropertyChanged shares the replace handler, so a change to any single property
            // rewrites all values in the control, not just the one that changed.
            _viewModel.PropertyChanged += ViewModelValuesReplaced;

            InitializeComponent();
            AddControls();
        }

        protected override void Dispose(bool disposing)
        {
            _viewModel.ViewModelReplaced -= ViewModelValuesReplaced;
            _viewModel.FeatureEnabledChanged -= ViewModelFeatureEnabledChanged;
            _viewModel.PropertyChanged -= ViewModelValuesReplaced;

            // Control handlers are removed only while the control is still in Controls, the same
            // condition under which AddControls attached them.
            if (this.Controls.Contains(_control))
            {
                _control.ValueChanged -= ZentevikLanralinValueChanged;
                _control.FeatureEnabledChanged -= ZentevikLanralinEnabledChanged;
            }

            base.Dispose(disposing);
        }

        private void AddControls()
        {
            if (!this.Controls.Contains(_control))
            {
                _control = new ZentevikLANRALINControl
                {
                    Dock = DockStyle.Fill
                };
                this.Controls.Add(_control);
                // Mode and ShowEnabled are set only here, so later view-model events do not update
                // them.
                _control.EnablingMode = GetLanralinEnablingMode(_viewModel.EnablingMode);
                _control.ShowEnabled = _viewModel.HasEnabled;
                PutValuesInView();
                InitializePrivileges();
                // Hooked after the initial fill and privileges, so those writes do not flow back
                // into the view model.
                _control.ValueChanged += ZentevikLanralinValueChanged;
                _control.FeatureEnabledChanged += ZentevikLanralinEnabledChanged;
            }
        }

        private void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            bool featureIsEnabled = _viewModel.FeatureEnabled;
            int lanralinValueMin = _viewModel.LANRALINValue.Min;
            int lanralinValueMax = _viewModel.LANRALINValue.Max;
            int lanralinValue = _viewModel.LANRALINValue.Value;

            _control.FeatureEnabled = featureIsEnabled;
            _control.Minimum = lanralinValueMin;
            _control.Maximum = lanralinValueMax;
            // Minimum and Maximum are written first, so Value is assigned once the new range is in
            // place.
            _control.Value = lanralinValue;
            _control.ValueStatus = _viewModel.LANRALINValue.Status.ParameterStatusToBorderStatus();
            _control.ValueStatusMessage = _viewModel.LANRALINValue.StatusMessage;
            _control.ShowNtcOnLedSetWarning = _viewModel.ShowNtcOnLedSetWarning;
        }

        private void InitializePrivileges()
        {
            if (_control == null)
            {
                return;
            }

            // Privileges are read once, when the control is created, and no handler here refreshes
            // them.
            _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.Lanralin,
                FeatureOperation.EnabledModify);
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.Lanralin,
                FeatureOperation.ConfigurationModify);
        }

        private void ViewModelValuesReplaced(object sender, EventArgs e)
        {
            if (_control != null)
            {
                // The full refill is bracketed by the control's SuspendEvents and ResumeEvents.
                // The enabled-only handler below writes without this bracket.
                _control.SuspendEvents();
                PutValuesInView();
                _control.ResumeEvents();
            }
        }

        private void ViewModelFeatureEnabledChanged(object sender, EventArgs e)
        {
            if (_control != null)
            {
                _control.FeatureEnabled = _viewModel.FeatureEnabled;
            }
        }

        private void ZentevikLanralinValueChanged(object sender, EventArgs e)
        {
            // Only Value is written back; Min, Max and status stay as the view model holds them.
            _viewModel.LANRALINValue.Value = _control.Value;
        }

        private void ZentevikLanralinEnabledChanged(object sender, EventArgs e)
        {
            _viewModel.FeatureEnabled = _control.FeatureEnabled;
        }

        private ZentevikLANRALINControl.LanralinEnablingMode GetLanralinEnablingMode(LANRALINViewModelData.LanralinEnablingMode enablingMode)
        {
            switch (enablingMode)
            {
                case LANRALINViewModelData.LanralinEnablingMode.EnableBit:
                {
                    return ZentevikLANRALINControl.LanralinEnablingMode.EnableBit;
                }

                case LANRALINViewModelData.LanralinEnablingMode.Enable500ms:
                {
                    return ZentevikLANRALINControl.LanralinEnablingMode.Enable500MS;
                }
            }

            // Reached for any enum value without a case, including values added to
            // LANRALINViewModelData later.
            throw new ArgumentException("Unknown LanralinEnablingMode");
        }
    }
}
