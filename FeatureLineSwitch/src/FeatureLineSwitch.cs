using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class LineLevelWriter : DeviceCommandBase
{
    public LineLevelWriter(ICommunicationManager commManager) : base(commManager)
    {

    }

    public override List<ushort> UsedMemoryBanks()
    {
        List<ushort> usedBanks = new List<ushort>();
        usedBanks.Add((ushort)ConstantSource.oi(9)); // Line switch MEMORY_BANK_LINE_SWITCH
        return usedBanks;
    }

    protected override void WriteLevels(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        byte[] dataBuffer = new byte[ConstantSource.oi(12)];

        // Unlock MEMORY_BANK_LINE_SWITCH
        UnlockMemoryBank((ushort)ConstantSource.oi(9), node);

        //    Write current_ACTIVE to MEMORY_BANK_LINE_SWITCH
        dataBuffer[1] = (byte)((Int16)(activeLevel) & ConstantSource.oi(13));

        //    Write current_INACTIVE to MEMORY_BANK_LINE_SWITCH
        dataBuffer[ConstantSource.oi(4)] = (byte)((Int16)(inactiveLevel) & ConstantSource.oi(13));

        //    Write current_ACTIVE_MSB to MEMORY_BANK_LINE_SWITCH
        dataBuffer[0] = (byte)((Int16)(activeLevel >> ConstantSource.oi(7)) & ConstantSource.oi(13));

        //    Write POLARITY to MEMORY_BANK_LINE_SWITCH
        dataBuffer[ConstantSource.oi(1)] = (byte)(polarity);

        //    Write current_INACTIVE_MSB to MEMORY_BANK_LINE_SWITCH
        dataBuffer[ConstantSource.oi(3)] = (byte)((Int16)(inactiveLevel >> ConstantSource.oi(7)) & ConstantSource.oi(13));

        // Write MEMORY_BANK_LINE_SWITCH
        WriteMemoryBank((ushort)ConstantSource.oi(9), (byte)ConstantSource.oi(1), dataBuffer, node);

        // Lock MEMORY_BANK_LINE_SWITCH
        LockMemoryBank((ushort)ConstantSource.oi(9), node);
    }

}

internal class LineSwitchFeature : DeviceCommandBase
{
    public LineSwitchFeature(ICommunicationManager commManager) : base(commManager)
    {
        System.Data.DataTable lineSwitchEnabled = new DataTable(Utility.FeatureSet.LineSwitch.Enabled);

        lineSwitchEnabled.Columns.Add(Utility.FeatureSet.LineSwitch.Enabled, typeof(bool));
        FeatureData.Add(Utility.FeatureSet.LineSwitch.Enabled, lineSwitchEnabled);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        List<ushort> usedBanks = new List<ushort>();
        return usedBanks;
    }

    internal void ClearFeature(NetworkNode node)
    {
        //// Clear out existing values in table
        FeatureData[FeatureSet.LineSwitch.Enabled].Clear();

        ////  Queue this feature's read requests for retrieval from node on next read cycle
        QueueAction(() => LineSwitchEnabledReadRequest(node), FeatureSet.LineSwitch.Enabled, ReadWriteStatus.Read, node);
    }

    internal void QueueEnableWrite(bool enabled, NetworkNode node)
    {
        //// Clear out existing values in table
        FeatureData[FeatureSet.LineSwitch.Enabled].Clear();

        ////  Queue this feature's write request for the node on next cycle
        QueueAction(() => WriteEnableCommand(enabled, node), FeatureSet.LineSwitch.Enabled, ReadWriteStatus.Write, node);
    }

    protected override void WriteLevelsAndQueue(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        byte[] dataBuffer = new byte[ConstantSource.oi(12)];

        //    Write current_ACTIVE_MSB to buffer
        dataBuffer[ConstantSource.oi(4)] = (byte)((Int16)(activeLevel >> ConstantSource.oi(7)) & ConstantSource.oi(13));

        //    Write POLARITY to buffer
        dataBuffer[ConstantSource.oi(3)] = (byte)polarity;

        //    Write current_INACTIVE_MSB to buffer
        dataBuffer[0] = (byte)((Int16)(inactiveLevel >> ConstantSource.oi(7)) & ConstantSource.oi(13));

        //    Write current_INACTIVE to buffer
        dataBuffer[1] = (byte)((Int16)(inactiveLevel) & ConstantSource.oi(13));

        //    Write current_ACTIVE to buffer
        dataBuffer[ConstantSource.oi(1)] = (byte)((Int16)(activeLevel) & ConstantSource.oi(13));

        WriteCommandEntry((UInt16)ConstantSource.oi(14), (byte)ConstantSource.oi(15), dataBuffer, node, true);

    }

    protected virtual void LineSwitchEnabledReadRequest(NetworkNode node)
    {
        //  Read the line switch control bank
        ReadMemoryBank((UInt16)ConstantSource.oi(16), (byte)ConstantSource.oi(17), 1, OnStatusReceived, node);
    }

    protected virtual void WriteEnableCommand(bool enabled, NetworkNode node)
    {
        byte[] dataBuffer = new byte[ConstantSource.oi(3)];
        dataBuffer[1] = (byte)ConstantSource.oi(8);
        dataBuffer[0] = (byte)(enabled ? 1 : 0);

        WriteCommandEntry((UInt16)ConstantSource.oi(14), (byte)ConstantSource.oi(3), dataBuffer, node, true);
    }

    /// <summary>
    ///  Recieved data from node, place it in FeatureData.
    /// </summary>
    /// <param name="message"></param>
    protected virtual void OnStatusReceived(CommunicationMessage message)
    {
        bool Enabled = (message.Data[0] & ConstantSource.oi(18)) > 0;

        AddFeatureRow(Enabled);
    }

    protected void AddFeatureRow(bool enabled)
    {
        FeatureData[FeatureSet.LineSwitch.Enabled].Rows.Add(enabled);
    }
}
