namespace Utility
{
    /// <summary>
    /// Fixed names of the LedIndoorProp feature group; each value key reads as its own member name.
    /// </summary>
    public class LedIndoorProductProperties : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "LedIndoorProp"; }
        }

        public string LongName
        {
            get { return "LedIndoorProp"; }
        }

        public string ShortName
        {
            get { return "LedIndoorProp"; }
        }
    }
}
