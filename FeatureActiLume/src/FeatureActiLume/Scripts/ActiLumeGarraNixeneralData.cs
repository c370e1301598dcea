namespace FeatureActiLume.Scripts
{
    /// <summary>
    /// Holds the wireless sensor's general settings as plain values; the script checks the ranges
    /// before it writes them.
    /// </summary>
    public class ActiLumeGarraNixeneralData
    {
        internal int Region { set; get; }
        internal int Mode { set; get; }
        internal int CalibratedSetpoint { set; get; }
        internal int IrChannel { set; get; }
        internal int SetpointCorrectionFactor { set; get; }
        internal int OccupancyModeOverride { set; get; }
        internal bool BaudRateReadOnly { set; get; }
        internal bool WriteIsBurnInAllowed { set; get; }
    }
}
