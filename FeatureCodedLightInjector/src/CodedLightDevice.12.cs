/*
 * Reads the stored CRC byte from the user bank; this is the same CrcAddress byte that
 * ComputeTableCrc writes.
 */
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// This method gets the stored CRC.
    /// </summary>
    protected override void ReadCrcData(NetworkNode node)
    {
        ReadMemoryBank(UserMemoryBank, CrcAddress, 1, GetCrcCallback, node);
    }

    private void GetCrcCallback(CommunicationMessage message)
    {
        // The first response byte is appended unchanged as a Crc row.
        FeatureData[FeatureSet.CodedLightInjector.Crc].Rows.Add(message.Data[0]);
    }
}
