namespace MultiOne.Forms.Summary
{
    /// <summary>
    /// Represents the method that handles a change of the update summary height.
    /// </summary>
    /// <param name="height">The new height.</param>
    internal delegate void UpdateSummaryHeight(int height);
}
