/*
 * Picks the wired general defaults from a type name and firmware version string. The version is
 * parsed first, then the base factory's type-name check picks the branch, and every path yields
 * the Zentevik 2.0 set.
 */
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults;

class WiredDefaultsSelector : ActiLumeWiredDefaultsFactory
{
    internal static IActiLumeWiredGeneralDeviceSpecificDefaults SelectWiredDefaults(string typeName, string firmwareVersion)

    {
        VersionParser.ParseVersion(firmwareVersion, out var firmwareVersionMajor, out var firmwareVersionMinor);
        if(IsDaliZentevikDevice(typeName)) return GetActiLumeWiredGeneralDaliZentevikDefaults(firmwareVersionMajor, firmwareVersionMinor);
        // Type names that don't match also receive the Zentevik 2.0 set, so this method never
        // returns null.
        return new ActiLumeWiredGeneralDaliZentevikDefaults_2_0();
    }

    private static IActiLumeWiredGeneralDeviceSpecificDefaults GetActiLumeWiredGeneralDaliZentevikDefaults(int firmwareVersionMajor, int firmwareVersionMinor)

    {
        // Major 4 and any other major return the same 2.0 defaults, so the firmware version does
        // not change the result.
        switch(firmwareVersionMajor)
        {
            case 4: return new ActiLumeWiredGeneralDaliZentevikDefaults_2_0();
            default: return new ActiLumeWiredGeneralDaliZentevikDefaults_2_0();
        }
    }
}
