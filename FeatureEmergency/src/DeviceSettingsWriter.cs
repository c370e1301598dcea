/*
 * Swaps the inherited command-entry writes for direct writes into bank BankConstants.Get(5), while
 * keeping the inherited reads. Each setter first builds a one-byte buffer, then unlocks the bank,
 * writes the buffer at that setting's offset and locks the bank again. It uses the same offsets as
 * DeviceSettingsSync but makes the byte differently: Convert.ToByte for the level and a ternary of
 * BankConstants values for the flags.
 */
using System;
using NetworkLayout;
using CommLayer;

/// <summary>
/// Write emergency settings using the memory bank
/// </summary>
internal class DeviceSettingsWriter : DeviceSettingsReader
{
    internal DeviceSettingsWriter(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Write emergency level
    /// </summary>
    /// <param name="emergencyLevel"></param>
    /// <param name="node"></param>
    protected override void WriteRedStatus(
        int emergencyLevel,
        NetworkNode node)
    {
        var redStatus = new byte[BankConstants.Get(1)];
        // The buffer is built before the unlock, so a level outside 0 to 255 makes Convert.ToByte
        // throw before the bank is touched.
        redStatus[BankConstants.Get(0)] = Convert.ToByte(emergencyLevel);

        base.UnlockMemoryBank((UInt16)BankConstants.Get(5), node);

        base.WriteMemoryBank((UInt16)BankConstants.Get(5), (byte)BankConstants.Get(4), redStatus, node);

        base.LockMemoryBank((UInt16)BankConstants.Get(5), node);
    }

    protected override void SetDimming(
        bool dimmingEnabled,
        NetworkNode node)
    {
        byte[] data = new byte[BankConstants.Get(1)];
        // True becomes BankConstants.Get(1) and false becomes BankConstants.Get(0); the reader's
        // callbacks treat only BankConstants.Get(1) as on.
        data[BankConstants.Get(0)] = (byte)(dimmingEnabled ? BankConstants.Get(1) : BankConstants.Get(0));

        base.UnlockMemoryBank((UInt16)BankConstants.Get(5), node);

        base.WriteMemoryBank((UInt16)BankConstants.Get(5), (byte)BankConstants.Get(6), data, node);

        base.LockMemoryBank((UInt16)BankConstants.Get(5), node);
    }

    protected override void SetFeature(
        bool featureEnabled,
        NetworkNode node)
    {
        byte[] data = new byte[BankConstants.Get(1)];
        // This uses the same flag encoding as dimming, but the byte is written at offset
        // BankConstants.Get(7).
        data[BankConstants.Get(0)] = (byte)(featureEnabled ? BankConstants.Get(1) : BankConstants.Get(0));

        base.UnlockMemoryBank((UInt16)BankConstants.Get(5), node);

        base.WriteMemoryBank((UInt16)BankConstants.Get(5), (byte)BankConstants.Get(7), data, node);

        base.LockMemoryBank((UInt16)BankConstants.Get(5), node);
    }
}
