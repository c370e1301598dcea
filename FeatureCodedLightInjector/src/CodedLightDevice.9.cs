/*
 * Writes the random-data flag as 1 or 0 at UseRandomDataAddress and records that byte for the
 * table CRC.
 */
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// This method sets the desired random data enabled value.
    /// </summary>
    protected override void ApplyUseRandomData(bool enabled, NetworkNode node)
    {
        byte value = enabled ? (byte)1 : (byte)0;

        // Recording comes first, so if Add throws on a repeated address, nothing is written to the
        // device.
        _calculateCrc.Add(UseRandomDataAddress, new List<byte> { value });
        UnlockMemoryBank(UserMemoryBank, node);
        WriteMemoryBank(UserMemoryBank, UseRandomDataAddress, new byte[] { value }, node);
        LockMemoryBank(UserMemoryBank, node);
    }
}
