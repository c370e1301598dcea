using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// This method sets the desired CLI IPI value.
    /// </summary>
    protected override void ApplyIpi(byte type, NetworkNode node)
    {
        // Throws on a second apply without a clear, because each address may be collected only
        // once.
        _calculateCrc.Add(IpiAddress, new List<byte> { type });
        UnlockMemoryBank(UserMemoryBank, node);
        WriteMemoryBank(UserMemoryBank, IpiAddress, new byte[] { type }, node);
        LockMemoryBank(UserMemoryBank, node);
    }
}
