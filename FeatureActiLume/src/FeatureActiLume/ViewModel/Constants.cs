namespace FeatureActiLume.ViewModel
{
    /// <summary>
    /// Group counts of an ActiLume scene.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// Groups a scene holds (as ActiLumeSceneViewModelData.NUMBER_OF_GROUPS).
        /// </summary>
        internal const int NUMBER_OF_GROUPS = 5;

        /// <summary>
        /// Groups compared when the node has no full functionality.
        /// </summary>
        internal const int NUMBER_OF_ENABLED_GROUPS = 4;
    }
}
