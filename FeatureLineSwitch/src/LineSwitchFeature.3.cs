/*
 * Reads and writes three level-two switch settings (an enabled flag, a delay and a value) in one
 * memory bank of a network node. Each setting has its own single-column DataTable in FeatureData,
 * created in the constructor under the same key. Each Queue method clears that table and then
 * passes a read or write action to the base class's QueueAction. Reads ask for bytes at a fixed
 * offset, and a callback turns the reply into one row. Writes unlock the bank, write and lock it
 * again, and add no row.
 */
using CommLayer;
using CommLayerInterface;
using System.Data;
using Utility;
using NetworkLayout;

internal class LineSwitchFeature : LevelSwitchFeature
{
    /// <summary>
    /// Each table's one column has the same name as the table and its FeatureData key, so the
    /// callbacks can add rows as one-element object arrays.
    /// </summary>
    internal LineSwitchFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        // Level Two Switch Enabled
        System.Data.DataTable enabledTable = new System.Data.DataTable(FeatureSet.LineSwitch.LevelTwoEnabled);
        enabledTable.Columns.Add(FeatureSet.LineSwitch.LevelTwoEnabled, typeof(bool));
        this.FeatureData.Add(FeatureSet.LineSwitch.LevelTwoEnabled, enabledTable);

        // Level Two Delay
        System.Data.DataTable delayTable = new System.Data.DataTable(FeatureSet.LineSwitch.LevelTwoDelayTime);
        delayTable.Columns.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, typeof(int));
        this.FeatureData.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, delayTable);

        // Level Two Switch Value
        System.Data.DataTable valueTable = new System.Data.DataTable(FeatureSet.LineSwitch.LevelTwoValue);
        valueTable.Columns.Add(FeatureSet.LineSwitch.LevelTwoValue, typeof(int));
        this.FeatureData.Add(FeatureSet.LineSwitch.LevelTwoValue, valueTable);
    }

    internal void QueueEnabledRead(NetworkNode node)
    {
        // Clearing before queuing drops rows from earlier requests, so once the read completes the
        // table holds only its result.
        this.FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
        this.QueueAction(() => UpdateLevelTwoEnabled(node), FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.Read, node);
    }

    internal void QueueEnabledWrite(bool enabled, NetworkNode node)
    {
        this.FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
        this.QueueAction(() => SetLevelTwoEnabled(enabled, node), FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.Write, node);
    }

    internal void QueueDelayRead(NetworkNode node)
    {
        this.FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Clear();
        this.QueueAction(() => ReadActiveSecondDelay(node), FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.Read, node);
    }

    internal void QueueDelayWrite(int levelTwoDelayTime, NetworkNode node)
    {
        this.FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Clear();
        this.QueueAction(() => WriteLevelTwoDelay(levelTwoDelayTime, node), FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.Write, node);
    }

    internal void QueueValueRead(NetworkNode node)
    {
        this.FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Clear();
        this.QueueAction(() => ReadLevelTwoSwitchValue(node), FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.Read, node);
    }

    internal void QueueValueWrite(int levelTwo, NetworkNode node)
    {
        this.FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Clear();
        this.QueueAction(() => WriteLevelTwoSwitchValue(levelTwo, node), FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.Write, node);
    }

    private void UpdateLevelTwoEnabled(NetworkNode node)
    {
        // Requests one byte at offset Constants.oi(27) of bank Constants.oi(9), which is the same
        // location SetLevelTwoEnabled writes to.
        this.ReadMemoryBank((ushort)Constants.oi(9), (byte)Constants.oi(27), 0x01, CallbackLevelTwoEnabled, node);
    }

    private void CallbackLevelTwoEnabled(CommunicationMessage message)
    {
        // Only a byte of exactly 1 counts as enabled; 0, 2 or any other value gives false.
        bool enabled = (message.Data[0] == 1);

        this.FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Rows.Add(new object[] { enabled });
    }

    private void SetLevelTwoEnabled(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[]
        {
            (byte)(enabled ? 0x01 : 0x00)
        };

        // The write is bracketed by unlocking and relocking the same bank, and every write method
        // in this class follows this order.
        this.UnlockMemoryBank((ushort)Constants.oi(9), node);
        this.WriteMemoryBank((ushort)Constants.oi(9), (byte)Constants.oi(27), data, node);
        this.LockMemoryBank((ushort)Constants.oi(9), node);
    }

    private void WriteLevelTwoDelay(int secondDelayTime, NetworkNode node)
    {
        byte[] data = new byte[2];
        // Splits the value big-endian into its low 16 bits. For example, 300 (0x012C) becomes
        // 0x01, 0x2C, while 70000 keeps only 0x1170 and negative values lose their sign.
        data[0] = (byte)((secondDelayTime >> 0x08) & 0x00FF);
        data[1] = (byte)(secondDelayTime & 0x00FF);
        this.UnlockMemoryBank((ushort)Constants.oi(9), node);
        this.WriteMemoryBank((ushort)Constants.oi(9), (byte)Constants.oi(28), data, node);
        this.LockMemoryBank((ushort)Constants.oi(9), node);
    }

    private void WriteLevelTwoSwitchValue(int levelTwoValue, NetworkNode node)
    {
        byte[] data = new byte[2];
        data[0] = (byte)((levelTwoValue >> 0x08) & 0x00FF);
        data[1] = (byte)(levelTwoValue & 0x00FF);
        this.UnlockMemoryBank((ushort)Constants.oi(9), node);
        this.WriteMemoryBank((ushort)Constants.oi(9), (byte)Constants.oi(29), data, node);
        this.LockMemoryBank((ushort)Constants.oi(9), node);
    }

    private void ReadActiveSecondDelay(NetworkNode node)
    {
        // Delay and value reads share CallbackLevelTwoSettings, which tells them apart by the
        // reply address.
        this.ReadMemoryBank((ushort)Constants.oi(9), (byte)Constants.oi(28), 0x02, CallbackLevelTwoSettings, node);
    }

    private void ReadLevelTwoSwitchValue(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)Constants.oi(9), (byte)Constants.oi(29), 0x02, CallbackLevelTwoSettings, node);
    }

    private void CallbackLevelTwoSettings(CommunicationMessage message)
    {
        // A reply from any address other than offset 28 or 29 adds no row.
        if (message.Addr == Constants.oi(28))
        {
            // Rebuilds the big-endian pair. For example, 0x01, 0x2C gives 256 + 44 = 300, so
            // results always fall in 0 to 65535.
            int levelTwoDelay = (message.Data[0x00] << 8) + message.Data[0x01];
            this.FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Rows.Add(new object[] { levelTwoDelay });
        }
        else if (message.Addr == Constants.oi(29))
        {
            int levelTwoValue = (message.Data[0x00] << 8) + message.Data[0x01];
            this.FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Rows.Add(new object[] { levelTwoValue });
        }
    }
}
