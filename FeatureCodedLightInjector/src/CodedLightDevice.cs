/*
 * Computes one CRC byte over every value that the Apply methods recorded since the table was last
 * cleared, then writes it to CrcAddress in the user bank.
 */
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// Calculates the CRC over all written values and stores it in the device.
    /// </summary>
    protected override void ComputeTableCrc(NetworkNode node)
    {
        var crcInput = new List<byte>();

        // Entries are joined in ascending address order, not call order; a value recorded first at
        // a higher address still lands after a lower address.
        foreach (var entry in _calculateCrc.OrderBy(i => i.Key))
        {
            crcInput.AddRange(entry.Value.ToArray());
        }

        // With nothing recorded, the CRC is taken over an empty array.
        var crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(crcInput.ToArray());

        UnlockMemoryBank(UserMemoryBank, node);
        WriteMemoryBank(UserMemoryBank, CrcAddress, new byte[] { crc }, node);
        LockMemoryBank(UserMemoryBank, node);
    }
}
