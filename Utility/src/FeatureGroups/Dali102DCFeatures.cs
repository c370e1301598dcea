namespace Utility
{
    /// <summary>
    /// Fixed names of the Dali102DC feature group; each value key reads as its own member name.
    /// </summary>
    public class Dali102DCFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "Dali102DC"; }
        }

        public string LongName
        {
            get { return "Dali102DC"; }
        }

        public string ShortName
        {
            get { return "Dali102DC"; }
        }

        public string ChannelTwoSettings
        {
            get { return "ChannelTwoSettings"; }
        }

        public string ChannelOneSettings
        {
            get { return "ChannelOneSettings"; }
        }

        public string SystemFailureLevel_2
        {
            get { return "SystemFailureLevel_2"; }
        }

        public string SystemFailureLevel_1
        {
            get { return "SystemFailureLevel_1"; }
        }

        public string ShortAddress_2
        {
            get { return "ShortAddress_2"; }
        }

        public string ShortAddress_1
        {
            get { return "ShortAddress_1"; }
        }

        public string PowerOnLevel_2
        {
            get { return "PowerOnLevel_2"; }
        }

        public string PowerOnLevel_1
        {
            get { return "PowerOnLevel_1"; }
        }

        public string OperatingMode_2
        {
            get { return "OperatingMode_2"; }
        }

        public string OperatingMode_1
        {
            get { return "OperatingMode_1"; }
        }

        public string MinLevel_2
        {
            get { return "MinLevel_2"; }
        }

        public string MinLevel_1
        {
            get { return "MinLevel_1"; }
        }

        public string MaxLevel_2
        {
            get { return "MaxLevel_2"; }
        }

        public string MaxLevel_1
        {
            get { return "MaxLevel_1"; }
        }

        public string FadeTime_2
        {
            get { return "FadeTime_2"; }
        }

        public string FadeTime_1
        {
            get { return "FadeTime_1"; }
        }

        public string FadeRate_2
        {
            get { return "FadeRate_2"; }
        }

        public string FadeRate_1
        {
            get { return "FadeRate_1"; }
        }

        public string ExtendedFadeTimeMultiplier_2
        {
            get { return "ExtendedFadeTimeMultiplier_2"; }
        }

        public string ExtendedFadeTimeMultiplier_1
        {
            get { return "ExtendedFadeTimeMultiplier_1"; }
        }

        public string ExtendedFadeTimeBase_2
        {
            get { return "ExtendedFadeTimeBase_2"; }
        }

        public string ExtendedFadeTimeBase_1
        {
            get { return "ExtendedFadeTimeBase_1"; }
        }

        public string Scene9_2
        {
            get { return "Scene9_2"; }
        }

        public string Scene9_1
        {
            get { return "Scene9_1"; }
        }

        public string Scene8_2
        {
            get { return "Scene8_2"; }
        }

        public string Scene8_1
        {
            get { return "Scene8_1"; }
        }

        public string Scene7_2
        {
            get { return "Scene7_2"; }
        }

        public string Scene7_1
        {
            get { return "Scene7_1"; }
        }

        public string Scene6_2
        {
            get { return "Scene6_2"; }
        }

        public string Scene6_1
        {
            get { return "Scene6_1"; }
        }

        public string Scene5_2
        {
            get { return "Scene5_2"; }
        }

        public string Scene5_1
        {
            get { return "Scene5_1"; }
        }

        public string Scene4_2
        {
            get { return "Scene4_2"; }
        }

        public string Scene4_1
        {
            get { return "Scene4_1"; }
        }

        public string Scene3_2
        {
            get { return "Scene3_2"; }
        }

        public string Scene3_1
        {
            get { return "Scene3_1"; }
        }

        public string Scene2_2
        {
            get { return "Scene2_2"; }
        }

        public string Scene2_1
        {
            get { return "Scene2_1"; }
        }

        public string Scene1_2
        {
            get { return "Scene1_2"; }
        }

        public string Scene1_1
        {
            get { return "Scene1_1"; }
        }

        public string Scene15_2
        {
            get { return "Scene15_2"; }
        }

        public string Scene15_1
        {
            get { return "Scene15_1"; }
        }

        public string Scene14_2
        {
            get { return "Scene14_2"; }
        }

        public string Scene14_1
        {
            get { return "Scene14_1"; }
        }

        public string Scene13_2
        {
            get { return "Scene13_2"; }
        }

        public string Scene13_1
        {
            get { return "Scene13_1"; }
        }

        public string Scene12_2
        {
            get { return "Scene12_2"; }
        }

        public string Scene12_1
        {
            get { return "Scene12_1"; }
        }

        public string Scene11_2
        {
            get { return "Scene11_2"; }
        }

        public string Scene11_1
        {
            get { return "Scene11_1"; }
        }

        public string Scene10_2
        {
            get { return "Scene10_2"; }
        }

        public string Scene10_1
        {
            get { return "Scene10_1"; }
        }

        public string Scene0_2
        {
            get { return "Scene0_2"; }
        }

        public string Scene0_1
        {
            get { return "Scene0_1"; }
        }

        public string GearGroups_2
        {
            get { return "GearGroups_2"; }
        }

        public string GearGroups_1
        {
            get { return "GearGroups_1"; }
        }

        public string Values_1
        {
            get { return "Values_1"; }
        }
    }
}
