namespace Utility
{
    /// <summary>
    /// Fixed names of the Dali102 feature group; each value key reads as its own member name.
    /// </summary>
    public class Dali102Features : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "Dali102"; }
        }

        public string LongName
        {
            get { return "Dali102"; }
        }

        public string ShortName
        {
            get { return "Dali102"; }
        }

        public string PowerOnLevel
        {
            get { return "PowerOnLevel"; }
        }

        public string SystemFailureLevel
        {
            get { return "SystemFailureLevel"; }
        }

        public string MinLevel
        {
            get { return "MinLevel"; }
        }

        public string MaxLevel
        {
            get { return "MaxLevel"; }
        }

        public string FadeRate
        {
            get { return "FadeRate"; }
        }

        public string ExtendedFadeTimeBase
        {
            get { return "ExtendedFadeTimeBase"; }
        }

        public string ExtendedFadeTimeMultiplier
        {
            get { return "ExtendedFadeTimeMultiplier"; }
        }

        public string ShortAddress
        {
            get { return "ShortAddress"; }
        }

        public string OperatingMode
        {
            get { return "OperatingMode"; }
        }

        public string GearGroups
        {
            get { return "GearGroups"; }
        }

        public string Scene0
        {
            get { return "Scene0"; }
        }

        public string Scene1
        {
            get { return "Scene1"; }
        }

        public string Scene2
        {
            get { return "Scene2"; }
        }

        public string Scene3
        {
            get { return "Scene3"; }
        }

        public string Scene4
        {
            get { return "Scene4"; }
        }

        public string Scene5
        {
            get { return "Scene5"; }
        }

        public string Scene6
        {
            get { return "Scene6"; }
        }

        public string Scene7
        {
            get { return "Scene7"; }
        }

        public string Scene8
        {
            get { return "Scene8"; }
        }

        public string Scene9
        {
            get { return "Scene9"; }
        }

        public string Scene10
        {
            get { return "Scene10"; }
        }

        public string Scene11
        {
            get { return "Scene11"; }
        }

        public string Scene12
        {
            get { return "Scene12"; }
        }

        public string Scene13
        {
            get { return "Scene13"; }
        }

        public string Scene14
        {
            get { return "Scene14"; }
        }

        public string Scene15
        {
            get { return "Scene15"; }
        }

        public string FadeTime
        {
            get { return "FadeTime"; }
        }

        public string Values
        {
            get { return "Values"; }
        }

        public ushort GearGroupsMax
        {
            get { return ushort.MaxValue; }
        }

        /// <summary>
        /// Operating mode 0 is DALI's standard mode (IEC 62386-102); the others are the maker's.
        /// </summary>
        public byte OperatingModeDisplayDefault
        {
            get { return 0; }
        }
    }
}
