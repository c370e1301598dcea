namespace FeatureCctMultiChannel
{
    /// <summary>
    /// Separators used when the CCT data is written out as text.
    /// </summary>
    internal static class Constants
    {
        internal const string COLON = ":";
    }
}
