/*
 * Logs a readable block of properties for each physical device. Unless only identification is
 * requested, it first reads the node properties of every device through a proxy, so logging sees
 * the refreshed values. It then writes one line per property for each device whose node info is a
 * NodeInfo, and always finishes successfully.
 */
using System;
using ActivitiesInterface;
using CommLayer.InterfaceProxy;
using DeviceLayerInterface;
using NetworkLayout;
using Languages;
using Languages.Resources;

namespace DevLayer.Activity
{
	public class LogDevicePropertiesActivity : ActivitiesInterface.Activity
	{
		private readonly ILogDevicePropertiesActivityContent _activityContent;

		public LogDevicePropertiesActivity(ILogDevicePropertiesActivityContent activityContent, bool waitForUserInput) : base(activityContent, waitForUserInput)
		{
			_activityContent = activityContent;
		}

		public override string Name
		{
			get { return Strings.ResourceText14; }
		}

		protected override void ResetActivity()
		{
			// Reset points the current step at device detail gathering rather than a neutral step.
			_activityContent.SetCurrentStep(Enum.GetName(typeof(LogDevicePropertiesActivityStep), LogDevicePropertiesActivityStep.GetDevicesDetails));
		}

		protected override void RunActivity()
		{
			//refresh DevLayer with device information
			var devices = _activityContent.DevLayer.GetPhysicalDevices();
			// With IdentifyOnly set, nothing is re-read and the logged values are whatever the
			// devices already hold.
			if (!_activityContent.IdentifyOnly)
			{
				var nodePropertiesProxy = new NodePropertiesProxy(_activityContent.CommunicationManager);
				foreach (var device in devices)
				{
					nodePropertiesProxy.ReadNodeProperties(device.Node);
				}
			}

			//produce human readable table
			foreach (var device in devices)
			{
				// Logging runs in a separate loop, after every device has been read.
				LogDeviceInformation(device);
			}

			InvokeDone(new SuccessPurpose());
		}

		private void LogDeviceInformation(IDevice device)
		{
			//if device is not mapped return, to avoid empty tables
			if (!(device.Node.NodeInfo is NodeInfo nodeInfo))
			{
				// Devices whose node info is not a NodeInfo produce no lines at all.
				return;
			}

			InvokeLoggableEvent(Strings.DeviceDetails + device.Node.NodeInfo.GetDisplayableDeviceIdentifier());
			InvokeLoggableEvent(Strings.TwelveNC + device.TwelveNC);
			InvokeLoggableEvent(Strings.Version + device.Version);
			InvokeLoggableEvent(Strings.DisplayName + device.DisplayName);
			// ResourceText20 stands in when the firmware revision is null.
			InvokeLoggableEvent(Strings.FirmwareRevision + (nodeInfo.FirmwareRevision?.ToString() ?? Strings.ResourceText20));
			// The same fallback text is used when the release level is null or empty.
			InvokeLoggableEvent(Strings.FirmwareReleaseLevel + (String.IsNullOrEmpty(nodeInfo.FirmwareReleaseLevel) ? Strings.ResourceText20 : nodeInfo.FirmwareReleaseLevel));
			InvokeLoggableEvent(Strings.HardwareVersion + nodeInfo.GetDisplayableHardwareVersion());
		}
	}
}
