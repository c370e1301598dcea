namespace FeaturesHandler.Export.FileHandler
{
    /// <summary>
    /// The file formats an export can be saved in.
    /// </summary>
    public enum FileFormat
    {
        Text,
        Xml,
        Excel
    }
}
