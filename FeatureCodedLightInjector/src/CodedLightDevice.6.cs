/*
 * Reads the one-byte IPI value and appends it unchanged as an Ipi row; ApplyIpi writes the same
 * address.
 */
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// This method gets the CLI IPI value.
    /// </summary>
    protected override void ReadIpi(NetworkNode node)
    {
        ReadMemoryBank(UserMemoryBank, IpiAddress, 1, GetIpiCallback, node);
    }

    private void GetIpiCallback(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.Ipi].Rows.Add(message.Data[0]);
    }
}
