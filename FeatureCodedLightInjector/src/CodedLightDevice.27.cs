/*
 * Reads the modulation depth byte, which is the value ApplyDataLength writes, and appends it
 * unchanged as a ModulationDepth row.
 */
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// This method gets the modulation depth.
    /// </summary>
    protected override void ReadModulationDepth(NetworkNode node)
    {
        ReadMemoryBank(UserMemoryBank, ModulationDepthAddress, 1, GetModulationDepthCallback, node);
    }

    private void GetModulationDepthCallback(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.ModulationDepth].Rows.Add(message.Data[0]);
    }
}
