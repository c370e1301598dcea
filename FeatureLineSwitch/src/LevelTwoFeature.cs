/*
 * Exposes a line switch's level-two settings (an enabled flag, a delay time and a value) as three
 * single-column DataTables kept in the inherited FeatureData dictionary. Each public Read or Write
 * method hands QueueAction a work item, a feature key, a status and the node. The queued work item
 * then reads or writes a fixed address in the line switch memory bank. Reads clear their table
 * first, and a callback fills it when the reply arrives. Writes wrap the memory write in an unlock
 * and a lock of that bank, and delay time and value travel as two 7-bit bytes.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;

class LevelTwoFeature : LineSwitchConfig
{
    /// <summary>
    /// Each table uses the same key for its table name, its only column and its dictionary entry,
    /// so the reply callbacks find their table by that key alone.
    /// </summary>
    internal LevelTwoFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        // Create feature dataset to hold features data.
        DataTable dataTable = new DataTable(Utility.FeatureSet.LineSwitch.LevelTwoEnabled);
        dataTable.Columns.Add(Utility.FeatureSet.LineSwitch.LevelTwoEnabled, typeof(bool));
        FeatureData.Add(Utility.FeatureSet.LineSwitch.LevelTwoEnabled, dataTable);

        DataTable levelTwoDelayTime = new DataTable(Utility.FeatureSet.LineSwitch.LevelTwoDelayTime);
        levelTwoDelayTime.Columns.Add(Utility.FeatureSet.LineSwitch.LevelTwoDelayTime, typeof(int));
        FeatureData.Add(Utility.FeatureSet.LineSwitch.LevelTwoDelayTime, levelTwoDelayTime);

        DataTable levelTwoValue = new DataTable(Utility.FeatureSet.LineSwitch.LevelTwoValue);
        levelTwoValue.Columns.Add(Utility.FeatureSet.LineSwitch.LevelTwoValue, typeof(int));
        FeatureData.Add(Utility.FeatureSet.LineSwitch.LevelTwoValue, levelTwoValue);
    }

    internal void ReadEnabledState(NetworkNode node)
    {
        // Clearing before queueing leaves the table empty until the reply is added, so a caller
        // that looks before the callback runs sees no row rather than an old value.
        FeatureData[Utility.FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
        QueueAction(() => ReadLevelTwoFeaturesMemoryBank(node), Utility.FeatureSet.LineSwitch.LevelTwoEnabled,
            ReadWriteStatus.Fetching, node);
    }

    internal void WriteEnabledState(bool enabled, NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
        QueueAction(() => WriteLevelTwoSwitch(enabled, node), Utility.FeatureSet.LineSwitch.LevelTwoEnabled,
            ReadWriteStatus.Writting, node);
    }

    internal void ReadDelayTime(NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.LineSwitch.LevelTwoDelayTime].Clear();
        QueueAction(() => ReadLevelTwoDelayTime(node), Utility.FeatureSet.LineSwitch.LevelTwoDelayTime,
            ReadWriteStatus.Fetching, node);
    }

    /// <summary>
    /// Unlike WriteEnabledState, this does not clear the table, so a delay read earlier stays in it
    /// until the next ReadDelayTime.
    /// </summary>
    internal void WriteDelayTime(int levelTwoDelayTime, NetworkNode node)
    {
        QueueAction(() => WriteLevelTwoDelayTime(levelTwoDelayTime, node), Utility.FeatureSet.LineSwitch.LevelTwoDelayTime,
            ReadWriteStatus.Writting, node);
    }

    internal void ReadValue(NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.LineSwitch.LevelTwoValue].Clear();
        QueueAction(() => ReadLevelTwoValue(node), Utility.FeatureSet.LineSwitch.LevelTwoValue,
            ReadWriteStatus.Fetching, node);
    }

    internal void WriteValue(int levelTwo, NetworkNode node)
    {
        QueueAction(() => WriteLevelTwoValue(levelTwo, node), Utility.FeatureSet.LineSwitch.LevelTwoValue,
            ReadWriteStatus.Writting, node);
    }

    /// <summary>
    /// The reply is routed to MessageReceived, which turns it into the enabled flag.
    /// </summary>
    void ReadLevelTwoFeaturesMemoryBank(NetworkNode node)
    {
        // Read level two enable from memory bank.
        ReadMemoryBank((ushort) Utility.FeatureSet.LineSwitch.MemoryBank.LineSwitch,
            (byte)Utility.FeatureSet.LineSwitch.MemoryBankAddress.LevelTwoEnabled,
            (byte)Utility.FeatureSet.LineSwitch.MemoryBankAddress.LevelTwoEnabledLength,
            MessageReceived, node);
    }

    void MessageReceived(CommunicationMessage message)
    {
        // Only the first data byte is inspected, and any byte other than the Enable code is taken
        // as false.
        bool enabled = (message.Data[0] == (byte) Utility.FeatureSet.LineSwitch.EnableConfig.Enable);

        FeatureData[Utility.FeatureSet.LineSwitch.LevelTwoEnabled].Rows.Add(enabled);
    }

    void WriteLevelTwoSwitch(bool enabled, NetworkNode node)
    {
        // Enable or disable level two switch feature.
        byte[] data = { enabled ? (byte) Utility.FeatureSet.LineSwitch.EnableConfig.Enable: (byte) Utility.FeatureSet.LineSwitch.EnableConfig.Disable};
        // The bank is unlocked, written and locked again in that order for each write, and the
        // delay and value writers below repeat the same sequence.
        UnlockMemoryBank((ushort) Utility.FeatureSet.LineSwitch.MemoryBank.LineSwitch, node);
        WriteMemoryBank((ushort) Utility.FeatureSet.LineSwitch.MemoryBank.LineSwitch,
            (byte)Utility.FeatureSet.LineSwitch.MemoryBankAddress.LevelTwoEnabled, data, node);
        LockMemoryBank((ushort) Utility.FeatureSet.LineSwitch.MemoryBank.LineSwitch, node);
    }

    void WriteLevelTwoDelayTime(int secondDelayTime, NetworkNode node)
    {
        byte[] data = new byte[2];
        // The high 7 bits go first and the low 7 bits second. For example, 300 gives data[0] =
        // (300 >> 7) & 0x7F = 2 and data[1] = 300 & 0x7F = 44. Bits above the 14th are dropped, so
        // 16383 is the largest value that round-trips.
        data[0] = (byte)((secondDelayTime >> 7) & 0x7F);
        data[1] = (byte)(secondDelayTime & 0x7F);
        UnlockMemoryBank((ushort) Utility.FeatureSet.LineSwitch.MemoryBank.LineSwitch, node);
        WriteMemoryBank((ushort) Utility.FeatureSet.LineSwitch.MemoryBank.LineSwitch,
            (byte) Utility.FeatureSet.LineSwitch.MemoryBankAddress.LevelTwoDelayTime, data, node);
        LockMemoryBank((ushort) Utility.FeatureSet.LineSwitch.MemoryBank.LineSwitch, node);
    }

    void WriteLevelTwoValue(int levelTwoValue, NetworkNode node)
    {
        // Uses the same two-byte 7-bit packing as WriteLevelTwoDelayTime.
        byte[] data = new byte[2];
        data[0] = (byte)((levelTwoValue >> 7) & 0x7F);
        data[1] = (byte)(levelTwoValue & 0x7F);
        UnlockMemoryBank((ushort) Utility.FeatureSet.LineSwitch.MemoryBank.LineSwitch, node);
        WriteMemoryBank((ushort) Utility.FeatureSet.LineSwitch.MemoryBank.LineSwitch,
            (byte) Utility.FeatureSet.LineSwitch.MemoryBankAddress.LevelTwoValue, data, node);
        LockMemoryBank((ushort) Utility.FeatureSet.LineSwitch.MemoryBank.LineSwitch, node);
    }

    /// <summary>
    /// The delay and value reads share MessageReceivedLine, which tells the two replies apart by
    /// their address.
    /// </summary>
    void ReadLevelTwoDelayTime(NetworkNode node)
    {
        ReadMemoryBank((ushort) Utility.FeatureSet.LineSwitch.MemoryBank.LineSwitch,
            (byte)Utility.FeatureSet.LineSwitch.MemoryBankAddress.LevelTwoDelayTime,
            (byte)Utility.FeatureSet.LineSwitch.MemoryBankAddress.LevelTwoDelayTimeLength, MessageReceivedLine, node);
    }

    void ReadLevelTwoValue(NetworkNode node)
    {
        ReadMemoryBank((ushort) Utility.FeatureSet.LineSwitch.MemoryBank.LineSwitch,
            (byte)Utility.FeatureSet.LineSwitch.MemoryBankAddress.LevelTwoValue,
            (byte)Utility.FeatureSet.LineSwitch.MemoryBankAddress.LevelTwoValueLength, MessageReceivedLine, node);
    }

    private void MessageReceivedLine(CommunicationMessage message)
    {
        int value = 0;
        // The reply's address decides which table receives the decoded number. A reply at any
        // other address adds no row.
        if (message.Addr == (byte)Utility.FeatureSet.LineSwitch.MemoryBankAddress.LevelTwoDelayTime)
        {
            // This reverses the 7-bit packing: bytes 2 and 44 give (2 << 7) + 44 = 300.
            value = (message.Data[0] << 7) + message.Data[1];
            FeatureData[Utility.FeatureSet.LineSwitch.LevelTwoDelayTime].Rows.Add(value);
        }
        else if (message.Addr == (byte)Utility.FeatureSet.LineSwitch.MemoryBankAddress.LevelTwoValue)
        {
            value = (message.Data[0] << 7) + message.Data[1];
            FeatureData[Utility.FeatureSet.LineSwitch.LevelTwoValue].Rows.Add(value);
        }
    }
}
