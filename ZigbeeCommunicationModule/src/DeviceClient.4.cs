/*
 * Provides five public events of the coordinator with explicit add and remove accessors that
 * change their backing delegate fields without a lock. Each accessor takes a snapshot of the field
 * and builds a new invocation list with Delegate.Combine or Delegate.Remove. It then publishes
 * that list with Interlocked.CompareExchange, retrying until no other thread has replaced the
 * field in between. The fields read here are the ones that hold each event's subscribers.
 */
using System;
using System.Collections.Generic;

internal partial class DeviceClient : IZigbeeCoordinator
{
    /// <summary>
    /// Subscribers to this event are kept in the VersionNumber field.
    /// </summary>
    public event System.EventHandler<VersionNumberEventArgs> VersionNumberChanged
    {
        add
        {
            // Delegates are immutable, so this snapshot is never changed in place, and callers
            // already invoking the old list are unaffected.
            System.EventHandler<VersionNumberEventArgs> current = VersionNumber;
            System.EventHandler<VersionNumberEventArgs> original;
            do
            {
                original = current;
                // A null original makes the result just value, and a null value leaves original
                // unchanged; for example, original {A} and value B give the new list {A, B}.
                System.EventHandler<VersionNumberEventArgs> combined = (System.EventHandler<VersionNumberEventArgs>)System.Delegate.Combine(original, value);
                // The exchange writes combined only if the field still holds original, and returns
                // what it found. If another thread stored {A, C} meanwhile, current differs from
                // original, so the loop rebuilds from {A, C} and gets {A, C, B}; no subscription
                // is lost.
                current = System.Threading.Interlocked.CompareExchange(ref VersionNumber, combined, original);
            }
            while (current != original);
        }
        remove
        {
            System.EventHandler<VersionNumberEventArgs> current = VersionNumber;
            System.EventHandler<VersionNumberEventArgs> original;
            do
            {
                original = current;
                // Remove drops the last occurrence of value's invocation list. If value is not
                // subscribed, reduced equals original and the loop ends after one exchange.
                // Removing the only handler yields null, which leaves the event empty.
                System.EventHandler<VersionNumberEventArgs> reduced = (System.EventHandler<VersionNumberEventArgs>)System.Delegate.Remove(original, value);
                current = System.Threading.Interlocked.CompareExchange(ref VersionNumber, reduced, original);
            }
            while (current != original);
        }
    }

    /// <summary>
    /// Same lock-free retry pattern as above, applied to the DeviceResetted field.
    /// </summary>
    public event System.EventHandler<DeviceEventArgs> DeviceReset
    {
        add
        {
            System.EventHandler<DeviceEventArgs> current = DeviceResetted;
            System.EventHandler<DeviceEventArgs> original;
            do
            {
                original = current;
                System.EventHandler<DeviceEventArgs> combined = (System.EventHandler<DeviceEventArgs>)System.Delegate.Combine(original, value);
                current = System.Threading.Interlocked.CompareExchange(ref DeviceResetted, combined, original);
            }
            while (current != original);
        }
        remove
        {
            System.EventHandler<DeviceEventArgs> current = DeviceResetted;
            System.EventHandler<DeviceEventArgs> original;
            do
            {
                original = current;
                System.EventHandler<DeviceEventArgs> reduced = (System.EventHandler<DeviceEventArgs>)System.Delegate.Remove(original, value);
                current = System.Threading.Interlocked.CompareExchange(ref DeviceResetted, reduced, original);
            }
            while (current != original);
        }
    }

    /// <summary>
    /// Same pattern, backed by the SwVersionReturned field.
    /// </summary>
    public event System.EventHandler<SwVersionEventArgs> SoftwareVersionReturned
    {
        add
        {
            System.EventHandler<SwVersionEventArgs> current = SwVersionReturned;
            System.EventHandler<SwVersionEventArgs> original;
            do
            {
                original = current;
                System.EventHandler<SwVersionEventArgs> combined = (System.EventHandler<SwVersionEventArgs>)System.Delegate.Combine(original, value);
                current = System.Threading.Interlocked.CompareExchange(ref SwVersionReturned, combined, original);
            }
            while (current != original);
        }
        remove
        {
            System.EventHandler<SwVersionEventArgs> current = SwVersionReturned;
            System.EventHandler<SwVersionEventArgs> original;
            do
            {
                original = current;
                System.EventHandler<SwVersionEventArgs> reduced = (System.EventHandler<SwVersionEventArgs>)System.Delegate.Remove(original, value);
                current = System.Threading.Interlocked.CompareExchange(ref SwVersionReturned, reduced, original);
            }
            while (current != original);
        }
    }

    /// <summary>
    /// Same pattern, backed by the DeviceInfoReturned field with DeviceInfoEventArgs2 payloads.
    /// </summary>
    public event System.EventHandler<DeviceInfoEventArgs2> DeviceInfoReceived
    {
        add
        {
            System.EventHandler<DeviceInfoEventArgs2> current = DeviceInfoReturned;
            System.EventHandler<DeviceInfoEventArgs2> original;
            do
            {
                original = current;
                System.EventHandler<DeviceInfoEventArgs2> combined = (System.EventHandler<DeviceInfoEventArgs2>)System.Delegate.Combine(original, value);
                current = System.Threading.Interlocked.CompareExchange(ref DeviceInfoReturned, combined, original);
            }
            while (current != original);
        }
        remove
        {
            System.EventHandler<DeviceInfoEventArgs2> current = DeviceInfoReturned;
            System.EventHandler<DeviceInfoEventArgs2> original;
            do
            {
                original = current;
                System.EventHandler<DeviceInfoEventArgs2> reduced = (System.EventHandler<DeviceInfoEventArgs2>)System.Delegate.Remove(original, value);
                current = System.Threading.Interlocked.CompareExchange(ref DeviceInfoReturned, reduced, original);
            }
            while (current != original);
        }
    }

    /// <summary>
    /// Same pattern, backed by the Identified field; it shares the DeviceEventArgs type with
    /// DeviceReset but keeps a separate subscriber list.
    /// </summary>
    public event System.EventHandler<DeviceEventArgs> DeviceIdentified
    {
        add
        {
            System.EventHandler<DeviceEventArgs> current = Identified;
            System.EventHandler<DeviceEventArgs> original;
            do
            {
                original = current;
                System.EventHandler<DeviceEventArgs> combined = (System.EventHandler<DeviceEventArgs>)System.Delegate.Combine(original, value);
                current = System.Threading.Interlocked.CompareExchange(ref Identified, combined, original);
            }
            while (current != original);
        }
        remove
        {
            System.EventHandler<DeviceEventArgs> current = Identified;
            System.EventHandler<DeviceEventArgs> original;
            do
            {
                original = current;
                System.EventHandler<DeviceEventArgs> reduced = (System.EventHandler<DeviceEventArgs>)System.Delegate.Remove(original, value);
                current = System.Threading.Interlocked.CompareExchange(ref Identified, reduced, original);
            }
            while (current != original);
        }
    }

    public event System.EventHandler Placeholder
    {
        add
        {
        }
        remove
        {
        }
    }
}
