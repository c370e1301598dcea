namespace Utility
{
    /// <summary>
    /// Fixed names of the Dali207MC feature group; each value key reads as its own member name.
    /// </summary>
    public class Dali207MCFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "Dali207MC"; }
        }

        public string LongName
        {
            get { return "Dali207MC"; }
        }

        public string ShortName
        {
            get { return "Dali207MC"; }
        }

        public string ChannelOneSettingsMC
        {
            get { return "ChannelOneSettingsMC"; }
        }

        public string Values
        {
            get { return "Values"; }
        }

        public string ChannelThreeSettingsMC
        {
            get { return "ChannelThreeSettingsMC"; }
        }

        public string ChannelTwoSettingsMC
        {
            get { return "ChannelTwoSettingsMC"; }
        }

        public string ChannelFourSettingsMC
        {
            get { return "ChannelFourSettingsMC"; }
        }

        public string Channel3FastFadeTimeMC
        {
            get { return "Channel3FastFadeTimeMC"; }
        }

        public string Channel3DimmingCurveMC
        {
            get { return "Channel3DimmingCurveMC"; }
        }

        public string Channel2FastFadeTimeMC
        {
            get { return "Channel2FastFadeTimeMC"; }
        }

        public string Channel2DimmingCurveMC
        {
            get { return "Channel2DimmingCurveMC"; }
        }

        public string Channel1FastFadeTimeMC
        {
            get { return "Channel1FastFadeTimeMC"; }
        }

        public string Channel1DimmingCurveMC
        {
            get { return "Channel1DimmingCurveMC"; }
        }

        public string Channel4FastFadeTimeMC
        {
            get { return "Channel4FastFadeTimeMC"; }
        }

        public string Channel4DimmingCurveMC
        {
            get { return "Channel4DimmingCurveMC"; }
        }
    }
}
