namespace Utility
{
    /// <summary>
    /// Fixed names of the Dali102MC feature group; each value key reads as its own member name.
    /// </summary>
    public class Dali102MCFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "Dali102MC"; }
        }

        public string LongName
        {
            get { return "Dali102MC"; }
        }

        public string ShortName
        {
            get { return "Dali102MC"; }
        }

        public string SystemFailureLevel_MC_4
        {
            get { return "SystemFailureLevel_MC_4"; }
        }

        public string SystemFailureLevel_MC_3
        {
            get { return "SystemFailureLevel_MC_3"; }
        }

        public string SystemFailureLevel_MC_2
        {
            get { return "SystemFailureLevel_MC_2"; }
        }

        public string SystemFailureLevel_MC_1
        {
            get { return "SystemFailureLevel_MC_1"; }
        }

        public string ShortAddress_MC_4
        {
            get { return "ShortAddress_MC_4"; }
        }

        public string ShortAddress_MC_3
        {
            get { return "ShortAddress_MC_3"; }
        }

        public string ShortAddress_MC_2
        {
            get { return "ShortAddress_MC_2"; }
        }

        public string ShortAddress_MC_1
        {
            get { return "ShortAddress_MC_1"; }
        }

        public string PowerOnLevel_MC_4
        {
            get { return "PowerOnLevel_MC_4"; }
        }

        public string PowerOnLevel_MC_3
        {
            get { return "PowerOnLevel_MC_3"; }
        }

        public string PowerOnLevel_MC_2
        {
            get { return "PowerOnLevel_MC_2"; }
        }

        public string PowerOnLevel_MC_1
        {
            get { return "PowerOnLevel_MC_1"; }
        }

        public string OperatingMode_MC_4
        {
            get { return "OperatingMode_MC_4"; }
        }

        public string OperatingMode_MC_3
        {
            get { return "OperatingMode_MC_3"; }
        }

        public string OperatingMode_MC_2
        {
            get { return "OperatingMode_MC_2"; }
        }

        public string OperatingMode_MC_1
        {
            get { return "OperatingMode_MC_1"; }
        }

        public string MinLevel_MC_4
        {
            get { return "MinLevel_MC_4"; }
        }

        public string MinLevel_MC_3
        {
            get { return "MinLevel_MC_3"; }
        }

        public string MinLevel_MC_2
        {
            get { return "MinLevel_MC_2"; }
        }

        public string MinLevel_MC_1
        {
            get { return "MinLevel_MC_1"; }
        }

        public string MaxLevel_MC_4
        {
            get { return "MaxLevel_MC_4"; }
        }

        public string MaxLevel_MC_3
        {
            get { return "MaxLevel_MC_3"; }
        }

        public string MaxLevel_MC_2
        {
            get { return "MaxLevel_MC_2"; }
        }

        public string MaxLevel_MC_1
        {
            get { return "MaxLevel_MC_1"; }
        }

        public string FadeTime_MC_4
        {
            get { return "FadeTime_MC_4"; }
        }

        public string FadeTime_MC_3
        {
            get { return "FadeTime_MC_3"; }
        }

        public string FadeTime_MC_2
        {
            get { return "FadeTime_MC_2"; }
        }

        public string FadeTime_MC_1
        {
            get { return "FadeTime_MC_1"; }
        }

        public string FadeRate_MC_4
        {
            get { return "FadeRate_MC_4"; }
        }

        public string FadeRate_MC_3
        {
            get { return "FadeRate_MC_3"; }
        }

        public string FadeRate_MC_2
        {
            get { return "FadeRate_MC_2"; }
        }

        public string FadeRate_MC_1
        {
            get { return "FadeRate_MC_1"; }
        }

        public string ExtendedFadeTimeMultiplier_MC_4
        {
            get { return "ExtendedFadeTimeMultiplier_MC_4"; }
        }

        public string ExtendedFadeTimeMultiplier_MC_3
        {
            get { return "ExtendedFadeTimeMultiplier_MC_3"; }
        }

        public string ExtendedFadeTimeMultiplier_MC_2
        {
            get { return "ExtendedFadeTimeMultiplier_MC_2"; }
        }

        public string ExtendedFadeTimeMultiplier_MC_1
        {
            get { return "ExtendedFadeTimeMultiplier_MC_1"; }
        }

        public string ExtendedFadeTimeBase_MC_4
        {
            get { return "ExtendedFadeTimeBase_MC_4"; }
        }

        public string ExtendedFadeTimeBase_MC_3
        {
            get { return "ExtendedFadeTimeBase_MC_3"; }
        }

        public string ExtendedFadeTimeBase_MC_2
        {
            get { return "ExtendedFadeTimeBase_MC_2"; }
        }

        public string ExtendedFadeTimeBase_MC_1
        {
            get { return "ExtendedFadeTimeBase_MC_1"; }
        }

        public string ChannelFourSettings_MC
        {
            get { return "ChannelFourSettings_MC"; }
        }
    }
}
