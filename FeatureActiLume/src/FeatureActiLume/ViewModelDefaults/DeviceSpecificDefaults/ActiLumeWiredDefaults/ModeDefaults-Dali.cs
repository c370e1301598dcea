using FeatureActiLume;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults;

namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults
{
    /// <summary>
    /// Base class that lets selectors share the device-type test; the protected constructor stops
    /// it being created directly.
    /// </summary>
    public class ActiLumeWiredDefaultsFactory
    {
        protected ActiLumeWiredDefaultsFactory()
        {
        }

        protected static bool IsDaliZentevikDevice(string typeName)
        {
            // An exact, case-sensitive comparison, so a null or differently cased type name does
            // not match.
            return typeName == StringTable.aro(26573);
        }
    }

    /// <summary>
    /// Fixed factory defaults for the wired Zentevik DALI device; each property returns a constant,
    /// so every instance is interchangeable.
    /// </summary>
    public class ActiLumeWiredGeneralDaliZentevikDefaults_2_0 : IActiLumeWiredGeneralDeviceSpecificDefaults
    {

        public int Configuration
        {
            get { return 2; }
        }

        public int Mode
        {
            get { return 2; }
        }

        public int IrChannel
        {
            get { return 0; }
        }

        public int Region
        {
            get { return 0; }
        }

        public int OccupancySharing
        {
            get { return 2; }
        }

        public bool LocalDaylightSensing
        {
            get { return true; }
        }

        public bool LocalPresenceSensing
        {
            get { return false; }
        }

        public int PresenceSensorSensitivity
        {
            get { return 0; }
        }

        /// <summary>
        /// Each call returns the same literal, so changing a value here changes it for every wired
        /// Zentevik device regardless of firmware.
        /// </summary>
        public int CalibratedSetpoint
        {
            get { return 38; }
        }

        public int NightModeHoldTime
        {
            get { return 4; }
        }

        public int NightModeBackgroundLevel
        {
            get { return 4; }
        }

        public int NightModeProlongTime
        {
            get { return 2; }
        }

        public bool SendHvacMessages
        {
            get { return false; }
        }

        public bool DaliOccupancyReporting
        {
            get { return false; }
        }
    }
}
