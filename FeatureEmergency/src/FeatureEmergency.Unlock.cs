using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Writes the emergency settings by unlocking the station's memory bank first, then writing and relocking it.
/// </summary>
internal class ControlUnlockWriter : ControlProtocol
{
    /// <summary>
    /// Creates a new feature.
    /// </summary>
    /// <param name="commManager">An <see cref="ICommunicationManager"/> implementation to interact with end stations.</param>
    internal ControlUnlockWriter(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <inheritdoc/>
    protected override void SetEmergencyLevel(int emergencyLevel, NetworkNode node)
    {
        // This class unlocks before building the payload; the resulting sequence of bank
        // operations is the same as in EmergencyLevelWriter.
        UnlockMemoryBank((ushort)MemoryBankMap.mb(5), node);
        byte[] bytes = new byte[MemoryBankMap.mb(1)];
        // The cast keeps only the low eight bits and does not throw, so 257 is written as 1 and -1
        // as 255.
        bytes[MemoryBankMap.mb(0)] = (byte)emergencyLevel;
        WriteMemoryBank((ushort)MemoryBankMap.mb(5), (byte)MemoryBankMap.mb(4), bytes, node);
        LockMemoryBank((ushort)MemoryBankMap.mb(5), node);
    }

    /// <inheritdoc/>
    protected override void SetDimming(bool dimmingEnabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort)MemoryBankMap.mb(5), node);
        byte[] bytes = new byte[MemoryBankMap.mb(1)];
        // The flag byte comes from Conversion.ToByte, not from MemoryBankMap values, so the stored
        // encoding depends on that helper.
        bytes[MemoryBankMap.mb(0)] = Conversion.ToByte(dimmingEnabled);
        WriteMemoryBank((ushort)MemoryBankMap.mb(5), (byte)MemoryBankMap.mb(6), bytes, node);
        LockMemoryBank((ushort)MemoryBankMap.mb(5), node);
    }

    /// <inheritdoc/>
    protected override void SetFeatureEnabled(bool featureEnabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort)MemoryBankMap.mb(5), node);
        byte[] bytes = new byte[MemoryBankMap.mb(1)];
        bytes[MemoryBankMap.mb(0)] = Conversion.ToByte(featureEnabled);
        // If the write throws, LockMemoryBank is not reached and the bank stays unlocked.
        WriteMemoryBank((ushort)MemoryBankMap.mb(5), (byte)MemoryBankMap.mb(7), bytes, node);
        LockMemoryBank((ushort)MemoryBankMap.mb(5), node);
    }
}
