using CommLayer;
using NetworkLayout;
using Utility;

/// <summary>
/// This is the implementation of the emergency feature for network nodes
/// that are configured by writing an unlocked memory bank.
/// </summary>
internal class FeatureBankDevice : CommandBankDevice
{
    /// <summary>
    /// The constructor for the adapter. Passes the communication manager to the base class.
    /// </summary>
    /// <param name="commManager">The communcation manager used by the feature.</param>
    internal FeatureBankDevice(ICommunicationManager commManager) : base(commManager)
    {

    }

    /// <summary>
    /// Configures the minimum emergency level.
    /// </summary>
    /// <param name="emergencyLevel"></param>
    /// <param name="node"></param>
    protected override void WriteLevelCommand(int emergencyLevel, NetworkNode node)
    {
        // The bank is unlocked first because it is protected; unlock, write and lock must all name
        // the same bank, or the write lands on a still-locked bank.
        UnlockMemoryBank((ushort)ValueTable.mb(5), node);
        ushort memoryBank = (ushort)ValueTable.mb(5);
        byte memoryBankIndex = (byte)ValueTable.mb(4);
        byte[] data = new byte[ValueTable.mb(1)];
        // Only the first byte is set. The cast keeps the low byte, so a level outside the byte
        // range is stored wrapped rather than rejected.
        data[ValueTable.mb(0)] = (byte)emergencyLevel;
        WriteMemoryBank(memoryBank, memoryBankIndex, data, node);
        // Relocking restores protection. If WriteMemoryBank throws, this line is skipped and the
        // bank is left unlocked.
        LockMemoryBank((ushort)ValueTable.mb(5), node);
    }

    /// <summary>
    /// Enables/disables emergency dimming.
    /// </summary>
    /// <param name="dimmingEnabled"></param>
    /// <param name="node"></param>
    protected override void WriteDimmingCommand(bool dimmingEnabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ValueTable.mb(5), node);
        ushort memoryBank = (ushort)ValueTable.mb(5);
        byte memoryBankIndex = (byte)ValueTable.mb(6);
        byte[] data = new byte[ValueTable.mb(1)];
        // Unlike the command-entry parent, the flag is stored as a plain byte from
        // Conversion.ToByte rather than the parent's own encoding.
        data[ValueTable.mb(0)] = Conversion.ToByte(dimmingEnabled);
        WriteMemoryBank(memoryBank, memoryBankIndex, data, node);
        LockMemoryBank((ushort)ValueTable.mb(5), node);
    }

    /// <summary>
    /// Enables/disables the emergency feature.
    /// </summary>
    /// <param name="featureEnabled"></param>
    /// <param name="node"></param>
    protected override void WriteFeatureCommand(bool featureEnabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ValueTable.mb(5), node);
        ushort memoryBank = (ushort)ValueTable.mb(5);
        // All three settings share one bank and differ only in the index, so changing the bank
        // here means changing it in the other two methods too.
        byte memoryBankIndex = (byte)ValueTable.mb(7);
        byte[] data = new byte[ValueTable.mb(1)];
        data[ValueTable.mb(0)] = Conversion.ToByte(featureEnabled);
        WriteMemoryBank(memoryBank, memoryBankIndex, data, node);
        LockMemoryBank((ushort)ValueTable.mb(5), node);
    }
}
