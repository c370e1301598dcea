using System;
using System.Windows.Forms;

using FeatureMinDimLevel1To10V;

using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Represents a view that shows minimum dim level data of the classic (pre fast-fade)
    /// 1-10V feature versions: light level, curve selection and dim to off.
    /// </summary>
    internal class MinDimLevel1To10VView : ViewBase
    {
        /// <summary>
        /// Represents the minimum dim level view model as it's supposed to be shown
        /// </summary>
        private readonly MinDimLevel1To10VViewModel _viewModel;

        /// <summary>
        /// Represents the privileges for the current user and the current node
        /// </summary>
        private readonly IPrivilegesAdapter _privileges;

        /// <summary>
        /// Represents the control of the view
        /// </summary>
        private ZentevikMinDimLevel1To10VControl _control;

        /// <summary>
        /// Initializes a new instance of the <see cref="MinDimLevel1To10VView"/> class.
        /// </summary>
        /// <param name="viewModel">
        /// The view Model for the view.
        /// </param>
        /// <param name="privileges">
        /// The privilege supported for the control.
        /// </param>
        internal MinDimLevel1To10VView(MinDimLevel1To10VViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;
            InitializeComponent();
            AddControls();
            _viewModel.FeatureEnabledChanged += ViewModelFeatureEnabledChanged;
        }

        /// <summary>
        /// Disposes the view and its controls.
        /// </summary>
        /// <returns>true, if the view is disposed.</returns>
        protected override bool DisposeControls()
        {
            _viewModel.FeatureEnabledChanged -= ViewModelFeatureEnabledChanged;
            if (_control != null)
            {
                _control.ValueChanged -= OnValueChanged;
                _control.EnabledChanged -= OnEnabledChanged;
                _control.EnabledDimToOffChanged -= OnEnabledDimToOffChanged;
                _control.FadeOnTimeValueChanged -= OnFadeOnTimeChanged;
                _control.FadeOffTimeValueChanged -= OnFadeOffTimeChanged;
            }

            return true;
        }

        /// <summary>
        /// Puts nodes values to the corresponding control values in the view.
        /// </summary>
        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            // Events stay suspended while values are pushed, so filling the control does not
            // write the same values back into the view model.
            _control.SuspendEvents();

            _control.ValueStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.LightLevel.Status);
            _control.ValueStatusMessage = _viewModel.LightLevel.StatusMessage;
            _control.LightLevelMaximum = _viewModel.LightLevel.Max;
            _control.LightLevelMinimum = _viewModel.LightLevel.Min;
            _control.CanEnableDisable = _viewModel.HasEnabled;
            _control.IsEnabled = _viewModel.FeatureEnabled;
            _control.HasCurveSelection = _viewModel.HasCurveSelection;

            // Curve and dim-to-off values are read only when the feature reports them.
            if (_viewModel.HasCurveSelection)
            {
                _control.CurveSelectionValueStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.CurveSelection.Status);
                _control.CurveSelectionValueStatusMessage = _viewModel.CurveSelection.StatusMessage;
                _control.CurveSelectionValue = _viewModel.CurveSelection.Value;
            }

            _control.LightLevelValue = _viewModel.LightLevel.Value;
            _control.HasDimToOff = _viewModel.HasDimToOff;

            if (_viewModel.HasDimToOff)
            {
                _control.EnableDimToOff = _viewModel.EnabledDimToOff.Value;
                _control.FadeOnTimeValueStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.FadeOnTime.Status);
                _control.FadeOnTimeValueStatusMessage = _viewModel.FadeOnTime.StatusMessage;
                _control.FadeOnTimeValue = _viewModel.FadeOnTime.Value;
                _control.FadeOffTimeValueStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.FadeOffTime.Status);
                _control.FadeOffTimeValueStatusMessage = _viewModel.FadeOffTime.StatusMessage;
                _control.FadeOffTimeValue = _viewModel.FadeOffTime.Value;
            }

            _control.ResumeEvents();
        }

        /// <summary>
        /// Adds the necessary controls to the view.
        /// </summary>
        private void AddControls()
        {
            if (!Controls.Contains(_control))
            {
                _control = new ZentevikMinDimLevel1To10VControl
                {
                    Dock = DockStyle.Fill,
                    Name = "_zentevikMinDimLevel1To10VControl"
                };
                _control.ValueChanged += OnValueChanged;
                _control.EnabledChanged += OnEnabledChanged;
                _control.EnabledDimToOffChanged += OnEnabledDimToOffChanged;
                _control.FadeOnTimeValueChanged += OnFadeOnTimeChanged;
                _control.FadeOffTimeValueChanged += OnFadeOffTimeChanged;
                _control.LightLevelUnit = "%";

                // Curve and fade-time lists are loaded before PutValuesInView selects values in
                // them.
                _control.InitializeCurveSelection(_viewModel.AvailableCurves);
                _control.InitializeFadeTimes(_viewModel.AvailableFadeTimes);
                Controls.Add(_control);

                PutValuesInView();
                InitializePrivileges();
            }
        }

        /// <summary>
        /// Initializes the privileges for the features.
        /// </summary>
        private void InitializePrivileges()
        {
            if (_control != null)
            {
                _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.MinDimLevel1To10V, FeatureOperation.EnabledModify);
                _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.MinDimLevel1To10V, FeatureOperation.ConfigurationModify);
            }
        }

        /// <summary>
        /// Activated when the enabled state of the feature changes in the view model.
        /// </summary>
        private void ViewModelFeatureEnabledChanged(object sender, EventArgs e)
        {
            if (_control != null)
            {
                _control.IsEnabled = _viewModel.FeatureEnabled;
            }
        }

        /// <summary>
        /// Activated when the light level or the curve selection changes; both share one event.
        /// </summary>
        private void OnValueChanged(object sender, EventArgs eventArgs)
        {
            if (_viewModel.HasCurveSelection)
            {
                _viewModel.CurveSelection.Value = _control.CurveSelectionValue;
            }

            _viewModel.LightLevel.Value = _control.LightLevelValue;
        }

        /// <summary>
        /// Activated when Fade on time value changes.
        /// </summary>
        private void OnFadeOnTimeChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.FadeOnTime.Value = _control.FadeOnTimeValue;
        }

        /// <summary>
        /// Activated when Fade off time value changes.
        /// </summary>
        private void OnFadeOffTimeChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.FadeOffTime.Value = _control.FadeOffTimeValue;
        }

        /// <summary>
        /// Activated when enabled value changes.
        /// </summary>
        private void OnEnabledChanged(object sender, EventArgs e)
        {
            _viewModel.FeatureEnabled = _control.IsEnabled;
        }

        /// <summary>
        /// Activated when enabled dim to off value changed.
        /// </summary>
        private void OnEnabledDimToOffChanged(object sender, EventArgs e)
        {
            _viewModel.EnabledDimToOff.Value = _control.EnableDimToOff;
        }

        /// <summary>
        /// Initializes the component(s).
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "MinDimLevel1To10VView";
            Size = new System.Drawing.Size(701, 131);
            ResumeLayout(false);
        }
    }
}
