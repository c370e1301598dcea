/*
 * Writes the CRC-usage flag as a single byte, 1 for true and 0 for false, and records that byte
 * for the table CRC before unlocking, writing and relocking the bank.
 */
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// This method sets the desired CRC usage.
    /// </summary>
    protected override void ApplyUseCrc(bool enabled, NetworkNode node)
    {
        byte value = enabled ? (byte)1 : (byte)0;

        // Dictionary.Add throws if UseCrcAddress was already recorded since the last
        // ClearCrcTable.
        _calculateCrc.Add(UseCrcAddress, new List<byte> { value });
        UnlockMemoryBank(UserMemoryBank, node);
        WriteMemoryBank(UserMemoryBank, UseCrcAddress, new byte[] { value }, node);
        LockMemoryBank(UserMemoryBank, node);
    }
}
