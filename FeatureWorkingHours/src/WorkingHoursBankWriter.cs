/*
 * Writes the working-hours value, already converted to minutes by the base class, straight into
 * memory bank 0x09 at offset 0x19, unlocking the bank before and relocking it after.
 */
using Utility;
using NetworkLayout;
using CommLayer;
using CommLayerInterface;

class WorkingHoursBankWriter : WorkingHoursMinutesFeature
{
    public WorkingHoursBankWriter(ICommunicationManager commManager) : base(commManager)
    {
    }

    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {
        byte[] workingHoursBytes = GetBytes(workingHours);

        UnlockMemoryBank(0x09, node);
        WriteMemoryBank(0x09, 0x19, workingHoursBytes, node);
        LockMemoryBank(0x09, node);
    }

    private byte[] GetBytes(int value)
    {
        // The buffer spans the 0x0D bytes the base class reads back, with minutes stored low byte
        // first in the first three bytes, so 1200 becomes B0 04 00 and the rest stays zero.
        byte[] buffer = new byte[0x0D];
        buffer[0] = (byte)value;
        buffer[1] = (byte)(value >> 8);
        buffer[2] = (byte)(value >> 16);
        return buffer;
    }
}
