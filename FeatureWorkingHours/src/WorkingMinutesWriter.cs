/*
 * Stores working hours as minutes in the Reserved bank. ApplyWorkingHours converts hours to
 * minutes and checks the range. It then clears the cached feature data and queues WriteNodeValue,
 * which sends the value through a command entry rather than a direct bank write.
 * HandleGetWorkingHours reads the bank back, and HandleMessage turns the three low-byte-first
 * bytes back into whole hours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommLayer;
using NetworkLayout;
using Utility;
using CommLayerInterface;

using FeatureGenerics;

class WorkingMinutesWriter : WorkingHoursScript
{        
    public WorkingMinutesWriter(ICommunicationManager commManager)
        : base(commManager) { }

    public override void ApplyWorkingHours(int workingHours, NetworkNode node)
    {
        int workingHoursInMinutes = workingHours * 60;

        // The range is checked after conversion: 0–180 minutes is the same as 0–3 hours.
        if ((workingHoursInMinutes < 0) || (workingHoursInMinutes > 180))
        {
                throw new ArgumentException(
                string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Working hours", "0-3"));
        }

        FeatureData[FeatureSet.WorkingHours.Value].Clear();

        QueueAction(() => WriteNodeValue(workingHoursInMinutes, node), FeatureSet.WorkingHours.Value, ReadWriteStatus.Write, node);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { Reserved };
    }
    protected override void HandleGetWorkingHours(NetworkNode node)
    {
        ReadMemoryBank(Reserved, MemoryWorkingHoursStart, DataLenWorkingHours, HandleMessage, node);
    }

    protected override void WriteNodeValue(int workingHours, NetworkNode node)
    {
        byte[] data = BitConverter.GetBytes(Convert.ToUInt32(workingHours));
        // On a little-endian host, 120 minutes becomes {00,00,00,78}.
        Array.Reverse(data);

        WriteCommandEntry(CmdIdChangeWorkingHours, CmdOptParamIdChangeWorkingHours, BuildPayload(data), node, true);
    }

    /// <summary>
    /// Each byte is shifted one place left, the first is dropped and the last is zero-filled, so
    /// {00,00,00,78} becomes {00,00,78,00}.
    /// </summary>
    protected byte[] BuildPayload(byte[] param)
    {
        byte[] Rev = new byte[param.Length];
        for (int i = 1; i < param.Length; i++)
        {
            Rev[i - 1] = param[i];
        }
        Rev[Rev.Length - 1] = 0x00;

        return Rev;
    }

    protected override void HandleMessage(CommunicationMessage message)
    {
        byte[] data = message.Data;
        // Only the first three bytes are used, least significant first.
        int timeInMinutes = data[2] << 16 | data[1] << 8 | data[0];

        // Integer division truncates, so 150 minutes is shown as 2 hours.
        AddWorkingHoursRow(timeInMinutes / 60);
    }
}
