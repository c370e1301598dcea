using System;

/// <summary>
/// Finds the tag on the reader and identifies the device behind it; each run ends with its event.
/// </summary>
internal interface DiscoverService
{
    event EventHandler DiscoverDone;

    event EventHandler IdentifyDone;

    void Discover(NetworkLayout.NetworkNode rootNode);

    void Identify();
}
