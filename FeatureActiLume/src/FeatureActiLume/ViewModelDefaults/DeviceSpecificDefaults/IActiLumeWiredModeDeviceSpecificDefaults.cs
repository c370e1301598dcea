/*
 * Supplies default settings for wired devices through getters keyed by a mode number. Occupancy,
 * daylight and switch-on settings are also keyed by a group number.
 */
namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults
{
    public interface IActiLumeWiredModeDeviceSpecificDefaults
    {
        int GetHoldTimer(int mode);
        int GetProlongTimer(int mode);
        int GetSmartTimer(int mode);
        int GetGraceTimer(int mode);
        int GetLightStatus(int mode);
        int GetRetentionTime(int mode);
        int GetBackgroundLevel(int mode);
        bool GetGraceFading(int mode);
        int GetDwellTime(int mode);
        int GetCalibratedSetpoint(int mode);

        /// <summary>
        /// These two return whole integer arrays per mode rather than single values, and the
        /// interface fixes no array length.
        /// </summary>
        int[] GetGroupBasedLinkingValues(int mode);
        int[] GetModeBasedLinkingValues(int mode);


        /// <summary>
        /// From here on, each getter takes a group as well as a mode, so values can differ between
        /// groups within one mode.
        /// </summary>
        int GetOccupancyMode(int mode, int group);
        bool GetDaylightOverride(int mode, int group);
        bool GetDaylightRegulation(int mode, int group);
        bool GetDaylightSwitching(int mode, int group);

        int GetDaylightRegulationOffset(int mode, int group);

        int GetSwitchOnLevel(int mode, int group);

    }
}
