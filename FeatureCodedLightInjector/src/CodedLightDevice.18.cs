/*
 * Writes caller-supplied coded light bytes of any length at CodedLightDataAddress, after recording
 * a copy of them for the table CRC.
 */
using NetworkLayout;
using System.Collections.Generic;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// This method sets the coded light data.
    /// </summary>
    protected override void ApplyCodedLightBytes(byte[] data, NetworkNode node)
    {
        _calculateCrc.Add(CodedLightDataAddress, new List<byte>(data));

        UnlockMemoryBank(UserMemoryBank, node);
        WriteMemoryBank(UserMemoryBank, CodedLightDataAddress, data, node);
        LockMemoryBank(UserMemoryBank, node);
    }
}
