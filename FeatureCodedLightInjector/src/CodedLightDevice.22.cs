/*
 * Reads the one-byte value at DataLengthAddress and appends it unchanged as a DataLength row;
 * ApplyCrc writes this same address.
 */
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// This method gets the CLI data length.
    /// </summary>
    protected override void ReadCrc(NetworkNode node)
    {
        ReadMemoryBank(UserMemoryBank, DataLengthAddress, 1, GetDataLengthCallback, node);
    }

    private void GetDataLengthCallback(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.DataLength].Rows.Add(message.Data[0]);
    }
}
