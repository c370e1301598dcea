/*
 * Exposes five events whose handler lists live in delegate fields of DeviceClient, with add and
 * remove accessors that update those fields without taking a lock. Each accessor reads the field,
 * builds a new list with Delegate.Combine or Delegate.Remove, and publishes it with
 * Interlocked.CompareExchange. If another thread changed the field in between, it retries.
 * Delegates are immutable, so code that has already read a field keeps a stable list while
 * subscriptions change. All five events use the same loop and differ only in argument type and
 * field.
 */
using System;
using System.Threading;

internal partial class DeviceClient : IZigbeeCoordinator
{
    /// <summary>
    /// ConnectionStatus keeps its handlers in ConnectionStatusChanged, so the event name and the
    /// field name differ.
    /// </summary>
    public event EventHandler ConnectionStatus
    {
        add
        {
            // The single read seeds the loop; later rounds reuse the value CompareExchange
            // returned instead of reading the field again.
            EventHandler current = ConnectionStatusChanged;
            EventHandler previous;
            // The casts to object in the loop condition force a reference comparison, matching the
            // identity test CompareExchange makes, instead of the delegate equality operator.
            do
            {
                previous = current;
                // Combine returns value itself when previous is null; adding a handler that is
                // already present appends a second copy, which then runs twice.
                EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                // Stores combined only if the field still holds previous, and returns what it
                // found. For example, if another thread set the field from null to handler C
                // meanwhile, C comes back, the loop repeats and combines C with value.
                current = Interlocked.CompareExchange(ref ConnectionStatusChanged, combined, previous);
            }
            while ((object)current != (object)previous);
        }

        remove
        {
            EventHandler current = ConnectionStatusChanged;
            EventHandler previous;
            do
            {
                previous = current;
                // Remove drops the last occurrence of value; an absent handler leaves the list
                // unchanged, and removing the only handler yields null.
                EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref ConnectionStatusChanged, reduced, previous);
            }
            while ((object)current != (object)previous);
        }
    }

    /// <summary>
    /// The handlers of ControlAreaAdded2 live in AddedToControlArea, under the same retry rules as
    /// above.
    /// </summary>
    public event EventHandler<DeviceEventArgs> ControlAreaAdded2
    {
        add
        {
            EventHandler<DeviceEventArgs> current = AddedToControlArea;
            EventHandler<DeviceEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<DeviceEventArgs> combined = (EventHandler<DeviceEventArgs>)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref AddedToControlArea, combined, previous);
            }
            while ((object)current != (object)previous);
        }

        remove
        {
            EventHandler<DeviceEventArgs> current = AddedToControlArea;
            EventHandler<DeviceEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<DeviceEventArgs> reduced = (EventHandler<DeviceEventArgs>)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref AddedToControlArea, reduced, previous);
            }
            while ((object)current != (object)previous);
        }
    }

    /// <summary>
    /// DeviceLinkEvent stores its subscriptions in DeviceLinked.
    /// </summary>
    public event EventHandler<DeviceEventArgs> DeviceLinkEvent
    {
        add
        {
            EventHandler<DeviceEventArgs> current = DeviceLinked;
            EventHandler<DeviceEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<DeviceEventArgs> combined = (EventHandler<DeviceEventArgs>)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref DeviceLinked, combined, previous);
            }
            while ((object)current != (object)previous);
        }

        remove
        {
            EventHandler<DeviceEventArgs> current = DeviceLinked;
            EventHandler<DeviceEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<DeviceEventArgs> reduced = (EventHandler<DeviceEventArgs>)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref DeviceLinked, reduced, previous);
            }
            while ((object)current != (object)previous);
        }
    }

    /// <summary>
    /// DeviceButtonLinkEvent carries ButtonEventArgs and stores its handlers in DeviceButtonLinked.
    /// </summary>
    public event EventHandler<ButtonEventArgs> DeviceButtonLinkEvent
    {
        add
        {
            EventHandler<ButtonEventArgs> current = DeviceButtonLinked;
            EventHandler<ButtonEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<ButtonEventArgs> combined = (EventHandler<ButtonEventArgs>)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref DeviceButtonLinked, combined, previous);
            }
            while ((object)current != (object)previous);
        }

        remove
        {
            EventHandler<ButtonEventArgs> current = DeviceButtonLinked;
            EventHandler<ButtonEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<ButtonEventArgs> reduced = (EventHandler<ButtonEventArgs>)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref DeviceButtonLinked, reduced, previous);
            }
            while ((object)current != (object)previous);
        }
    }

    /// <summary>
    /// ControlAreaQueried keeps its handlers in ControlAreaQueryResult.
    /// </summary>
    public event EventHandler<ControlAreaQueryEventArgs> ControlAreaQueried
    {
        add
        {
            EventHandler<ControlAreaQueryEventArgs> current = ControlAreaQueryResult;
            EventHandler<ControlAreaQueryEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<ControlAreaQueryEventArgs> combined = (EventHandler<ControlAreaQueryEventArgs>)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref ControlAreaQueryResult, combined, previous);
            }
            while ((object)current != (object)previous);
        }

        remove
        {
            EventHandler<ControlAreaQueryEventArgs> current = ControlAreaQueryResult;
            EventHandler<ControlAreaQueryEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<ControlAreaQueryEventArgs> reduced = (EventHandler<ControlAreaQueryEventArgs>)Delegate.Remove(previous, value);
                // A failed swap returns the newer list, so removal retries against it rather than
                // overwriting a handler another thread just added.
                current = Interlocked.CompareExchange(ref ControlAreaQueryResult, reduced, previous);
            }
            while ((object)current != (object)previous);
        }
    }
}
