namespace Utility
{
    /// <summary>
    /// Fixed names of the DiiAEnergyMeter feature group; each value key reads as its own member name.
    /// </summary>
    public class DiiAEnergyMeter : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "DiiAEnergyMeter"; }
        }

        public string LongName
        {
            get { return "DiiAEnergyMeter"; }
        }

        public string ShortName
        {
            get { return "DiiAEnergyMeter"; }
        }

        public string Values
        {
            get { return "Values"; }
        }

        public string DiiAEnergyMeterId
        {
            get { return "DiiAEnergyMeterId"; }
        }
    }
}
