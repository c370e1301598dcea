using CommLayer;
using NetworkLayout;

/// <summary>
/// This is the implementation of the emergency feature for network nodes
/// that are configured by writing an unlocked memory bank.
/// </summary>
internal class DimmingBankDevice : CommandBankDevice
{
    /// <summary>
    /// The constructor for the adapter. Passes the communication manager to the base class.
    /// </summary>
    /// <param name="commManager">The communcation manager used by the feature.</param>
    internal DimmingBankDevice(CommLayer.ICommunicationManager commManager) : base(commManager)
    {

    }

    /// <summary>
    /// Configures the network node to have the specified emergency level.
    /// </summary>
    /// <param name="emergencyLevel">The level to set on the network node.</param>
    /// <param name="node">The network node to configure.</param>
    protected override void WriteLevelCommand(int emergencyLevel, NetworkNode node)
    {
        byte[] data = new byte[ValueTable.mb(1)];
        // Convert.ToByte throws for an out-of-range level before the bank is unlocked, so a bad
        // level never leaves the bank open.
        data[ValueTable.mb(0)] = System.Convert.ToByte(emergencyLevel);
        ushort memoryBank = (ushort)ValueTable.mb(5);
        byte memoryBankIndex = (byte)ValueTable.mb(4);
        // Unlock, write and lock use the single memoryBank local, which keeps all three steps on
        // the same bank.
        UnlockMemoryBank(memoryBank, node);
        WriteMemoryBank(memoryBank, memoryBankIndex, data, node);
        LockMemoryBank(memoryBank, node);
    }

    /// <summary>
    /// Configures the network node to have dimming in an emergency.
    /// </summary>
    /// <param name="dimmingEnabled">The dimming enabled value to set on the network node.</param>
    /// <param name="node">The network node to configure.</param>
    protected override void WriteDimmingCommand(bool dimmingEnabled, NetworkNode node)
    {
        byte[] data = new byte[ValueTable.mb(1)];

        // The flag is written as a raw value here, not with the parent's command-entry encoding,
        // so the two adapters' byte values must not be copied between them.
        if (dimmingEnabled)
        {
            data[ValueTable.mb(0)] = (byte)ValueTable.mb(1);
        }
        else
        {
            data[ValueTable.mb(0)] = (byte)ValueTable.mb(0);
        }

        ushort memoryBank = (ushort)ValueTable.mb(5);
        byte memoryBankIndex = (byte)ValueTable.mb(6);
        UnlockMemoryBank(memoryBank, node);
        WriteMemoryBank(memoryBank, memoryBankIndex, data, node);
        LockMemoryBank(memoryBank, node);
    }

    /// <summary>
    /// Configures the network node to have the emergency feature enabled or disabled.
    /// </summary>
    /// <param name="featureEnabled">The feature enabled value to set on the network node.</param>
    /// <param name="node">The network node to configure.</param>
    protected override void WriteFeatureCommand(bool featureEnabled, NetworkNode node)
    {
        byte[] data = new byte[ValueTable.mb(1)];

        if (featureEnabled)
        {
            data[ValueTable.mb(0)] = (byte)ValueTable.mb(1);
        }
        else
        {
            data[ValueTable.mb(0)] = (byte)ValueTable.mb(0);
        }

        ushort memoryBank = (ushort)ValueTable.mb(5);
        // This setting and the others live in the same bank at different indices; each write
        // touches only its own index.
        byte memoryBankIndex = (byte)ValueTable.mb(7);
        UnlockMemoryBank(memoryBank, node);
        WriteMemoryBank(memoryBank, memoryBankIndex, data, node);
        LockMemoryBank(memoryBank, node);
    }
}
