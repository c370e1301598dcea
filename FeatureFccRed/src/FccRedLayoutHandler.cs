/*
 * Reads one memory bank from a network node, writes values back to that bank between an unlock and
 * a lock, and stores a received message as new rows in five feature data tables. UsedMemoryBanks,
 * ReadFromNode and ExecuteBankCommand all name the same bank code.
 */
using System.Collections.Generic;
using System.Data;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

class FccRedLayoutHandler : MemoryBankDeviceBase
{
    public FccRedLayoutHandler(ICommunicationManager commManager) : base(commManager)
    {

    }

    public override List<ushort> UsedMemoryBanks() { return new List<ushort> { (ushort)MemoryBankCodes.md(13) }; }

    protected override void ReadFromNode(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBankCodes.md(13),
                       (byte)MemoryBankCodes.md(5),
                       (byte)MemoryBankCodes.md(6),
                       cv,
                       node);
    }

    protected override void ExecuteBankCommand(byte[] values, NetworkNode node)
    {
        // The lock is called only after WriteMemoryBank returns, so the write runs while the bank
        // is unlocked.
        UnlockMemoryBank((ushort)MemoryBankCodes.md(13), node);
        WriteMemoryBank((ushort)MemoryBankCodes.md(13), (byte)MemoryBankCodes.md(5), values, node);
        LockMemoryBank((ushort)MemoryBankCodes.md(13), node);
    }

    protected override void StoreReceivedData(CommunicationMessage message)
    {
        // Each field becomes a new row in its own table, so rows build up across messages instead
        // of replacing earlier ones.
        AddValue(FeatureData[FeatureSet.FccRed.FRTExecutionState].Rows, message.Data[MemoryBankCodes.md(0)]);
        AddValue(FeatureData[FeatureSet.FccRed.FRTTestId].Rows, message.Data[MemoryBankCodes.md(1)]);
        AddValue(FeatureData[FeatureSet.FccRed.WirelessInterface].Rows, message.Data[MemoryBankCodes.md(3)]);
        AddValue(FeatureData[FeatureSet.FccRed.Channel].Rows, message.Data[MemoryBankCodes.md(4)]);
        AddValue(FeatureData[FeatureSet.FccRed.LightLevel].Rows, message.Data[MemoryBankCodes.md(5)]);
    }

    /// <summary>
    /// Builds an object array sized by md(1) with the value in slot md(0), then adds it as a row.
    /// </summary>
    static void AddValue(DataRowCollection rows, object value)
    {
        object[] row = new object[MemoryBankCodes.md(1)];
        row[MemoryBankCodes.md(0)] = value;
        rows.Add(row);
    }
}
