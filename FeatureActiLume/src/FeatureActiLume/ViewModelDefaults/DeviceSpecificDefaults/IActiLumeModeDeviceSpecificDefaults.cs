/*
 * Declares per-mode default lookups for ActiLume devices. Timers, light levels, retention time and
 * grace fading are keyed by a mode number alone, while the occupancy and daylight settings are
 * keyed by both a mode and a group number.
 */
namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults
{
    public interface IActiLumeModeDeviceSpecificDefaults
    {
        int GetHoldTimer(int mode);
        int GetProlongTimer(int mode);
        int GetSmartTimer(int mode);
        int GetGraceTimer(int mode);
        int GetLightStatus(int mode);
        int GetBackgroundLevel(int mode);
        int GetRetentionTime(int mode);
        bool GetGraceFading(int mode);
        /// <summary>
        /// The two linking lookups return arrays rather than single values, so callers receive a
        /// set of entries for each mode.
        /// </summary>
        int[] GetGroupBasedLinkingValues(int mode);
        int[] GetModeBasedLinkingValues(int mode);
        int GetOccupancyMode(int mode, int group);
        bool GetDaylightOverride(int mode, int group);
        bool GetDaylightRegulation(int mode, int group);
        bool GetDaylightSwitching(int mode, int group);
        bool GetActivateDaylightRegulation(int mode, int group);
        int GetDaylightRegulationOffset(int mode, int group);
    }
}
