/*
 * Writes the working-time value for a node directly into memory bank lb(9), in place of the
 * inherited command-entry write. It keeps the inherited range check, queuing and read path, and
 * its byte layout matches the decoding in HandleMinutesResponse.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class BufferedMinutesWriter : WorkingMinutesSetter
{
    public BufferedMinutesWriter(ICommunicationManager commManager) : base(commManager) { }

    protected override void WriteWorkingMinutes(int workingHours, NetworkNode node)
    {
        byte[] writeValue = ConvertWorkingHoursFor15Min(workingHours);
        UnlockMemoryBank((ushort)ConstantLookup.lb(9), node);
        WriteMemoryBank((ushort)ConstantLookup.lb(9), (byte)ConstantLookup.lb(10), writeValue, node);
        LockMemoryBank((ushort)ConstantLookup.lb(9), node);
    }

    /// <summary>
    /// Places the value unshifted at index lb(0), and shifted by lb(13) and lb(14) at indexes lb(2)
    /// and lb(1), which reverses the sum HandleMinutesResponse builds. Any other slots stay zero.
    /// </summary>
    byte[] ConvertWorkingHoursFor15Min(int value)
    {
        byte[] valueArr = new byte[ConstantLookup.lb(6)];
        valueArr[ConstantLookup.lb(0)] = ((byte)(value));
        valueArr[ConstantLookup.lb(2)] = ((byte)((value >> ConstantLookup.lb(13))));
        valueArr[ConstantLookup.lb(1)] = ((byte)((value >> ConstantLookup.lb(14))));
        return valueArr;
    }
}
