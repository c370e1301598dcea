/*
 * Overrides the command-entry setters of SettingsAccessor so that each value is written as one
 * byte straight into memory bank 5 at its address. Every write is framed by unlocking the bank
 * first and locking it again afterwards.
 */
using System;
using CommLayer;
using NetworkLayout;

internal class SettingsWriter : SettingsAccessor
{
    internal SettingsWriter(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    #region Set pathways

    protected override void ImplementSetEmergencyFeature(int emergencyLevel, NetworkNode node)
    {
        var data = new byte[1];

        // Convert.ToByte throws OverflowException for a level outside 0–255 before the bank is
        // unlocked, so a bad level leaves the bank untouched.
        data[0] = Convert.ToByte(emergencyLevel);

        // Unlock memory bank
        UnlockMemoryBank(SettingsMemoryBank, node);

        // Write emergency level
        WriteMemoryBank(SettingsMemoryBank, EmergencyLevelAddress, data, node);

        // Lock memory bank
        LockMemoryBank(SettingsMemoryBank, node);
    }

    protected override void ApplyDimming(bool dimmingEnabled, NetworkNode node)
    {
        var data = new byte[1];

        // Booleans are stored as 1 or 0, which fits the base read callbacks, since they treat only
        // 1 as true.
        data[0] = (byte)(dimmingEnabled ? 1 : 0);

        // Unlock memory bank
        UnlockMemoryBank(SettingsMemoryBank, node);

        // Write dimming
        WriteMemoryBank(SettingsMemoryBank, DimmingAddress, data, node);

        // Lock memory bank
        LockMemoryBank(SettingsMemoryBank, node);
    }

    protected override void SetFeatureEnabled(bool featureEnabled, NetworkNode node)
    {
        var data = new byte[1];

        data[0] = (byte)(featureEnabled ? 1 : 0);

        // Unlock memory bank
        UnlockMemoryBank(SettingsMemoryBank, node);

        // Write feature state
        WriteMemoryBank(SettingsMemoryBank, FeatureEnabledAddress, data, node);

        // Lock memory bank
        LockMemoryBank(SettingsMemoryBank, node);
    }

    #endregion
}
