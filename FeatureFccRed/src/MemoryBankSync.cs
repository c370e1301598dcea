using System;
using System.Collections.Generic;

internal class MemoryBankSync : BankedDeviceBase
{
    public MemoryBankSync(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Defines the memory bank ids used for read/write operation
    /// </summary>
    /// <returns>Returns a list of memory bank id</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // Must match bank 13 used for reading and writing below.
        return new List<ushort>
        {
            (ushort)13
        };
    }

    /// <summary>
    /// Reads the complete memory bank content
    /// </summary>
    /// <param name="node">Node where memory bank to be read</param>
    protected override void ReadFccRedData(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)13, (byte)5, (byte)6, new Action<CommLayerInterface.CommunicationMessage>(OnMemoryBankRead), node);
    }

    /// <summary>
    /// Writes the FCC Red test data to the memory bank
    /// </summary>
    /// <param name="values">Write data</param>
    /// <param name="node">Node where memory bank to be write</param>
    protected override void ApplyBankValues(byte[] values, NetworkLayout.NetworkNode node)
    {
        // Unlocks bank 13 only for this write and locks it again afterwards, so the write must
        // stay between these two calls.
        base.UnlockMemoryBank((ushort)13, node);
        base.WriteMemoryBank((ushort)13, (byte)5, values, node);
        base.LockMemoryBank((ushort)13, node);
    }

    /// <summary>
    /// Handles the data received for read
    /// </summary>
    /// <param name="message">Contains the response data</param>
    protected override void StoreMessageFeatures(CommLayerInterface.CommunicationMessage message)
    {
        // Takes Data bytes 0, 1, 3, 4 and 5 and skips byte 2, so a response needs at least six
        // bytes. Each read appends new rows rather than replacing earlier values.
        base.FeatureData[Utility.FeatureSet.FccRed.FRTExecutionState].Rows.Add(new object[] { message.Data[0] });
        base.FeatureData[Utility.FeatureSet.FccRed.FRTTestId].Rows.Add(new object[] { message.Data[1] });
        base.FeatureData[Utility.FeatureSet.FccRed.WirelessInterface].Rows.Add(new object[] { message.Data[3] });
        base.FeatureData[Utility.FeatureSet.FccRed.Channel].Rows.Add(new object[] { message.Data[4] });
        base.FeatureData[Utility.FeatureSet.FccRed.LightLevel].Rows.Add(new object[] { message.Data[5] });
    }
}
