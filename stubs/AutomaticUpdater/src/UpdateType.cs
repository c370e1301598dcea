// Stand-in for wyDay's AutomaticUpdater library (AutomaticUpdater.dll, namespace wyDay.Controls),
// which no package registry serves; it holds only the members MultiOne uses.
namespace wyDay.Controls
{
    /// <summary>
    /// What the updater does when it finds a new version, from doing it all to doing nothing.
    /// </summary>
    public enum UpdateType
    {
        Automatic,
        CheckAndDownload,
        OnlyCheck,
        DoNothing
    }
}
