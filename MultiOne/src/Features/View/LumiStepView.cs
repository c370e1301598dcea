using System;
using System.Windows.Forms;
using FeatureLumiStep;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
	/// <summary>
	/// Screen for the LumiStep feature: the enabled flag, the dim period chosen from the
	/// configurations and the dim level.
	/// </summary>
	internal class LumiStepView : ViewBase
	{
		private readonly LumiStepViewModel _viewModel;
		private readonly IPrivilegesAdapter _privileges;
		private readonly ZentevikLumiStepControl _control;

		internal LumiStepView(LumiStepViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
		{
			_viewModel = viewModel;
			_privileges = privileges;
			InitializeComponent();
			_control = new ZentevikLumiStepControl { Dock = DockStyle.Fill };
			Controls.Add(_control);
			// The list of periods is filled before any value, so the stored period finds its entry.
			_control.SetConfigurations(LumiStepViewModelDefaults.Configurations);
			_control.FeatureEnabledChanged += ControlOnFeatureEnabledChanged;
			_control.DimPeriodChanged += ControlOnDimPeriodChanged;
			_control.DimLevelChanged += ControlOnDimLevelChanged;
			PutValuesInView();
			InitializePrivileges();
			_viewModel.FeatureEnabledChanged += ViewModelFeatureEnabledChanged;
		}

		protected override bool DisposeControls()
		{
			_viewModel.FeatureEnabledChanged -= ViewModelFeatureEnabledChanged;
			_control.FeatureEnabledChanged -= ControlOnFeatureEnabledChanged;
			_control.DimPeriodChanged -= ControlOnDimPeriodChanged;
			_control.DimLevelChanged -= ControlOnDimLevelChanged;
			return true;
		}

		protected sealed override void PutValuesInView()
		{
			// Filling the control must not write the same values back into the view model; the
			// control's events are suspended and the update state guards the handlers as well.
			SetUpdateState(true);
			_control.SuspendEvents();
			_control.FeatureEnabled = _viewModel.FeatureEnabled;
			_control.DimPeriod = _viewModel.DimPeriod.Value;
			// Bounds are set before the value, so the value is not clipped to an old range.
			_control.MinDimLevel = _viewModel.DimLevel.Min;
			_control.MaxDimLevel = _viewModel.DimLevel.Max;
			_control.DimLevel = _viewModel.DimLevel.Value;
			_control.DimPeriodStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.DimPeriod.Status);
			_control.DimPeriodStatusMessage = _viewModel.DimPeriod.StatusMessage;
			_control.DimLevelStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.DimLevel.Status);
			_control.DimLevelStatusMessage = _viewModel.DimLevel.StatusMessage;
			_control.ResumeEvents();
			SetUpdateState(false);
		}

		private void InitializePrivileges()
		{
			_control.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.LumiStep, FeatureOperation.EnabledModify);
			_control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.LumiStep, FeatureOperation.ConfigurationModify);
		}

		private void ViewModelFeatureEnabledChanged(object sender, EventArgs e)
		{
			PutValuesInView();
		}

		private void ControlOnFeatureEnabledChanged(object sender, EventArgs e)
		{
			if (ViewIsUpdating)
			{
				return;
			}

			_viewModel.FeatureEnabled = _control.FeatureEnabled;
		}

		private void ControlOnDimPeriodChanged(object sender, EventArgs e)
		{
			if (ViewIsUpdating)
			{
				return;
			}

			_viewModel.DimPeriod.Value = _control.DimPeriod;
		}

		private void ControlOnDimLevelChanged(object sender, EventArgs e)
		{
			if (ViewIsUpdating)
			{
				return;
			}

			_viewModel.DimLevel.Value = _control.DimLevel;
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Margin = new Padding(0);
			Name = "LumiStepView";
			ResumeLayout(false);
		}
	}
}
