namespace Utility
{
    /// <summary>
    /// Fixed names of the DiiAActiveEnergy feature group; each value key reads as its own member name.
    /// </summary>
    public class DiiAActiveEnergy : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "DiiAActiveEnergy"; }
        }

        public string LongName
        {
            get { return "DiiAActiveEnergy"; }
        }

        public string ShortName
        {
            get { return "DiiAActiveEnergy"; }
        }

        public string Values
        {
            get { return "Values"; }
        }

        public string ActiveEnergyId
        {
            get { return "ActiveEnergyId"; }
        }
    }
}
