using NetworkLayout;

/// <summary>
/// Handler that has nothing to store and reports completion immediately.
/// </summary>
internal class DefaultHandler : HandlerBase {

    internal override void StoreData(NetworkNode node)
    {
        // Completion is raised synchronously, inside the StoreData call.
        RaiseDone();
    }
}
