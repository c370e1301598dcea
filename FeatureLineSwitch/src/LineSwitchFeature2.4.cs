/*
 * Exposes a device's level-two enabled flag, delay time and value as single-column DataTables in
 * the inherited FeatureData, and fills or changes them through queued memory-bank traffic. The
 * internal methods hand a closure to QueueAction together with the table key, a read or write
 * status and the node. When a read closure runs, ReadMemoryBank is given a callback that decodes
 * the reply and appends a row. When a write closure runs, it unlocks the bank, writes the bytes,
 * then locks it again. Delay time and value are both carried as two 7-bit bytes, high part first.
 */
using System;
using CommLayerInterface;
using Utility;
using DeviceLayerInterface;
using CommLayer;
using NetworkLayout;
using System.Data;

internal class LineSwitchFeature2 : FadeLevelFeature
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="commManager">Communication manager used with the feature model</param>
    internal LineSwitchFeature2(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        // Each table is named and keyed by the same FeatureSet constant and holds one column of
        // that name. Rows are only appended by the read callbacks, so an empty table means no
        // value has arrived since the last clear.
        DataTable levelTwoEnabled = new DataTable(FeatureSet.LineSwitch.LevelTwoEnabled);
        levelTwoEnabled.Columns.Add(FeatureSet.LineSwitch.LevelTwoEnabled, typeof(bool));
        FeatureData.Add(FeatureSet.LineSwitch.LevelTwoEnabled, levelTwoEnabled);

        DataTable levelTwoDelayTime = new DataTable(FeatureSet.LineSwitch.LevelTwoDelayTime);
        levelTwoDelayTime.Columns.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, typeof(int));
        FeatureData.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, levelTwoDelayTime);

        DataTable levelTwoValue = new DataTable(FeatureSet.LineSwitch.LevelTwoValue);
        levelTwoValue.Columns.Add(FeatureSet.LineSwitch.LevelTwoValue, typeof(int));
        FeatureData.Add(FeatureSet.LineSwitch.LevelTwoValue, levelTwoValue);
    }

    internal void RefreshLineSwitchEnabled(NetworkNode node)
    {
        FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
        // Clearing first and reading later means the table stays empty until the queued read's
        // reply is handled.
        QueueAction(() => ReadLevelTwoEnabled(node), FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.ReadLimited, node);
    }

    internal void QueueEnabledWrite(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
        QueueAction(() => WriteLevelTwoEnabled(enabled, node), FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.WriteLimited, node);
    }

    internal void RefreshDelayTime(NetworkNode node)
    {
        FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Clear();
        QueueAction(() => ReadLevelTwoDelayTime(node), FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.ReadLimited, node);
    }

    internal void RefreshLevelTwoValue(NetworkNode node)
    {
        FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Clear();
        QueueAction(() => ReadLevelTwoValue(node), FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.ReadLimited, node);
    }

    internal  void QueueDelayTimeWrite(int levelTwoDelayTime, NetworkNode node)
    {
        // Unlike QueueEnabledWrite, the table is not cleared here, so a previously read row stays
        // until the next refresh.
        QueueAction(() => WriteLevelTwoDelayTime(levelTwoDelayTime, node), FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.WriteLimited, node);
    }

    internal void QueueLevelTwoValueWrite(int levelTwo, NetworkNode node)
    {
        QueueAction(() => WriteLevelTwoValue(levelTwo, node), FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.WriteLimited, node);
    }

    private void ReadLevelTwoEnabled(NetworkNode node)
    {
        ReadMemoryBank((ushort)AddressKeys.AddrDeviceType, (byte)AddressKeys.AddrLevelTwoEnabled, (byte)MemoryBankLength.Byte, (CommLayerInterface.CommunicationMessage message) =>
        {
            // Any byte other than BoolByte.True is read as false.
            bool levelTwoEnabled = message.Data[0] == (byte)BoolByte.True;
            FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Rows.Add(levelTwoEnabled);
        }, node);
    }

    private void WriteLevelTwoEnabled(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[(byte)MemoryBankLength.Byte] { enabled ? (byte)BoolByte.True : (byte)BoolByte.False };
        // Unlock, write and lock are issued in this order on the same bank; the write sits between
        // them.
        UnlockMemoryBank((ushort)AddressKeys.AddrDeviceType, node);
        WriteMemoryBank((ushort)AddressKeys.AddrDeviceType, (byte)AddressKeys.AddrLevelTwoEnabled, data, node);
        LockMemoryBank((ushort)AddressKeys.AddrDeviceType, node);
    }

    private void WriteLevelTwoDelayTime(int secondDelayTime, NetworkNode node)
    {
        byte[] data = new byte[2];
        // The value is split into two 7-bit parts, high first. For example, 300 = 2 * 128 + 44
        // gives {2, 44}. Bits above the lowest 14 are dropped, so values over 16383 do not
        // round-trip.
        data[0] = (byte)((secondDelayTime >> 7) & 0x7F);
        data[1] = (byte)(secondDelayTime & 0x7F);
        UnlockMemoryBank((ushort)AddressKeys.AddrDeviceType, node);
        WriteMemoryBank((ushort)AddressKeys.AddrDeviceType, (byte)AddressKeys.AddrLevelTwoDelayTime, data, node);
        LockMemoryBank((ushort)AddressKeys.AddrDeviceType, node);
    }

    private void WriteLevelTwoValue(int levelTwoValue, NetworkNode node)
    {
        // Same 7-bit split as the delay time, in a buffer sized by MemoryBankLength.Word, with the
        // low part stored at index 1.
        byte[] data = new byte[(byte)MemoryBankLength.Word];
        data[1] = (byte)(levelTwoValue & 0x7F);
        data[0] = (byte)((levelTwoValue >> 7) & 0x7F);
        UnlockMemoryBank((ushort)AddressKeys.AddrDeviceType, node);
        WriteMemoryBank((ushort)AddressKeys.AddrDeviceType, (byte)AddressKeys.AddrLevelTwoValue, data, node);
        LockMemoryBank((ushort)AddressKeys.AddrDeviceType, node);
    }

    private void ReadLevelTwoDelayTime(NetworkNode node)
    {
        // Both word reads share ReadLevelTwoHandler, which tells them apart by the reply's
        // address.
        ReadMemoryBank((ushort)AddressKeys.AddrDeviceType, (byte)AddressKeys.AddrLevelTwoDelayTime, (byte)MemoryBankLength.Word, new Action<CommLayerInterface.CommunicationMessage>(ReadLevelTwoHandler), node);
    }

    private void ReadLevelTwoValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)AddressKeys.AddrDeviceType, (byte)AddressKeys.AddrLevelTwoValue, (byte)MemoryBankLength.Word, new Action<CommLayerInterface.CommunicationMessage>(ReadLevelTwoHandler), node);
    }

    private void ReadLevelTwoHandler(CommLayerInterface.CommunicationMessage message)
    {
        if (message.Addr == (byte)AddressKeys.AddrLevelTwoDelayTime)
        {
            // Reverses the write encoding: {2, 44} gives (2 << 7) + 44 = 300.
            int delayTime = (message.Data[0] << 7) + message.Data[1]; 
            FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Rows.Add(delayTime);
        }

        // A reply whose address matches neither key adds no row to any table.
        if (message.Addr == (byte)AddressKeys.AddrLevelTwoValue)
        {
            int value = (message.Data[0] << 7) + message.Data[1];
            FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Rows.Add(value);
        }
    }

}
