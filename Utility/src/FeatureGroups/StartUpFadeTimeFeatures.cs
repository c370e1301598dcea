namespace Utility
{
    /// <summary>
    /// Fixed names of the StartUpFadeTime feature group; each value key reads as its own member name.
    /// </summary>
    public class StartUpFadeTimeFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "StartUpFadeTime"; }
        }

        public string LongName
        {
            get { return "StartUpFadeTime"; }
        }

        public string ShortName
        {
            get { return "StartUpFadeTime"; }
        }

        public string StartUpFadeTimeLevel
        {
            get { return "StartUpFadeTimeLevel"; }
        }
    }
}
