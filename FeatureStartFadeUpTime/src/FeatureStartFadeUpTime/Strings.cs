namespace FeatureStartFadeUpTime
{
    /// <summary>
    /// Texts of the start-up fade time feature. The part ships no resource file for them, so each
    /// text is the one its name gives.
    /// </summary>
    internal static class Strings
    {
        internal static string AdjustableStartupTime => "Adjustable startup time";
    }
}
