using CommLayerInterface;

/// <summary>
/// Shared handlers that do nothing, so an event field can start non-null.
/// </summary>
internal sealed class DelegateCache
{
    internal static readonly DelegateCache Instance = new DelegateCache();

    internal void OnStringEvent(object sender, StringEventArgs e)
    {
    }
}
