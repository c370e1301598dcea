/*
 * Stores the given byte at CrcPreloadValueAddress and records it for the table CRC, so a later
 * ComputeTableCrc includes it in address order.
 */
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// This method sets the desired CRC preload value.
    /// </summary>
    protected override void ApplySymbolRate(byte value, NetworkNode node)
    {
        _calculateCrc.Add(CrcPreloadValueAddress, new List<byte> { value });

        UnlockMemoryBank(UserMemoryBank, node);
        WriteMemoryBank(UserMemoryBank, CrcPreloadValueAddress, new byte[] { value }, node);
        LockMemoryBank(UserMemoryBank, node);
    }
}
