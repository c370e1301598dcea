namespace FeatureActiLume.Scripts
{
    /// <summary>
    /// Holds one wired mode's general settings as plain values; the script checks the ranges before
    /// it writes them.
    /// </summary>
    public class ActiLumeWiredModeGeneralData
    {
        internal int HoldTime { set; get; }
        internal int ProlongTime { set; get; }
        internal int SmartTime { set; get; }
        internal int LightStatusOnPowerUp { set; get; }
        internal int BackGroundLevel { set; get; }
        internal int DwellTime { set; get; }
        internal int CalibratedSetpoint { set; get; }
        internal byte DaylightRegulationCutoff { set; get; }
        internal int GraceTime { set; get; }
        internal bool GraceFadingToOff { set; get; }
        internal int RetentionTime { set; get; }
    }

    /// <summary>
    /// Holds one channel's settings of a wired mode; the script builds one per channel.
    /// </summary>
    public class ActiLumeWiredModeGroupData
    {
        internal int GroupOccupancyMode { set; get; }
        internal bool GroupDaylightOverride { set; get; }
        internal bool GroupDaylightSwitching { set; get; }
        internal bool GroupDaylightRegulation { set; get; }
        internal int GroupDaylightOffset { set; get; }
        internal int GroupLocalOccupancySwitchOnLevel { set; get; }
    }
}
