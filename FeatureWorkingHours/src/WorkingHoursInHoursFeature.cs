/*
 * Handles working hours kept as a plain hour count in a single memory bank. ApplyWorkingHours
 * checks the value against two pool bounds, clears cached feature data and queues WriteHoursBank.
 * WriteHoursBank turns the value into the byte order reversed from BitConverter's output and
 * writes it between an unlock and a lock of the bank. Reads request a region of that bank, and
 * OnHoursRead reverses the bytes back before converting them to an int.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using FeatureGenerics;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class WorkingHoursInHoursFeature : NetworkFeatureBase
{
    public WorkingHoursInHoursFeature(ICommunicationManager commManager) : base(commManager) { }

    protected override void ReadValueInternal(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantPool.lb(5), (byte)ConstantPool.lb(6), (byte)ConstantPool.lb(4), new Action<CommunicationMessage>(OnHoursRead), node);
    }

    protected override void WriteHoursBank(int workingHours, NetworkNode node)
    {
        var valueArray = BitConverter.GetBytes(Convert.ToUInt32(workingHours));
        // Reverse because first value is LSB
        Array.Reverse(valueArray);
        UnlockMemoryBank((ushort)ConstantPool.lb(5), node);
        WriteMemoryBank((ushort)ConstantPool.lb(5), (byte)ConstantPool.lb(6), valueArray, node);
        LockMemoryBank((ushort)ConstantPool.lb(5), node);
    }

    protected override void OnHoursRead(CommunicationMessage message)
    {
        // Array.Reverse works in place, so the message's own Data buffer is left reversed after
        // this handler runs.
        byte[] workingHours = message.Data;
        //unreverse byte array
        Array.Reverse(workingHours);
        //convert byte array to int
        SetReadValue(BitConverter.ToInt32(workingHours, ConstantPool.lb(2)));
    }




    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantPool.lb(5) };
    }

    public override void ApplyWorkingHours(int workingHours, NetworkNode node)
    {
        // The check runs before anything is cleared or queued, so a value out of range throws at
        // once and leaves FeatureData unchanged.
        if (workingHours > ConstantPool.lb(3) || workingHours < ConstantPool.lb(2))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.ky(4739), ResourceStrings.ky(4766)));

        // Clears the cached value so a stale earlier read is not reported while the write is
        // pending.
        FeatureData[FeatureSet.WorkingHours.Value].Clear();
        // The lambda captures workingHours and node, and the write runs only when the queue
        // processes this action.
        QueueAction(() => WriteHoursBank(workingHours, node), FeatureSet.WorkingHours.Value, ReadWriteStatus.Write, node);
    }
}
