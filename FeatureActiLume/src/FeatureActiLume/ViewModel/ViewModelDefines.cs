namespace FeatureActiLume.ViewModel
{
    /// <summary>
    /// Shared values of the ActiLume view models.
    /// </summary>
    internal static class ViewModelDefines
    {
        /// <summary>
        /// The lowest value a parameter takes by default.
        /// </summary>
        internal const int DEFAULT_MIN_VALUE = 0;
    }
}
