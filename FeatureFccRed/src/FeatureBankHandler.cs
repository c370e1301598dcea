/*
 * Reads and writes a six-byte window of memory bank 13 on a network node, starting at word index
 * 5, and copies response bytes into per-field feature tables. Reads hand their response to the
 * base class through a callback, and writes are bracketed by unlocking and relocking the bank.
 */
using NetworkLayout;
using CommLayer;
using CommLayerInterface;
using Utility.PropertyStore;
using Utility;

class FeatureBankHandler : BankAccessBase
{
    private const ushort Bank = 13;
    private const byte WordIndex = 5;
    private const byte Length = 6;

    public FeatureBankHandler(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Reports only bank 13, the single bank this handler reads and writes.
    /// </summary>
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
    {
        return new System.Collections.Generic.List<ushort>() { Bank };
    }

    protected override void ReadFeatureBank(NetworkNode node)
    {
        this.ReadMemoryBank(
            Bank,
            WordIndex,
            Length,
            (cm) => { this.HandleReadResponse(cm); },
            node);
    }

    protected override void WriteFeatureBank(byte[] values, NetworkNode node)
    {
        this.UnlockMemoryBank(Bank, node);
        this.WriteMemoryBank(
            Bank,
            WordIndex,
            values,
            node);

        this.LockMemoryBank(Bank, node);
    }

    protected override void StoreMessageData(CommunicationMessage message)
    {
        // Each response byte becomes one new row in its own table; byte 2 is not stored, and byte
        // 5 requires at least six data bytes, matching Length.
        this.FeatureData[FeatureSet.FccRed.FRTExecutionState].Rows.Add(
            new object[] { message.Data[0] });
        this.FeatureData[FeatureSet.FccRed.FRTTestId].Rows.Add(
            new object[] { message.Data[1] });
        this.FeatureData[FeatureSet.FccRed.WirelessInterface].Rows.Add(
            new object[] { message.Data[3] });
        this.FeatureData[FeatureSet.FccRed.Channel].Rows.Add(
            new object[] { message.Data[4] });
        this.FeatureData[FeatureSet.FccRed.LightLevel].Rows.Add(
            new object[] { message.Data[5] });
    }        
}
