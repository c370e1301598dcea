using System;
using System.Windows.Forms;

using FeatureMinDimLevel1To10V;

using FeatureGenerics.ViewModel;

using Utility;

using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Represents a view that shows minimum dim level data.
    /// </summary>
    internal class MinDimLevel1To10VFastFadeView : ViewBase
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
        private ZentevikMinDimLevel1To10VFastFadeControl _control;

        /// <summary>
        /// Initializes a new instance of the <see cref="MinDimLevel1To10VFastFadeView"/> class.
        /// </summary>
        /// <param name="viewModel">
        /// The view Model for the view.
        /// </param>
        /// <param name="privileges">
        /// The privilege supported for the control.
        /// </param>
        internal MinDimLevel1To10VFastFadeView(MinDimLevel1To10VViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;
            InitializeComponent();
            // Controls are built before the view model event is hooked, so
            // ViewModelFeatureEnabledChanged always finds _control set once it can fire.
            AddControls();
            _viewModel.FeatureEnabledChanged += ViewModelFeatureEnabledChanged;
        }

        /// <summary>
        /// Disposes the view and its controls.
        /// </summary>
        /// <returns>true, if the view is disposed.</returns>
        protected override bool DisposeControls()
        {
            // Every handler attached in AddControls is detached here, so the view model and the
            // control no longer hold this view after disposal.
            _viewModel.FeatureEnabledChanged -= ViewModelFeatureEnabledChanged;
            if (_control != null)
            {
                _control.ValueChanged -= OnValueChanged;
                _control.EnabledChanged -= OnEnabledChanged;
                _control.EnabledDimToOffChanged -= OnEnabledEnabledDimToOffChanged;
                _control.FadeOnTimeValueChanged -= OnFadeOnTimeChanged;
                _control.FadeOffTimeValueChanged -= OnFadeOffTimeChanged;
                _control.EnableMinDimCurrenntLevel -= OnEnableMinDimCurrenntLevel;
                _control.DisableMinDimCurrenntLevel -= OnDisableMinDimCurrenntLevel;
                _control.EnabledFastFadeChanged -= OnEnabledFastFadeChanged;
                _control.Enabled05SwitchOffThresholdChanged -= OnEnabled05SwitchOffThresholdChanged;
                _control.Enabled10SwitchOffThresholdChanged -= OnEnabled10SwitchOffThresholdChanged;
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

            // Events stay suspended while values are pushed, so filling the control does not raise
            // ValueChanged and the like and write the same values back into the view model.
            _control.SuspendEvents();

            _control.ValueStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.LightLevel.Status);
            _control.ValueStatusMessage = _viewModel.LightLevel.StatusMessage;
            _control.LightLevelMaximum = _viewModel.LightLevel.Max;
            _control.LightLevelMinimum = _viewModel.LightLevel.Min;
            _control.CanEnableDisable = _viewModel.HasEnabled;
            _control.IsEnabled = _viewModel.FeatureEnabled;
            _control.DimCurrentLevelMaximum = _viewModel.MinDimCurrentLevel.Max;
            // The lower bound comes from MinimumMinDimCurrentLevel, not from
            // MinDimCurrentLevel.Min, so the slider floor can differ from the parameter's own
            // minimum.
            _control.DimCurrentLevelMinimum = _viewModel.MinimumMinDimCurrentLevel;
            _control.HasCurveSelection = _viewModel.HasCurveSelection;

            // Curve, dim-to-off, fast fade and threshold values are read only when the feature
            // reports them, so parameters a node lacks are never touched.
            if (_viewModel.HasCurveSelection)
            {
                _control.CurveSelectionValueStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.CurveSelection.Status);
                _control.CurveSelectionValueStatusMessage = _viewModel.CurveSelection.StatusMessage;
                _control.CurveSelectionValue = _viewModel.CurveSelection.Value;
            }

            _control.LightLevelValue = _viewModel.LightLevel.Value;
            _control.DimCurrentLevelValue = _viewModel.MinDimCurrentLevel.Value;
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

            if (_viewModel.HasFastFade)
            {
                _control.EnableFastFade = _viewModel.EnabledFastFade.Value;
            }

            if (_viewModel.HasDimOffThreshold)
            {
                // A threshold of 0 selects the 0.5 option and any other value selects the 1.0
                // option, so exactly one of the two boxes is checked after this.
                if (_viewModel.EnabledDimtoOffthreshold == 0)
                {
                    _control.Enable05DimtoOffthreshold = true;
                    _control.Enable10DimtoOffthreshold = false;
                }
                else 
                {
                    _control.Enable10DimtoOffthreshold = true;
                    _control.Enable05DimtoOffthreshold = false;
                }
            }

            // HasMinDimCurrentLevel is compared with 1, not tested as a flag; any other value
            // leaves the min-current controls as they were.
            if (_viewModel.HasMinDimCurrentLevel == 1)
            {
                _control.DimCurrentLevelValue = _viewModel.MinDimCurrentLevel.Value;
                // The two boxes are always set as opposites: a stored value of 1 checks Enable,
                // and any other value, 0 included, checks Disable.
                _control.EnableMinDimCurrenntLevelChecked = Convert.ToBoolean(_viewModel.EnableMinDimCurrentLevel.Value == 1 ? 1 : 0);
                _control.DisableMinDimCurrenntLevelChecked = Convert.ToBoolean(_viewModel.EnableMinDimCurrentLevel.Value == 1 ? 0 : 1);
                _control.HasDimCurrentLevel = _viewModel.HasMinDimCurrentLevel;
                _control.EnableSliderDC = _viewModel.EnableMinDimCurrentLevel.Value;
            }

            // These flags are set last, after the values they govern, while events are still
            // suspended.
            _control.HasFastFade = _viewModel.HasFastFade;
            _control.HasDimOffThreshold = _viewModel.HasDimOffThreshold;
            _control.HasFadeOnFadeOff = _viewModel.HasFadeOnFadeOff;
            // Events resume only after every property is written; a throw above leaves the control
            // suspended.
            _control.ResumeEvents();
        }

        /// <summary>
        /// Adds the necessary controls to the view.
        /// </summary>
        private void AddControls()
        {
            // Guards against building the control twice; on the first call _control is null, and
            // Contains(null) is false.
            if (!Controls.Contains(_control))
            {
                _control = new ZentevikMinDimLevel1To10VFastFadeControl
                {
                    Dock = DockStyle.Fill,
                    Name = "_zentevikMinDimLevel1To10VControl"
                };
                _control.ValueChanged += OnValueChanged;
                _control.EnabledChanged += OnEnabledChanged;
                _control.EnabledDimToOffChanged += OnEnabledEnabledDimToOffChanged;
                _control.FadeOnTimeValueChanged += OnFadeOnTimeChanged;
                _control.FadeOffTimeValueChanged += OnFadeOffTimeChanged;
                _control.EnableMinDimCurrenntLevel += OnEnableMinDimCurrenntLevel;
                _control.DisableMinDimCurrenntLevel += OnDisableMinDimCurrenntLevel;
                _control.LightLevelUnit = "%";
                _control.DimCurrentLevelUnit = "mA";

                // Curve and fade-time lists are loaded before PutValuesInView sets
                // CurveSelectionValue and the fade time values, so those values exist among the
                // choices when selected.
                _control.InitializeCurveSelection(_viewModel.AvailableCurves);
                _control.InitializeFadeTimes(_viewModel.AvailableFadeTimes);
                _control.EnabledFastFadeChanged += OnEnabledFastFadeChanged;
                _control.Enabled05SwitchOffThresholdChanged += OnEnabled05SwitchOffThresholdChanged;
                _control.Enabled10SwitchOffThresholdChanged += OnEnabled10SwitchOffThresholdChanged;
                Controls.Add(_control);

                // Values are put in before rights are applied, and both run only when the control
                // is first created.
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
                // Switching the feature on or off and editing its settings are checked as two
                // separate rights, so a user may hold one without the other.
                _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.MinDimLevel1To10V, FeatureOperation.EnabledModify);
                _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.MinDimLevel1To10V, FeatureOperation.ConfigurationModify);
            }
        }

        /// <summary>   
        /// Activated when the enabled state of the feature changes in the view model.
        /// </summary>
        /// <param name="sender">
        /// Object that triggered the event.
        /// </param>
        /// <param name="e">
        /// Contains event data.
        /// </param>
        private void ViewModelFeatureEnabledChanged(object sender, EventArgs e)
        {
            if (_control != null)
            {
                _control.IsEnabled = _viewModel.FeatureEnabled;
            }
        }

        /// <summary>   
        /// Activated when Light Level value changes.
        /// </summary>
        /// <param name="sender">
        /// Object that triggered the event.
        /// </param>
        /// <param name="eventArgs">
        /// Contains event data.
        /// </param>
        private void OnValueChanged(object sender, EventArgs eventArgs)
        {
            // One shared event carries curve, light level and min current, so all three are
            // written back together whatever changed; the curve value is copied even when the node
            // has no curve selection.
            _viewModel.CurveSelection.Value = _control.CurveSelectionValue;
            _viewModel.LightLevel.Value = _control.LightLevelValue;
            _viewModel.MinDimCurrentLevel.Value = _control.DimCurrentLevelValue;
        }

        /// <summary>
        /// Activated when Fade on time value changes.
        /// </summary>
        /// <param name="sender">
        /// Object that triggered the event.
        /// </param>
        /// <param name="eventArgs">
        /// Contains event data.
        /// </param>
        private void OnFadeOnTimeChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.FadeOnTime.Value = _control.FadeOnTimeValue;
        }

        /// <summary>
        /// Activated when Fade off time value changes.
        /// </summary>
        /// <param name="sender">
        /// Object that triggered the event.
        /// </param>
        /// <param name="eventArgs">
        /// Contains event data.
        /// </param>
        private void OnFadeOffTimeChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.FadeOffTime.Value = _control.FadeOffTimeValue;
        }

        /// <summary>
        /// Activated when enabled value changes.
        /// </summary> 
        /// <param name="sender">
        /// Object that triggered the event.
        /// </param>
        /// <param name="e">
        /// Contains event data.
        /// </param>
        private void OnEnabledChanged(object sender, EventArgs e)
        {
            _viewModel.FeatureEnabled = _control.IsEnabled;
        }

        /// <summary>
        /// Activated when enabled dim to off value changed.
        /// </summary> 
        /// <param name="sender">
        /// Object that triggered the event.
        /// </param>
        /// <param name="e">
        /// Contains event data.
        /// </param>
        private void OnEnabledEnabledDimToOffChanged(object sender, EventArgs e)
        {
            _viewModel.EnabledDimToOff.Value = _control.EnableDimToOff;
        }

        /// <summary>
        /// Activated when enable min dim current level is changed.
        /// </summary>
        /// <param name="sender">
        /// Object that triggered the event.
        /// </param>
        /// <param name="e">
        /// Contains event data.
        /// </param>
        private void OnEnableMinDimCurrenntLevel(object sender, EventArgs e)
        {
            // Enable and Disable both write the one parameter, Enable as checked gives 1, Disable
            // as checked gives 0, so whichever box fires leaves the same stored state.
            _viewModel.EnableMinDimCurrentLevel.Value = _control.EnableMinDimCurrenntLevelChecked ? 1 : 0;
        }

        /// <summary>
        /// Activated when disable min dim current level is changed.
        /// </summary>
        /// <param name="sender">
        /// Object that triggered the event.
        /// </param>
        /// <param name="e">
        /// Contains event data.
        /// </param>
        private void OnDisableMinDimCurrenntLevel(object sender, EventArgs e)
        {
            _viewModel.EnableMinDimCurrentLevel.Value = _control.DisableMinDimCurrenntLevelChecked ? 0 : 1;
        }
    
        /// <summary>   
        /// Activated when Fast Fade Item Value changes.
        /// </summary>
        /// <param name="sender">
        /// Object that triggered the event.
        /// </param>
        /// <param name="e">
        /// Contains event data.
        /// </param>
        private void OnEnabledFastFadeChanged(object sender, EventArgs e)
        {
            _viewModel.EnabledFastFade.Value = _control.EnableFastFade;
        }

        /// <summary>   
        /// Activated when Enabled 05 switch off threshold  value changes.
        /// </summary>
        /// <param name="sender">
        /// Object that triggered the event.
        /// </param>
        /// <param name="e">
        /// Contains event data.
        /// </param>
        private void OnEnabled05SwitchOffThresholdChanged(object sender, EventArgs e)
        {
            // The 0.5 and 1.0 thresholds act as a pair: unchecking one checks the other, so the
            // view model always holds 0 or 1 and one box stays set.
            if (_control.Enable05DimtoOffthreshold)
            {
                _viewModel.EnabledDimtoOffthreshold = 0;
                // Setting the other box from inside this handler may raise its own changed event;
                // that handler writes the same value, so the pair settles without a loop.
                _control.Enable10DimtoOffthreshold = false;
            }
            else
            {
                _viewModel.EnabledDimtoOffthreshold = 1;
                _control.Enable10DimtoOffthreshold = true;
            }
        }

        /// <summary>   
        /// Activated when Enabled 10 switch off threshold Item Value changes.
        /// </summary>
        /// <param name="sender">
        /// Object that triggered the event.
        /// </param>
        /// <param name="e">
        /// Contains event data.
        /// </param>
        private void OnEnabled10SwitchOffThresholdChanged(object sender, EventArgs e)
        {
            // Mirrors the 0.5 handler: checked 1.0 stores 1, unchecked stores 0 and re-checks 0.5.
            if (_control.Enable10DimtoOffthreshold)
            {
                _viewModel.EnabledDimtoOffthreshold = 1;
                _control.Enable05DimtoOffthreshold = false;
            }
            else
            {
                _viewModel.EnabledDimtoOffthreshold = 0;
                _control.Enable05DimtoOffthreshold = true;
            }
        }

        /// <summary>
        /// Initializes the component(s).
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "MinDimLevel1To10VFastFadeView";
            Size = new System.Drawing.Size(701, 131);
            ResumeLayout(false);
        }
    }
}
