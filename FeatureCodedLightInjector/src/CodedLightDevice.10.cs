/*
 * Reads the one-byte IMI setting from the user memory bank at ImiAddress and hands the response to
 * GetImiCallback.
 */
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// This method gets the CLI IMI value.
    /// </summary>
    protected override void ReadImi(NetworkNode node)
    {
        ReadMemoryBank(UserMemoryBank, ImiAddress, 1, GetImiCallback, node);
    }

    private void GetImiCallback(CommunicationMessage message)
    {
        // Only the first response byte is used, and it is stored unchanged as an Imi row.
        FeatureData[FeatureSet.CodedLightInjector.Imi].Rows.Add(message.Data[0]);
    }
}
