/*
 * Adds a three-byte little-endian encoding to the minute-based working-hours feature. The value is
 * stored straight into memory bank lb(9), which is the bank the base class reads from, and the
 * store is bracketed by unlock and lock calls.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class EncodedWorkingHoursFeature : MinuteWorkingHoursFeature
{
    public EncodedWorkingHoursFeature(ICommunicationManager commManager) : base(commManager) { }


    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {
        // The value from ApplyWorkingHours is already in minutes, and only its low three bytes are
        // kept.
        byte[] written = LittleEndianWH(workingHours);
        UnlockMemoryBank((ushort)ConstantLookup.lb(9), node);
        WriteMemoryBank((ushort)ConstantLookup.lb(9), (byte)ConstantLookup.lb(10), written, node);
        LockMemoryBank((ushort)ConstantLookup.lb(9), node);
    }

    /// <summary>
    /// Puts the least significant byte first: 0x012345 becomes {0x45, 0x23, 0x01}. Bits above 24
    /// are dropped.
    /// </summary>
    private byte[] LittleEndianWH(int value)
    {
        byte[] bytes = new byte[3];

        bytes[2] = (byte) (value >> 16);
        bytes[1] = (byte) (value >> 8);
        bytes[0] = (byte) value;

        return bytes;
    }




}
