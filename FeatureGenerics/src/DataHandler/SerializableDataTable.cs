/*
 * Gives a DataTable an XML-friendly shape: columns as name and type-name pairs, and rows as plain
 * object arrays. Every class here has a copy constructor, and the table's copy builds new column
 * and row objects so the two lists can change independently.
 */
using System.Collections.Generic;
using System.Linq;

namespace FeatureGenerics.DataHandler
{
    public class SerializableDataTable
    {
        /// <summary>
        /// Both lists start empty, so the copy constructor can append to them and an unfilled table
        /// never has null lists.
        /// </summary>
        public SerializableDataTable()
        {
            Columns = new List<SerializeDataColumn>();
            Rows = new List<SerializeDataRow>();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="serializableDataTable">serializableDataTable to copy</param>
        public SerializableDataTable(SerializableDataTable serializableDataTable)
            : this()
        {
            Columns.AddRange(serializableDataTable.Columns.Select(c => new SerializeDataColumn(c)));
            Rows.AddRange(serializableDataTable.Rows.Select(r => new SerializeDataRow(r)));
        }

        public List<SerializeDataColumn> Columns { get; set; }

        public List<SerializeDataRow> Rows { get; set; }
    }

    public class SerializeDataColumn
    {
        public SerializeDataColumn() { }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="serializeDataColumn">serializeDataColumn to copy</param>
        public SerializeDataColumn(SerializeDataColumn serializeDataColumn)
        {
            Name = serializeDataColumn.Name;
            Type = serializeDataColumn.Type;
        }

        public string Name { get; set; }

        public string Type { get; set; }
    }

    public class SerializeDataRow
    {
        public SerializeDataRow() { }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="serializeDataRow">serializeDataRow to copy</param>
        public SerializeDataRow(SerializeDataRow serializeDataRow)
        {
            // The array itself is new, but the element objects it holds are shared with the source
            // row.
            Values = new object[serializeDataRow.Values.Length];
            serializeDataRow.Values.CopyTo(Values, 0);
        }

        public object[] Values { get; set; }
    }
}
