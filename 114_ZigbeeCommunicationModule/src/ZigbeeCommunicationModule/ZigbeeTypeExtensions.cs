using System;

namespace ZigbeeCommunicationModule
{
    /// <summary>
    /// Extension methods for ZigbeeIo types.
    /// </summary>
    internal static class ZigbeeTypeExtensions
    {
        /// <summary>
        /// Only Error.None counts as success, so every other library error code collapses to
        /// Result.FAIL and the specific code is lost.
        /// </summary>
        internal static Result ToCommunicationResult(this ZigbeeIoLib.Error err)
        {
            return err == ZigbeeIoLib.Error.None ? Result.SUCCESS : Result.FAIL;
        }

        /// <summary>
        /// Maps a node role one to one. Any value outside the four listed roles throws
        /// ArgumentException, so a role added to the library must also be added here.
        /// </summary>
        internal static DeviceCategory ToDeviceInfo(this ZigbeeIoLib.ZigBeeNode.DeviceType type)
        {
            switch(type)
            {
                case ZigbeeIoLib.ZigBeeNode.DeviceType.Coordinator:
                    return DeviceCategory.Coordinator;
                case ZigbeeIoLib.ZigBeeNode.DeviceType.EndDevice:
                    return DeviceCategory.EndDevice;
                case ZigbeeIoLib.ZigBeeNode.DeviceType.Router:
                    return DeviceCategory.Router;
                case ZigbeeIoLib.ZigBeeNode.DeviceType.Sink:
                    return DeviceCategory.Sink;
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Maps a reported device kind one to one. Any value outside the six listed kinds throws
        /// ArgumentException.
        /// </summary>
        internal static ZigbeeDeviceInfo ToDeviceInfo(this ZigbeeIoLib.DeviceInfoData.DeviceType type)
        {
            switch(type)
            {
                case ZigbeeIoLib.DeviceInfoData.DeviceType.Switch:
                    return ZigbeeDeviceInfo.Switch;
                case ZigbeeIoLib.DeviceInfoData.DeviceType.MultiSwitch:
                    return ZigbeeDeviceInfo.MultiSwitch;
                case ZigbeeIoLib.DeviceInfoData.DeviceType.Lighting:
                    return ZigbeeDeviceInfo.Lighting;
                case ZigbeeIoLib.DeviceInfoData.DeviceType.DimmableLighting:
                    return ZigbeeDeviceInfo.DimmableLighting;
                case ZigbeeIoLib.DeviceInfoData.DeviceType.Sensor:
                    return ZigbeeDeviceInfo.Sensor;
                case ZigbeeIoLib.DeviceInfoData.DeviceType.Other:
                    return ZigbeeDeviceInfo.Other;
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Maps a planned layout type to a node role, not a device kind. Switch becomes Router,
        /// MultiSwitch becomes Sink, Lighting becomes EndDevice, and every other value becomes
        /// Coordinator without throwing.
        /// </summary>
        internal static DeviceCategory ToDeviceInfo(this NetworkLayout.DeviceType type)
        {
            switch(type)
            {
                case NetworkLayout.DeviceType.Switch:
                    return DeviceCategory.Router;
                case NetworkLayout.DeviceType.MultiSwitch:
                    return DeviceCategory.Sink;
                case NetworkLayout.DeviceType.Lighting:
                    return DeviceCategory.EndDevice;
                default:
                    return DeviceCategory.Coordinator;
            }
        }
    }
}
