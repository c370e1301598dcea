using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// This method sets the desired CLI IMI value.
    /// </summary>
    protected override void ApplyImi(byte level, NetworkNode node)
    {
        // A duplicate address without a clear throws before anything is written to the device.
        _calculateCrc.Add(ImiAddress, new List<byte> { level });
        UnlockMemoryBank(UserMemoryBank, node);
        WriteMemoryBank(UserMemoryBank, ImiAddress, new byte[] { level }, node);
        LockMemoryBank(UserMemoryBank, node);
    }
}
