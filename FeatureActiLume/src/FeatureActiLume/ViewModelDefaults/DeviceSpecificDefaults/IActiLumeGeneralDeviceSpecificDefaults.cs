/*
 * Declares read-only default values for general ActiLume device settings: mostly integer codes
 * plus a few boolean flags, supplied per device by implementations.
 */
namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults
{
    public interface IActiLumeGeneralDeviceSpecificDefaults
    {
        int Region { get; }
        int Mode { get; }
        int CalibratedSetpoint { get; }
        int Configuration { get; }
        bool SendHvacMessages { get; }
        int OccupancySharing { get; }
        int FadeTime { get; }
        int IrChannel { get; }
        bool BurnIn { get; }
        bool WalkTest { get; }
    }
}
