namespace Utility
{
    /// <summary>
    /// Fixed names of the NtcOnLedSet feature group; each value key reads as its own member name.
    /// </summary>
    public class NtcOnLedSetFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "NtcOnLedSet"; }
        }

        public string LongName
        {
            get { return "NtcOnLedSet"; }
        }

        public string ShortName
        {
            get { return "NtcOnLedSet"; }
        }
    }
}
