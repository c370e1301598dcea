/*
 * Fixed general defaults for the 1.0 set. Each get-only property is set once per instance, and the
 * general factory returns this type on every path.
 */
namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeDefaults
{
    public class ActiLumeGeneralDaliZentevikDefaults_1_0
        : IActiLumeGeneralDeviceSpecificDefaults
    {
        public int Region { get; } = 0;

        public int Mode { get; } = 1;

        public int CalibratedSetpoint { get; } = 500;

        public int Configuration { get; } = 1;

        public bool SendHvacMessages { get; } = false;

        public int OccupancySharing { get; } = 1;

        public int FadeTime { get; } = 1;

        public int IrChannel { get; } = 0;

        public bool BurnIn { get; } = false;

        public bool WalkTest { get; } = false;
    }
}
