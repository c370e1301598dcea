/*
 * Replaces the command-entry writes of its base with one-byte writes to bank 5, each done between
 * an unlock and a lock, at offset 4 for the level, 6 for dimming and 7 for the feature flag.
 */
using NetworkLayout;

internal class SettingsRefresher : SettingsAccessor
{
    internal SettingsRefresher(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }

    protected override void WriteLevel(int emergencyLevel, NetworkNode node)
    {
        UnlockMemoryBank(5, node);

        byte[] data = new byte[1];
        // Outside a checked context this cast keeps only the low 8 bits, so a level of 260 is
        // stored as 4 instead of being rejected.
        data[0] = (byte)emergencyLevel;
        WriteMemoryBank(5, 4, data, node);

        LockMemoryBank(5, node);
    }

    protected override void WriteDimming(bool dimmingEnabled, NetworkNode node)
    {
        UnlockMemoryBank(5, node);

        byte[] data = new byte[1];
        data[0] = Utility.Conversion.ToByte(dimmingEnabled);
        WriteMemoryBank(5, 6, data, node);

        LockMemoryBank(5, node);
    }

    protected override void WriteFeature(bool featureEnabled, NetworkNode node)
    {
        UnlockMemoryBank(5, node);

        byte[] data = new byte[1];
        data[0] = Utility.Conversion.ToByte(featureEnabled);
        WriteMemoryBank(5, 7, data, node);

        LockMemoryBank(5, node);
    }
}
