/*
 * Base for feature scripts that keep a list of diagnostics values for a network node. Reload
 * empties the shared list, then lets a subclass refill it through OnReload. CopyValues hands
 * callers a separate list of the current entries.
 */
using System.Collections.Generic;
using CommLayer;
using FeatureDiagnostics;
using FeatureGenerics.Scripts;
using NetworkLayout;

internal abstract class DiagnosticsScriptBase : FeatureScript
{
    protected DiagnosticsScriptBase(ICommunicationManager commManager)
        : base(commManager)
    {
        DiagnosticsValues = new List<DiagnosticsValue>();
    }

    protected abstract void OnReload(NetworkNode node);

    protected IList<DiagnosticsValue> DiagnosticsValues { get; set; }

    internal IList<DiagnosticsValue> CopyValues()
    {
        // The list is sized to the current count, so AddRange does not need to grow it. The caller
        // gets a new list, so adding or removing entries in it leaves DiagnosticsValues unchanged.
        var copy = new List<DiagnosticsValue>(DiagnosticsValues.Count);
        copy.AddRange(DiagnosticsValues);
        return copy;
    }

    internal void Reload(NetworkNode node)
    {
        DiagnosticsValues.Clear();
        OnReload(node);
    }
}
