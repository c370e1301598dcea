/*
 * Scans the bus by short address, sorts the scan result into addresses held by one device and
 * addresses shared by several, and asks the user whether to commission when duplicates or
 * uncommissioned devices turn up. It then initializes and identifies the chosen addresses on the
 * network node. Each asynchronous proxy call has its handlers attached just before it starts, and
 * the matching completion handler detaches them. _state decides which proxy receives a user abort.
 * _discoveredUniqueShortAddresses carries the scan's unique addresses forward so they can be
 * merged into the commissioning result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DevLayer;
using MultiOne;
using MultiOne.UserActions;
using NetworkLayout;
using Utility;

internal partial class DaliCommissionController : InitializationScreen
{
	/// <summary>
	/// State starts as Inactive, so an abort at this point touches neither proxy and only disables
	/// the abort button.
	/// </summary>
	internal DaliCommissionController(NetworkNode networkNode, DaliDiscoverProxy daliDiscoverProxy, CommissionProxy commissionProxy, CommInitializationProxy commInitializationProxy, DeviceLayer deviceLayer)
		: base(networkNode, deviceLayer, commInitializationProxy)
	{
		_networkNode = networkNode;
		_daliDiscoverProxy = daliDiscoverProxy;
		_commissionProxy = commissionProxy;
		_state = ControllerState.Inactive;
	}

	/// <summary>
	/// Both handlers are attached before the scan starts, and ScanByShortAddressDoneHandler
	/// detaches both of them.
	/// </summary>
	protected override void StartDiscovery()
	{
		_daliDiscoverProxy.ScanByShortAddressDone += ScanByShortAddressDoneHandler;
		_daliDiscoverProxy.DiscoverStatusEvent += ScanStatusEventHandler;
		_daliDiscoverProxy.ScanByShortAddress();
	}

	/// <summary>
	/// Waiting routes the abort to the scan proxy and Reading routes it to the commissioning proxy;
	/// identification does not change _state, and the abort button is disabled in every case.
	/// </summary>
	protected override void UserAbortHandling()
	{
		switch (_state)
		{
		case ControllerState.Waiting:
			_daliDiscoverProxy.AbortScan();
			break;
		case ControllerState.Reading:
			_commissionProxy.AbortCommissioning();
			break;
		}
		SetAbortButtonEnabled(false);
	}

	protected override string GetOperationTitle()
	{
		return UserActionsStrings.DFU_Title;
	}

	/// <summary>
	/// Waiting makes a user abort go to AbortScan; ShowDoneMessage is handed over as a callback,
	/// and the last argument shows the abort button only if the scan proxy supports it.
	/// </summary>
	protected override void PrepareDiscovery()
	{
		_state = ControllerState.Waiting;
		OnStateMessage(ShowDoneMessage, UserActionsStrings.DFU_ScanningMessage, UserActionsStrings.DI_WaitMessage, UserActionsStrings.DFU_ScanDone, _daliDiscoverProxy.AbortScanSupported());
	}

	/// <summary>
	/// Checks run in priority order: duplicates plus uncommissioned, then duplicates only, then
	/// uncommissioned only. For example, {3: One, 5: MoreThanOne, 7: One} with 2 uncommissioned
	/// gives unique [3, 7] and duplicates [5], so the three-way choice is shown.
	/// </summary>
	private void ScanByShortAddressDoneHandler(object sender, ScanByShortAddressEventArgs e)
	{
		_daliDiscoverProxy.ScanByShortAddressDone -= ScanByShortAddressDoneHandler;
		_daliDiscoverProxy.DiscoverStatusEvent -= ScanStatusEventHandler;

		if (e.Success)
		{
			// Kept in a field so CommissioningDoneHandler can add these addresses to the newly
			// commissioned ones.
			_discoveredUniqueShortAddresses = e.DiscoveredDevices.DevicesByShortAddress.Where(device => device.Value == NumberOfDevices.One).Select(device => device.Key).ToList();

			List<byte> duplicateShortAddresses = e.DiscoveredDevices.DevicesByShortAddress.Where(device => device.Value == NumberOfDevices.MoreThanOne).Select(device => device.Key).ToList();
			bool hasUncommissionedDevices = e.DiscoveredDevices.UncommissionedDevices > 0;
			if (duplicateShortAddresses.Any() && hasUncommissionedDevices)
			{
				HandleDuplicatesAndUncommissioned(duplicateShortAddresses, e.DiscoveredDevices);
				return;
			}

			if (duplicateShortAddresses.Any())
			{
				DuplicateShortAddressesDetected(duplicateShortAddresses, e.DiscoveredDevices);
				return;
			}

			if (hasUncommissionedDevices)
			{
				UncommissionedDevicesDetected(e.DiscoveredDevices);
				return;
			}

			// With no duplicates and nothing uncommissioned, only the single-device addresses are
			// identified and no commissioning runs.
			IdentifyDevices(e.DiscoveredDevices.DevicesByShortAddress.Where(device => device.Value == NumberOfDevices.One).Select(device => device.Key).ToList());
			return;
		}

		// A failed scan reports the error and ends the action without identifying anything.
		OperationFailed(UserActionsStrings.DFU_ScanFailedMessage, UserActionsStrings.DFU_ScanFailedInstruction);
		Event_EndAction();
	}

	private void DuplicateShortAddressesDetected(List<byte> duplicateShortAddresses, DiscoveredDevices allDiscoveredDevices)
	{
		// Yes commissions on the duplicate addresses. Any other answer identifies every address
		// whose NumberOfDevices value is above zero, with no commissioning.
		if (WarningDialogHandler(UserActionsStrings.DFU_DuplicateAddressDetectedMessage, UserActionsStrings.DFU_DuplicateAddressDetectedInstruction, MessageBoxButtons.YesNo) == DialogResult.Yes)
		{
			CommissionDevicesOnShortAddresses(duplicateShortAddresses);
			return;
		}

		List<byte> allDiscoveredDevicesAddress = allDiscoveredDevices.DevicesByShortAddress.Where(device => device.Value > 0).Select(device => device.Key).ToList();
		IdentifyDevices(allDiscoveredDevicesAddress);
	}

	private void UncommissionedDevicesDetected(DiscoveredDevices allDiscoveredDevices)
	{
		// Yes starts commissioning of the uncommissioned devices. Any other answer falls through
		// to identifying all addresses found by the scan.
		if (WarningDialogHandler(UserActionsStrings.DFU_UncommissionedDevicesDetectedMessage, UserActionsStrings.DFU_UncommissionedDevicesDetectedInstruction, MessageBoxButtons.YesNo) == DialogResult.Yes)
		{
			CommissionUncommissionedDevices();
			return;
		}

		List<byte> allDiscoveredDevicesAddress = allDiscoveredDevices.DevicesByShortAddress.Where(device => device.Value > 0).Select(device => device.Key).ToList();
		IdentifyDevices(allDiscoveredDevicesAddress);
	}

	private void HandleDuplicatesAndUncommissioned(List<byte> duplicateShortAddresses, DiscoveredDevices allDiscoveredDevices)
	{
		// The choice dialog runs through Threading.ExecuteAction with _discoverySectionControl. A
		// choice outside the three handled values throws ArgumentOutOfRangeException.
		Threading.ExecuteAction(delegate
		{
			switch (AskCommissioningChoice())
			{
			case CommissioningChoice.CommissionAll:
				CommissionDevicesOnShortAddresses(duplicateShortAddresses);
				break;
			case CommissioningChoice.CommissionUncommissioned:
				CommissionUncommissionedDevices();
				break;
			case CommissioningChoice.None:
			{
				List<byte> allDiscoveredDevicesAddress = allDiscoveredDevices.DevicesByShortAddress.Where(device => device.Value > 0).Select(device => device.Key).ToList();
				IdentifyDevices(allDiscoveredDevicesAddress);
				break;
			}
			default:
				throw new ArgumentOutOfRangeException();
			}
		}, _discoverySectionControl);
	}

	private void CommissionDevicesOnShortAddresses(List<byte> duplicateShortAddresses)
	{
		// Reading makes a later user abort call AbortCommissioning instead of AbortScan.
		_state = ControllerState.Reading;
		bool abortCommissioningSupported = _commissionProxy.AbortCommissioningSupported();
		OnStateMessage(UserActionsStrings.DI_Identifying, string.Empty, string.Empty, UserActionsStrings.DI_Done, string.Empty, abortCommissioningSupported);
		_commissionProxy.CommissioningDone += CommissioningDoneHandler;
		_commissionProxy.CommissioningStatusEvent += CommissioningStatusEventHandler;
		bool isCommissioningStarted = _commissionProxy.CommissionUncommissionedDevicesAndDevicesOnShortAddress(duplicateShortAddresses);
		// If commissioning never starts, its completion handler will not run, so the handlers are
		// detached here and the action ends as a failure.
		if (!isCommissioningStarted)
		{
			_commissionProxy.CommissioningDone -= CommissioningDoneHandler;
			_commissionProxy.CommissioningStatusEvent -= CommissioningStatusEventHandler;
			OperationFailed(UserActionsStrings.DI_IdentifyFailedMessage, UserActionsStrings.DI_IdentifyFailedDescription);
			Event_EndAction();
		}
	}

	private void CommissionUncommissionedDevices()
	{
		// Same sequence as CommissionDevicesOnShortAddresses, but no address list is passed to the
		// proxy.
		_state = ControllerState.Reading;
		bool abortCommissioningSupported = _commissionProxy.AbortCommissioningSupported();
		OnStateMessage(UserActionsStrings.DI_Identifying, string.Empty, string.Empty, UserActionsStrings.DI_Done, string.Empty, abortCommissioningSupported);
		_commissionProxy.CommissioningDone += CommissioningDoneHandler;
		_commissionProxy.CommissioningStatusEvent += CommissioningStatusEventHandler;
		bool isCommissioningStarted = _commissionProxy.CommissionUncommissionedDevices();
		if (!isCommissioningStarted)
		{
			_commissionProxy.CommissioningDone -= CommissioningDoneHandler;
			_commissionProxy.CommissioningStatusEvent -= CommissioningStatusEventHandler;
			OperationFailed(UserActionsStrings.DI_IdentifyFailedMessage, UserActionsStrings.DI_IdentifyFailedDescription);
			Event_EndAction();
		}
	}

	private void IdentifyDevices(List<byte> shortAddresses)
	{
		string numberOfDevicesString = string.Format(Strings.NumberOfDevicesToIdentify, shortAddresses.Count());
		OnStateMessage(UserActionsStrings.DI_IdentifyingDevices, string.Empty, string.Empty, string.Empty, numberOfDevicesString, _daliDiscoverProxy.AbortDeviceIdentificationSupported());
		// Each address maps to false, for example [3, 7] becomes {3: false, 7: false}.
		// ToDictionary throws on a repeated address, so the input list must have no duplicates.
		Dictionary<byte, bool> devicesToIdentify = shortAddresses.ToDictionary(address => address, address => false);
		// This one-shot handler detaches itself in DeviceInitDoneHandler, so repeated
		// identifications do not stack subscriptions.
		_daliDiscoverProxy.DeviceInitDone += DeviceInitDoneHandler;
		_daliDiscoverProxy.InitAndIdentifyDevices(devicesToIdentify, _networkNode);
	}

	private void DeviceInitDoneHandler(object sender, EventArgs e)
	{
		_daliDiscoverProxy.DeviceInitDone -= DeviceInitDoneHandler;
		CompleteDiscovery();
	}

	private void CommissioningDoneHandler(object sender, CommissioningResultEventArgs e)
	{
		_commissionProxy.CommissioningDone -= CommissioningDoneHandler;
		_commissionProxy.CommissioningStatusEvent -= CommissioningStatusEventHandler;
		// On success the commissioned list is extended in place with the scan's unique addresses.
		// For example, [5, 9] plus [3, 7, 5] gives [5, 9, 3, 7, 5], and Distinct reduces it to [5,
		// 9, 3, 7] before identification.
		if (e.ResultStatus == CommissioningStatus.Success)
		{
			List<byte> commissionedDevices = e.CommissionedDevices;
			commissionedDevices.AddRange(_discoveredUniqueShortAddresses);
			IdentifyDevices(commissionedDevices.Distinct().ToList());
			return;
		}

		if (e.ResultStatus == CommissioningStatus.Failed)
		{
			OperationFailed(UserActionsStrings.DI_IdentifyFailedMessage, UserActionsStrings.DI_IdentifyFailedDescription);
			Event_EndAction();
			return;
		}

		// An aborted run completes discovery without identifying anything. Any other status leaves
		// the action as it is.
		if (e.ResultStatus == CommissioningStatus.Aborted)
		{
			CompleteDiscovery();
		}
	}

	private void ScanStatusEventHandler(object sender, DiscoverStatusEventArgs e)
	{
		// Scan progress shows the proxy's status text together with the running count of devices
		// found.
		string numberOfDevicesString = string.Format(Strings.NumberOfDevicesFound, e.NumberOfDevicesFound);
		OnUpdateMessage(e.StatusMessage, numberOfDevicesString);
	}

	private void CommissioningStatusEventHandler(object sender, DiscoverStatusEventArgs e)
	{
		// Uses the same event-args type as the scan, but the count is shown as devices
		// commissioned.
		string numberOfDevicesString = string.Format(Strings.NumberOfDevicesCommissioned, e.NumberOfDevicesFound);
		OnUpdateMessage(e.StatusMessage, numberOfDevicesString);
	}

	/// <summary>
	/// Passed to OnStateMessage in PrepareDiscovery as the callback that shows the done text.
	/// </summary>
	private void ShowDoneMessage()
	{
		OnUpdateMessage(UserActionsStrings.DI_Done);
	}
}
