namespace FeaturesHandler.Export
{
    /// <summary>
    /// Shows the progress text of the device being exported.
    /// </summary>
    public delegate void UpdateDeviceLabelDelegate(string progressText);
}
