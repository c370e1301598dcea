/*
 * Reads one memory bank from a network node, writes values back to that bank between unlock and
 * lock calls, and copies selected fields of a received message into feature tables, one row per
 * field.
 */
using CommLayer;
using CommLayerInterface;
using System.Collections.Generic;
using NetworkLayout;
using Utility;

class BankSyncCommand : MemoryBankCommand
{
    public BankSyncCommand(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Names the one bank this command uses, the same bank read and written below.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> 
        {
            (ushort)MemoryCodes.md(13)
        };
    }

    protected override void ExecuteRead(NetworkNode node)
    {
        // Starts a read of that bank, with OnFirstReadResponse taking the reply.
        ReadMemoryBank((ushort)MemoryCodes.md(13), (byte)MemoryCodes.md(5), (byte)MemoryCodes.md(6), OnFirstReadResponse, node);
    }

    protected override void ApplyBankWrite(byte[] values, NetworkNode node)
    {
        // The write runs between unlock and lock on the same bank, in that order.
        UnlockMemoryBank((ushort)MemoryCodes.md(13), node);
        WriteMemoryBank((ushort)MemoryCodes.md(13), (byte)MemoryCodes.md(5), values, node);
        LockMemoryBank((ushort)MemoryCodes.md(13), node);
    }

    protected override void StoreMessageFeatures(CommunicationMessage message)
    {
        // Each message data entry picked here is added as one new row in its own feature table.
        FeatureData[FeatureSet.FccRed.FRTExecutionState].Rows.Add(message.Data[MemoryCodes.md(0)]);
        FeatureData[FeatureSet.FccRed.FRTTestId].Rows.Add(message.Data[MemoryCodes.md(1)]);
        FeatureData[FeatureSet.FccRed.WirelessInterface].Rows.Add(message.Data[MemoryCodes.md(3)]);
        FeatureData[FeatureSet.FccRed.Channel].Rows.Add(message.Data[MemoryCodes.md(4)]);
        FeatureData[FeatureSet.FccRed.LightLevel].Rows.Add(message.Data[MemoryCodes.md(5)]);
    }
}
