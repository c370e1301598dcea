/*
 * Maps a file format value to a new exporter: Xml and Csv each get their own exporter class.
 */
namespace WorkflowDataHandler
{
    public static class SerializedFeatureItemDataExporterFactory
    {
        public static ISerializedFeatureItemDataExporter CreateExporter(FileFormat fileFormat)
        {
            ISerializedFeatureItemDataExporter exporter = null;

            switch (fileFormat)
            {
                case FileFormat.Xml:
                    exporter = new SerializedFeatureItemDataXmlExporter();
                    break;
                case FileFormat.Csv:
                    exporter = new SerializedFeatureItemDataCsvExporter();
                    break;
            }

            // Any other format value returns null, so callers must check the result before using
            // it.
            return exporter;
        }
    }
}
