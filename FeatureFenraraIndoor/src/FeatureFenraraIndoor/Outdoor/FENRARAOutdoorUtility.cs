namespace FeatureFenraraIndoor.Outdoor
{
    /// <summary>
    /// Helpers of the outdoor view model.
    /// </summary>
    internal static class FENRARAOutdoorUtility
    {
        /// <summary>
        /// The highest selectable resistance an extension flag allows, as HasFENRARAExtend sets
        /// SelectedResistance.Max.
        /// </summary>
        internal static int ConvertResistance(bool hasFENRARAExtend)
        {
            return hasFENRARAExtend ? StatusCodes.tb(3) : StatusCodes.tb(0);
        }
    }
}
