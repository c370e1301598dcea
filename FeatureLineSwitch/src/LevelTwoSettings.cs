/*
 * Keeps three line-switch settings for a network node (an enabled flag, a delay time and a level
 * value), each in its own one-column DataTable in the inherited FeatureData map. Reset methods
 * empty a table and queue a read, and Set methods queue a write. A read fetches bytes from a
 * memory bank, and a callback decodes them and appends a row. A write unlocks the bank, writes,
 * then locks it again. Both integer settings are stored as two bytes of 7 bits each, high part
 * first.
 */
using System.Data;
using CommLayerInterface;
using FeatureGenerics.Common;
using Common = FeatureGenerics.LineSwitch.Common;
using NetworkLayout;
using Utility;
using CommLayer;

internal class LevelTwoSettings : LevelFadeController
{
    #region Constructors

    internal LevelTwoSettings(ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable levelTwoDelayTimeTable = null, levelTwoStateTable = null;

        // Each table's name, its FeatureData key and its single column all use the same
        // feature-set constant, and the Clear calls and the read callbacks look tables up by that
        // key.
        DataTable table = new DataTable(FeatureSet.LineSwitch.LevelTwoEnabled);
        base.FeatureData.Add(FeatureSet.LineSwitch.LevelTwoEnabled, table);
        table.Columns.Add(FeatureSet.LineSwitch.LevelTwoEnabled, typeof(bool));
        levelTwoDelayTimeTable = new DataTable(FeatureSet.LineSwitch.LevelTwoDelayTime);
        base.FeatureData.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, levelTwoDelayTimeTable);
        levelTwoDelayTimeTable.Columns.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, typeof(int));
        levelTwoStateTable = new DataTable(FeatureSet.LineSwitch.LevelTwoValue);
        base.FeatureData.Add(FeatureSet.LineSwitch.LevelTwoValue, levelTwoStateTable);
        levelTwoStateTable.Columns.Add(FeatureSet.LineSwitch.LevelTwoValue, typeof(int));
    }

    #endregion
    #region Methods

    internal void ResetLevelTwoEnabled(NetworkNode node)
    {
        // Clearing before the read is queued means the table holds only the freshly read value
        // once the callback adds its row, not an old row plus a new one.
        base.FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
        base.QueueAction(() => ReadLevelTwoEnabled(node), FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.Read, node);
    }

    internal void SetLevelTwoEnabled(bool enabled, NetworkNode node)
    {
        base.FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
        base.QueueAction(() => WriteLevelTwoEnabled(enabled, node), FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.Write, node);
    }

    internal void ResetLevelTwoDelayTime(NetworkNode node)
    {
        base.FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Clear();
        base.QueueAction(() => ReadLevelTwoDelayTime(node), FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.Read, node);
    }

    internal void ResetLevelTwoValue(NetworkNode node)
    {
        base.FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Clear();
        base.QueueAction(() => ReadLevelTwoValue(node), FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.Read, node);
    }

    internal void SetLevelTwoDelayTime(int levelTwoDelayTime, NetworkNode node)
    {
        base.QueueAction(() => WriteLevelTwoDelayTime(levelTwoDelayTime, node), FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.Write, node);
    }

    internal void SetLevelTwoValue(int levelTwo, NetworkNode node)
    {
        base.QueueAction(() => WriteLevelTwoValue(levelTwo, node), FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.Write, node);
    }

    private void ReadLevelTwoEnabled(NetworkNode node)
    {
        base.ReadMemoryBank(Common.BankID.BANK_ID, Common.AddressID.ADDRESS_ID, 1, ReadLevelTwoEnabled_BufferAvailable, node);
    }
    private void ReadLevelTwoEnabled_BufferAvailable(CommunicationMessage message)
    {
        bool enabled;
        // Only a byte equal to 1 reads as true, so 0, 2 or 0xFF all give false.
        enabled = message.Data[0] == 1;
        base.FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Rows.Add(new object[] { enabled });
    }

    private void WriteLevelTwoEnabled(bool enabled, NetworkNode node)
    {
        // True is written as the byte 1 and false as 0, so a written value reads back unchanged.
        byte[] databuffer = new byte[] { (byte)(enabled ? 1 : 0) };

        // The bank is unlocked before the write and locked again straight after, in that order.
        base.UnlockMemoryBank(Common.BankID.BANK_ID, node);
        base.WriteMemoryBank(Common.BankID.BANK_ID, Common.AddressID.ADDRESS_ID, databuffer, node);
        base.LockMemoryBank(Common.BankID.BANK_ID, node);
    }

    private void WriteLevelTwoDelayTime(int secondDelayTime, NetworkNode node)
    {
        byte[] databuffer = new byte[2];

        base.UnlockMemoryBank(Common.BankID.BANK_ID, node);
        // The low 7 bits go to byte 1 and the next 7 bits to byte 0. For 300 this gives 300 & 0x7F
        // = 44 and 300 >> 7 = 2, so the buffer is {2, 44}. Bits above the 14th are dropped, so
        // 16384 becomes {0, 0}.
        databuffer[1] = (byte)(secondDelayTime & 0x7F);
        databuffer[0] = (byte)(((secondDelayTime >> 7) & 0x7F));
        base.WriteMemoryBank(Common.BankID.BANK_ID, Common.AddressID.LEVELTWO_DELAY_TIME_ADDRESS_ID, databuffer, node);
        base.LockMemoryBank(Common.BankID.BANK_ID, node);
    }

    // the directive is to use lower 7 bits of each byte for a total of 14 bits
    private void WriteLevelTwoValue(int levelTwoValue, NetworkNode node)
    {
        byte[] databuffer = new byte[2];

        base.UnlockMemoryBank(Common.BankID.BANK_ID, node);
        // This uses the same 7-bit split as the delay time, so values from 0 to 16383 read back
        // intact.
        databuffer[1] = (byte)(levelTwoValue & 0x7F);
        databuffer[0] = (byte)(((levelTwoValue >> 7) & 0x7F));
        base.WriteMemoryBank(Common.BankID.BANK_ID, Common.AddressID.LEVELTWO_VALUE_ADDRESS_ID, databuffer, node);
        base.LockMemoryBank(Common.BankID.BANK_ID, node);
    }

    private void ReadLevelTwoDelayTime(NetworkNode node)
    {
        base.ReadMemoryBank(Common.BankID.BANK_ID, Common.AddressID.LEVELTWO_DELAY_TIME_ADDRESS_ID, 2, ReadLevelTwoDelayTime_BufferAvailable, node);
    }

    private void ReadLevelTwoValue(NetworkNode node)
    {
        // This shares the delay-time callback, which picks the target table from the reply's Addr
        // rather than from which read was issued.
        base.ReadMemoryBank(Common.BankID.BANK_ID, Common.AddressID.LEVELTWO_VALUE_ADDRESS_ID, 2, ReadLevelTwoDelayTime_BufferAvailable, node);
    }

    private void ReadLevelTwoDelayTime_BufferAvailable(CommunicationMessage message)
    {
        int secondDelayTime = 0;
        // A reply whose Addr matches neither address adds no row, so the cleared table stays
        // empty.
        if (message.Addr == Common.AddressID.LEVELTWO_DELAY_TIME_ADDRESS_ID)
        {
            // The read reverses the write's split: {2, 44} gives (2 << 7) + 44 = 256 + 44 = 300.
            secondDelayTime = (message.Data[0] << 7) + message.Data[1];
            base.FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Rows.Add(new object[] { secondDelayTime });
        }
        else if (message.Addr == Common.AddressID.LEVELTWO_VALUE_ADDRESS_ID)
        {
            int levelTwoValue = (message.Data[0] << 7) + message.Data[1];
            base.FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Rows.Add(new object[] { levelTwoValue });
        }
    }

    #endregion
}
