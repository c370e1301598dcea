/*
 * Reads and writes one six-byte field at offset 5 of memory bank 13 on a network node, through the
 * base class's memory-bank calls. Initialization reads the field and passes FRTSync along with the
 * node, writes wrap the field write in unlock and lock calls, and each received message becomes
 * rows in the feature tables.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;
using Utility.FeatureSet;

class FccRedFeatureNode : MemoryBankNodeBase
{
    private const ushort FccRedMemoryBankId = 13;
    private const byte UpdateFieldOffset = 5;
    private const byte UpdateFieldSize = 6;

    public FccRedFeatureNode(ICommunicationManager commManager) : base(commManager)
    {   
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { FccRedMemoryBankId };
    }

    protected override void InitializeCommandState(NetworkNode node)
    {
        ReadMemoryBank(FccRedMemoryBankId, UpdateFieldOffset, UpdateFieldSize,
            FRTSync, node);
    }

    protected override void WriteAndLockMemoryBank(byte[] values, NetworkNode node)
    {
        // Unlock comes first so the write can reach the bank, and lock comes last to close it
        // again.
        UnlockMemoryBank(FccRedMemoryBankId, node);
        WriteMemoryBank(FccRedMemoryBankId, UpdateFieldOffset, values, node);
        LockMemoryBank(FccRedMemoryBankId, node);
    }

    protected override void StoreFeatureMessage(CommunicationMessage message)
    {
        // Each message adds one row to each of five tables, taking bytes 0, 1, 3, 4 and 5; byte 2
        // is not stored.
        FeatureData[FccRed.FRTExecutionState].Rows.Add(new object[] { message.Data[0] });
        FeatureData[FccRed.FRTTestId].Rows.Add(new object[] { message.Data[1] });
        FeatureData[FccRed.WirelessInterface].Rows.Add(new object[] { message.Data[3] });
        FeatureData[FccRed.Channel].Rows.Add(new object[] { message.Data[4] });
        FeatureData[FccRed.LightLevel].Rows.Add(new object[] { message.Data[5] });
    }    
}
