using CommLayerInterface;
using CommLayer;
using NetworkLayout;
using Utility;

/// <summary>
/// A class giving an overview of the memory map (for message composing etc)
/// for the working hours written as a three byte value
/// </summary>
internal class LockedWorkingHoursCommand : WorkingHoursMinutesCommand
{
    /// <summary>
    /// The constructor
    /// </summary>
    /// <param name="commManager">interface to communicate with the controller</param>
    public LockedWorkingHoursCommand(ICommunicationManager commManager)
        : base(commManager)
    { }

    /// <summary>
    /// Writes the memory bank directly instead of a command entry, unlocking it first and locking
    /// it again afterwards.
    /// </summary>
    protected override void WriteWorkingHoursMinutes(int workingHours, NetworkNode node)
    {
        byte[] data = int24_to_Byte3Array(workingHours);

        UnlockMemoryBank((ushort)ConstantTable.lb(9), node);
        WriteMemoryBank((ushort)ConstantTable.lb(9), (byte)ConstantTable.lb(10), data, node);
        LockMemoryBank((ushort)ConstantTable.lb(9), node);
    }

    private byte[] int24_to_Byte3Array(int value)
    {
        // Builds the value most significant byte first to match the byte order the base class
        // reads back; bits above 24 are lost.
        byte[] data = new byte[ConstantTable.lb(6)];
        data[ConstantTable.lb(2)] = (byte)(value >> ConstantTable.lb(13));
        data[1] = (byte)(value >> ConstantTable.lb(14));
        data[ConstantTable.lb(0)] = (byte)value;
        return data;
    }
}
