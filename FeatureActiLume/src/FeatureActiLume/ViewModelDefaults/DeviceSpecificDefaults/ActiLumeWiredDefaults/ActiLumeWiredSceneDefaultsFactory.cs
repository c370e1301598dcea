namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults
{
    /// <summary>
    /// Class providing appropriate set of defaults to ActiLumeSceneViewModelData depending on device and firmware versions.
    /// </summary>
    public class ActiLumeWiredSceneDefaultsFactory : ActiLumeWiredDefaultsFactory
    {
        /// <summary>
        /// Factory method allowing to acquire defaults valid for device and firmware supplied.
        /// </summary>
        /// <param name="typeName">Device type name.</param>
        /// <param name="firmwareVersion">Firmware sub-system version.</param>
        public static IActiLumeWiredSceneDeviceSpecificDefaults GetDefaults(string typeName, string firmwareVersion)
        {
            // The version is parsed before the device type is checked, so it is parsed even when
            // the type does not match.
            VersionParser.ParseVersion(firmwareVersion, out int firmwareVersionMajor, out int firmwareVersionMinor);

            if (IsDaliZentevikDevice(typeName))
            {
                return GetDaliZentevikDefaults(
                    firmwareVersionMajor: firmwareVersionMajor,
                    firmwareVersionMinor: firmwareVersionMinor);
            }

            // Any type other than "DaliZentevik" falls back to the 2.0 scene defaults, whatever the
            // firmware.
            return new ActiLumeWiredSceneDaliZentevikDefaults_2_0();
        }

        private static IActiLumeWiredSceneDeviceSpecificDefaults GetDaliZentevikDefaults(
            int firmwareVersionMajor, int firmwareVersionMinor)
        {
            // Both branches return the 2.0 defaults, so a major version other than 2 still gets
            // them.
            if (firmwareVersionMajor == 2)
            {
                return new ActiLumeWiredSceneDaliZentevikDefaults_2_0();
            }

            return new ActiLumeWiredSceneDaliZentevikDefaults_2_0();
        }
    }
}
