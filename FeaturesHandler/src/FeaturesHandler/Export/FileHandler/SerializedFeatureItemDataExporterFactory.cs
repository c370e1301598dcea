using System;

namespace FeaturesHandler.Export.FileHandler
{
    /// <summary>
    /// Gives the exporter that writes a file in the chosen format.
    /// </summary>
    public static class SerializedFeatureItemDataExporterFactory
    {
        public static ISerializedFeatureItemDataExporter CreateExporter(FileFormat fileFormat)
        {
            switch (fileFormat)
            {
                case FileFormat.Text:
                    return new FeatureTextExporter();
                case FileFormat.Xml:
                    return new FeatureXmlExporter();
                case FileFormat.Excel:
                    return new FeatureExcelExporter();
                default:
                    throw new ArgumentOutOfRangeException(nameof(fileFormat));
            }
        }
    }
}
