using CommLayerInterface;
using System.Collections.Generic;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// Clears the values collected for the CRC calculation.
    /// </summary>
    protected override void ClearCrcTable()
    {
        // A new dictionary is created rather than cleared, so each apply pass can add every
        // address once without a duplicate-key exception.
        _calculateCrc = new Dictionary<byte, List<byte>>();
    }
}
