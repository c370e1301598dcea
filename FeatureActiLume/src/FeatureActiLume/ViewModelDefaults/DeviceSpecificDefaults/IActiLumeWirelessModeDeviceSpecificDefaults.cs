/*
 * Gives defaults for wireless devices as lookups by mode number. Only occupancy mode also takes a
 * group, as in the wired mode interface.
 */
namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults
{
    public interface IActiLumeWirelessModeDeviceSpecificDefaults
    {
        int GetCalibratedSetpoint(int mode);
        int GetHoldTimer(int mode);
        int GetProlongTimer(int mode);
        int GetLightStatus(int mode);
        int GetBackgroundLevel(int mode);
        int GetRetentionTime(int mode);
        int GetOccupancyMode(int mode, int group);
    }
}
