/*
 * Handles memory bank 13 of a network node for the FccRed feature set. ReportALL requests a read
 * of bank 13, and WriteFeatureBank writes values to it between an unlock and a lock.
 * StoreFeatureRows files five bytes of a reply message into the feature tables.
 */
using System.Collections.Generic;
using Utility;
using CommLayer;
using NetworkLayout;
using CommLayerInterface;
using Utility;
using Utility.Components.Dialogs;

class FeatureBankHandler : BankCommunicator
{
    public FeatureBankHandler(ICommunicationManager commManager) :
        base(commManager)
    { }

    /// <summary>
    /// Bank 13 is the only bank listed, which matches the bank number used by every read and write
    /// call below.
    /// </summary>
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
    {
        return new System.Collections.Generic.List<ushort>() { 13 };
    }


    #region Auto-generated Library Code

    protected override void ReportALL(NetworkNode node)
    {
        this.ReadMemoryBank(13, 5, 6, this.ShowMessageDisplayErrors, node);
    }

    protected override void WriteFeatureBank(byte[] values, NetworkNode node)
    {
        this.UnlockMemoryBank(13, node);
        this.WriteMemoryBank(13, 5, values, node);
        this.LockMemoryBank(13, node);
    }

    protected override void StoreFeatureRows(CommunicationMessage message)
    {
        // Each message byte becomes a new row in its own table, with byte 2 not stored.
        FeatureData[FeatureSet.FccRed.FRTExecutionState].Rows.Add(new object[] { message.Data[0] });
        FeatureData[FeatureSet.FccRed.FRTTestId].Rows.Add(new object[] { message.Data[1] });
        FeatureData[FeatureSet.FccRed.WirelessInterface].Rows.Add(new object[] { message.Data[3] });
        FeatureData[FeatureSet.FccRed.Channel].Rows.Add(new object[] { message.Data[4] });
        FeatureData[FeatureSet.FccRed.LightLevel].Rows.Add(new object[] { message.Data[5] });
    }

    #endregion
}
