using System;
using ZigbeeIoLib;

internal static class DongleResetStrategyFactory {
    private const string FACTORY_NEW_DONGLE_FW_VERSION = "4.0.21";

    internal static DeviceBase Create(string version, IDeviceProperties deviceProperties) {
        // An empty version or one starting with "2." gets the factory-reset handling; a null
        // version throws here.
        if (string.Empty.Equals(version) || version.StartsWith("2.")) {
            return new DongleFactoryReset();
        }

        // Every other version, including ones at or above the constant above, gets
        // WrappingDeviceConfiguration.
        return new WrappingDeviceConfiguration(deviceProperties);
    }
}
