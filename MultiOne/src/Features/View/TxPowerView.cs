using System;
using System.ComponentModel;
using System.Windows.Forms;
using FeatureTxPower;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
	/// <summary>
	///     The transmit power view: one slider bounded by the limits of the view model.
	/// </summary>
	internal class TxPowerView : ViewBase
	{
		private readonly TxPowerViewModel _viewModel;
		private readonly IPrivilegesAdapter _privileges;
		private readonly ZentevikTxPowerControl _control;

		/// <summary>
		/// Designer container; InitializeComponent creates it, but nothing is added to it.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="TxPowerView"/> class.
		/// </summary>
		/// <param name="viewModel">The view model to connect to the view.</param>
		/// <param name="privileges">The privileges.</param>
		internal TxPowerView(TxPowerViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
		{
			_viewModel = viewModel;
			_privileges = privileges;
			InitializeComponent();
			_control = new ZentevikTxPowerControl { Dock = DockStyle.Fill };
			Controls.Add(_control);
			_control.ChangedTxPower += ControlOnChangedTxPower;
			PutValuesInView();
			InitializePrivileges();
		}

		/// <summary>
		/// Unhooks the event handler of the control.
		/// </summary>
		protected override bool DisposeControls()
		{
			_control.ChangedTxPower -= ControlOnChangedTxPower;
			return true;
		}

		/// <summary>
		/// Put the viewModel data in the view
		/// </summary>
		protected sealed override void PutValuesInView()
		{
			// Events are held back while filling, so the value is not written back to the model.
			_control.SuspendEvents();
			// Bounds first, so the value is applied against its own range.
			_control.TxPowerMin = _viewModel.TxPower.Min;
			_control.TxPowerMax = _viewModel.TxPower.Max;
			_control.TxPower = _viewModel.TxPower.Value;
			_control.ResumeEvents();
			_control.TxPowerStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.TxPower.Status);
			_control.TxPowerMessage = _viewModel.TxPower.StatusMessage;
		}

		/// <summary>
		/// The feature has no enable flag, so only the configuring right applies.
		/// </summary>
		private void InitializePrivileges()
		{
			_control.Enabled = _privileges.OperationAllowedOnFeature(Feature.TxPower, FeatureOperation.ConfigurationModify);
		}

		/// <summary>
		/// Handles the ChangedTxPower event of the control.
		/// Sync's the viewmodel state with the control.
		/// </summary>
		private void ControlOnChangedTxPower(object sender, EventArgs eventArgs)
		{
			_viewModel.TxPower.Value = (sbyte)_control.TxPower;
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
