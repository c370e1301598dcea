namespace Utility
{
    /// <summary>
    /// Fixed names of the ComBox feature group; each value key reads as its own member name.
    /// </summary>
    public class ComBoxFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "ComBox"; }
        }

        public string LongName
        {
            get { return "ComBox"; }
        }

        public string ShortName
        {
            get { return "ComBox"; }
        }

        public string Values
        {
            get { return "Values"; }
        }

        public string Switching
        {
            get { return "Switching"; }
        }

        public string PhotocellOnLevel
        {
            get { return "PhotocellOnLevel"; }
        }

        public string PhotocellOffLevel
        {
            get { return "PhotocellOffLevel"; }
        }

        public string NumberOfLamps
        {
            get { return "NumberOfLamps"; }
        }

        public string NumberOfDrivers
        {
            get { return "NumberOfDrivers"; }
        }

        public string LuxLumGain
        {
            get { return "LuxLumGain"; }
        }

        public string LampTechnology
        {
            get { return "LampTechnology"; }
        }

        public string LampLifeTime
        {
            get { return "LampLifeTime"; }
        }

        public string InvalbetoLuminaire
        {
            get { return "InvalbetoLuminaire"; }
        }

        public string DimmingInterface
        {
            get { return "DimmingInterface"; }
        }
    }
}
