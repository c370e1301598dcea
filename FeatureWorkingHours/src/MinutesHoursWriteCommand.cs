/*
 * Replaces the inherited write so that the scaled value goes straight into the memory bank and
 * offset that getWorkingHours reads, with an unlock of that bank before the write and a lock after
 * it.
 */
using CommLayerInterface;
using NetworkLayout;
using DeviceLayerInterface;
using FeatureGenerics;
using Utility;
using CommLayer;

class MinutesHoursWriteCommand : MinutesHoursCommand
{
    public MinutesHoursWriteCommand(ICommunicationManager commManager)
        : base(commManager)
    {
        
    }

    #region Helper Funcitons
    /// <summary>
    /// Update the Working Hours to the device
    /// </summary>
    protected override void WriteWorkingMinutes(int workingHours, NetworkNode node)
    {

        byte[] workinghoursToDevice = GetDeviceBytes(workingHours);
        UnlockMemoryBank((ushort)ConstantSource.GetValue(9), node);
        WriteMemoryBank((ushort)ConstantSource.GetValue(9), (byte)ConstantSource.GetValue(10), workinghoursToDevice, node);
        LockMemoryBank((ushort)ConstantSource.GetValue(9), node);
    }
    /// <summary>
    /// Splits the value into the bytes written to the device
    /// </summary>
    private byte[] GetDeviceBytes(int value)
    {
        byte[] bytes = new byte[ConstantSource.GetValue(6)];
        // Uses the same indexes and shifts as the inherited OnReadResponse, so a value that fits
        // these bytes reads back as written.
        bytes[ConstantSource.GetValue(2)] = (byte)(value >> ConstantSource.GetValue(13));
        bytes[1] = (byte)(value >> ConstantSource.GetValue(14));
        bytes[ConstantSource.GetValue(0)] = (byte)value;
        return bytes;
    }
    #endregion
}
