namespace FeatureActiLume.Scripts
{
    /// <summary>
    /// Holds one channel's occupancy mode of a wireless mode.
    /// </summary>
    public class ActiLumeWirelessModeGroupData
    {
        internal int GroupOccupancyMode { set; get; }
    }
}
