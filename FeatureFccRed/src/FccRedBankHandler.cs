/*
 * Reads and writes memory bank 13 of a network node for the FccRed features, using helpers
 * inherited from BankAccessBase. Writes run unlock, write, then lock on that bank, and each reply
 * adds one row per feature.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility.FeatureSet;

internal class FccRedBankHandler : BankAccessBase
{
    public FccRedBankHandler(ICommunicationManager commManager)
      : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks() => new List<ushort> { 13 };

    protected override void ReadData(NetworkNode node) => ReadMemoryBank(13, 5, 6, SendDataReadMessageDone, node);

    protected override void WriteBankForNode(byte[] values, NetworkNode node)
    {
        // The write sits between unlock and lock so the bank is relocked afterwards.
        UnlockMemoryBank(13, node);
        WriteMemoryBank(13, 5, values, node);
        LockMemoryBank(13, node);
    }

    protected override void StoreMessageFeatures(CommunicationMessage message)
    {
        FeatureData[FccRed.FRTExecutionState].Rows.Add(message.Data[0]);
        FeatureData[FccRed.FRTTestId].Rows.Add(message.Data[1]);
        // Byte 2 of the reply is skipped; only bytes 0, 1, 3, 4 and 5 are stored.
        FeatureData[FccRed.WirelessInterface].Rows.Add(message.Data[3]);
        FeatureData[FccRed.Channel].Rows.Add(message.Data[4]);
        FeatureData[FccRed.LightLevel].Rows.Add(message.Data[5]);
    }
}
