/*
 * Replaces the command-entry writes of its base with direct memory-bank writes to a node: each
 * setting is one byte written to bank 5 between an unlock and a lock, at offset 4 for the level, 6
 * for dimming and 7 for the feature flag.
 */
using System;
using NetworkLayout;

internal class EmergencyWriter : SettingsAccessor
{
    internal EmergencyWriter(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }

    protected override void WriteLevel(int emergencyLevel, NetworkNode node)
    {
        byte[] data = new byte[1];

        // Convert.ToByte throws OverflowException for levels below 0 or above 255, so a bad level
        // fails before the bank is unlocked.
        data[0] = Convert.ToByte(emergencyLevel);

        UnlockMemoryBank(5, node);
        WriteMemoryBank(5, 4, data, node);
        LockMemoryBank(5, node);
    }

    protected override void WriteDimming(bool dimmingEnabled, NetworkNode node)
    {
        byte[] data = new byte[1];
        data[0] = (byte)(dimmingEnabled ? 1 : 0);

        UnlockMemoryBank(5, node);
        WriteMemoryBank(5, 6, data, node);
        LockMemoryBank(5, node);
    }

    protected override void WriteFeature(bool featureEnabled, NetworkNode node)
    {
        byte[] data = new byte[1];
        data[0] = (byte)(featureEnabled ? 1 : 0);

        UnlockMemoryBank(5, node);
        WriteMemoryBank(5, 7, data, node);
        LockMemoryBank(5, node);
    }
}
