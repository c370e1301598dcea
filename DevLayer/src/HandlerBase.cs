using System;
using NetworkLayout;

/// <summary>
/// Base class for handlers that store device data persistently and report when they are done.
/// </summary>
internal abstract class HandlerBase {

    /// <summary>
    /// Raised once storing has finished, so the caller can continue.
    /// </summary>
    internal event EventHandler Done;

    internal abstract void StoreData(NetworkNode node);

    protected void RaiseDone()
    {
        EventHandler handler = Done;
        if (handler == null)
        {
            return;
        }
        // The handler is copied first so an unsubscribe between the check and the call cannot
        // cause a null call.
        handler(this, new EventArgs());
    }

    protected HandlerBase()
    {
    }
}
