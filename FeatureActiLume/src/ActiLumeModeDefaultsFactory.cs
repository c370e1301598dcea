/*
 * Picks mode defaults for a device type and a firmware version string, in the same steps as the
 * general and scene factories: parse the version, test the type name, then choose a set.
 */
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;

internal class ActiLumeModeDefaultsFactory : DaliZentevikDeviceMatcher
{
    internal static IActiLumeModeDeviceSpecificDefaults GetDefaults(string typeName, string firmwareVersion)
    {
        VersionParser.ParseVersion(firmwareVersion, out int firmwareVersionMajor, out int firmwareVersionMinor);

        if (IsDaliZentevikDevice(typeName))
        {
            return GetDaliZentevikDefaults(
                firmwareVersionMajor: firmwareVersionMajor,
                firmwareVersionMinor: firmwareVersionMinor);
        }

        // A type other than "DaliZentevik" also receives the 1.0 mode defaults.
        return new ActiLumeModeDaliZentevikDefaults_1_0();
    }

    private static IActiLumeModeDeviceSpecificDefaults GetDaliZentevikDefaults(
        int firmwareVersionMajor, int firmwareVersionMinor)
    {
        // Each branch returns a new 1.0 mode set, so firmware 1.x and firmware 3.x get the same
        // values.
        if (firmwareVersionMajor == 1)
        {
            return new ActiLumeModeDaliZentevikDefaults_1_0();
        }

        return new ActiLumeModeDaliZentevikDefaults_1_0();
    }
}
