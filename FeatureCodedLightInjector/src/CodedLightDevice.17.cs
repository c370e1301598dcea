/*
 * Writes the symbol-rate bytes to SymbolRateAddress after reversing them; the reversed order is
 * what goes to both the device and the table CRC.
 */
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// This method sets the desired symbol rate.
    /// </summary>
    protected override void ApplyRawData(byte[] symbolRate, NetworkNode node)
    {
        // Reverses the caller's array in place, so the caller sees the reversed bytes afterwards.
        Array.Reverse(symbolRate);

        _calculateCrc.Add(SymbolRateAddress, new List<byte>(symbolRate));
        UnlockMemoryBank(UserMemoryBank, node);
        WriteMemoryBank(UserMemoryBank, SymbolRateAddress, symbolRate, node);
        LockMemoryBank(UserMemoryBank, node);
    }
}
