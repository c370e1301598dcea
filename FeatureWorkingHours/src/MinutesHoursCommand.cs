/*
 * Checks a requested working-hours value, scales it by a constant factor and queues a write of the
 * scaled value for a node. The read path decodes three bytes from a memory bank and divides by the
 * same factor before reporting. SetWorkingMinutes defers the device write through QueueAction from
 * CommandQueueBase instead of writing directly.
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
using System.Collections;

class MinutesHoursCommand : CommandQueueBase
{
    public MinutesHoursCommand(ICommunicationManager commManager)
        : base(commManager)
    {
        
    }

    #region SingleStep
    /// <summary>
    /// Do the working hours update in a single step
    /// </summary>
    public override void SetWorkingMinutes(int workingHours, NetworkNode node)
    {
        // Stored value is hours times constant 7; OnReadResponse divides by it again, so integer
        // division drops any remainder on read.
        int workingHoursInMinutes = workingHours * ConstantSource.GetValue(7);
        // The bounds (constants 2 and 8) apply to the scaled value, not to the caller's hours.
        if (workingHoursInMinutes > ConstantSource.GetValue(8) || workingHoursInMinutes < ConstantSource.GetValue(2))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, TextResources.GetString(26662), TextResources.GetString(26638)));
        }
        FeatureData[FeatureSet.WorkingHours.Value].Clear();
        /// Queue the action
        QueueAction(() => WriteWorkingMinutes(workingHoursInMinutes, node), FeatureSet.WorkingHours.Value, ReadWriteStatus.InProgress, node);
        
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
            (ushort)ConstantSource.GetValue(9)
        };
    }
    /// <summary>
    /// To Get the Working Hours from the Device
    /// </summary>
    protected override void getWorkingHours(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.GetValue(9), (byte)ConstantSource.GetValue(10), (byte)ConstantSource.GetValue(6), OnReadResponse, node);
    }
    /// <summary>
    /// Update the Working Hours to the device
    /// </summary>
    protected override void WriteWorkingMinutes(int workingHours, NetworkNode node)
    {

        // Convert.ToUInt32 throws OverflowException on a negative value; reversing gives
        // most-significant-first on a little-endian host, e.g. 300 becomes 00 00 01 2C.
        byte[] workinghoursToDevice = BitConverter.GetBytes(Convert.ToUInt32(workingHours));
        Array.Reverse(workinghoursToDevice);
        // E.g. 00 00 01 2C becomes 00 01 2C followed by the byte of constant 0.
        byte[] data = ReorderBytes(workinghoursToDevice);
        WriteCommandEntry((ushort)ConstantSource.GetValue(11), (byte)ConstantSource.GetValue(12), data, node, true);
    }
    /// <summary>
    /// Moves every byte one place towards the start and sets the last byte
    /// </summary>
    protected byte[] ReorderBytes(byte[] param)
    {
        byte[] result = new byte[param.Length];
        // Starting at 1 drops param[0]; an empty input throws IndexOutOfRangeException on the
        // last-byte assignment.
        for (int i = 1; i < param.Length; i++)
        {
            result[i - 1] = param[i];
        }
        result[result.Length - 1] = (byte)ConstantSource.GetValue(0);
        return result;
    }
    #endregion

    #region communication response
    protected override void OnReadResponse(CommunicationMessage message)
    {
        // Three bytes at indexes constant 2, 1 and constant 0, each with its own shift;
        // GetDeviceBytes in MinutesHoursWriteCommand writes this same layout.
        int data = (message.Data[ConstantSource.GetValue(2)] << ConstantSource.GetValue(13)) + (message.Data[1] << ConstantSource.GetValue(14)) + message.Data[ConstantSource.GetValue(0)];
        int currentWorkingHours = data / ConstantSource.GetValue(7);
        SendSetResponse(currentWorkingHours);
        
    }

    #endregion


}
