/*
 * Exposes one fixed set of device defaults as get-only properties, with no lookup by mode or
 * group.
 */
namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults
{
    public interface IActiLumeGarraNixeneralDeviceSpecificDefaults
    {
        int Region { get; }
        int Mode { get; }
        int IrChannel { get; }
        int CalibratedSetpoint { get; }
        bool BurnIn { get; }
        int SetpointCorrectionFactor { get; }
        int OccupancyModeOverride { get; }
    }
}
