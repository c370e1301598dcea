/*
 * Connects a UART settings view model to a hosted settings control, copying values in both
 * directions. Six per-channel containers are flattened into parallel lists on the control, with
 * index i standing for channel i+1, and control events copy the lists back into those containers.
 * View-model property changes go through Threading.ExecuteAction and are applied while the
 * control's events are suspended. The constructor fixes the call order: privileges, layout,
 * initial fill, then event subscription. A level whose do-nothing flag is set is replaced by
 * MASK_VALUE whenever it crosses between view model and control.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FeatureGenerics.ViewModel;
using FeatureUARTControlInterface;
using LordeMex;
using LordeMex.Features;
using PrivilegesWrapper;
using Utility;

#endregion Using

namespace MultiOne.Features.View
{
	/// <summary>
	/// Hosts a single control that fills the view, and works only with the channel containers,
	/// counts and protocol flags of UARTViewModel.
	/// </summary>
	internal class UARTView : ViewBase
	{
		#region Constants

		/// <summary>
		/// Written in place of a power-on or system-failure level whenever that level's do-nothing
		/// flag is true, both when filling the control and when writing slider changes back.
		/// </summary>
		private const int MASK_VALUE = 0xFF;	// 0xFF, feature will not update this value
		/// <summary>
		/// Sent to the view model instead of an empty or null text from the timeout and slave
		/// address fields, so those values are never empty strings.
		/// </summary>
		private const string MIN_VALUE = "0";

		#endregion Constants

		#region Fields

		private readonly UARTViewModel _viewModel;
		private readonly IPrivilegesAdapter _privileges;

		/// <summary>
		/// Not readonly, and the methods below test it for null before use.
		/// </summary>
		private ZentevikUARTControl _control;

		#endregion Fields

		#region Constructor

		/// <summary>
		/// Events are subscribed last, so the initial PutValuesInView cannot reach the handlers
		/// that write back into the view model.
		/// </summary>
		internal UARTView(UARTViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
		{
			_viewModel = viewModel;
			_privileges = privileges;
			_control = new ZentevikUARTControl { Dock = DockStyle.Fill };
			Controls.Add(_control);

			InitializePrivileges();
			InitializeComponent();
			PutValuesInView();
			SubscribeEvents();
		}

		#endregion Constructor

		#region ViewBase

		/// <summary>
		/// Detaches the same seven handlers that SubscribeEvents attaches; any event added there
		/// must also be removed here. The method always returns true.
		/// </summary>
		protected override bool DisposeControls()
		{
			if (_control != null)
			{
				_control.NumberOfActiveChannelsChanged -= NumberOfActiveChannelsChanged;
				_control.ControlProtocolChanged -= ControlProtocolChanged;
				_control.ChangedFailureDetectionTimeout -= ControlOnChangedFailureDetectionTimeout;
				_control.ChangedSlaveAddress -= ControlOnChangedSlaveAddress;
				_control.PowerOnLevelSliderValueChanged -= OnPowerOnLevelSliderValueChanged;
				_control.SystemFailureSliderValueChanged -= OnSystemFailureSliderValueChanged;
				_control.ChannelAddressValueChanged -= OnChannelAddressValueChanged;
			}

			return true;
		}

		/// <summary>
		/// Rebuilds the whole control from the view model; only the constructor calls it in this
		/// class. Channels are read in fixed order one to six, and every entry of each container's
		/// Parameters is appended. List index i therefore matches channel i+1 only while each
		/// container holds exactly one entry, as PutChannelsUARTInControl and the slider handlers
		/// assume. Example: if channel two has PoweronLevelDoNothing true and PoweronLevel 120,
		/// then poweronLevel[1] is 255 and poweronLevelDoNothing[1] is true.
		/// </summary>
		protected override sealed void PutValuesInView()
		{
			if (_control == null)
			{
				return;
			}

			List<string> parametersStatus = new List<string>();
			List<BorderStatus> backColor = new List<BorderStatus>();
			var poweronLevel = new List<int>();
			var systemFailureLevel = new List<int>();
			var channelAddress = new List<int>();
			var poweronLevelDoNothing = new List<bool>();
			var systemFailureLevelDoNothing = new List<bool>();

			// The six blocks below are identical except for the source container; their order
			// fixes the channel index in every list.
			_viewModel.ChannelOneSettings.Parameters.ForEach(x =>
			{
				poweronLevel.Add(x.PoweronLevelDoNothing.Value ? MASK_VALUE : x.PoweronLevel.Value);
				systemFailureLevel.Add(x.SystemFailureLevelDoNothing.Value ? MASK_VALUE : x.SystemFailureLevel.Value);
				channelAddress.Add(x.ChannelAddress.Value);
				poweronLevelDoNothing.Add(x.PoweronLevelDoNothing.Value);
				systemFailureLevelDoNothing.Add(x.SystemFailureLevelDoNothing.Value);
			});

			_viewModel.ChannelTwoSettings.Parameters.ForEach(x =>
			{
				poweronLevel.Add(x.PoweronLevelDoNothing.Value ? MASK_VALUE : x.PoweronLevel.Value);
				systemFailureLevel.Add(x.SystemFailureLevelDoNothing.Value ? MASK_VALUE : x.SystemFailureLevel.Value);
				channelAddress.Add(x.ChannelAddress.Value);
				poweronLevelDoNothing.Add(x.PoweronLevelDoNothing.Value);
				systemFailureLevelDoNothing.Add(x.SystemFailureLevelDoNothing.Value);
			});

			_viewModel.ChannelThreeSettings.Parameters.ForEach(x =>
			{
				poweronLevel.Add(x.PoweronLevelDoNothing.Value ? MASK_VALUE : x.PoweronLevel.Value);
				systemFailureLevel.Add(x.SystemFailureLevelDoNothing.Value ? MASK_VALUE : x.SystemFailureLevel.Value);
				channelAddress.Add(x.ChannelAddress.Value);
				poweronLevelDoNothing.Add(x.PoweronLevelDoNothing.Value);
				systemFailureLevelDoNothing.Add(x.SystemFailureLevelDoNothing.Value);
			});

			_viewModel.ChannelFourSettings.Parameters.ForEach(x =>
			{
				poweronLevel.Add(x.PoweronLevelDoNothing.Value ? MASK_VALUE : x.PoweronLevel.Value);
				systemFailureLevel.Add(x.SystemFailureLevelDoNothing.Value ? MASK_VALUE : x.SystemFailureLevel.Value);
				channelAddress.Add(x.ChannelAddress.Value);
				poweronLevelDoNothing.Add(x.PoweronLevelDoNothing.Value);
				systemFailureLevelDoNothing.Add(x.SystemFailureLevelDoNothing.Value);
			});

			_viewModel.ChannelFiveSettings.Parameters.ForEach(x =>
			{
				poweronLevel.Add(x.PoweronLevelDoNothing.Value ? MASK_VALUE : x.PoweronLevel.Value);
				systemFailureLevel.Add(x.SystemFailureLevelDoNothing.Value ? MASK_VALUE : x.SystemFailureLevel.Value);
				channelAddress.Add(x.ChannelAddress.Value);
				poweronLevelDoNothing.Add(x.PoweronLevelDoNothing.Value);
				systemFailureLevelDoNothing.Add(x.SystemFailureLevelDoNothing.Value);
			});

			_viewModel.ChannelSixSettings.Parameters.ForEach(x =>
			{
				poweronLevel.Add(x.PoweronLevelDoNothing.Value ? MASK_VALUE : x.PoweronLevel.Value);
				systemFailureLevel.Add(x.SystemFailureLevelDoNothing.Value ? MASK_VALUE : x.SystemFailureLevel.Value);
				channelAddress.Add(x.ChannelAddress.Value);
				poweronLevelDoNothing.Add(x.PoweronLevelDoNothing.Value);
				systemFailureLevelDoNothing.Add(x.SystemFailureLevelDoNothing.Value);
			});

			// Paired with ResumeEvents at the end of the method, so all assignments to the control
			// happen while its events are suspended.
			_control.SuspentEvents();

			// The active count is set before the minimum and maximum bounds, in the order the view
			// model supplies them.
			_control.NumberOfActiveChannels = _viewModel.NumberOfActiveChannels.Value;
			_control.MinNumberOfChannels = _viewModel.MinNumberOfChannels;
			_control.MaxNumberOfChannels = _viewModel.MaxNumberOfChannels;
			parametersStatus.Add(_viewModel.NumberOfActiveChannels.StatusMessage);
			backColor.Add(_viewModel.NumberOfActiveChannels.Status.ParameterStatusToBorderStatus());

			// Keys are fixed per protocol (0, 1, 2), and an entry is added only when the matching
			// view-model flag reads as the integer 1. Example: with only bidirectional Modbus and
			// DALI enabled, the map is {1, 2}, so the keys need not be contiguous. int.Parse
			// throws if a flag's text is not an integer.
			Dictionary<int, string> controlProtocol = new Dictionary<int, string>();
			if (int.Parse(_viewModel.UniDirectionalModbus.ToString()) == 1)
			{
				controlProtocol.Add(0, "Unidirectional Modbus");
			}

			if (int.Parse(_viewModel.BidirectionalModbus.ToString()) == 1)
			{
				controlProtocol.Add(1, "Bidirectional Modbus");
			}

			if (int.Parse(_viewModel.DALIOverUART.ToString()) == 1)
			{
				controlProtocol.Add(2, "DALI");
			}

			// The available protocols and the current value are handed over before ControlProtocol
			// itself is assigned.
			_control.CPConfigurations(controlProtocol, _viewModel.ControlProtocol.Value);
			_control.ControlProtocol = _viewModel.ControlProtocol.Value;
			parametersStatus.Add(_viewModel.ControlProtocol.StatusMessage);
			backColor.Add(_viewModel.ControlProtocol.Status.ParameterStatusToBorderStatus());

			// Timeout and slave address are shown as text; the change handlers send the text back,
			// with MIN_VALUE in place of an empty string.
			_control.FailureDetectionTimeout = _viewModel.FailureDetectionTimeout.Value.ToString();
			parametersStatus.Add(_viewModel.FailureDetectionTimeout.StatusMessage);
			backColor.Add(_viewModel.FailureDetectionTimeout.Status.ParameterStatusToBorderStatus());

			_control.SlaveAddress = _viewModel.SlaveAddress.Value.ToString();
			parametersStatus.Add(_viewModel.SlaveAddress.StatusMessage);
			backColor.Add(_viewModel.SlaveAddress.Status.ParameterStatusToBorderStatus());

			// All five lists are assigned together, so they share the same length and channel
			// indexing.
			_control.PoweronLevel = poweronLevel;
			_control.SystemFailureLevel = systemFailureLevel;
			_control.ChannelAddress = channelAddress;
			_control.PoweronLevelDoNothing = poweronLevelDoNothing;
			_control.SystemFailureLevelDoNothing = systemFailureLevelDoNothing;

			_control.ResumeEvents();
		}

		/// <summary>
		/// Handles the PropertyChanged event of the ViewModel fields and updates the view
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
		protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Changes that arrive before the control is created are ignored; the constructor's
			// PutValuesInView already covers the starting state.
			if (Created)
			{
				Threading.ExecuteAction(() => UpdateOnPropertyChanged(e), this);
			}
		}

		#endregion ViewBase

		#region Private methods

		/// <summary>
		/// Must stay in step with DisposeControls, which removes exactly these handlers.
		/// </summary>
		private void SubscribeEvents()
		{
			_control.NumberOfActiveChannelsChanged += NumberOfActiveChannelsChanged;
			_control.ControlProtocolChanged += ControlProtocolChanged;
			_control.ChangedFailureDetectionTimeout += ControlOnChangedFailureDetectionTimeout;
			_control.ChangedSlaveAddress += ControlOnChangedSlaveAddress;
			_control.PowerOnLevelSliderValueChanged += OnPowerOnLevelSliderValueChanged;
			_control.SystemFailureSliderValueChanged += OnSystemFailureSliderValueChanged;
			_control.ChannelAddressValueChanged += OnChannelAddressValueChanged;
		}

		/// <summary>
		/// Applies one changed view-model property to the control. SetUpdateState and the suspended
		/// control events bracket the update so the change does not echo back. Nothing happens, and
		/// no completion is signalled, when e or the control is null. Otherwise
		/// InvokeViewUpdateCompleted fires after every call, even when the property name matches
		/// none of the branches.
		/// </summary>
		private void UpdateOnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (e != null && _control != null)
			{
				SetUpdateState(true);
				_control.SuspentEvents();

				// Any of the six channel containers is routed to a single-channel update; the
				// other names each update one control property.
				if (e.PropertyName == FeatureSet.UART.ChannelOneSettings || e.PropertyName == FeatureSet.UART.ChannelTwoSettings || e.PropertyName == FeatureSet.UART.ChannelThreeSettings || e.PropertyName == FeatureSet.UART.ChannelFourSettings || e.PropertyName == FeatureSet.UART.ChannelFiveSettings || e.PropertyName == FeatureSet.UART.ChannelSixSettings)
				{
					PutChannelsUARTInControl(e.PropertyName);
				}
				else if (e.PropertyName == FeatureSet.UART.NumberOfActiveChannels)
				{
					_control.NumberOfActiveChannels = _viewModel.NumberOfActiveChannels.Value;
				}
				else if (e.PropertyName == FeatureSet.UART.ControlProtocol)
				{
					_control.ControlProtocol = _viewModel.ControlProtocol.Value;
				}
				else if (e.PropertyName == FeatureSet.UART.FailureDetectionTimeout)
				{
					_control.FailureDetectionTimeout = _viewModel.FailureDetectionTimeout.Value.ToString();
				}
				else if (e.PropertyName == FeatureSet.UART.SlaveAddress)
				{
					_control.SlaveAddress = _viewModel.SlaveAddress.Value.ToString();
				}

				_control.ResumeEvents();
				SetUpdateState(false);
				InvokeViewUpdateCompleted();
			}
		}

		/// <summary>
		/// Maps a channel property name to its fixed list index, from channel one at 0 to channel
		/// six at 5. It reads only Parameters[0] of that container and overwrites that index in the
		/// control's existing lists, so no list is replaced. A name that matches no channel changes
		/// nothing.
		/// </summary>
		private void PutChannelsUARTInControl(string value)
		{
			if (value == FeatureSet.UART.ChannelOneSettings)
			{
				int poweronLevel = _viewModel.ChannelOneSettings.Parameters[0].PoweronLevel.Value;
				int systemFailureLevel = _viewModel.ChannelOneSettings.Parameters[0].SystemFailureLevel.Value;
				int channelAddress = _viewModel.ChannelOneSettings.Parameters[0].ChannelAddress.Value;
				bool poweronLevelDoNothing = _viewModel.ChannelOneSettings.Parameters[0].PoweronLevelDoNothing.Value;
				bool systemFailureLevelDoNothing = _viewModel.ChannelOneSettings.Parameters[0].SystemFailureLevelDoNothing.Value;

				// The lists exist only after PutValuesInView has assigned them; until then the
				// write is skipped.
				if (_control.PoweronLevel != null && _control.SystemFailureLevel != null && _control.ChannelAddress != null)
				{
					_control.PoweronLevel[0] = poweronLevel;
					_control.SystemFailureLevel[0] = systemFailureLevel;
					_control.ChannelAddress[0] = channelAddress;
					_control.PoweronLevelDoNothing[0] = poweronLevelDoNothing;
					_control.SystemFailureLevelDoNothing[0] = systemFailureLevelDoNothing;
				}
			}
			else if (value == FeatureSet.UART.ChannelTwoSettings)
			{
				int poweronLevel = _viewModel.ChannelTwoSettings.Parameters[0].PoweronLevel.Value;
				int systemFailureLevel = _viewModel.ChannelTwoSettings.Parameters[0].SystemFailureLevel.Value;
				int channelAddress = _viewModel.ChannelTwoSettings.Parameters[0].ChannelAddress.Value;
				bool poweronLevelDoNothing = _viewModel.ChannelTwoSettings.Parameters[0].PoweronLevelDoNothing.Value;
				bool systemFailureLevelDoNothing = _viewModel.ChannelTwoSettings.Parameters[0].SystemFailureLevelDoNothing.Value;

				if (_control.PoweronLevel != null && _control.SystemFailureLevel != null && _control.ChannelAddress != null)
				{
					_control.PoweronLevel[1] = poweronLevel;
					_control.SystemFailureLevel[1] = systemFailureLevel;
					_control.ChannelAddress[1] = channelAddress;
					_control.PoweronLevelDoNothing[1] = poweronLevelDoNothing;
					_control.SystemFailureLevelDoNothing[1] = systemFailureLevelDoNothing;
				}
			}
			else if (value == FeatureSet.UART.ChannelThreeSettings)
			{
				int poweronLevel = _viewModel.ChannelThreeSettings.Parameters[0].PoweronLevel.Value;
				int systemFailureLevel = _viewModel.ChannelThreeSettings.Parameters[0].SystemFailureLevel.Value;
				int channelAddress = _viewModel.ChannelThreeSettings.Parameters[0].ChannelAddress.Value;
				bool poweronLevelDoNothing = _viewModel.ChannelThreeSettings.Parameters[0].PoweronLevelDoNothing.Value;
				bool systemFailureLevelDoNothing = _viewModel.ChannelThreeSettings.Parameters[0].SystemFailureLevelDoNothing.Value;

				if (_control.PoweronLevel != null && _control.SystemFailureLevel != null && _control.ChannelAddress != null)
				{
					_control.PoweronLevel[2] = poweronLevel;
					_control.SystemFailureLevel[2] = systemFailureLevel;
					_control.ChannelAddress[2] = channelAddress;
					_control.PoweronLevelDoNothing[2] = poweronLevelDoNothing;
					_control.SystemFailureLevelDoNothing[2] = systemFailureLevelDoNothing;
				}
			}
			else if (value == FeatureSet.UART.ChannelFourSettings)
			{
				int poweronLevel = _viewModel.ChannelFourSettings.Parameters[0].PoweronLevel.Value;
				int systemFailureLevel = _viewModel.ChannelFourSettings.Parameters[0].SystemFailureLevel.Value;
				int channelAddress = _viewModel.ChannelFourSettings.Parameters[0].ChannelAddress.Value;
				bool poweronLevelDoNothing = _viewModel.ChannelFourSettings.Parameters[0].PoweronLevelDoNothing.Value;
				bool systemFailureLevelDoNothing = _viewModel.ChannelFourSettings.Parameters[0].SystemFailureLevelDoNothing.Value;

				if (_control.PoweronLevel != null && _control.SystemFailureLevel != null && _control.ChannelAddress != null)
				{
					_control.PoweronLevel[3] = poweronLevel;
					_control.SystemFailureLevel[3] = systemFailureLevel;
					_control.ChannelAddress[3] = channelAddress;
					_control.PoweronLevelDoNothing[3] = poweronLevelDoNothing;
					_control.SystemFailureLevelDoNothing[3] = systemFailureLevelDoNothing;
				}
			}
			else if (value == FeatureSet.UART.ChannelFiveSettings)
			{
				int poweronLevel = _viewModel.ChannelFiveSettings.Parameters[0].PoweronLevel.Value;
				int systemFailureLevel = _viewModel.ChannelFiveSettings.Parameters[0].SystemFailureLevel.Value;
				int channelAddress = _viewModel.ChannelFiveSettings.Parameters[0].ChannelAddress.Value;
				bool poweronLevelDoNothing = _viewModel.ChannelFiveSettings.Parameters[0].PoweronLevelDoNothing.Value;
				bool systemFailureLevelDoNothing = _viewModel.ChannelFiveSettings.Parameters[0].SystemFailureLevelDoNothing.Value;

				if (_control.PoweronLevel != null && _control.SystemFailureLevel != null && _control.ChannelAddress != null)
				{
					_control.PoweronLevel[4] = poweronLevel;
					_control.SystemFailureLevel[4] = systemFailureLevel;
					_control.ChannelAddress[4] = channelAddress;
					_control.PoweronLevelDoNothing[4] = poweronLevelDoNothing;
					_control.SystemFailureLevelDoNothing[4] = systemFailureLevelDoNothing;
				}
			}
			else if (value == FeatureSet.UART.ChannelSixSettings)
			{
				int poweronLevel = _viewModel.ChannelSixSettings.Parameters[0].PoweronLevel.Value;
				int systemFailureLevel = _viewModel.ChannelSixSettings.Parameters[0].SystemFailureLevel.Value;
				int channelAddress = _viewModel.ChannelSixSettings.Parameters[0].ChannelAddress.Value;
				bool poweronLevelDoNothing = _viewModel.ChannelSixSettings.Parameters[0].PoweronLevelDoNothing.Value;
				bool systemFailureLevelDoNothing = _viewModel.ChannelSixSettings.Parameters[0].SystemFailureLevelDoNothing.Value;

				if (_control.PoweronLevel != null && _control.SystemFailureLevel != null && _control.ChannelAddress != null)
				{
					_control.PoweronLevel[5] = poweronLevel;
					_control.SystemFailureLevel[5] = systemFailureLevel;
					_control.ChannelAddress[5] = channelAddress;
					_control.PoweronLevelDoNothing[5] = poweronLevelDoNothing;
					_control.SystemFailureLevelDoNothing[5] = systemFailureLevelDoNothing;
				}
			}
		}

		/// <summary>
		/// Evaluated once during construction; the control's editing permission is not refreshed
		/// later.
		/// </summary>
		private void InitializePrivileges()
		{
			if (_control == null)
			{
				return;
			}

			// Editing is enabled only when the adapter grants configuration-modify on the UART
			// feature.
			_control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.UART, FeatureOperation.ConfigurationModify);
		}

		/// <summary>
		/// Copies the control's active-channel count into the view model as-is; the control's own
		/// MinNumberOfChannels and MaxNumberOfChannels are set from the view model.
		/// </summary>
		private void NumberOfActiveChannelsChanged(object sender, EventArgs e)
		{
			_viewModel.NumberOfActiveChannels.Value = _control.NumberOfActiveChannels;
		}

		private void ControlProtocolChanged(object sender, EventArgs e)
		{
			_viewModel.ControlProtocol.Value = _control.ControlProtocol;
		}

		private void ControlOnChangedFailureDetectionTimeout(object sender, EventArgs e)
		{
			// Example: a cleared timeout field yields null or an empty string, and the view model
			// receives "0".
			var value = !string.IsNullOrEmpty(_control.FailureDetectionTimeout) ? _control.FailureDetectionTimeout : MIN_VALUE;
			_viewModel.FailureDetectionTimeout.Value = value;
		}

		/// <summary>
		/// Same rule as the timeout handler: empty or null text becomes MIN_VALUE before it is
		/// assigned.
		/// </summary>
		private void ControlOnChangedSlaveAddress(object sender, EventArgs e)
		{
			var value = !string.IsNullOrEmpty(_control.SlaveAddress) ? _control.SlaveAddress : MIN_VALUE;
			_viewModel.SlaveAddress.Value = value;
		}

		/// <summary>
		/// Rewrites the power-on level and flag of every channel up to MaxNumberOfChannels, not
		/// only the slider that moved, with view-model events suspended for the whole loop.
		/// MaxNumberOfChannels must not exceed six, the length of GetParameters, and the control
		/// lists must hold that many entries. Otherwise indexing throws. Example: channel three
		/// flagged do-nothing with a slider value of 80 stores 255 and true.
		/// </summary>
		private void OnPowerOnLevelSliderValueChanged(object sender, EventArgs eventArgs)
		{
			_viewModel.SuspendEvents();
			var parameters = GetParameters();
			for (int i = 0; i < _viewModel.MaxNumberOfChannels; i++)
			{
				// The level is assigned before its flag, and both come from the same index i of
				// the control's lists.
				parameters[i].Parameters[0].PoweronLevel.Value = _control.PoweronLevelDoNothing[i] ? MASK_VALUE : _control.PoweronLevel[i];
				parameters[i].Parameters[0].PoweronLevelDoNothing.Value = _control.PoweronLevelDoNothing[i];
			}
			_viewModel.ResumeEvents();
		}
		
		/// <summary>
		/// Mirrors the power-on handler for the system-failure level and flag, with the same
		/// channel-count precondition and MASK_VALUE substitution.
		/// </summary>
		private void OnSystemFailureSliderValueChanged(object sender, EventArgs eventArgs)
		{
			_viewModel.SuspendEvents();
			var parameters = GetParameters();
			for (int i = 0; i < _viewModel.MaxNumberOfChannels; i++)
			{
				parameters[i].Parameters[0].SystemFailureLevel.Value = _control.SystemFailureLevelDoNothing[i] ? MASK_VALUE : _control.SystemFailureLevel[i];
				parameters[i].Parameters[0].SystemFailureLevelDoNothing.Value = _control.SystemFailureLevelDoNothing[i];
			}
			_viewModel.ResumeEvents();
		}

		/// <summary>
		/// Writes every channel's address from the control's list by index. Unlike the two slider
		/// handlers, it does not suspend view-model events around the loop.
		/// </summary>
		private void OnChannelAddressValueChanged(object sender, EventArgs eventArgs)
		{
			var parameters = GetParameters();
			for (int i = 0; i < _viewModel.MaxNumberOfChannels; i++)
			{
				parameters[i].Parameters[0].ChannelAddress.Value = _control.ChannelAddress[i];
			}
		}

		/// <summary>
		/// Returns a new list in the fixed order channel one to six, so index i lines up with index
		/// i in the control's lists. Only the list is new; its entries are the view model's own
		/// containers, so writing through them changes the view model.
		/// </summary>
		private List<ContainerParameter<UARTViewModelData.UARTChannels>> GetParameters()
		{
			List<ContainerParameter<UARTViewModelData.UARTChannels>> parameters = new List<ContainerParameter<UARTViewModelData.UARTChannels>>
			{
				_viewModel.ChannelOneSettings,
				_viewModel.ChannelTwoSettings,
				_viewModel.ChannelThreeSettings,
				_viewModel.ChannelFourSettings,
				_viewModel.ChannelFiveSettings,
				_viewModel.ChannelSixSettings
			};

			return parameters;
		}

		#endregion Private methods

		#region InitializeComponent

		/// <summary>
		/// Function is responsible to auto initialized the member variables.
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();
			//
			// UARTView
			//
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			AutoScroll = true;
			Margin = new Padding(0);
			Name = "UARTView";
			Size = new Size(70, 70);
			ResumeLayout(false);
		}

		#endregion InitializeComponent
	}
}
