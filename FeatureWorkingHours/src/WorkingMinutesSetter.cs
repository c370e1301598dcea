/*
 * Multiplies the input by lb(7), range-checks the product and queues it for writing under the
 * WorkingHours feature key, clearing that key's cached FeatureData first. The queued write sends
 * the bytes as a command entry at lb(11). Reading fetches bytes from memory bank lb(9), rebuilds
 * the stored value from three of them and divides by lb(7) before reporting. BufferedMinutesWriter
 * overrides only the write and stores to bank lb(9) directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class WorkingMinutesSetter : CommandBase
{
    public WorkingMinutesSetter(ICommunicationManager commManager) : base(commManager) { }

    public override void ApplyWorkingMinutes(int workingHours, NetworkNode node)
    {
        // The range limits lb(2) and lb(8) apply to this product, not to the raw input.
        int workingHoursInMinutes = (workingHours * ConstantLookup.lb(7));
        if ((workingHoursInMinutes < ConstantLookup.lb(2)))
        {
            throw new System.ArgumentException(System.String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, NameLookup.ky(30843), NameLookup.ky(30798)));
        }
        if ((workingHoursInMinutes > ConstantLookup.lb(8)))
        {
            throw new System.ArgumentException(System.String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, NameLookup.ky(30843), NameLookup.ky(30798)));
        }
        FeatureData[FeatureSet.WorkingHours.Value].Clear();
        QueueAction(() => { WriteWorkingMinutes(workingHoursInMinutes, node); }, FeatureSet.WorkingHours.Value, ReadWriteStatus.WriteQueued, node);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>(){(ushort)ConstantLookup.lb(9)};
    }

    protected override void ReadWorkingHours(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.lb(9), (byte)ConstantLookup.lb(10), (byte)ConstantLookup.lb(6), (CommunicationMessage message) => { HandleMinutesResponse(message); }, node);
    }

    protected override void WriteWorkingMinutes(int workingHours, NetworkNode node)
    {
        byte[] writeValue;
        byte[] data = BitConverter.GetBytes(Convert.ToUInt32(((int)(workingHours))));
        Array.Reverse(data);
        // After the reversal, ReverseBytes moves each byte down by lb(1) places and fills the last
        // slot with lb(0) before the entry is sent.
        writeValue = ReverseBytes(data);
        WriteCommandEntry((ushort)ConstantLookup.lb(11), (byte)ConstantLookup.lb(12), writeValue, node, ConstantLookup.lb(1) != 0);
    }

    protected override void HandleMinutesResponse(CommunicationMessage message)
    {
        int workingHoursInMinutes;
        int readValue = (message.Data[ConstantLookup.lb(2)] << ConstantLookup.lb(13)) + (message.Data[ConstantLookup.lb(1)] << ConstantLookup.lb(14)) + message.Data[ConstantLookup.lb(0)];
        // Integer division truncates, so a stored value that is not a multiple of lb(7) reports
        // only the whole quotient.
        workingHoursInMinutes = (readValue / ConstantLookup.lb(7));
        ReportWorkingHours(workingHoursInMinutes);
    }

    protected byte[] ReverseBytes(byte[] param)
    {
        byte[] param_reverse = new byte[param.Length];
        for (int i = ConstantLookup.lb(1); (i < param.Length); (i = (i + ConstantLookup.lb(1))))
        {
            param_reverse[(i - ConstantLookup.lb(1))] = param[i];
        }
        param_reverse[(param_reverse.Length - ConstantLookup.lb(1))] = (byte)ConstantLookup.lb(0);
        return param_reverse;
    }
}
