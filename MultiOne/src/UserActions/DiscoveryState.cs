namespace MultiOne.UserActions
{
    /// <summary>
    /// Step a discovery run is in; the abort and done handlers act on it.
    /// </summary>
    internal enum DiscoveryState
    {
        DiscoverStarted,
        IdentifyStarted,
        Finished,
        Discovery,
        Identifying,
        LoadDevices
    }
}
