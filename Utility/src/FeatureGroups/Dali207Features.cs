namespace Utility
{
    /// <summary>
    /// Fixed names of the Dali207 feature group; each value key reads as its own member name.
    /// </summary>
    public class Dali207Features : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "Dali207"; }
        }

        public string LongName
        {
            get { return "Dali207"; }
        }

        public string ShortName
        {
            get { return "Dali207"; }
        }

        public string FastFadeTime
        {
            get { return "FastFadeTime"; }
        }

        public string DimmingCurve
        {
            get { return "DimmingCurve"; }
        }
    }
}
