/*
 * Reads the one-byte CRC preload value and appends it unchanged as a CrcPreloadValue row;
 * ApplySymbolRate writes this same address.
 */
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// This method gets the preload CRC value.
    /// </summary>
    protected override void ReadCrcPreloadValue(NetworkNode node)
    {
        ReadMemoryBank(UserMemoryBank, CrcPreloadValueAddress, 1, GetCrcPreloadValueCallback, node);
    }

    private void GetCrcPreloadValueCallback(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.CrcPreloadValue].Rows.Add(message.Data[0]);
    }
}
