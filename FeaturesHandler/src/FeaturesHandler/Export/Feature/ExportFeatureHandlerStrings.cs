namespace FeaturesHandler.Export.Feature
{
    /// <summary>
    /// Texts of the feature export. Format items are noted where a text takes them.
    /// </summary>
    internal static class ExportFeatureHandlerStrings
    {
        // {0} the device being read (address: name (version)), {1} devices still to read, this one included
        public static string ExportingDevice => "Exporting {0} ({1} to go)";
    }
}
