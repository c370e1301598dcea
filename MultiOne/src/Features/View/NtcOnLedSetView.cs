using System;
using System.Windows.Forms;
using FeatureFenraraIndoor.NtcOnLedSet;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the NTC on LED set settings: the LordeMex NtcOnLedSet control shows the enable
    /// switch and the start dim, stop dim (resistances) and dim level of the view model, gated by
    /// the NtcOnLedSet privileges.
    /// </summary>
    internal class NtcOnLedSetView : ViewBase
    {
        private readonly NtcOnLedSetViewModel _viewModel;
        private readonly IPrivilegesAdapter _privileges;
        private ZentevikNtcOnLedSetControl _control;

        internal NtcOnLedSetView(NtcOnLedSetViewModel viewModel, IPrivilegesAdapter privileges)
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
                _control.ValuesChanged -= ControlValuesChanged;
            }

            return true;
        }

        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            _control.SuspendEvents();

            // The ranges go in before the values, so the values are shown inside them.
            _control.MinOhm = _viewModel.ResistanceStartDim.Min;
            _control.MaxOhm = _viewModel.ResistanceStartDim.Max;
            _control.MinDimLevel = _viewModel.DimLevel.Min;
            _control.MaxDimLevel = _viewModel.DimLevel.Max;
            _control.MinValuesDelta = _viewModel.MinValueDistance.Value;
            _control.FeatureEnabled = _viewModel.FeatureEnabled;
            _control.Values = new FenraraValues(_viewModel.ResistanceStartDim.Value, _viewModel.ResistanceStopDim.Value, _viewModel.Schedule.RTurnOff.Value, _viewModel.DimLevel.Value);

            _control.StartDimStatus = _viewModel.ResistanceStartDim.Status.ParameterStatusToBorderStatus();
            _control.StartDimStatusMessage = _viewModel.ResistanceStartDim.StatusMessage;
            _control.StopDimStatus = _viewModel.ResistanceStopDim.Status.ParameterStatusToBorderStatus();
            _control.StopDimStatusMessage = _viewModel.ResistanceStopDim.StatusMessage;
            _control.DimLevelStatus = _viewModel.DimLevel.Status.ParameterStatusToBorderStatus();
            _control.DimLevelStatusMessage = _viewModel.DimLevel.StatusMessage;
            _control.SetValuesStatus(new ValuesStatus(_viewModel.Schedule.StatusMessage, _viewModel.Schedule.Status.ParameterStatusToBorderStatus()));
            _control.SetShowWarning(_viewModel.ShowLanralinWarning);

            _control.ResumeEvents();
        }

        private void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikNtcOnLedSetControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            // Values are put in before the handlers are attached, so filling the control does not
            // echo them back into the view model.
            PutValuesInView();
            InitializePrivileges();

            _control.FeatureEnabledChanged += ControlFeatureEnabledChanged;
            _control.ValuesChanged += ControlValuesChanged;
        }

        private void InitializePrivileges()
        {
            _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.NtcOnLedSet, FeatureOperation.EnabledModify);
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.NtcOnLedSet, FeatureOperation.ConfigurationModify);
        }

        private void ControlFeatureEnabledChanged(object sender, EventArgs e)
        {
            _viewModel.FeatureEnabled = _control.FeatureEnabled;
        }

        /// <summary>
        /// The event names the one value that changed; only that one is written back.
        /// </summary>
        private void ControlValuesChanged(object sender, NtcValueChangedEventArgs e)
        {
            var values = _control.Values;
            switch (e.ValueChanged)
            {
                case NtcValueChangedEventArgs.NtcValueChanged.StartDim:
                    _viewModel.ResistanceStartDim.Value = values.StartDim;
                    break;
                case NtcValueChangedEventArgs.NtcValueChanged.StopDim:
                    _viewModel.ResistanceStopDim.Value = values.StopDim;
                    break;
                case NtcValueChangedEventArgs.NtcValueChanged.DimLevel:
                    _viewModel.DimLevel.Value = values.DimLevel;
                    break;
            }
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "NtcOnLedSetView";
            ResumeLayout(false);
        }
    }
}
