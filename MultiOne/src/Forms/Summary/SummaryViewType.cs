namespace MultiOne.Forms.Summary
{
    /// <summary>
    /// How a summary view is laid out in the summary panel.
    /// </summary>
    public enum SummaryViewType
    {
        /// <summary>Rows of values, stretched to the panel width.</summary>
        RowLayout,
        /// <summary>A graph or table, kept at its own size.</summary>
        GraphLayout
    }
}
