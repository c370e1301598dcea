namespace FeaturesHandler.Export.Feature
{
    /// <summary>
    /// Names used by the feature export.
    /// </summary>
    internal static class FeatureHandlerStrings
    {
        public static string ExportDevicesThreadNameProperty => "ExportDevices";
    }
}
