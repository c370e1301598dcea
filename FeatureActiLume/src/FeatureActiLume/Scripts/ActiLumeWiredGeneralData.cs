namespace FeatureActiLume.Scripts
{
    /// <summary>
    /// Holds the wired general settings as plain values; the script checks the ranges before it
    /// writes them.
    /// </summary>
    public class ActiLumeWiredGeneralData
    {
        internal int Configuration { set; get; }
        internal int Mode { set; get; }
        internal int IrChannel { set; get; }
        internal int Region { set; get; }
        internal int OccupancySharing { set; get; }
        internal bool LocalDaylightSensing { set; get; }
        internal bool LocalPresenceSensing { set; get; }
        internal int PresenceSensorSensitivity { set; get; }
        internal int CalibratedSetpoint { set; get; }
        internal bool SendHvacMessages { set; get; }
        internal bool DaliOccupancyReporting { set; get; }
    }
}
