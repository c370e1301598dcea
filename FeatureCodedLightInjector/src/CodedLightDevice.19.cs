/*
 * Stores the given byte at ModulationDepthAddress, the location ReadModulationDepth reads, and
 * records it under that address for the table CRC.
 */
using NetworkLayout;
using System.Collections.Generic;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// This method sets the desired modulation depth.
    /// </summary>
    protected override void ApplyDataLength(byte depth, NetworkNode node)
    {
        _calculateCrc.Add(ModulationDepthAddress, new List<byte> { depth });

        UnlockMemoryBank(UserMemoryBank, node);
        WriteMemoryBank(UserMemoryBank, ModulationDepthAddress, new byte[] { depth }, node);
        LockMemoryBank(UserMemoryBank, node);
    }
}
