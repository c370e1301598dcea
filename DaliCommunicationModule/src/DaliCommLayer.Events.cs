/*
 * Gives five public events custom add and remove accessors that register and unregister handlers
 * without a lock. Each accessor reads its backing delegate field, builds a new invocation list
 * with Delegate.Combine or Delegate.Remove, and publishes it with Interlocked.CompareExchange. If
 * another thread changed the field in between, it retries until the swap succeeds. Every event
 * repeats the same pattern on its own field, so a concurrent add or remove is never lost.
 */
using System;
using System.Threading;
using CommLayerInterface;

internal sealed partial class DaliCommLayer : ICommissioning, ICommunicationInterface,
    ICommHandler, IDisposable, ISniffer, ICommInitialization, IAddressing,
    IDaliDiscover, IDaliSettings, IGrouping, INodeProperties, IRevealing
{
    #region Events

    /// <summary>
    /// Handlers for this event are stored in the StatusCompleted field, not in a field named after
    /// the event.
    /// </summary>
    public event EventHandler<StatusEventArgs> CommFinalizationDone
    {
        add
        {
            // This is a snapshot read; the loop below is what makes the update atomic, so no lock
            // is taken.
            EventHandler<StatusEventArgs> current = StatusCompleted;
            EventHandler<StatusEventArgs> previous;
            do
            {
                previous = current;
                // Delegates are immutable, so Combine returns a new list and leaves previous
                // untouched. With no earlier handlers, previous is null and the result is just
                // value.
                EventHandler<StatusEventArgs> combined = (EventHandler<StatusEventArgs>)Delegate.Combine(previous, value);
                // The swap only happens if the field still holds previous, and the call returns
                // what the field held. Example: two threads both read null and add A and B. The
                // first stores A. The second gets A back, which is not its null, so it loops and
                // stores A combined with B.
                current = Interlocked.CompareExchange(ref StatusCompleted, combined, previous);
            }
            while (current != previous);
        }
        remove
        {
            EventHandler<StatusEventArgs> current = StatusCompleted;
            EventHandler<StatusEventArgs> previous;
            do
            {
                previous = current;
                // Remove drops the last matching occurrence of value. The list is returned
                // unchanged if value is absent, and null once the last handler is gone.
                EventHandler<StatusEventArgs> reduced = (EventHandler<StatusEventArgs>)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref StatusCompleted, reduced, previous);
            }
            while (current != previous);
        }
    }

    /// <summary>
    /// Uses the same compare-and-swap loop on messageReceivedHandler, with the plain EventHandler
    /// signature.
    /// </summary>
    public event EventHandler MessageReceivedEvent
    {
        add
        {
            EventHandler current = messageReceivedHandler;
            EventHandler previous;
            do
            {
                previous = current;
                EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref messageReceivedHandler, combined, previous);
            }
            while (current != previous);
        }
        remove
        {
            EventHandler current = messageReceivedHandler;
            EventHandler previous;
            do
            {
                previous = current;
                EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref messageReceivedHandler, reduced, previous);
            }
            while (current != previous);
        }
    }

    /// <summary>
    /// Uses the same lock-free add and remove on progressHandler, with StringEventArgs payloads.
    /// </summary>
    public event EventHandler<StringEventArgs> UpdateProgress
    {
        add
        {
            EventHandler<StringEventArgs> current = progressHandler;
            EventHandler<StringEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<StringEventArgs> combined = (EventHandler<StringEventArgs>)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref progressHandler, combined, previous);
            }
            while (current != previous);
        }
        remove
        {
            EventHandler<StringEventArgs> current = progressHandler;
            EventHandler<StringEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<StringEventArgs> reduced = (EventHandler<StringEventArgs>)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref progressHandler, reduced, previous);
            }
            while (current != previous);
        }
    }

    /// <summary>
    /// Uses the same pattern on connectionChangedHandler, with ConnectionEventArgs payloads.
    /// </summary>
    public event EventHandler<ConnectionEventArgs> ConnectionStatusChanged
    {
        add
        {
            EventHandler<ConnectionEventArgs> current = connectionChangedHandler;
            EventHandler<ConnectionEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<ConnectionEventArgs> combined = (EventHandler<ConnectionEventArgs>)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref connectionChangedHandler, combined, previous);
            }
            while (current != previous);
        }
        remove
        {
            EventHandler<ConnectionEventArgs> current = connectionChangedHandler;
            EventHandler<ConnectionEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<ConnectionEventArgs> reduced = (EventHandler<ConnectionEventArgs>)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref connectionChangedHandler, reduced, previous);
            }
            while (current != previous);
        }
    }

    /// <summary>
    /// Uses the same pattern on logMessageHandler, with LogEventArgs payloads.
    /// </summary>
    public event EventHandler<LogEventArgs> LogMessageEvent
    {
        add
        {
            EventHandler<LogEventArgs> current = logMessageHandler;
            EventHandler<LogEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<LogEventArgs> combined = (EventHandler<LogEventArgs>)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref logMessageHandler, combined, previous);
            }
            while (current != previous);
        }
        remove
        {
            // A removal that races with an add retries on the newer list, so neither change
            // overwrites the other.
            EventHandler<LogEventArgs> current = logMessageHandler;
            EventHandler<LogEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<LogEventArgs> reduced = (EventHandler<LogEventArgs>)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref logMessageHandler, reduced, previous);
            }
            while (current != previous);
        }
    }

    #endregion
}
