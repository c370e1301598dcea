/*
 * Declares default general settings for wired ActiLume devices as read-only properties. Beyond the
 * shared region, mode, channel and setpoint values, it adds local daylight and presence sensing
 * flags, sensor sensitivity, night-mode hold, background and prolong values, and a DALI occupancy
 * reporting flag.
 */
namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults
{
    public interface IActiLumeWiredGeneralDeviceSpecificDefaults
    {
        int Configuration { get; }
        int Mode { get; }
        int IrChannel { get; }
        int Region { get; }
        int OccupancySharing { get; }
        bool LocalDaylightSensing { get; }
        bool LocalPresenceSensing { get; }
        int PresenceSensorSensitivity { get; }
        int CalibratedSetpoint { get; }
        int NightModeHoldTime { get; }
        int NightModeBackgroundLevel { get; }
        int NightModeProlongTime { get; }
        bool SendHvacMessages { get; }

        bool DaliOccupancyReporting { get; }
    }
}
