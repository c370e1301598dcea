/*
 * Translates ZigbeeIoLib error codes and device-type enums, plus NetworkLayout device types, into
 * this module's Result, DeviceCategory and ZigbeeDeviceInfo values. The three ToDeviceInfo
 * overloads share one name, and the compiler picks one by the enum type of the receiver. Two of
 * them reject unmapped values with an exception, while the NetworkLayout overload falls back to a
 * default category.
 */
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
        /// Result.Failed and the specific code is lost.
        /// </summary>
        internal static Result ToCommunicationResult(this ZigbeeIoLib.Error err)
        {
            return err == ZigbeeIoLib.Error.None ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Maps the library's node role one-to-one onto DeviceCategory, with DEVICETYPE_NONE
        /// becoming Sink rather than an error.
        /// </summary>
        internal static DeviceCategory ToDeviceInfo(this ZigbeeIoLib.ZigBeeNode.DeviceType type)
        {
            switch(type)
            {
                case ZigbeeIoLib.ZigBeeNode.DeviceType.DEVICETYPE_COORDINATOR:
                    return DeviceCategory.Coordinator;
                case ZigbeeIoLib.ZigBeeNode.DeviceType.DEVICETYPE_ENDDEVICE:
                    return DeviceCategory.EndDevice;
                case ZigbeeIoLib.ZigBeeNode.DeviceType.DEVICETYPE_ROUTER:
                    return DeviceCategory.Router;
                case ZigbeeIoLib.ZigBeeNode.DeviceType.DEVICETYPE_NONE:
                    return DeviceCategory.Sink;
                default:
                    // Reached by any value outside the four named members, such as an integer cast
                    // to the enum, so callers must expect ArgumentException.
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Returns a ZigbeeDeviceInfo, not a DeviceCategory, mapping each of the six named library
        /// device kinds to the member of the same name.
        /// </summary>
        internal static ZigbeeDeviceInfo ToDeviceInfo(this ZigbeeIoLib.DeviceInfoData.DeviceType type)
        {
            switch(type)
            {
                case ZigbeeIoLib.DeviceInfoData.DeviceType.DeviceType_Actuator:
                    return ZigbeeDeviceInfo.Actuator;
                case ZigbeeIoLib.DeviceInfoData.DeviceType.DeviceType_ActiLume:
                    return ZigbeeDeviceInfo.ActiLume;
                case ZigbeeIoLib.DeviceInfoData.DeviceType.DeviceType_CombiSensor:
                    return ZigbeeDeviceInfo.CombiSensor;
                case ZigbeeIoLib.DeviceInfoData.DeviceType.DeviceType_OccupancySensor:
                    return ZigbeeDeviceInfo.OccupancySensor;
                case ZigbeeIoLib.DeviceInfoData.DeviceType.DeviceType_Remote:
                    return ZigbeeDeviceInfo.Remote;
                case ZigbeeIoLib.DeviceInfoData.DeviceType.DeviceType_Unknown:
                    return ZigbeeDeviceInfo.Unknown;
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Maps by layout role rather than by name: Switch becomes Router, MultiSwitch becomes Sink
        /// and Lighting becomes EndDevice.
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
                    // Any other value, including ones added to the enum later, silently becomes
                    // Coordinator instead of throwing.
                    return DeviceCategory.Coordinator;
            }
        }
    }
}
