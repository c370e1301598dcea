namespace Utility
{
    /// <summary>
    /// Fixed names of the DiiAReactiveEnergy feature group; each value key reads as its own member name.
    /// </summary>
    public class DiiAReactiveEnergy : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "DiiAReactiveEnergy"; }
        }

        public string LongName
        {
            get { return "DiiAReactiveEnergy"; }
        }

        public string ShortName
        {
            get { return "DiiAReactiveEnergy"; }
        }

        public string ReactiveEnergyId
        {
            get { return "ReactiveEnergyId"; }
        }
    }
}
