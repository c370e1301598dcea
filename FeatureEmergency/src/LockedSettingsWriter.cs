/*
 * Writes emergency settings as single bytes straight into memory bank 5 of a node, replacing the
 * command-entry setters of SettingsAccessor. Each setter unlocks the bank, writes one byte at that
 * setting's address, then locks the bank again.
 */
using CommLayer;
using NetworkLayout;
using Utility;

internal class LockedSettingsWriter : SettingsAccessor
{
    internal LockedSettingsWriter(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// The unlock, write and lock calls run in this order in every setter here, so each write falls
    /// between an unlock and a lock.
    /// </summary>
    protected override void ImplementSetEmergencyFeature(int emergencyLevel, NetworkNode node)
    {
        // Unlock memory bank
        UnlockMemoryBank(SettingsMemoryBank, node);

        // A plain cast keeps only the low byte of the level, so 300 is stored as 44 and no
        // exception is thrown.
        WriteMemoryBank(SettingsMemoryBank, EmergencyLevelAddress, new[] { (byte)emergencyLevel }, node);

        // Lock memory bank
        LockMemoryBank(SettingsMemoryBank, node);
    }

    protected override void ApplyDimming(bool dimmingEnabled, NetworkNode node)
    {
        // Unlock memory bank
        UnlockMemoryBank(SettingsMemoryBank, node);

        WriteMemoryBank(SettingsMemoryBank, DimmingAddress, new[] { Conversion.ToByte(dimmingEnabled) }, node);

        // Lock memory bank
        LockMemoryBank(SettingsMemoryBank, node);
    }

    protected override void SetFeatureEnabled(bool featureEnabled, NetworkNode node)
    {
        // Unlock memory bank
        UnlockMemoryBank(SettingsMemoryBank, node);

        WriteMemoryBank(SettingsMemoryBank, FeatureEnabledAddress, new[] { Conversion.ToByte(featureEnabled) }, node);

        // Lock memory bank
        LockMemoryBank(SettingsMemoryBank, node);
    }
}
