/*
 * Reads CodedLightDataLength bytes from CodedLightDataAddress and stores them as a CodedLightData
 * row.
 */
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// This method gets the coded light data.
    /// </summary>
    protected override void ReadCodedLightData(NetworkNode node)
    {
        ReadMemoryBank(UserMemoryBank, CodedLightDataAddress, CodedLightDataLength, GetCodedLightDataCallback, node);
    }

    private void GetCodedLightDataCallback(CommunicationMessage message)
    {
        // The whole response array is converted to a hex string by
        // Conversion.ParseByteArrayToHexString, not just the first byte.
        FeatureData[FeatureSet.CodedLightInjector.CodedLightData].Rows.Add(Conversion.ParseByteArrayToHexString(message.Data));
    }
}
