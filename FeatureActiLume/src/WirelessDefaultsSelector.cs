/*
 * Chooses wireless mode defaults by testing the type code against three keys in turn, then passing
 * the parsed firmware version to a per-family method. A code matching more than one key takes the
 * first matching branch.
 */
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWirelessDefaults;

class WirelessDefaultsSelector : StringMatchHelper
{
    internal static IActiLumeWirelessModeDeviceSpecificDefaults SelectWirelessDefaults(string llc, string firmwareVersion)

    {
        // Major, minor and micro parts are all parsed here because the Zentevik and OEM branches
        // compare down to the micro number.
        VersionParser.ParseVersion(firmwareVersion, out var firmwareVersionMajor, out var firmwareVersionMinor, out var firmwareVersionMicro);
        if(IsPrimaryKeyMatch(llc)) return GetActiLumeWirelessModeDaliZentevikDefaults(firmwareVersionMajor, firmwareVersionMinor, firmwareVersionMicro);
        if(IsSecondaryKeyMatch(llc)) return GetActiLumeWirelessModeDaliOemDefaults(firmwareVersionMajor, firmwareVersionMinor, firmwareVersionMicro);
        if(IsTertiaryKeyMatch(llc)) return GetActiLumeWirelessModeOcc10VDefaults(firmwareVersionMajor, firmwareVersionMinor, firmwareVersionMicro);
        // An unmatched type code falls back to the Zentevik DALI 4.1.2 set rather than failing.
        return new ActiLumeWirelessModeDaliZentevikDefaults_4_1_2();
    }

    private static IActiLumeWirelessModeDeviceSpecificDefaults GetActiLumeWirelessModeOcc10VDefaults(int firmwareVersionMajor, int firmwareVersionMinor, int firmwareVersionMicro)

    {
        // Firmware 8.2.x and every other version both give the 1-10V 4.1.2 set. The inner break
        // falls through to the final return.
        switch(firmwareVersionMajor)
        {
            case 8:
                switch(firmwareVersionMinor)
                {
                    case 2:
                        return new ActiLumeWirelessModeOneToTenVZentevikDefaults_4_1_2();
                }

                break;
        }

        return new ActiLumeWirelessModeOneToTenVZentevikDefaults_4_1_2();
    }

    private static IActiLumeWirelessModeDeviceSpecificDefaults GetActiLumeWirelessModeDaliZentevikDefaults(int firmwareVersionMajor, int firmwareVersionMinor, int firmwareVersionMicro)

    {
        switch(firmwareVersionMajor)
        {
            case 8:
                // Inside case 8 the major test always holds, so only exactly 8.2.3 gets the 4.1.13
                // set; 8.2.4 or 8.3.3 fall to 4.1.2.
                if((firmwareVersionMajor == 8) && (firmwareVersionMinor == 2) && (firmwareVersionMicro == 3))
                    return new ActiLumeWirelessModeDaliZentevikDefaults_4_1_13();
                return new ActiLumeWirelessModeDaliZentevikDefaults_4_1_2();
        }

        return new ActiLumeWirelessModeDaliZentevikDefaults_4_1_2();
    }

    private static IActiLumeWirelessModeDeviceSpecificDefaults GetActiLumeWirelessModeDaliOemDefaults(int firmwareVersionMajor, int firmwareVersionMinor, int firmwareVersionMicro)

    {
        switch(firmwareVersionMajor)
        {
            case 8:
                // Micro 4 and 5 under 8.2 return at once. Other micros break out to the check
                // below, which yields the same OEM 4.1.2 set.
                switch(firmwareVersionMinor)
                {
                    case 2:
                        switch(firmwareVersionMicro)
                        {
                            case 4:
                                return new ActiLumeWirelessModeDaliOemDefaults_4_1_2();
                            case 5:
                                return new ActiLumeWirelessModeDaliOemDefaults_4_1_2();
                        }

                        break;
                }

                // Trace 8.2.1: the inner switch has no case 1, so it breaks, this test passes and
                // 4.1.2 is returned. 8.3.0 fails the test and gets the same set.
                if((firmwareVersionMajor == 8) && (firmwareVersionMinor == 2) && (firmwareVersionMicro <= 3))
                    return new ActiLumeWirelessModeDaliOemDefaults_4_1_2();
                return new ActiLumeWirelessModeDaliOemDefaults_4_1_2();
        }

        // Majors other than 8 skip the switch entirely and land here.
        return new ActiLumeWirelessModeDaliOemDefaults_4_1_2();
    }
}
