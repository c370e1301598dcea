using CommLayerInterface;
using NetworkLayout;
using Utility;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// This method gets the symbol rate used by the CLI.
    /// </summary>
    protected override void ReadSymbolRate(NetworkNode node)
    {
        // Reads SymbolRateLength bytes, and the callback combines the first two into one value.
        ReadMemoryBank(UserMemoryBank, SymbolRateAddress, SymbolRateLength, GetSymbolRateCallback, node);
    }

    private void GetSymbolRateCallback(CommunicationMessage message)
    {
        // The first byte is the high part and the second the low part, e.g. bytes 0x01, 0x2C
        // combine to 0x012C when ByteShift is 8.
        var value = (ushort)(message.Data[1] | (message.Data[0] << ByteShift));

        FeatureData[FeatureSet.CodedLightInjector.SymbolRate].Rows.Add(value);
    }
}
