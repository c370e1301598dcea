/*
 * EmergencyLevelWriter inherits ControlProtocol's reads and bank list, and replaces its three
 * setters so they write straight into memory bank mb(5) instead of sending command entries. Each
 * setter builds a buffer of length mb(1), puts the encoded value at index mb(0), and then unlocks,
 * writes and relocks that same bank. The setters differ only in the encoded value and the offset:
 * mb(4) for the level, mb(6) for dimming and mb(7) for the feature flag.
 */
using System;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Writes the emergency settings by unlocking, writing and relocking the station's memory bank.
/// </summary>
internal class EmergencyLevelWriter : ControlProtocol
{
    /// <summary>
    /// Creates a new feature.
    /// </summary>
    /// <param name="commManager">An <see cref="ICommunicationManager"/> implementation to interact with end stations.</param>
    internal EmergencyLevelWriter(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <inheritdoc/>
    protected override void SetEmergencyLevel(int emergencyLevel, NetworkNode node)
    {
        byte[] bytes = new byte[MemoryBankMap.mb(1)];
        // Convert.ToByte(int) throws OverflowException for any level outside 0–255, for example
        // 300 or -1, before the bank is unlocked.
        bytes[MemoryBankMap.mb(0)] = System.Convert.ToByte(emergencyLevel);
        UnlockMemoryBank((ushort)MemoryBankMap.mb(5), node);
        // The level goes to offset mb(4), the same offset that the inherited ReadEmergencyLevel
        // reads back.
        WriteMemoryBank((ushort)MemoryBankMap.mb(5), (byte)MemoryBankMap.mb(4), bytes, node);
        LockMemoryBank((ushort)MemoryBankMap.mb(5), node);
    }

    /// <inheritdoc/>
    protected override void SetDimming(bool dimmingEnabled, NetworkNode node)
    {
        byte[] bytes = new byte[MemoryBankMap.mb(1)];
        // The flag is encoded as mb(1) when true and mb(0) when false, then cast to byte.
        bytes[MemoryBankMap.mb(0)] = (byte)(dimmingEnabled ? MemoryBankMap.mb(1) : MemoryBankMap.mb(0));
        UnlockMemoryBank((ushort)MemoryBankMap.mb(5), node);
        WriteMemoryBank((ushort)MemoryBankMap.mb(5), (byte)MemoryBankMap.mb(6), bytes, node);
        LockMemoryBank((ushort)MemoryBankMap.mb(5), node);
    }

    /// <inheritdoc/>
    protected override void SetFeatureEnabled(bool featureEnabled, NetworkNode node)
    {
        byte[] bytes = new byte[MemoryBankMap.mb(1)];
        bytes[MemoryBankMap.mb(0)] = (byte)(featureEnabled ? MemoryBankMap.mb(1) : MemoryBankMap.mb(0));
        UnlockMemoryBank((ushort)MemoryBankMap.mb(5), node);
        WriteMemoryBank((ushort)MemoryBankMap.mb(5), (byte)MemoryBankMap.mb(7), bytes, node);
        LockMemoryBank((ushort)MemoryBankMap.mb(5), node);
    }
}
