namespace FeatureMinDimLevel1To10V
{
    /// <summary>
    /// Names of the parameters of the 1-10 V minimum dim level view model.
    /// </summary>
    internal static class ParameterNames
    {
        internal static string RegisteredLightLevelButton
        {
            get { return "RegisteredLightLevelButton"; }
        }

        internal static string CurveSelection
        {
            get { return "CurveSelection"; }
        }

        internal static string EnabledDimToOff
        {
            get { return "EnabledDimToOff"; }
        }

        internal static string FadeOnTimeSelection
        {
            get { return "FadeOnTimeSelection"; }
        }

        internal static string FadeOffTimeSelection
        {
            get { return "FadeOffTimeSelection"; }
        }

        internal static string EnabledFastFade
        {
            get { return "EnabledFastFade"; }
        }

        internal static string MinDimCurrentLevel
        {
            get { return "MinDimCurrentLevel"; }
        }

        internal static string EnableMinDimCurrentLevel
        {
            get { return "EnableMinDimCurrentLevel"; }
        }
    }
}
