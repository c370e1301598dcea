namespace Utility
{
    /// <summary>
    /// Fixed names of the DynadimmerDualChannel feature group; each value key reads as its own member name.
    /// </summary>
    public class DynadimMultiChannelFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "DynadimmerDualChannel"; }
        }

        public string LongName
        {
            get { return "DynadimmerDualChannel"; }
        }

        public string ShortName
        {
            get { return "DynadimmerDualChannel"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
        }

        public string Override
        {
            get { return "Override"; }
        }

        public string ChannelTwoScenes
        {
            get { return "ChannelTwoScenes"; }
        }

        public string ChannelOneScenes
        {
            get { return "ChannelOneScenes"; }
        }

        public string TimeBased
        {
            get { return "TimeBased"; }
        }

        public string MidnightLine
        {
            get { return "MidnightLine"; }
        }

        public string MinDimLevel
        {
            get { return "MinDimLevel"; }
        }

        public string NumberOfChannelTwoScenes
        {
            get { return "NumberOfChannelTwoScenes"; }
        }

        public string NumberOfChannelOneScenes
        {
            get { return "NumberOfChannelOneScenes"; }
        }

        public string LightLevel
        {
            get { return "LightLevel"; }
        }
    }
}
