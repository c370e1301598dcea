/*
 * Stores working hours unconverted, in four bytes at offset 0x30 of memory bank 0.
 * ApplyWorkingHours checks the range, clears cached working-hours data and queues
 * WriteWorkingHours, which unlocks the bank, writes and locks it again. On reads,
 * ExecuteReadWorkingHoursCommands routes the reply to OnWorkingHoursRead, which hands the decoded
 * value to UpdateWorkingHours.
 */
using System;
using System.Collections.Generic;

using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

class WorkingHoursScheduler : SchedulerBase
{
    public WorkingHoursScheduler(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    #region IFeatureWorkingHours Members

    public override void ApplyWorkingHours(int workingHours, NetworkNode node)
    {
        if ((workingHours < FeatureWorkingHoursCommon.WorkingHoursMin) ||
            (workingHours > FeatureWorkingHoursCommon.WorkingHoursMax))
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Working hours", FeatureWorkingHoursCommon.WorkingHoursMin + " and " + FeatureWorkingHoursCommon.WorkingHoursMax));
        FeatureData[FeatureSet.WorkingHours.Value].Clear();  // These are no longer valid
        QueueAction((Action)(() => WriteWorkingHours(workingHours, node)), FeatureSet.WorkingHours.Value, ReadWriteStatus.Read, node);
    }

    #endregion

    #region SchedulerBase Members

    public override List<ushort> UsedMemoryBanks()
    {
        List<ushort> memoryBanks = new List<ushort>();

        memoryBanks.Add(0);

        return memoryBanks;
    }

    protected override void ExecuteReadWorkingHoursCommands(NetworkNode node)
    {
        ReadMemoryBank(0, 0x30, 4, (Action<CommunicationMessage>)(OnWorkingHoursRead), node);
    }

    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {
        // On a little-endian host the value is written most significant byte first, so 10 becomes
        // 00 00 00 0A.
        byte[] cmdData = BitConverter.GetBytes(Convert.ToUInt32(workingHours));
        Array.Reverse(cmdData);
        UnlockMemoryBank(0, node);
        WriteMemoryBank(0, 0x30, cmdData, node);
        LockMemoryBank(0, node);
    }

    #endregion

    #region Events

    protected override void OnWorkingHoursRead(CommunicationMessage message)
    {
        byte[] data = message.Data;
        // Undoes the write order: 00 00 00 0A reverses to 0A 00 00 00, which BitConverter reads as
        // 10 on a little-endian host.
        Array.Reverse(data);
        int workingHours = BitConverter.ToInt32(data, 0);
        UpdateWorkingHours(workingHours);
    }

    #endregion
}
