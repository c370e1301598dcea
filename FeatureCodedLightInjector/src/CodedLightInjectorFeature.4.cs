using System.Linq;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

/// <summary>
/// CodedLightInjectorFeature class
/// </summary>
internal partial class CodedLightInjectorFeature
{
    /// <summary>
    /// Initialize CRC calculation data dictionary
    /// </summary>
    protected override void ClearCalculatedCrc()
    {
        // A fresh dictionary discards all recorded writes, so the next checksum covers only fields
        // written after this call and the same offsets may be added again.
        _calculateCrc = new Dictionary<byte, List<byte>>();
    }
    /// <summary>
    /// Calculate CRC over collected feature data and write it to the network node
    /// </summary>
    /// <param name="node">Network node from selected list</param>
    protected override void WriteCalculatedCrc(NetworkNode node)
    {
        var convertedData = new List<byte>();
        // Entries are sorted by offset so the checksum input follows memory order, whatever order
        // the fields were written in. For example, writes at offsets 9 then 7 feed the bytes of 7
        // first.
        var bytes = _calculateCrc.OrderBy(element => element.Key).ToList();
        foreach (var element in bytes)
        {
            convertedData.AddRange(element.Value.ToArray());
        }
        // If nothing was recorded, the checksum is computed over an empty array.
        var crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(convertedData.ToArray());
        
        UnlockMemoryBank((ushort)ProtocolConstants.pk(15), node);
        // The checksum is written to the same offset that the crc read uses, after all recorded
        // fields, and it is not itself added to the recorded data.
        WriteMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(20), new[] { crc }, node);
        LockMemoryBank((ushort)ProtocolConstants.pk(15), node);
    }
}
