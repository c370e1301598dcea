namespace FeatureDali207MC
{
    /// <summary>
    /// Readable names of the Dali207MC parameters.
    /// </summary>
    internal static class Strings
    {
        internal static string FastFadeTime => "Fast Fade Time";

        internal static string DimmingCurve => "Dimming Curve";
    }
}
