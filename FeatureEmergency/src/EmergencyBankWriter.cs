using System;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

///<inheritdoc/>
/// <summary>
///Invokes commands for emergency features through memory banks
///</summary>
internal class EmergencyBankWriter : CommandBankReader
{
    /// <summary>
    ///Initialize invoker for emergency commands using memory banks
    /// </summary>
    /// <param name="commManager">the comm manager to use to send messages</param>
    internal EmergencyBankWriter(ICommunicationManager commManager) : base(commManager)
    {

    }

    /// <inheritdoc/>
    /// <summary>
    ///Write current emergency level for addressed unit to memory banks
    /// </summary>
    /// <param name="emergencyLevel">Current emergency level</param>
    /// <param name="node">network node to send command to</param>
    protected override void WriteCurrentEmergencyLevel(int emergencyLevel, NetworkNode node)
    {
        var payload = new byte[1];
        // Convert.ToByte throws for levels outside 0 to 255, so a bad level fails before the bank
        // is unlocked.
        payload[0] = Convert.ToByte(emergencyLevel);
        // The bank is unlocked right before the write and locked right after it. There is no
        // try/finally, so if the write throws, the lock call is skipped and the bank stays
        // unlocked.
        UnlockMemoryBank((UInt16)MemoryBank.MainMemory, node);
        WriteMemoryBank((UInt16)MemoryBank.MainMemory, (byte)MMOffsets.CurrentEmergencyLevel, payload, node);
        LockMemoryBank((UInt16)MemoryBank.MainMemory, node);
    }

    /// <inheritdoc/>
    /// <summary>
    ///Write command to set whether dimming should be used in emergency responses to memory bank
    /// </summary>
    /// <param name="dimmingEnabled">Flag for whether dimming should be used in emergency responses</param>
    /// <param name="node">network node to send command to</param>
    protected override void WriteDimmingState(bool dimmingEnabled, NetworkNode node)
    {
        var payload = new byte[1];
        // Memory stores a plain 1 or 0 rather than a command flag. This matches the reads, which
        // treat only 1 as true.
        payload[0] = (byte)(dimmingEnabled ? 1 : 0);
        UnlockMemoryBank((UInt16)MemoryBank.MainMemory, node);
        WriteMemoryBank((UInt16)MemoryBank.MainMemory, (byte)MMOffsets.EmergencyDimmingEnabled, payload, node);
        LockMemoryBank((UInt16)MemoryBank.MainMemory, node);
    }

    /// <inheritdoc/>
    /// <summary>
    ///Write command to enable or disable whether emergency responses are enabled in memory bank
    /// </summary>
    /// <param name="featureEnabled">Flag for whether the emergency feature is enabled or disabled</param>
    /// <param name="node">network node to send command to</param>
    protected override void WriteFeatureState(bool featureEnabled, NetworkNode node)
    {
        var payload = new byte[1];
        // A plain 1 or 0 is stored, for the same reason as the dimming setting.
        payload[0] = (byte)(featureEnabled ? 1 : 0);
        UnlockMemoryBank((UInt16)MemoryBank.MainMemory, node);
        WriteMemoryBank((UInt16)MemoryBank.MainMemory, (byte)MMOffsets.EmergencyResponsesEnabled, payload, node);
        LockMemoryBank((UInt16)MemoryBank.MainMemory, node);
    }
}
