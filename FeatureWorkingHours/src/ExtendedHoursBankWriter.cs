/*
 * Sends a working-minutes value to the device as three bytes, written straight into the same
 * memory bank the base class reads, in place of the base class's command-entry write.
 */
using CommLayerInterface;
using FeatureGenerics;
using Utility;
using CommLayer;
using NetworkLayout;

internal class ExtendedHoursBankWriter : WorkingMinutesBankWriter
{
    public ExtendedHoursBankWriter(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Unlike the base class, this writes three bytes into the minutes bank under unlock and lock.
    /// </summary>
    protected override void WriteMinutesBank(int workingHours, NetworkNode node)
    {
        // The value here is already the scaled product from ApplyWorkingMinutes, and the array
        // uses the same indexes and shifts that OnMinutesBankRead decodes.
        byte[] bHelp = ToThreeByteArray(workingHours);

        UnlockMemoryBank((ushort)ValueTable.lb(9), node);

        WriteMemoryBank((ushort)ValueTable.lb(9), (byte)ValueTable.lb(10), bHelp, node);

        LockMemoryBank((ushort)ValueTable.lb(9), node);
    }

    private byte[] ToThreeByteArray(int value)
    {
        byte[] newArray = new byte[ValueTable.lb(6)];
        newArray[ValueTable.lb(2)] = (byte)(value >> ValueTable.lb(13));
        newArray[ValueTable.lb(1)] = (byte)(value >> ValueTable.lb(14));
        newArray[ValueTable.lb(0)] = (byte)value;
        return newArray;
    }
}
