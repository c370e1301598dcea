/*
 * Overrides only the write step of the inherited minutes scheduler. The minutes value goes
 * straight into memory bank 0x0008 instead of into a command entry, and reading still follows the
 * inherited path.
 */
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

class EncodedScheduler : MinutesScheduler
{
    public EncodedScheduler(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {
        byte[] cmdData = WorkingHours(workingHours);
        UnlockMemoryBank(0x0008, node);

        WriteMemoryBank(0x0008, 0x00, cmdData, node);

        LockMemoryBank(0x0008, node);
    }

    /// <summary>
    /// Keeps the low three bytes, least significant first, so 600 minutes gives 58 02 00.
    /// </summary>
    private byte[] WorkingHours(int value)
    {
        byte[] temp = new byte[3];
        temp[0] = (byte)value;
        temp[1] = (byte)(value >> 8);
        temp[2] = (byte)(value >> 16);
        return temp;
    }
}
