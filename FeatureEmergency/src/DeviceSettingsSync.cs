/*
 * Replaces the inherited command-entry writes with direct writes into bank BankConstants.Get(5),
 * while keeping the inherited reads. Each setter unlocks the bank, writes one byte at that
 * setting's offset, then locks the bank again, all for the same node.
 */
using System;
using NetworkLayout;
using CommLayer;

/// <summary>
/// Write emergency settings using the memory bank
/// </summary>
internal class DeviceSettingsSync : DeviceSettingsReader
{
    internal DeviceSettingsSync(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Write emergency level
    /// </summary>
    /// <param name="emergencyLevel"></param>
    /// <param name="node"></param>
    protected override void WriteRedStatus(
        int emergencyLevel,
        NetworkNode node)
    {
        UnlockMemoryBank((UInt16)BankConstants.Get(5), node);

        // The (byte) cast is unchecked by default, so a level outside 0 to 255 keeps only its low
        // 8 bits (300 becomes 44) instead of throwing as Convert.ToByte does.
        WriteMemoryBank((UInt16)BankConstants.Get(5), (byte)BankConstants.Get(4), new byte[] { (byte)emergencyLevel }, node);

        LockMemoryBank((UInt16)BankConstants.Get(5), node);
    }

    protected override void SetDimming(
        bool dimmingEnabled,
        NetworkNode node)
    {
        UnlockMemoryBank((UInt16)BankConstants.Get(5), node);

        // The dimming byte goes to offset BankConstants.Get(6); the feature byte goes to
        // BankConstants.Get(7).
        WriteMemoryBank((UInt16)BankConstants.Get(5), (byte)BankConstants.Get(6), new byte[] { Utility.Conversion.ToByte(dimmingEnabled) }, node);

        LockMemoryBank((UInt16)BankConstants.Get(5), node);
    }

    protected override void SetFeature(
        bool featureEnabled,
        NetworkNode node)
    {
        UnlockMemoryBank((UInt16)BankConstants.Get(5), node);

        WriteMemoryBank((UInt16)BankConstants.Get(5), (byte)BankConstants.Get(7), new byte[] { Utility.Conversion.ToByte(featureEnabled) }, node);

        LockMemoryBank((UInt16)BankConstants.Get(5), node);
    }
}
