namespace Utility
{
    /// <summary>
    /// Fixed names of the CloHid feature group; each value key reads as its own member name.
    /// </summary>
    public class CloHidFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "CloHid"; }
        }

        public string LongName
        {
            get { return "CloHid"; }
        }

        public string ShortName
        {
            get { return "CloHid"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
        }

        public string ResetEnabled
        {
            get { return "ResetEnabled"; }
        }

        public string Reset
        {
            get { return "Reset"; }
        }
    }
}
