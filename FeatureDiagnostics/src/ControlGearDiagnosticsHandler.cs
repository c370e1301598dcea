using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// The DiiA control gear diagnostics script. No file gives the memory bank or the layout of the
/// control gear diagnostics, so a reload reads nothing and reports the read as failed.
/// </summary>
internal class ControlGearDiagnosticsHandler : DiagnosticsScriptBase
{
    public ControlGearDiagnosticsHandler(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>();
    }

    protected override void OnReload(NetworkNode node)
    {
        QueueAction(() => SetReadWriteStatus(false), FeatureSet.DiiADiagnosticsLightSource.Values, ReadWriteStatus.Read, node);
    }
}
