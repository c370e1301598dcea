namespace Utility
{
    /// <summary>
    /// Fixed names of the Dali209 feature group; each value key reads as its own member name.
    /// </summary>
    public class Dali209Features : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "Dali209"; }
        }

        public string LongName
        {
            get { return "Dali209"; }
        }

        public string ShortName
        {
            get { return "Dali209"; }
        }

        public string PowerOnCCTDali209
        {
            get { return "PowerOnCCTDali209"; }
        }

        public string SystemFailureCCT
        {
            get { return "SystemFailureCCT"; }
        }

        public string CCTCoolest
        {
            get { return "CCTCoolest"; }
        }

        public string CCTWarmest
        {
            get { return "CCTWarmest"; }
        }

        public string CCTStep
        {
            get { return "CCTStep"; }
        }

        public string Scene0Dali209
        {
            get { return "Scene0Dali209"; }
        }

        public string Scene1Dali209
        {
            get { return "Scene1Dali209"; }
        }

        public string Scene2Dali209
        {
            get { return "Scene2Dali209"; }
        }

        public string Scene3Dali209
        {
            get { return "Scene3Dali209"; }
        }

        public string Scene4Dali209
        {
            get { return "Scene4Dali209"; }
        }

        public string Scene5Dali209
        {
            get { return "Scene5Dali209"; }
        }

        public string Scene6Dali209
        {
            get { return "Scene6Dali209"; }
        }

        public string Scene7Dali209
        {
            get { return "Scene7Dali209"; }
        }

        public string Scene8Dali209
        {
            get { return "Scene8Dali209"; }
        }

        public string Scene9Dali209
        {
            get { return "Scene9Dali209"; }
        }

        public string Scene10Dali209
        {
            get { return "Scene10Dali209"; }
        }

        public string Scene11Dali209
        {
            get { return "Scene11Dali209"; }
        }

        public string Scene12Dali209
        {
            get { return "Scene12Dali209"; }
        }

        public string Scene13Dali209
        {
            get { return "Scene13Dali209"; }
        }

        public string Scene14Dali209
        {
            get { return "Scene14Dali209"; }
        }

        public string Scene15Dali209
        {
            get { return "Scene15Dali209"; }
        }
    }
}
