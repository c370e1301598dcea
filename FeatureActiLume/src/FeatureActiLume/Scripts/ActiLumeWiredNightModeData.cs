namespace FeatureActiLume.Scripts
{
    /// <summary>
    /// Holds the wired night mode settings as plain values; the script checks the ranges before it
    /// writes them.
    /// </summary>
    public class ActiLumeWiredNightModeData
    {
        internal int HoldTime { set; get; }
        internal int BackgroundLevel { set; get; }
        internal int ProlongTime { set; get; }
    }
}
