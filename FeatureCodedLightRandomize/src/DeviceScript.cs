using System.Collections.Generic;
using CommLayer;
using NetworkLayout;

/// <summary>
/// The device script of the Coded Light Randomize feature. No file gives the memory bank, location or
/// command that enables the feature on a device, so this script writes nothing and reports each
/// enable write as failed.
/// </summary>
internal class DeviceScript : CodedLightRandomizeScript
{
    public DeviceScript(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>();
    }

    protected override void WriteEnableScriptInternal(bool enabled, NetworkNode node)
    {
        SetReadWriteStatus(false);
    }
}
