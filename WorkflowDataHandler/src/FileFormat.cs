namespace WorkflowDataHandler
{
    /// <summary>
    /// File formats that <see cref="SerializedFeatureItemDataExporterFactory"/> can create an exporter for.
    /// </summary>
    public enum FileFormat
    {
        Xml,
        Csv
    }
}
