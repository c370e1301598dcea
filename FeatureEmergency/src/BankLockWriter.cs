using System;
using CommLayer;
using NetworkLayout;
using Utility;

///<inheritdoc/>
/// <summary>
///Invokes commands for emergency features through memory banks, unlocking the bank before each write
///</summary>
internal class BankLockWriter : CommandBankReader
{
    /// <summary>
    ///Initialize invoker for emergency commands using memory banks
    /// </summary>
    /// <param name="commManager">the comm manager to use to send messages</param>
    internal BankLockWriter(ICommunicationManager commManager) : base(commManager)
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
        // Each setting gets its own unlock and lock pair, so the bank is locked again between
        // writes. An exception from the write skips the lock call.
        UnlockMemoryBank((UInt16)MemoryBank.MainMemory, node);
        // The cast truncates rather than throwing, so a level of 256 is written as 0 and a level
        // of -1 as 255.
        WriteMemoryBank((UInt16)MemoryBank.MainMemory, (byte)MMOffsets.CurrentEmergencyLevel, new byte[] { (byte)emergencyLevel }, node);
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
        // This uses the same unlock, write and lock order as the level write, and an exception
        // from the write again skips the lock call.
        UnlockMemoryBank((UInt16)MemoryBank.MainMemory, node);
        WriteMemoryBank((UInt16)MemoryBank.MainMemory, (byte)MMOffsets.EmergencyDimmingEnabled, new byte[] { Conversion.ToByte(dimmingEnabled) }, node);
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
        UnlockMemoryBank((UInt16)MemoryBank.MainMemory, node);
        WriteMemoryBank((UInt16)MemoryBank.MainMemory, (byte)MMOffsets.EmergencyResponsesEnabled, new byte[] { Conversion.ToByte(featureEnabled) }, node);
        LockMemoryBank((UInt16)MemoryBank.MainMemory, node);
    }
}
