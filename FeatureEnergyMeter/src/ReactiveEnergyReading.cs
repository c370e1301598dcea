using System.Collections.Generic;
using FeatureGenerics.Scripts;

/// <summary>
/// Script of the DiiA reactive energy reading (written from its one caller, the plug-in, which only
/// makes it): no file gives its bank or layout, so it uses no bank and reads nothing.
/// </summary>
internal class ReactiveEnergyReading : FeatureScript
{
    public ReactiveEnergyReading(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>();
    }
}
