/*
 * Chooses scene defaults for a device type and a firmware version string. The version is parsed
 * into major and minor parts. A DaliZentevik type goes to the version branch, and any other type
 * takes the 1.0 set directly.
 */
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeDefaults;

internal class ActiLumeSceneDefaultsFactory : DaliZentevikDeviceMatcher
{
    internal static IActiLumeSceneDeviceSpecificDefaults GetDefaults(string typeName, string firmwareVersion)
    {
        VersionParser.ParseVersion(firmwareVersion, out int firmwareVersionMajor, out int firmwareVersionMinor);

        if (IsDaliZentevikDevice(typeName))
        {
            return GetDaliZentevikDefaults(
                firmwareVersionMajor: firmwareVersionMajor,
                firmwareVersionMinor: firmwareVersionMinor);
        }

        // A type other than "DaliZentevik" also gets the 1.0 scene defaults.
        return new ActiLumeSceneDaliZentevikDefaults_1_0();
    }

    private static IActiLumeSceneDeviceSpecificDefaults GetDaliZentevikDefaults(
        int firmwareVersionMajor, int firmwareVersionMinor)
    {
        // Major 1 returns the 1.0 set, and so does every other major, for example 2.5.
        if (firmwareVersionMajor == 1)
        {
            return new ActiLumeSceneDaliZentevikDefaults_1_0();
        }

        return new ActiLumeSceneDaliZentevikDefaults_1_0();
    }
}
