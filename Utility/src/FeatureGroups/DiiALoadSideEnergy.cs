namespace Utility
{
    /// <summary>
    /// Fixed names of the DiiALoadSideEnergy feature group; each value key reads as its own member name.
    /// </summary>
    public class DiiALoadSideEnergy : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "DiiALoadSideEnergy"; }
        }

        public string LongName
        {
            get { return "DiiALoadSideEnergy"; }
        }

        public string ShortName
        {
            get { return "DiiALoadSideEnergy"; }
        }

        public string Values
        {
            get { return "Values"; }
        }
    }
}
