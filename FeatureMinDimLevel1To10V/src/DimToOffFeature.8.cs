/*
 * Adds dim-to-off settings to the curve-selection controller: an enabled flag plus fade-on and
 * fade-off bytes, held as one row of a three-column table under the DimToOffValues key. The base
 * constructor runs first, so FeatureData holds both the curve-selection and dim-to-off tables. The
 * queue methods clear the table and defer a three-byte read or write at position 27 of bank 11. A
 * read response becomes one row in column order.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using Utility.FeatureSet;

internal class DimToOffFeature : CurveSelectionFeature
{
    public DimToOffFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable dataTable = new DataTable(MinDimLevelOneToTenVolt.DimToOffValues);
        dataTable.Columns.Add(MinDimLevelOneToTenVolt.EnabledDimToOff, typeof(bool));
        dataTable.Columns.Add(MinDimLevelOneToTenVolt.FadeOnTime, typeof(byte));
        dataTable.Columns.Add(MinDimLevelOneToTenVolt.FadeOffTime, typeof(byte));
        FeatureData.Add(MinDimLevelOneToTenVolt.DimToOffValues, dataTable);
    }


    #region Commands

    internal void QueueDimToOffRead(NetworkNode node)
    {
        // Clearing first keeps the table at a single row once the queued read finishes.
        FeatureData[MinDimLevelOneToTenVolt.DimToOffValues].Clear();
        QueueAction(() => ReadDimToOff(node), MinDimLevelOneToTenVolt.DimToOffValues,
                    ReadWriteStatus.Reading, node);
    }

    /// <summary>
    /// The array is written unchanged from position 27, the same place the read starts, so its
    /// bytes line up with the enabled, fade-on and fade-off columns.
    /// </summary>
    internal void QueueDimToOffWrite(byte[] values, NetworkNode node)
    {
        FeatureData[MinDimLevelOneToTenVolt.DimToOffValues].Clear();
        QueueAction(() => WriteDimToOff(values, node), MinDimLevelOneToTenVolt.DimToOffValues,
                    ReadWriteStatus.Writing, node);
    }

    #endregion

    #region Responses

    protected void ReadDimToOff(NetworkNode node)
    {
        ReadMemoryBank(11, 27, 3, AddDimToOffRow, node);
    }

    protected void WriteDimToOff(byte[] values, NetworkNode node)
    {
        UnlockMemoryBank(11, node);
        WriteMemoryBank(11, 27, values, node);
        LockMemoryBank(11, node);
    }

    protected void AddDimToOffRow(CommunicationMessage message)
    {
        //got to return the whole dataTable row.
        DataRowCollection rows =
            FeatureData[MinDimLevelOneToTenVolt.DimToOffValues].Rows;
        // Example: data bytes 1, 5, 8 give the row (true, 5, 8); a first byte of 2 would give
        // false.
        rows.Add(message.Data[0] == 1, message.Data[1], message.Data[2]);
    }

    #endregion
}
