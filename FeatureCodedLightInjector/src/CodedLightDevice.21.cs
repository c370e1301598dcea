using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// This method sets the desired CLI absolute relative value
    /// </summary>
    protected override void ApplyCodedLightData(byte useRel, NetworkNode node)
    {
        // The byte is collected unchanged, so values other than 0 and 1 still go into the
        // checksum.
        _calculateCrc.Add(AbsRelAddress, new List<byte> { useRel });

        UnlockMemoryBank(UserMemoryBank, node);
        WriteMemoryBank(UserMemoryBank, AbsRelAddress, new byte[] { useRel }, node);
        LockMemoryBank(UserMemoryBank, node);
    }
}
