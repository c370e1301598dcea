/*
 * Picks the general device-specific defaults for a device type and a firmware version string. The
 * version is split into major and minor numbers, and the type name goes through the inherited
 * exact-match test. Every path ends by returning a new 1.0 defaults instance, whether or not the
 * type is DaliZentevik and whatever the firmware.
 */
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeDefaults;

internal class ActiLumeGeneralDefaultsFactory : DaliZentevikDeviceMatcher
{
    internal static IActiLumeGeneralDeviceSpecificDefaults GetDefaults(string typeName, string firmwareVersion)
    {
        VersionParser.ParseVersion(firmwareVersion, out int firmwareVersionMajor, out int firmwareVersionMinor);

        if (IsDaliZentevikDevice(typeName))
        {
            return GetDaliZentevikDefaults(
                firmwareVersionMajor: firmwareVersionMajor,
                firmwareVersionMinor: firmwareVersionMinor);
        }

        // A type other than "DaliZentevik" also gets the 1.0 general defaults.
        return new ActiLumeGeneralDaliZentevikDefaults_1_0();
    }

    private static IActiLumeGeneralDeviceSpecificDefaults GetDaliZentevikDefaults(
        int firmwareVersionMajor, int firmwareVersionMinor)
    {
        // Major 1 and any other major both give the 1.0 set.
        if (firmwareVersionMajor == 1)
        {
            return new ActiLumeGeneralDaliZentevikDefaults_1_0();
        }

        return new ActiLumeGeneralDaliZentevikDefaults_1_0();
    }
}
