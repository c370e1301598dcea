/*
 * Reads the enabled byte and appends it as a boolean Enabled row.
 */
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// This method gets the CLI enabled value.
    /// </summary>
    protected override void ReadEnabled(NetworkNode node)
    {
        ReadMemoryBank(UserMemoryBank, EnabledAddress, 1, GetEnabledCallback, node);
    }

    private void GetEnabledCallback(CommunicationMessage message)
    {
        // Any nonzero byte reads as true, not only the 1 that ApplyEnabled writes.
        FeatureData[FeatureSet.CodedLightInjector.Enabled].Rows.Add(new object[] { message.Data[0] > 0 });
    }
}
