namespace Utility
{
    /// <summary>
    /// Fixed names of the FttOsdh feature group; each value key reads as its own member name.
    /// </summary>
    public class FttOsdh : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "FttOsdh"; }
        }

        public string LongName
        {
            get { return "FttOsdh"; }
        }

        public string ShortName
        {
            get { return "FttOsdh"; }
        }
    }
}
