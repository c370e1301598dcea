namespace FeatureSrBridgeZtvOutput
{
    /// <summary>
    /// Texts of the ZTV output feature. The part ships no resource file for them, so each text is
    /// the one its name gives.
    /// </summary>
    internal static class Strings
    {
        internal static string SrBridgeZtvOutputZtvCurveSelection => "ZTV curve selection";

        internal static string ArgumentIsNotTheRightType => "The argument is not of the right type.";
    }
}
