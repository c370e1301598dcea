/*
 * Reads one memory bank from a network node and writes new bytes back to it, unlocking it before
 * the write and locking it after. Each reply message is decoded into a module ID and a boolean
 * flag and added as one row to the feature's Values table. Every call here uses the same bank
 * number, and it is the one listed as used.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

internal class MemoryBankSession : MemoryBankHandler
{
    #region 建構函式

    public MemoryBankSession(ICommunicationManager commManager)
        : base(commManager)
        { }
    #endregion

    #region -.Utility FeatureImplement Methods Override-

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort)ValueTable.kw(12)
        };
    }

    #endregion

    #region -.Process FeatureProtocol-

    protected override void Task_read(NetworkNode node)
    {
        this.ReadMemoryBank(
            (ushort)ValueTable.kw(12),
            (byte)ValueTable.kw(10),
            (byte)ValueTable.kw(2),
            new Action<CommunicationMessage>(this.cl),
            node
        );
    }

    /// <summary>
    /// The write sits between the unlock and lock steps, so the bank is locked again once the write
    /// is issued.
    /// </summary>
    protected override void WriteBank(byte[] values, NetworkNode node)
    {
        this.UnlockMemoryBank((ushort)ValueTable.kw(12), node);
        this.WriteMemoryBank(
            (ushort)ValueTable.kw(12),
            (byte)ValueTable.kw(10),
            values,
            node
        );
        this.LockMemoryBank((ushort)ValueTable.kw(12), node);
    }

    protected override void HandleMessage(CommunicationMessage message)
    {
        // Four message bytes are shifted and OR-ed together into one 32-bit ID.
        UInt32 moduleID = (UInt32)(
            (UInt32)message.Data[ValueTable.kw(3)] << ValueTable.kw(4) |
            (UInt32)message.Data[ValueTable.kw(6)] << ValueTable.kw(7) |
            (UInt32)message.Data[ValueTable.kw(8)] << ValueTable.kw(9) |
            (UInt32)message.Data[ValueTable.kw(10)]
        );
        // Any nonzero byte becomes true.
        bool value = Convert.ToBoolean(
            message.Data[ValueTable.kw(11)]
        );
        // Slots not set below stay null.
        object[] row = new object[ValueTable.kw(6)];
        row[ValueTable.kw(0)] = moduleID;
        row[ValueTable.kw(3)] = value;
        this.FeatureData[Utility.FeatureSet.ResetModulesValuesCommand.Values].Rows.Add(
            row
        );
    }

    #endregion
}
