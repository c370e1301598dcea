/*
 * Sets out the abstract contract for lamp selection scripts built on FeatureScript. Internal
 * members take read, deselect and lamp choice events with the affected network node. Protected
 * hooks let subclasses react to lamp list, selection, node and write status changes.
 */
using CommLayer;
using FeatureGenerics.Scripts;
using NetworkLayout;

internal abstract class LampSelectionScript : FeatureScript
{
    internal abstract void OnReadPressed(NetworkNode node);

    internal abstract void OnNodeDeselected(NetworkNode node);

    internal abstract void OnLampSelected(int selectedLampId, int selectedLampVersion, NetworkNode node);

    protected abstract void OnLampAdded(int lampNumber, string lampType, int lampVersion);

    protected abstract void OnSelectedLampChanged(int selectedLampId, int selectedLampVersion);

    protected abstract void OnNodeChanged(NetworkNode node);

    protected abstract void OnNodeRemoved(NetworkNode node);

    protected abstract void OnWriteStatusSend(int lampId, int lampVersion, NetworkNode node);

    //constructors
    internal LampSelectionScript(ICommunicationManager commManager) : base(commManager) { }
}
