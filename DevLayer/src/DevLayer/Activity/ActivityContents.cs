using System;
using System.Collections.Generic;
using ActivitiesInterface;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;

namespace DevLayer.Activity
{
    /// <summary>
    /// Data shared between the workflow and the activities that wait for a device.
    /// </summary>
    public interface IWaitForDeviceActivityBaseContent : IActivityContent
    {
        ICommunicationManager CommunicationManager { get; set; }
        CommType CommunicationType { get; set; }

        void SetCurrentStep(string step);
    }

    /// <summary>
    /// Data shared between the workflow and the activities that start and end the communication
    /// with a device.
    /// </summary>
    public interface IInitializeFinalizeCommunicationActivityContent : IActivityContent
    {
        ICommunicationManager CommunicationManager { get; set; }
        CommType CommunicationType { get; set; }
        IDevice WriteDevice { get; set; }
        ExitCode LastExitCode { get; set; }
        Tuple<string, string> StepAndGuiMessage { get; set; }
        /// <summary>
        /// The memory banks the device reported as write protected.
        /// </summary>
        List<ushort> InvalidDirtyBitsMemoryBanks { get; set; }
        /// <summary>
        /// The identifiers of the devices whose communication ended successfully.
        /// </summary>
        List<string> UniqueDeviceIds { get; set; }
        /// <summary>
        /// How many devices of the batch are done.
        /// </summary>
        int BatchProgress { get; set; }

        void SetCurrentStep(string step);
    }

    /// <summary>
    /// Data shared between the workflow and the activity that finds and identifies the devices.
    /// </summary>
    public interface IIdentifyDeviceActivityContent : IActivityContent
    {
        ICommunicationManager CommunicationManager { get; set; }
        CommType CommunicationType { get; set; }
        IDeviceLayer DevLayer { get; set; }
        IDevice ReadDevice { get; set; }
        IDevice WriteDevice { get; set; }
        bool CommissionAll { get; set; }
        bool MultipleDeviceConfiguring { get; set; }
        /// <summary>
        /// The short address a single new device gets; null leaves the choice to the scan.
        /// </summary>
        byte? CommunicationAddress { get; set; }
        /// <summary>
        /// Null when every device is supported.
        /// </summary>
        SupportedDevicesCollection SupportedDevicesCollection { get; set; }
        /// <summary>
        /// The version of each device name that is not supported.
        /// </summary>
        Dictionary<string, string> UnsupportedDevices { get; set; }
        ExitCode LastExitCode { get; set; }
        Tuple<string, string> StepAndGuiMessage { get; set; }
        Tuple<string, string, object[]> StepAndGuiMessageParams { get; set; }

        void SetCurrentStep(string step);
    }

    /// <summary>
    /// Data shared between the workflow and the activities that set and reset the access level.
    /// </summary>
    public interface IAccessLevelActivityContent : IActivityContent
    {
        IDevice ReadDevice { get; set; }

        void SetCurrentStep(string step);
    }

    /// <summary>
    /// Data shared between the workflow and the activity that resets the short address.
    /// </summary>
    public interface IResetShortAddressActivityContent : IActivityContent
    {
        ICommunicationManager CommunicationManager { get; set; }
        IDevice ReadDevice { get; set; }
        bool CommissionAll { get; set; }
        ExitCode LastExitCode { get; set; }
        Tuple<string, string> StepAndGuiMessage { get; set; }

        void SetCurrentStep(string step);
    }

    /// <summary>
    /// Data shared between the workflow and the activity that logs the device properties.
    /// </summary>
    public interface ILogDevicePropertiesActivityContent : IActivityContent
    {
        ICommunicationManager CommunicationManager { get; set; }
        IDeviceLayer DevLayer { get; set; }
        /// <summary>
        /// True logs what identification found without reading the node properties.
        /// </summary>
        bool IdentifyOnly { get; set; }

        void SetCurrentStep(string step);
    }

    /// <summary>
    /// Data shared between the workflow and the activity that checks that the devices are alike.
    /// </summary>
    public interface IIdenticalDeviceComparisonActivityContent : IActivityContent
    {
        IDeviceLayer DevLayer { get; set; }
        bool CommissionAll { get; set; }
        bool MultipleDeviceConfiguring { get; set; }
        bool WriteAndVerify { get; set; }
        ExitCode LastExitCode { get; set; }
        Tuple<string, string> StepAndGuiMessage { get; set; }

        void SetCurrentStep(string step);
    }

    /// <summary>
    /// Data shared between the workflow and the activity that checks that a device answers.
    /// </summary>
    public interface ICheckIfDevicePresentActivityContent : IActivityContent
    {
        ICommunicationManager CommunicationManager { get; set; }
        ExitCode LastExitCode { get; set; }
        Tuple<string, string> StepAndGuiMessage { get; set; }

        void SetCurrentStep(string step);
    }
}
