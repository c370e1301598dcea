namespace FeaturesHandler.FileHandler
{
    /// <summary>
    /// Texts of the file handler. The table behind these named entries is not part of this source
    /// tree, and nothing here decodes it: a named entry's name stands as its value.
    /// </summary>
    internal static class StringsFileHandler
    {
        /// <summary>
        /// Warning added when a file's indoor Fenrara temperatures are converted to resistances.
        /// </summary>
        internal static string ResourceStringE => nameof(ResourceStringE);
    }
}
