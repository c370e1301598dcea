/*
 * Writes the emergency level, dimming-required flag and enable flag directly into a node's
 * emergency memory bank, wrapping each one-byte write in unlock and lock calls. Booleans are
 * stored as a literal 1 or 0, and every byte is prepared before the bank is unlocked.
 */
using System;
using Utility;
using CommLayerInterface;
using NetworkLayout;
using CommLayer;
using FeatureGenerics.Interface;

internal class LockedBankWriter : StatusCommandChannel
{
    internal LockedBankWriter(ICommunicationManager commManager) : base(commManager) { }

    protected override void _SetEmergency(int emergencyLevel, NetworkNode node)
    {
        byte[] data = new byte[1];
        // Convert.ToByte throws OverflowException for levels such as 256 or -1; since this runs
        // before UnlockMemoryBank, a bad level means no unlock is issued.
        data[0] = Convert.ToByte(emergencyLevel);

        UnlockMemoryBank(EMERGENCY_MEMORY_BANK, node);
        WriteMemoryBank(EMERGENCY_MEMORY_BANK, EMERGENCY_LEVEL_ADDRESS, data, node);
        LockMemoryBank(EMERGENCY_MEMORY_BANK, node);
    }

    protected override void WriteDimmingCommand(bool dimmingEnabled, NetworkNode node)
    {
        byte[] data = new byte[1];
        data[0] = (byte) (dimmingEnabled ? 1 : 0);

        UnlockMemoryBank(EMERGENCY_MEMORY_BANK, node);
        WriteMemoryBank(EMERGENCY_MEMORY_BANK, DIMMING_REQUIRED_ADDRESS, data, node);
        LockMemoryBank(EMERGENCY_MEMORY_BANK, node);
    }

    protected override void WriteFeatureCommand(bool featureEnabled, NetworkNode node)
    {
        byte[] data = new byte[1];
        data[0] = (byte)(featureEnabled ? 1 : 0);

        UnlockMemoryBank(EMERGENCY_MEMORY_BANK, node);
        WriteMemoryBank(EMERGENCY_MEMORY_BANK, EMERGENCY_ENABLE_ADDRESS, data, node);
        LockMemoryBank(EMERGENCY_MEMORY_BANK, node);
    }
}
