/*
 * Stores the given byte at DataLengthAddress, the location that ReadCrc reads back, and records it
 * under that address for the table CRC.
 */
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// This method sets the desired CLI data length.
    /// </summary>
    protected override void ApplyCrc(byte data, NetworkNode node)
    {
        // Add throws if this address was already recorded since the last ClearCrcTable.
        _calculateCrc.Add(DataLengthAddress, new List<byte> { data });

        UnlockMemoryBank(UserMemoryBank, node);
        WriteMemoryBank(UserMemoryBank, DataLengthAddress, new byte[] { data }, node);
        LockMemoryBank(UserMemoryBank, node);
    }
}
