using System.Linq;
using NetworkLayout;
using System.Data;
using CommLayerInterface;
using Utility;

/// <summary>
/// Feature class containing Minimum Dimming Level and Lamp Curve Selection for the light output for 1-10V Dimming LCU
/// </summary>
internal class CurveSelectionHandler : EnabledFlagController
{
    /// <summary>
    /// Constructor which initializes the 
    /// data Objects of the feature class 
    /// and adds them to the dictionary.
    /// </summary>
    public CurveSelectionHandler(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        // The table and its single column share one key name, and the row added later must hold
        // exactly one byte.
        DataTable curveSelection = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);
        curveSelection.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, typeof(byte));
        FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, curveSelection);
    }

    /// <summary>
    /// Clears the Curve Select data table and requests the reading of the curve selection from the node.
    /// </summary>
    internal void ScheduleCurveSelectionRead(NetworkNode node)
    {
        // Clearing first leaves the table empty until the queued read adds the new row.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Clear();
        QueueAction(() => ReadCurveSelectionBank(node), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, ReadWriteStatus.Complete, node);
    }

    /// <summary>
    /// Takes the curveSelection and finds the node 
    /// to set the memory bank of the light to the certain value. 
    /// </summary>
    internal void ScheduleCurveSelectionWrite(byte curveSelection, NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Clear();
        // Writes complete with a relog status while reads complete plainly, so the two schedules
        // differ only in the status passed.
        QueueAction(() => WriteCurveSelectionBank(curveSelection, node), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, ReadWriteStatus.CompleteWithRelog, node);
    }

    /// <summary>
    /// Reads the enabled flag from the memory bank of the node.
    /// </summary>
    protected override void ReadEnabledFlagBank(NetworkNode node)
    {
        // The enabled flag sits in the same bank as curve selection and dim-to-off values but at
        // its own one-byte offset.
        ReadMemoryBank((ushort)ValueProvider.qd(22), (byte)ValueProvider.qd(12), 1, OnEnabledFlagReceived, node);
    }

    /// <summary>
    /// Unlocks the memory bank, writes the enabled flag to the node and locks it again.
    /// </summary>
    protected override void WriteEnabledFlagBank(bool enabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ValueProvider.qd(22), node);
        // The flag is sent as a single converted byte, written between an unlock and a lock of the
        // bank.
        WriteMemoryBank((ushort)ValueProvider.qd(22), (byte)ValueProvider.qd(12), new byte[] { Conversion.ToByte(enabled) }, node);
        LockMemoryBank((ushort)ValueProvider.qd(22), node);
    }

    /// <summary>
    /// Reads the memory bank from the node and adds the data to curve selection data table.
    /// </summary>
    protected void ReadCurveSelectionBank(NetworkNode node)
    {
        // One byte is read at the curve selection offset, separate from the enabled flag offset.
        ReadMemoryBank((ushort)ValueProvider.qd(22), (byte)ValueProvider.qd(10), 1, OnCurveSelectionMessage, node);
    }

    /// <summary>
    /// Unlocks the memory bank, writes the curve selection to the node and locks it again.
    /// </summary>
    protected void WriteCurveSelectionBank(byte curveSelection, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ValueProvider.qd(22), node);
        WriteMemoryBank((ushort)ValueProvider.qd(22), (byte)ValueProvider.qd(10), new byte[] { curveSelection }, node);
        LockMemoryBank((ushort)ValueProvider.qd(22), node);
    }

    /// <summary>
    /// Takes a message and passes on the enabled flag it holds.
    /// </summary>
    protected override void OnEnabledFlagReceived(CommunicationMessage message)
    {
        // As with dim-to-off, only the value 1 is treated as enabled.
        gk(message.Data[0] == 1);
    }

    /// <summary>
    /// Takes a message and passes on the curve selection it holds.
    /// </summary>
    protected void OnCurveSelectionMessage(CommunicationMessage message)
    {
        AppendCurveSelectionRow(message.Data[0]);
    }

    /// <summary>
    /// Adds the values to the data table
    /// </summary>
    protected void AppendCurveSelectionRow(byte curveSelection)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Rows.Add(curveSelection);
    }
}
