/*
 * Scales hours by a table factor, range-checks the product and queues its write, then decodes
 * three bytes read from a memory bank and divides by the same factor. Reads and writes take
 * different routes: ReadMinutesBank reads a bank directly, while WriteMinutesBank sends a command
 * entry at another address. ExtendedHoursBankWriter replaces that write with a direct bank write.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using FeatureGenerics;
using Utility;
using CommLayer;
using NetworkLayout;
using System.Linq;

internal class WorkingMinutesBankWriter : MemoryBankDeviceBase
{
    public WorkingMinutesBankWriter(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override void ApplyWorkingMinutes(int workingHours, NetworkNode node)
    {
        int workingHoursInMinutes = workingHours * ValueTable.lb(7);
        // The bound check applies to the scaled product, not to the hours passed in.
        if (workingHoursInMinutes < ValueTable.lb(2) || workingHoursInMinutes > ValueTable.lb(8))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.ky(14341), StringTable.ky(14346)));
        }
        FeatureData[FeatureSet.WorkingHours.Value].Clear();
        QueueAction(() => WriteMinutesBank(workingHoursInMinutes, node), FeatureSet.WorkingHours.Value, (ReadWriteStatus)ValueTable.lb(4), node);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ValueTable.lb(9) };
    }

    protected override void ReadMinutesBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueTable.lb(9), (byte)ValueTable.lb(10), (byte)ValueTable.lb(6), OnMinutesBankRead, node);
    }

    protected override void WriteMinutesBank(int workingHours, NetworkNode node)
    {
        byte[] bHelp = BitConverter.GetBytes(Convert.ToUInt32(workingHours));
        Array.Reverse(bHelp);

        byte[] shifted = ReverseBytes(bHelp);

        WriteCommandEntry((ushort)ValueTable.lb(11), (byte)ValueTable.lb(12), shifted, node, ValueTable.lb(1) != 0);
    }

    protected override void OnMinutesBankRead(CommunicationMessage message)
    {
        int receivedVal = (message.Data[ValueTable.lb(2)] << ValueTable.lb(13)) + (message.Data[ValueTable.lb(1)] << ValueTable.lb(14)) + message.Data[ValueTable.lb(0)];

        // Integer division drops any remainder, so a decoded value is truncated.
        int workingHours = receivedVal / ValueTable.lb(7);
        ck(workingHours);
    }

    /// <summary>
    /// Despite its name, this does not reverse order: it copies each element from index lb(1)
    /// onward to a slot lb(1) lower and sets the last slot to lb(0).
    /// </summary>
    protected byte[] ReverseBytes(byte[] param)
    {
        byte[] newArray = new byte[param.Length];
        for (int i = ValueTable.lb(1); i < param.Length; i += ValueTable.lb(1))
        {
            newArray[i - ValueTable.lb(1)] = param[i];
        }
        newArray[newArray.Length - ValueTable.lb(1)] = (byte)ValueTable.lb(0);
        return newArray;
    }
}
