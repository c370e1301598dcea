/*
 * Provides the shared base for device activities: a subclass implements Start to begin an
 * asynchronous operation, then calls OnFindDevicesDone to report a success flag and Log to send
 * timestamped messages. Both notifications go through private delegate fields. The public events
 * update those fields without locks, so subscribing and raising can happen on different threads.
 */
using ActivitiesInterface;
using System;
using System.Collections.Generic;
using Utility.EventArgs;

internal abstract class ActivityBase
{
    #region Events
    private EventHandler<ResultEventArgs> FindDevicesDone;

    public event EventHandler<ResultEventArgs> FindDevicesDone2
    {
        add
        {
            // Lock-free subscribe: build the combined delegate from the value just read and store
            // it only if the field still holds that value. If another thread changed the field
            // meanwhile, CompareExchange returns the newer value and the loop retries with it, so
            // a concurrent subscription is not lost.
            var eventHandler = FindDevicesDone;
            EventHandler<ResultEventArgs> comparand;
            do
            {
                comparand = eventHandler;
                eventHandler = System.Threading.Interlocked.CompareExchange(ref FindDevicesDone, (EventHandler<ResultEventArgs>)Delegate.Combine(comparand, value), comparand);
            }
            while (eventHandler != comparand);
        }
        remove
        {
            // Same retry loop as add, but removing the handler; removing a handler that was never
            // subscribed leaves the list unchanged.
            EventHandler<ResultEventArgs> eventHandler = FindDevicesDone;
            EventHandler<ResultEventArgs> comparand;
            do
            {
                comparand = eventHandler;
                eventHandler = System.Threading.Interlocked.CompareExchange(ref FindDevicesDone, (EventHandler<ResultEventArgs>)Delegate.Remove(comparand, value), comparand);
            }
            while (eventHandler != comparand);
        }
    }

    private EventHandler<LoggableEventArgs> LoggableEvent;

    public event EventHandler<LoggableEventArgs> LoggableEvent2
    {
        add
        {
            var eventHandler = LoggableEvent;
            EventHandler<LoggableEventArgs> comparand;
            do
            {
                comparand = eventHandler;
                eventHandler = System.Threading.Interlocked.CompareExchange(ref LoggableEvent, (EventHandler<LoggableEventArgs>)Delegate.Combine(comparand, value), comparand);
            }
            while (eventHandler != comparand);
        }
        remove
        {
            EventHandler<LoggableEventArgs> eventHandler = LoggableEvent;
            EventHandler<LoggableEventArgs> comparand;
            do
            {
                comparand = eventHandler;
                eventHandler = System.Threading.Interlocked.CompareExchange(ref LoggableEvent, (EventHandler<LoggableEventArgs>)Delegate.Remove(comparand, value), comparand);
            }
            while (eventHandler != comparand);
        }
    }

    protected void OnFindDevicesDone(bool success)
    {
        // Copying to a local keeps the null check and the invoke on the same delegate, even if the
        // last handler unsubscribes in between.
        var fandler = FindDevicesDone;
        if (fandler != null)
        {
            fandler.Invoke(this, new ResultEventArgs(success, null, null));
        }
    }

    protected void Log(string message, LoggableEventArgs.Levels level)
    {
        var handler = LoggableEvent;
        if (handler != null)
        {
            // The arguments are built only when a handler exists, and the timestamp is local time
            // at the moment Log is called.
            LoggableEventArgs args = new LoggableEventArgs(message, DateTime.Now, level);
            handler.Invoke(this, args);
        }
    }
    #endregion

    public abstract void Start();
}
