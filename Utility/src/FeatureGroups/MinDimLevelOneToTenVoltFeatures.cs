namespace Utility
{
    /// <summary>
    /// Fixed names of the MinDimLevelOneToTenVolt feature group; each value key reads as its own member name.
    /// </summary>
    public class MinDimLevelOneToTenVoltFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "MinDimLevelOneToTenVolt"; }
        }

        public string LongName
        {
            get { return "MinDimLevelOneToTenVolt"; }
        }

        public string ShortName
        {
            get { return "MinDimLevelOneToTenVolt"; }
        }

        public string DimToOffValues
        {
            get { return "DimToOffValues"; }
        }

        public string CurveSelection
        {
            get { return "CurveSelection"; }
        }

        public string MinDimLevel
        {
            get { return "MinDimLevel"; }
        }

        public string FastFadeValues
        {
            get { return "FastFadeValues"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
        }

        public string MinDimCurrentLevel
        {
            get { return "MinDimCurrentLevel"; }
        }

        public string EnabledDimToOff
        {
            get { return "EnabledDimToOff"; }
        }

        public string EnableMinDimCurrentLevel
        {
            get { return "EnableMinDimCurrentLevel"; }
        }

        public string FadeOnTime
        {
            get { return "FadeOnTime"; }
        }

        public string FadeOffTime
        {
            get { return "FadeOffTime"; }
        }

        public string EnabledFastFade
        {
            get { return "EnabledFastFade"; }
        }

        public string EnabledDimtoOffthreshold
        {
            get { return "EnabledDimtoOffthreshold"; }
        }
    }
}
