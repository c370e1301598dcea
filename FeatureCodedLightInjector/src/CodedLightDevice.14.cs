using CommLayerInterface;
using Utility;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// Callback after ReadUseCrc has been called.
    /// </summary>
    private void GetUseCrcCallback(CommunicationMessage message)
    {
        // Any nonzero byte is treated as CRC usage enabled.
        FeatureData[FeatureSet.CodedLightInjector.UseCrc].Rows.Add(message.Data[0] > 0);
    }
}
