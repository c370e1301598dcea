namespace MultiOne.Forms.Export
{
    /// <summary>
    /// Represents the method that refreshes the export form's buttons for its current stage.
    /// </summary>
    internal delegate void UpdateButtonsInView();
}
