using System.Linq;

namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWirelessDefaults
{
    /// <summary>
    /// The per-mode wireless defaults the device-specific classes lack (they hold only the occupancy
    /// modes). No file gives them (README "Values that no file gives"): each is the minimum of its value.
    /// </summary>
    public abstract class ActiLumeWirelessModeMinimumDefaults
    {
        public int GetCalibratedSetpoint(int mode) { return ActiLumeWirelessModeViewModelDefaults.MinCalibratedSetpoint; }

        public int GetHoldTimer(int mode) { return ActiLumeWirelessModeViewModelDefaults.MinHoldTimer; }

        public int GetProlongTimer(int mode) { return ActiLumeWirelessModeViewModelDefaults.MinProlongTimer; }

        public int GetLightStatus(int mode) { return ActiLumeWirelessModeViewModelDefaults.LightStatusValues.Keys.Min(); }

        public int GetBackgroundLevel(int mode) { return ActiLumeWirelessModeViewModelDefaults.MinBackgroundLevel; }

        public int GetRetentionTime(int mode) { return ActiLumeWirelessModeViewModelDefaults.RetentionTime.Keys.Min(); }
    }
}
