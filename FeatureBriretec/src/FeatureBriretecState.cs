/*
 * Keeps a BRIRETEC on/off flag and a 0–100 level in two one-column tables, and queues device reads
 * and writes that fill or change them. Each queue method first clears the matching table, then
 * hands an action to QueueAction under that table's key. Subclasses choose how the device is
 * reached. The memory-bank version reads each field as one byte from a fixed bank and sends writes
 * through a generic command entry. The locked version writes both bytes straight into the bank
 * between an unlock and a lock.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using System;
using System.Collections.Generic;
using System.Data;
using static Utility.FeatureSet;
using NetworkLayout;
using System.Linq;
using FeatureGenerics;
using FeatureSet = Utility.FeatureSet;

#region Feature State

abstract class BriretecFeatureBase : FeatureScript
{
    protected abstract void ReadEnabledState(NetworkNode node);
    #region Abstract Methods
    protected abstract void HandleEnabledRead(CommunicationMessage message);
    protected abstract void ReadValue(NetworkNode node);
    protected abstract void HandleValueRead(CommunicationMessage message);
    protected abstract void WriteEnabledValue(bool enabled, int value, NetworkNode node);
    #endregion
    /// <summary>
    /// Both tables take the feature id as their table name but are stored under separate keys, one
    /// for the flag and one for the level.
    /// </summary>
    protected BriretecFeatureBase(ICommunicationManager commManager)
        : base(commManager)
    {
        FeatureData.Add(
                FeatureSet.Briretec.Enabled
                , new DataTable(FeatureSet.Briretec.FeatureId)
                {
                    Columns =
                    {
                        { FeatureSet.Briretec.Enabled, typeof(bool) },
                    },
                });

        DataTable tempDataTable = new DataTable(FeatureSet.Briretec.FeatureId)
        {
            Columns =
            {
                { FeatureSet.Briretec.Value, typeof(int) }
            }
        };

        FeatureData.Add(FeatureSet.Briretec.Value, tempDataTable);
    }

    internal void QueueValueRead(NetworkNode node)
    {
        // Clearing before queuing drops rows from earlier reads, so only the row the read handler
        // adds stays.
        this.FeatureData[FeatureSet.Briretec.Value].Clear();

        QueueAction(() => { this.ReadValue(node); }, FeatureSet.Briretec.Value, ReadWriteStatus.Read, node);
    }

    internal void QueueWrite(bool enabled, int value, NetworkNode node)
    {
        // The range is inclusive and checked before anything is cleared or queued, so 100 passes
        // while 101 or -1 throws and leaves the table as it was.
        if(value < 0 || value > 100)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, 0,100));
        }
        else
        {
            // Writes are queued under the value key, so only the value table is cleared and the
            // flag table keeps its rows.
            this.FeatureData[FeatureSet.Briretec.Value].Clear();

            QueueAction( () => { this.WriteEnabledValue(enabled, value, node); }, FeatureSet.Briretec.Value, ReadWriteStatus.Write, node);
        }
    }

    internal void QueueEnabledRead(NetworkNode node)
    {
        this.FeatureData[FeatureSet.Briretec.Enabled].Clear();
        QueueAction(() => { this.ReadEnabledState(node); }, FeatureSet.Briretec.Enabled, ReadWriteStatus.Read, node);
    }

    #region AddDataRow
    protected void AddEnabledRow(bool enabled)
    {
        this.FeatureData[FeatureSet.Briretec.Enabled].Rows.Add(new object[] { enabled });
    }

    protected void AddValueRow(int value)
    {
        this.FeatureData[FeatureSet.Briretec.Value].Rows.Add(new object[] { value });
    }
    #endregion
}
#endregion

#region V1 Feature 

class BriretecMemoryFeature : BriretecFeatureBase
{
    const ushort FEATURE_MB = 0xC808;
    const byte VALUE_ADDR = 0x05;
    const byte ENABLED_ADDR = 0x04;
    const byte BRIRETEC_CMD = 0x08;
    const ushort GENERIC_CMD_ENTRY = 0xC802;
    public BriretecMemoryFeature(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { FEATURE_MB };
    }

    protected override void ReadEnabledState(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, ENABLED_ADDR, 0x01, HandleEnabledRead, node);
    }

    protected override void HandleEnabledRead(CommunicationMessage message)
    {
        // Only the first byte counts, and only exactly 1 means enabled; 0, 2 or 255 all give
        // false.
        byte tempBriretec = message.Data[0];

        AddEnabledRow(tempBriretec == 1);
    }

    protected override void ReadValue(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, VALUE_ADDR, 0x01, HandleValueRead, node);
    }

    protected override void HandleValueRead(CommunicationMessage message)
    {
        byte tempBriretecVal = message.Data[0];

        AddValueRow(tempBriretecVal);
    }

    protected override void WriteEnabledValue(bool enabled, int value, NetworkNode node)
    {
        // When called through QueueWrite the value is within 0–100, so the byte cast loses
        // nothing. After the reverse the payload is value then flag, e.g. enabled with 60 sends
        // {60, 1}.
        byte[] dataByte = new byte[2] { 0x00, 0x01 };
        dataByte[1] = (byte)value;
        dataByte[0] = Convert.ToByte(enabled);
        Array.Reverse(dataByte);
        WriteCommandEntry(GENERIC_CMD_ENTRY, BRIRETEC_CMD, dataByte, node, true);
    }
}

#endregion

#region Pre V2 Feature - DBS-1752

class BriretecLockedWriteFeature : BriretecMemoryFeature
{
    /// <summary>
    /// These redeclare the base constants with the same values.
    /// </summary>
    const ushort FEATURE_MB = 0xC808;
    const byte ENABLED_ADDR = 0x04;
    public BriretecLockedWriteFeature(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    protected override void WriteEnabledValue(bool enabled, int value, NetworkNode node)
    {
        byte[] dataByte = new byte[2] { 0x00, 0x01 };
        // Unlike the command path, the bytes stay in flag-then-value order. Written from address
        // 0x04, the level lands at 0x05, the address the inherited ReadValue reads.
        dataByte[0] = Convert.ToByte(enabled);
        dataByte[1] = (byte)value;

        UnlockMemoryBank(FEATURE_MB, node);
        WriteMemoryBank(FEATURE_MB, ENABLED_ADDR, dataByte, node);
        LockMemoryBank(FEATURE_MB, node);
    }
}

#endregion
