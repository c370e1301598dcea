/*
 * Writes the enabled flag as byte 1 or 0, records that byte for the table CRC, and then unlocks,
 * writes and relocks the user bank.
 */
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// This method sets the desired CLI enabled value.
    /// </summary>
    protected override void ApplyEnabled(bool enabled, NetworkNode node)
    {
        byte value = enabled ? (byte)1 : (byte)0;

        // Dictionary.Add throws if EnabledAddress was already recorded since the last
        // ClearCrcTable.
        _calculateCrc.Add(EnabledAddress, new List<byte> { value });
        UnlockMemoryBank(UserMemoryBank, node);
        WriteMemoryBank(UserMemoryBank, EnabledAddress, new byte[] { value }, node);
        LockMemoryBank(UserMemoryBank, node);
    }
}
