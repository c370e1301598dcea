namespace Utility
{
    /// <summary>
    /// Fixed names of the DiiAApparentEnergy feature group; each value key reads as its own member name.
    /// </summary>
    public class DiiAApparentEnergy : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "DiiAApparentEnergy"; }
        }

        public string LongName
        {
            get { return "DiiAApparentEnergy"; }
        }

        public string ShortName
        {
            get { return "DiiAApparentEnergy"; }
        }

        public string Values
        {
            get { return "Values"; }
        }

        public string ApparentEnergyId
        {
            get { return "ApparentEnergyId"; }
        }
    }
}
