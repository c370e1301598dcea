/*
 * Wraps an item's DataTable and converts it to and from SerializableDataTable for XML. Reading
 * Data builds a fresh serializable copy on each call, and writing it rebuilds FeatureData as a new
 * table named after ItemName. Because the setter reads ItemName, ItemName has to be set before
 * Data, which is the order the copy constructor uses.
 */
using System.Data;
using System.Linq;
using System.Xml.Serialization;

namespace FeatureGenerics.DataHandler
{
    public class FeatureItemData
    {
        public FeatureItemData() { }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="featureItemData">FeatureItemData to copy</param>
        public FeatureItemData(FeatureItemData featureItemData)
        {
            ItemName = featureItemData.ItemName;
            // A source with no table yields an empty serializable table, so the copy ends up with
            // an empty DataTable rather than null.
            Data = featureItemData.Data == null ? new SerializableDataTable() : new SerializableDataTable(featureItemData.Data);
        }

        public string ItemName { get; set; }

        public SerializableDataTable Data
        {
            get
            {
                // Returns null when no table is set; changes made to the returned object do not
                // affect FeatureData.
                return ConvertDataTableToSerializable();
            }

            set
            {
                FeatureData = ConvertSerializableDataTableToNormal(value);
            }
        }

        [XmlIgnore]
        public DataTable FeatureData { get; set; }

        private SerializableDataTable ConvertDataTableToSerializable()
        {
            if (FeatureData == null)
                return null;

            var serializableDataTable = new SerializableDataTable();
            
            serializableDataTable.Columns = new System.Collections.Generic.List<SerializeDataColumn>();
            foreach(DataColumn column in FeatureData.Columns)
            {
                var serializedColumn = new SerializeDataColumn();

                serializedColumn.Name = column.ColumnName;
                // The type is stored by its full name, for example System.Int32, which
                // Type.GetType reads back on load.
                serializedColumn.Type = column.DataType.ToString();

                serializableDataTable.Columns.Add(serializedColumn);
            }

            foreach (DataRow row in FeatureData.Rows)
            {
                serializableDataTable.Rows.Add(new SerializeDataRow { Values = row.ItemArray.Where(x => x != null).ToArray() });
            }

            return serializableDataTable;
        }

        private DataTable ConvertSerializableDataTableToNormal(SerializableDataTable dataTable)
        {
            var data = new DataTable(ItemName);

            foreach (var column in dataTable.Columns)
            {
                var newColumn = new DataColumn(column.Name);
                newColumn.DataType = System.Type.GetType(column.Type);

                data.Columns.Add(newColumn);
            }

            foreach (var row in dataTable.Rows)
            {
                // Each values array fills the columns in order, so its length and element types
                // must match the columns.
                data.Rows.Add(row.Values);
            }

            return data;
        }
    }
}
