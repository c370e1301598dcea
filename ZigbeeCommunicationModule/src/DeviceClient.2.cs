/*
 * Exposes the client's coordinator events through custom add and remove accessors that write into
 * backing delegate fields by reference. Five of the events route through the lock-free Subscribe
 * and Unsubscribe helpers, so handlers can be added or removed from several threads without losing
 * an update. Connected and Disconnected discard every handler.
 */
using System;
using System.Threading;

internal partial class DeviceClient : IZigbeeCoordinator
{
    public event EventHandler<MemoryBankEventArgs> MemoryBankRead
    {
        add
        {
            DeviceClient.Subscribe(ref this.ReadMemoryBankDone, value);
        }
        remove
        {
            DeviceClient.Unsubscribe(ref this.ReadMemoryBankDone, value);
        }
    }

    public event EventHandler<FirmwareProgressEventArgs> FirmwareProgress
    {
        add
        {
            DeviceClient.Subscribe(ref this.FirmwareUpdateProgress, value);
        }
        remove
        {
            DeviceClient.Unsubscribe(ref this.FirmwareUpdateProgress, value);
        }
    }

    public event EventHandler<DeviceEventArgs> FirmwareUpdated2
    {
        add
        {
            DeviceClient.Subscribe(ref this.FirmwareUpdated, value);
        }
        remove
        {
            DeviceClient.Unsubscribe(ref this.FirmwareUpdated, value);
        }
    }

    /// <summary>
    /// Both accessors are empty, so a handler added here is dropped and removing one has no effect.
    /// </summary>
    public event EventHandler Connected
    {
        add
        {
        }
        remove
        {
        }
    }

    public event EventHandler Disconnected
    {
        add
        {
        }
        remove
        {
        }
    }

    public event EventHandler<AreaScanEventArgs> NetworkQueried2
    {
        add
        {
            DeviceClient.Subscribe(ref this.NetworkQueried, value);
        }
        remove
        {
            DeviceClient.Unsubscribe(ref this.NetworkQueried, value);
        }
    }

    public event EventHandler<DeviceEventArgs> AddedToControlZone2
    {
        add
        {
            DeviceClient.Subscribe(ref this.AddedToControlZone, value);
        }
        remove
        {
            DeviceClient.Unsubscribe(ref this.AddedToControlZone, value);
        }
    }

    /// <summary>
    /// Appends value to the chain without a lock by combining it with a snapshot of the field and
    /// publishing the result only if the field still holds that snapshot, retrying otherwise.
    /// </summary>
    private static void Subscribe<T>(ref EventHandler<T> handlers, EventHandler<T> value)
    {
        EventHandler<T> current = handlers;
        EventHandler<T> previous;
        do
        {
            previous = current;
            EventHandler<T> combined = (EventHandler<T>)Delegate.Combine(previous, value);
            // CompareExchange returns the field's value from before the call, so a match with
            // previous means the swap took effect.
            current = Interlocked.CompareExchange(ref handlers, combined, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Same retry loop with Delegate.Remove. An absent handler leaves the chain unchanged, and
    /// removing the last one sets the field to null.
    /// </summary>
    private static void Unsubscribe<T>(ref EventHandler<T> handlers, EventHandler<T> value)
    {
        EventHandler<T> current = handlers;
        EventHandler<T> previous;
        do
        {
            previous = current;
            EventHandler<T> reduced = (EventHandler<T>)Delegate.Remove(previous, value);
            current = Interlocked.CompareExchange(ref handlers, reduced, previous);
        }
        while (current != previous);
    }
}
