/*
 * Checks a working-hours value against constant bounds and queues a write that stores it as four
 * most-significant-first bytes in one memory bank at a fixed offset. Reading fetches from that
 * same bank and offset, then reverses the bytes before converting them to an int.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommLayerInterface;
using NetworkLayout;
using DeviceLayerInterface;
using FeatureGenerics;
using Utility;
using CommLayer;

class ShortHoursCommand : CommandQueueBase
{
    public ShortHoursCommand(ICommunicationManager commManager )
        : base(commManager)
    {
        
    }


    #region SingleStep
    /// <summary>
    /// Do the working hours update in a single step
    /// </summary>
    public override void SetWorkingHours(int workingHours, NetworkNode node)
    {
        // Unlike MinutesHoursCommand, there is no scaling: the hours are checked and stored as
        // given, between constants 2 and 3 inclusive.
        if (workingHours > ConstantSource.GetValue(3) || workingHours < ConstantSource.GetValue(2))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, TextResources.GetString(26662), TextResources.GetString(26683)));
        }
        FeatureData[FeatureSet.WorkingHours.Value].Clear();
        /// Queue the action
        QueueAction(() => WriteWorkingHours(workingHours, node), FeatureSet.WorkingHours.Value, ReadWriteStatus.InProgress, node);

    }
    #endregion

    #region Helper Funcitons
    /// <summary>
    /// Memory Locations used by this feature
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort)ConstantSource.GetValue(5)
        };
    }
    /// <summary>
    /// To Get the Working Hours from the Device
    /// </summary>
    protected override void getWorkingHours(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.GetValue(5), (byte)ConstantSource.GetValue(6), (byte)ConstantSource.GetValue(4), OnReadResponse, node);
    }
    /// <summary>
    /// Update the Working Hours to the device
    /// </summary>
    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {

        // On a little-endian host, reversing gives most-significant-first, e.g. 40 is written as
        // 00 00 00 28; Convert.ToUInt32 throws OverflowException on a negative value.
        byte[] workinghoursToDevice = BitConverter.GetBytes(Convert.ToUInt32(workingHours));
        Array.Reverse(workinghoursToDevice);
        UnlockMemoryBank((ushort)ConstantSource.GetValue(5), node);
        WriteMemoryBank((ushort)ConstantSource.GetValue(5), (byte)ConstantSource.GetValue(6), workinghoursToDevice, node);
        LockMemoryBank((ushort)ConstantSource.GetValue(5), node);
    }
    #endregion


    #region communication response
    protected override void OnReadResponse(CommunicationMessage message)
    {
        byte[] data = message.Data;
        // Array.Reverse works in place on the array that message.Data returns, undoing the write's
        // byte order so BitConverter.ToInt32 reads four bytes from offset constant 2.
        Array.Reverse(data);
        SendSetResponse(BitConverter.ToInt32(data, ConstantSource.GetValue(2)));
    }

    #endregion


}
