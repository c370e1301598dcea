/*
 * Converts hours to minutes and reads them back as a three-byte little-endian value at offset 0 of
 * memory bank 0x0008. ApplyWorkingHours validates the value, clears cached working-hours data and
 * queues WriteWorkingHours, which sends a command entry. On reads, ExecuteReadWorkingHoursCommands
 * routes the reply to OnWorkingHoursRead, which converts back to hours.
 */
using System;
using System.Collections.Generic;

using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

class MinutesScheduler : SchedulerBase
{
    public MinutesScheduler(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    #region IFeatureWorkingHours Members

    public override void ApplyWorkingHours(int workingHours, NetworkNode node)
    {
        // The range check below applies to minutes, not to the hours passed in.
        int workingHoursInMinutes = workingHours * 60;

        if ((workingHoursInMinutes < FeatureWorkingHoursCommon.WorkingHoursMin) ||
            (workingHoursInMinutes > FeatureWorkingHoursCommon.WorkingHoursMax))
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Working hours", "0 and 16777215"));
        FeatureData[FeatureSet.WorkingHours.Value].Clear();  // These are no longer valid
        QueueAction((Action)(() => WriteWorkingHours(workingHoursInMinutes, node)), FeatureSet.WorkingHours.Value, ReadWriteStatus.Read, node);
    }

    #endregion

    #region SchedulerBase Members

    public override List<ushort> UsedMemoryBanks()
    {
        List<ushort> memoryBanks = new List<ushort>();

        memoryBanks.Add(0x0008);

        return memoryBanks;
    }

    protected override void ExecuteReadWorkingHoursCommands(NetworkNode node)
    {
        ReadMemoryBank(0x0008, 0x00, 3, (Action<CommunicationMessage>)(OnWorkingHoursRead), node);
    }

    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {
        // On a little-endian host, 600 minutes becomes 58 02 00 00, which is reversed to 00 00 02
        // 58; ReverseBytes then yields 00 02 58 00.
        byte[] cmdData = BitConverter.GetBytes(Convert.ToUInt32(workingHours));
        Array.Reverse(cmdData);
        byte[] commandEntry = ReverseBytes(cmdData);
        WriteCommandEntry(0x0009, 0x80, commandEntry, node, true);
    }

    #endregion

    #region Events

    protected override void OnWorkingHoursRead(CommunicationMessage message)
    {
        // Data[0] is the low byte, so 58 02 00 gives 600 minutes.
        Int32 workingInMinutes = (message.Data[2] << 16) + (message.Data[1] << 8) + message.Data[0];
        // Integer division truncates, so 659 minutes reads back as 10 hours.
        int workingHours = workingInMinutes / 60;
        UpdateWorkingHours(workingHours);
    }

    #endregion

    /// <summary>
    /// Shifts each byte one place toward the start, drops the first and zero-fills the last,
    /// keeping the length; an empty array throws IndexOutOfRangeException.
    /// </summary>
    protected byte[] ReverseBytes(byte[] param)
    {
        byte[] temp = new byte[param.Length];
        for (int x = 1; x < param.Length; x++)
        {
            temp[x - 1] = param[x];
        }
        temp[temp.Length - 1] = 0x00;
        return temp;
    }
}
