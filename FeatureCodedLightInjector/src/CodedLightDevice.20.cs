using CommLayerInterface;
using NetworkLayout;
using Utility;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// This method gets the CLI absolute relative value.
    /// </summary>
    protected override void ReadAbsRel(NetworkNode node)
    {
        // Reads one byte; the value is stored raw and is not converted to a boolean.
        ReadMemoryBank(UserMemoryBank, AbsRelAddress, 1, GetAbsRelCallback, node);
    }

    private void GetAbsRelCallback(CommunicationMessage message)
    {
        // Unlike the flag settings, this value is not normalised to true or false.
        FeatureData[FeatureSet.CodedLightInjector.AbsRel].Rows.Add(message.Data[0]);
    }
}
