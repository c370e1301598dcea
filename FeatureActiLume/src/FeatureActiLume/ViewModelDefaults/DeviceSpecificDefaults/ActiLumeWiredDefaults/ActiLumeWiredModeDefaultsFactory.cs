namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults
{
    /// <summary>
    /// Class providing appropriate set of wired mode defaults depending on device and firmware versions.
    /// </summary>
    public class ActiLumeWiredModeDefaultsFactory : ActiLumeWiredDefaultsFactory
    {
        /// <summary>
        /// Factory method allowing to acquire defaults valid for device and firmware supplied.
        /// </summary>
        /// <param name="typeName">Device type name.</param>
        /// <param name="firmwareVersion">Firmware sub-system version.</param>
        public static IActiLumeWiredModeDeviceSpecificDefaults GetDefaults(string typeName, string firmwareVersion)
        {
            // Parsing happens before the type check, so an unknown type still has its version
            // parsed.
            VersionParser.ParseVersion(firmwareVersion, out int firmwareVersionMajor, out int firmwareVersionMinor);

            if (IsDaliZentevikDevice(typeName))
            {
                return GetDaliZentevikDefaults(
                    firmwareVersionMajor: firmwareVersionMajor,
                    firmwareVersionMinor: firmwareVersionMinor);
            }

            // A type other than "DaliZentevik" gets the 2.0 mode defaults, whatever the firmware.
            return new ActiLumeWiredModeDaliZentevikDefaults_2_0();
        }

        private static IActiLumeWiredModeDeviceSpecificDefaults GetDaliZentevikDefaults(
            int firmwareVersionMajor, int firmwareVersionMinor)
        {
            // Only major 2 with minor below 3 gets 2.0. Every other major, older or newer, gets
            // 2.3, so 1.5 gets 2.3 while 2.2 gets 2.0.
            if (firmwareVersionMajor == 2 && firmwareVersionMinor < 3)
            {
                return new ActiLumeWiredModeDaliZentevikDefaults_2_0();
            }

            return new ActiLumeWiredModeDaliZentevikDefaults_2_3();
        }
    }
}
