/*
 * Declares five change events on the control, each keeping its subscribers in its own delegate
 * field. Every add and remove accessor runs the same retry loop. It reads the field, builds a new
 * combined or reduced delegate, and stores it with Interlocked.CompareExchange only if the field
 * still holds the value it read. Threads that subscribe or unsubscribe at the same time therefore
 * never overwrite each other's changes, and no lock is taken. Three of the events use plain
 * EventHandler and two pass PropertyEventArgs.
 */
using System;
using System.Windows.Forms;

namespace LordeMex.Features;

public partial class ZentevikDali102MC4Control : UserControl
{
    #region MethodHooking CustomEvent ChangedOperatingMode2
    /// <summary>
    /// Custom accessors keep the event's subscriber list in _changedOperatingMode2; the other events below follow the
    /// same pattern with _changedShortAddress2, _changedScenes2, _changedGearGroups2 and _changedPowerOnLevel3, so a subscriber added to one never reaches another.
    /// </summary>
    public event EventHandler ChangedOperatingMode2
    {
        // Example: the field is null and two threads add A and B. Both read null. B's swap lands
        // first. A's CompareExchange then finds B instead of null and returns B. A's loop runs
        // again with B and stores B+A.
        add {
            // The field is read once here. Each later pass reuses the value CompareExchange
            // returned instead of reading the field again.
            EventHandler nullable = _changedOperatingMode2;
            EventHandler eventHandler;
            // The loop ends when CompareExchange returns the same object taken as the snapshot.
            // The cast to object makes this a reference test, because delegate == compares
            // invocation lists and could mistake an equal list built by another thread for no
            // change.
            do {
                eventHandler = nullable;
                // Combine builds a new delegate and leaves the snapshot untouched, so a failed
                // swap throws away only value2. A null list yields value alone, and a null value
                // returns the list unchanged.
                EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler, value);
                // The field is written only while it still equals eventHandler. The returned prior
                // value becomes the next snapshot.
                nullable = System.Threading.Interlocked.CompareExchange(ref _changedOperatingMode2, value2, eventHandler);
            }
            while ((object)nullable != eventHandler);
        }
        // Removal uses the same retry loop, so a concurrent add is not lost when this swap is
        // retried.
        remove {
            EventHandler nullable = _changedOperatingMode2;
            EventHandler eventHandler;
            do {
                eventHandler = nullable;
                // Remove drops the last occurrence of value from the list. A handler added twice
                // therefore stays subscribed once. A handler never added leaves the list as it
                // was. Removing the only handler leaves null.
                EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler, value);
                nullable = System.Threading.Interlocked.CompareExchange(ref _changedOperatingMode2, value2, eventHandler);
            }
            while ((object)nullable != eventHandler);
        }
    }
    #endregion

    #region MethodHooking CustomEvent ChangedShortAddress2
    /// <summary>
    /// This event has the same signature as ChangedOperatingMode2 but keeps a separate list.
    /// </summary>
    public event EventHandler ChangedShortAddress2
    {
        add {
            EventHandler nullable = _changedShortAddress2;
            EventHandler eventHandler;
            do {
                eventHandler = nullable;
                EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler, value);
                nullable = System.Threading.Interlocked.CompareExchange(ref _changedShortAddress2, value2, eventHandler);
            }
            while ((object)nullable != eventHandler);
        }
        // Unsubscribing from this event does not affect handlers attached to ChangedOperatingMode2
        // or ChangedPowerOnLevel3.
        remove {
            EventHandler nullable = _changedShortAddress2;
            EventHandler eventHandler;
            do {
                eventHandler = nullable;
                EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler, value);
                nullable = System.Threading.Interlocked.CompareExchange(ref _changedShortAddress2, value2, eventHandler);
            }
            while ((object)nullable != eventHandler);
        }
    }
    #endregion

    #region MethodHooking CustomEvent ChangedScenes2

    /// <summary>
    /// Subscribers receive PropertyEventArgs, so the field and both casts use
    /// EventHandler&lt;PropertyEventArgs&gt;. A plain EventHandler cannot be attached.
    /// </summary>
    public event EventHandler<PropertyEventArgs> ChangedScenes2
    {
        add {
            EventHandler<PropertyEventArgs> nullable = _changedScenes2;
            EventHandler<PropertyEventArgs> eventHandler;
            do {
                eventHandler = nullable;
                EventHandler<PropertyEventArgs> value2 = (EventHandler<PropertyEventArgs>)Delegate.Combine(eventHandler, value);
                nullable = System.Threading.Interlocked.CompareExchange(ref _changedScenes2, value2, eventHandler);
            }
            while ((object)nullable != eventHandler);
        }
        remove {
            EventHandler<PropertyEventArgs> nullable = _changedScenes2;
            EventHandler<PropertyEventArgs> eventHandler;
            do {
                eventHandler = nullable;
                EventHandler<PropertyEventArgs> value2 = (EventHandler<PropertyEventArgs>)Delegate.Remove(eventHandler, value);
                nullable = System.Threading.Interlocked.CompareExchange(ref _changedScenes2, value2, eventHandler);
            }
            while ((object)nullable != eventHandler);
        }
    }
    #endregion

    #region MethodHooking CustomEvent ChangedGearGroups2

    /// <summary>
    /// This event is typed like ChangedScenes2 but keeps its own list.
    /// </summary>
    public event EventHandler<PropertyEventArgs> ChangedGearGroups2
    {
        add {
            EventHandler<PropertyEventArgs> nullable = _changedGearGroups2;
            EventHandler<PropertyEventArgs> eventHandler;
            do {
                eventHandler = nullable;
                EventHandler<PropertyEventArgs> value2 = (EventHandler<PropertyEventArgs>)Delegate.Combine(eventHandler, value);
                nullable = System.Threading.Interlocked.CompareExchange(ref _changedGearGroups2, value2, eventHandler);
            }
            while ((object)nullable != eventHandler);
        }
        remove {
            EventHandler<PropertyEventArgs> nullable = _changedGearGroups2;
            EventHandler<PropertyEventArgs> eventHandler;
            do {
                eventHandler = nullable;
                EventHandler<PropertyEventArgs> value2 = (EventHandler<PropertyEventArgs>)Delegate.Remove(eventHandler, value);
                nullable = System.Threading.Interlocked.CompareExchange(ref _changedGearGroups2, value2, eventHandler);
            }
            while ((object)nullable != eventHandler);
        }
    }
    #endregion

    #region MethodHooking CustomEvent ChangedPowerOnLevel3

    /// <summary>
    /// Same lock-free pattern as ChangedOperatingMode2, on _changedPowerOnLevel3.
    /// </summary>
    public event EventHandler ChangedPowerOnLevel3
    {
        // The snapshot and swap steps here match those of ChangedOperatingMode2.
        add {
            EventHandler nullable = _changedPowerOnLevel3;
            EventHandler eventHandler;
            do {
                eventHandler = nullable;
                EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler, value);
                nullable = System.Threading.Interlocked.CompareExchange(ref _changedPowerOnLevel3, value2, eventHandler);
            }
            while ((object)nullable != eventHandler);
        }
        // If a raise reads the field just before this swap, it may still call the handler being
        // removed.
        remove {
            EventHandler nullable = _changedPowerOnLevel3;
            EventHandler eventHandler;
            do {
                eventHandler = nullable;
                EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler, value);
                nullable = System.Threading.Interlocked.CompareExchange(ref _changedPowerOnLevel3, value2, eventHandler);
            }
            while ((object)nullable != eventHandler);
        }
    }
    #endregion
}
