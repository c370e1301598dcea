using System;
using System.ComponentModel;
using System.Windows.Forms;
using FeatureStepDimming;
using LordeMex;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
	/// <summary>
	///     The step dimming view.
	/// </summary>
	internal class StepDimmingView : ViewBase
	{
		private readonly StepDimmingViewModel _viewModel;
		private readonly IPrivilegesAdapter _privileges;
		private readonly ZentevikStepDimmingControl _control;

		/// <summary>
		/// Designer container; InitializeComponent creates it, but nothing is added to it.
		/// </summary>
		private IContainer components = null;		

		/// <summary>
		/// Initializes a new instance of the <see cref="StepDimmingView"/> class.
		/// </summary>
		/// <param name="viewModel">The view model to connect to the view.</param>
		/// <param name="privileges">The privileges.</param>
		internal StepDimmingView(StepDimmingViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
		{
			_viewModel = viewModel;
			_privileges = privileges;
			InitializeComponent();
			// The view model handler is attached before _control exists; PutValuesInView uses
			// _control, so the event must not fire inside this constructor.
			_viewModel.FeatureEnabledChanged += ViewModelFeatureEnabledChanged;			
			_control = new ZentevikStepDimmingControl{Dock = DockStyle.Fill};
			Controls.Add(_control);
			_control.FeatureEnabledChanged += ControlOnFeatureEnabledChanged;
			_control.ModeChanged += ControlOnModeChanged;
			_control.BiActiveDimLevelChanged += ControlOnBiActiveDimLevelChanged;
			_control.TriLine1DimLevelChanged += ControlOnTriLine1DimLevelChanged;
			_control.TriLine2DimLevelChanged += ControlOnTriLine2DimLevelChanged;
			// Set before PutValuesInView, so the control knows whether the enable option applies
			// before it shows the values.
			_control.SetHasEnabled(_viewModel.HasEnabled);
			PutValuesInView();
			// Rights are applied last so they govern the control after it has been filled.
			InitializePrivileges();
		}

		/// <summary>
		/// Unhooks the event handlers of the viewModel and the control
		/// </summary>
		protected override bool DisposeControls()
		{
			// Removing the view model handler stops a long-lived view model from keeping this view
			// alive and from calling into a disposed control.
			_viewModel.FeatureEnabledChanged -= ViewModelFeatureEnabledChanged;
			_control.FeatureEnabledChanged -= ControlOnFeatureEnabledChanged;
			_control.ModeChanged -= ControlOnModeChanged;
			_control.BiActiveDimLevelChanged -= ControlOnBiActiveDimLevelChanged;
			_control.TriLine1DimLevelChanged -= ControlOnTriLine1DimLevelChanged;
			_control.TriLine2DimLevelChanged -= ControlOnTriLine2DimLevelChanged;
			return true;
		}

		/// <summary>
		/// Put the viewModel data in the view
		/// </summary>
		protected sealed override void PutValuesInView()
		{
			// Control events are suspended so that filling the control does not fire the change
			// handlers, which would write the same values back into the view model.
			_control.SuspendEvents();
			_control.FeatureEnabled = _viewModel.FeatureEnabled;
			_control.Mode = _viewModel.Mode.Value;
			// Bounds are set before the values, so each value is applied against its own range,
			// not against whatever range the control held before.
			_control.BiActiveDimLevelMinimum = _viewModel.BiLevelActiveDimLevel.Min;
			_control.BiActiveDimLevelMaximum = _viewModel.BiLevelActiveDimLevel.Max;
			_control.TriLine1DimLevelMinimum = _viewModel.TriLevelLine1ActiveDimLevel.Min;
			_control.TriLine1DimLevelMaximum = _viewModel.TriLevelLine1ActiveDimLevel.Max;
			_control.TriLine2DimLevelMinimum = _viewModel.TriLevelLine2ActiveDimLevel.Min;
			_control.TriLine2DimLevelMaximum = _viewModel.TriLevelLine2ActiveDimLevel.Max;
			_control.BiActiveDimLevel = _viewModel.BiLevelActiveDimLevel.Value;
			_control.TriLine1DimLevel = _viewModel.TriLevelLine1ActiveDimLevel.Value;
			_control.TriLine2DimLevel = _viewModel.TriLevelLine2ActiveDimLevel.Value;
			_control.ResumeEvents();
			// Runs after ResumeEvents because it only updates the border status and messages; no
			// value changes.
			UpdateControlsStatus();
		}

		/// <summary>
		/// Initializes the privileges.
		/// </summary>
		private void InitializePrivileges()
		{
			// Enabling and configuring are two separate rights, so a user may be allowed to switch
			// the feature on but not edit its levels, or the other way round.
			_control.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.StepDimming, FeatureOperation.EnabledModify);
			_control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.StepDimming, FeatureOperation.ConfigurationModify);
		}

		/// <summary>
		/// Update the status of the view
		/// </summary>
		private void UpdateControlsStatus()
		{
			// Each parameter's status is turned into a border style, with its message kept
			// alongside it.
			_control.ModeStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.Mode.Status);
			_control.BiActiveDimLevelStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.BiLevelActiveDimLevel.Status);
			_control.TriLine1DimLevelStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.TriLevelLine1ActiveDimLevel.Status);
			_control.TriLine2DimLevelStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.TriLevelLine2ActiveDimLevel.Status);
			_control.ModeStatusMessage = _viewModel.Mode.StatusMessage;
			_control.BiActiveDimLevelStatusMessage = _viewModel.BiLevelActiveDimLevel.StatusMessage;
			_control.TriLine1DimLevelStatusMessage = _viewModel.TriLevelLine1ActiveDimLevel.StatusMessage;
			_control.TriLine2DimLevelStatusMessage = _viewModel.TriLevelLine2ActiveDimLevel.StatusMessage;
		}

		/// <summary>
		/// Handles the FeatureEnabledChanged event of the viewModel.
		/// Sync's the control state with the viewmodel.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		private void ViewModelFeatureEnabledChanged(object sender, EventArgs e)
		{
			// A change to the enabled flag in the view model redraws every value, range and
			// status, not only the flag.
			PutValuesInView();
		}

		/// <summary>
		/// Handles the FeatureEnabledChanged event of the control.
		/// Sync's the viewmodel state with the control.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="eventArgs">The event arguments.</param>
		private void ControlOnFeatureEnabledChanged(object sender, EventArgs eventArgs)
		{
			_viewModel.FeatureEnabled = _control.FeatureEnabled;
		}

		/// <summary>
		/// Handles the ModeChanged event of the control.
		/// Sync's the viewmodel state with the control.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="eventArgs">The event arguments.</param>
		private void ControlOnModeChanged(object sender, EventArgs eventArgs)
		{
			// The control handlers write one value each; any validation result shows up the next
			// time PutValuesInView runs.
			_viewModel.Mode.Value = _control.Mode;
		}

		/// <summary>
		/// Handles the BiActiveDimLevelChanged event of the control.
		/// Sync's the viewmodel state with the control.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="eventArgs">The event arguments.</param>
		private void ControlOnBiActiveDimLevelChanged(object sender, EventArgs eventArgs)
		{
			_viewModel.BiLevelActiveDimLevel.Value = _control.BiActiveDimLevel;
		}

		/// <summary>
		/// Handles the TriLine1DimLevelChanged event of the control.
		/// Sync's the viewmodel state with the control.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="eventArgs">The event arguments.</param>
		private void ControlOnTriLine1DimLevelChanged(object sender, EventArgs eventArgs)
		{
			_viewModel.TriLevelLine1ActiveDimLevel.Value = _control.TriLine1DimLevel;
		}

		/// <summary>
		/// Handles the TriLine2DimLevelChanged event of the control.
		/// Sync's the viewmodel state with the control.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="eventArgs">The event arguments.</param>
		private void ControlOnTriLine2DimLevelChanged(object sender, EventArgs eventArgs)
		{
			_viewModel.TriLevelLine2ActiveDimLevel.Value = _control.TriLine2DimLevel;
		}

		/// <summary>
		/// Initializes the component.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			AutoScaleMode = AutoScaleMode.Font;
		}
	}
}
