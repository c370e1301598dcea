/*
 * Forwards commissioning requests from a client to whichever communication handler is current,
 * running each long operation on a background thread and re-raising the handler's events with this
 * proxy as sender. A start method subscribes to the handler's status and completion events,
 * launches the work and returns at once. The completion callback removes those subscriptions, so
 * they last only for one run. When the current handler does not support commissioning, start and
 * abort calls return false, and device initialization reports completion immediately.
 */
using System.Collections.Generic;
using NetworkLayout;
using System;

using Utility;
using CommLayerInterface;

namespace CommLayer.InterfaceProxy
{
	//Proxy class to separate client interface and actual communication implementation
	public class CommissionProxy
	{
		readonly ICommissioning _commissioning;
#pragma warning disable 0067
		public event EventHandler<CommissioningResultEventArgs> CommissioningDone;
		public event EventHandler<DiscoverStatusEventArgs> CommissioningStatusEvent;
		public event EventHandler DeviceInitDone;
#pragma warning restore 0067
		public CommissionProxy(ICommunicationManager commManager)
		{
			// The "as" cast yields null when the current handler does not implement
			// ICommissioning, and every method below checks for that.
			_commissioning = commManager.GetCommunicationHandler(commManager.CurrentCommType) as ICommissioning;
		}

		public bool CommissionSingleDevice()
		{
			if (_commissioning == null)
			    return false;

			_commissioning.CommissioningStatusEvent += OnCommissioningStatus;
			_commissioning.CommissioningDone += OnCommissioningDone;

			// True means the job was started, not that it succeeded; the result arrives later
			// through CommissioningDone.
			Threading.ThreadedExecution(() => _commissioning.CommissionSingleDevice(), "CommissionSingleDevice");
			return true;
		}

		public bool CommissionAllDevices()
		{
			if (_commissioning == null)
			    return false;

			_commissioning.CommissioningStatusEvent += OnCommissioningStatus;
			_commissioning.CommissioningDone += OnCommissioningDone;
			Threading.ThreadedExecution(() => _commissioning.CommissionAllDevices(), "CommissionAllDevices");
			return true;
		}

		public bool CommissionUncommissionedDevices()
		{
			if (_commissioning == null)
			    return false;

			_commissioning.CommissioningStatusEvent += OnCommissioningStatus;
			_commissioning.CommissioningDone += OnCommissioningDone;
			Threading.ThreadedExecution(() => _commissioning.CommissionUncommissionedDevices(), "CommissionUncommissionedDevices");
			return true;
		}

		public bool CommissionUncommissionedDevicesAndDevicesOnShortAddress(List<byte> shortAddresses)
		{
			if (_commissioning == null)
			    return false;

			_commissioning.CommissioningStatusEvent += OnCommissioningStatus;
			_commissioning.CommissioningDone += OnCommissioningDone;
			Threading.ThreadedExecution(() => _commissioning.CommissionUncommissionedDevicesAndDevicesOnShortAddress(shortAddresses), "CommissionAdditionalDevicesOnShortAddress");
			return true;
		}

		//For devices that need to be initialized and identified
		public void InitAndIdentifyDevices(Dictionary<byte, bool> devices, NetworkNode node)
		{
			if (_commissioning == null)
			{
				// Raises completion synchronously, so a caller waiting for DeviceInitDone is still
				// released when nothing can run.
				OnDeviceInitDone();
				return;
			}

			_commissioning.DeviceInitDone += OnDeviceInitDone;
			Threading.ThreadedExecution(() => _commissioning.InitAndIdentifyDevices(devices, node), "InitAndIdentifyDevices");
		}
		
		public bool AbortCommissioning()
		{
			if (_commissioning == null)
			    return false;

			_commissioning.AbortCommissioning();
			return true;
		}
		public bool AbortCommissioningSupported()
		{
			return _commissioning != null && _commissioning.AbortCommissioningSupported();
		}

		public bool AbortDeviceIdentificationSupported()
		{
			// Always false, whatever handler is in use.
			return false;
		}

		void OnCommissioningDone(object sender, CommissioningResultEventArgs e)
		{
			// Unsubscribing both handlers here ends the subscription made by the start method, so
			// a later start does not receive events twice.
			_commissioning.CommissioningDone -= OnCommissioningDone;
			_commissioning.CommissioningStatusEvent -= OnCommissioningStatus;

			// The handler is copied to a local first, so a subscriber leaving between the null
			// check and the call cannot make it null.
			var handler = CommissioningDone;
			if (handler == null)
				return;

			handler(this, e);
		}

		void OnCommissioningStatus(object sender, DiscoverStatusEventArgs e)
		{
			var handler = CommissioningStatusEvent;
			if (handler == null)
				return;

			handler(this, e);
		}

		void OnDeviceInitDone(object sender, EventArgs e)
		{
			// Subscribed only for one InitAndIdentifyDevices run, so it is removed before the
			// event is forwarded.
			_commissioning.DeviceInitDone -= OnDeviceInitDone;
			OnDeviceInitDone();
		}

		void OnDeviceInitDone()
		{
			var handler = DeviceInitDone;
			if (handler == null)
				return;

			handler(this, new EventArgs());
		}
	}
}
