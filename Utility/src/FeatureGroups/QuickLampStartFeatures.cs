namespace Utility
{
    /// <summary>
    /// Fixed names of the QuickLampStart feature group; each value key reads as its own member name.
    /// </summary>
    public class QuickLampStartFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "QuickLampStart"; }
        }

        public string LongName
        {
            get { return "QuickLampStart"; }
        }

        public string ShortName
        {
            get { return "QuickLampStart"; }
        }
    }
}
