/*
 * Reads the random-data flag byte and appends it as a boolean UseRandomData row.
 */
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// This method gets the random data usage.
    /// </summary>
    protected override void ReadUseRandomData(NetworkNode node)
    {
        ReadMemoryBank(UserMemoryBank, UseRandomDataAddress, 1, GetUseRandomDataCallback, node);
    }

    private void GetUseRandomDataCallback(CommunicationMessage message)
    {
        // Any nonzero byte gives true, which includes the 1 written by ApplyUseRandomData.
        FeatureData[FeatureSet.CodedLightInjector.UseRandomData].Rows.Add(new object[] { message.Data[0] > 0 });
    }
}
