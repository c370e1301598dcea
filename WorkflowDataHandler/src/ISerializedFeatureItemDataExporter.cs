using FeatureGenerics.ViewModel;
using System.Collections.Generic;
using System.Xml;

namespace WorkflowDataHandler
{
    /// <summary>
    /// Exports <see cref="SerializedFeatureItemData"/> to a file, or to XML nodes.
    /// </summary>
    public interface ISerializedFeatureItemDataExporter
    {
        void Export(List<SerializedFeatureItemData> serializedFeatureItemDatas, string exportFilePath);

        XmlNodeList Export(List<SerializedFeatureItemData> serializedFeatureItemDatas);
    }
}
