namespace Utility
{
    /// <summary>
    /// Fixed names of the LumiStep feature group; each value key reads as its own member name.
    /// </summary>
    public class LumiStepFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "LumiStep"; }
        }

        public string LongName
        {
            get { return "LumiStep"; }
        }

        public string ShortName
        {
            get { return "LumiStep"; }
        }

        public string Scenes
        {
            get { return "Scenes"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
        }

        public string DimPeriod
        {
            get { return "DimPeriod"; }
        }

        public string DimLevel
        {
            get { return "DimLevel"; }
        }

        public string ReadableName
        {
            get { return "ReadableName"; }
        }
    }
}
