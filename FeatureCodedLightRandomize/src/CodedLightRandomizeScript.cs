using System.Linq;
using NetworkLayout;
using FeatureGenerics.Scripts;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Base script of the Coded Light Randomize feature.
/// </summary>
internal abstract class CodedLightRandomizeScript : FeatureScript
{
    protected abstract void WriteEnableScriptInternal(bool enabled, NetworkNode node);

    protected CodedLightRandomizeScript(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Queues the relevant "FEATURENAME enable/disable" script to be written to device.
    /// </summary>
    /// <param name="enabled">Whether or not to enable the feature.</param>
    /// <param name="node">Top node to start traversal from.</param>
    internal void DispatchEnabled(bool enabled, NetworkNode node)
    {
        QueueAction(() => WriteEnableScriptInternal(enabled, node), FeatureSet.CodedLightRandomize.Enabled, ReadWriteStatus.Write, node);
    }
}
