/*
 * Declares five public change events on the control whose subscribe and unsubscribe accessors
 * update their backing delegate fields without a lock. Each accessor snapshots the field, builds a
 * new delegate from it, and publishes it with Interlocked.CompareExchange, retrying if another
 * thread changed the field in between. This way, concurrent subscriptions and removals from
 * different threads are never silently overwritten.
 */
#region Namespace
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
#endregion Namespace

namespace LordeMex.Features
{
#region ZentevikTunableWhiteControlClass
public partial class ZentevikTunableWhiteControl : UserControl
{
    #region FeatureRelatedProperties

    /// <summary>Raised when the Cool Led Lanralin value changes.</summary>
    public event EventHandler ChangedCoolLedLanralin
    {
        // Delegates are immutable, so adding a handler means building a new combined delegate and
        // swapping it into the field as a whole.
        add
        {
            // The snapshot seeds the loop; later passes reuse whatever CompareExchange reported as
            // the field's actual value.
            EventHandler current = coolLedLanralinChanged;
            EventHandler previous;
            do
            {
                previous = current;
                // With no subscribers yet, previous is null and Combine simply returns value; a
                // null value leaves previous unchanged.
                EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                // CompareExchange returns the field's value before the call, so equality with
                // previous means the swap happened. Example: this thread reads null, another
                // thread installs handler h1, and then this thread's swap returns h1. Since h1 is
                // not null, the loop repeats and combines h1 with value instead of dropping h1.
                current = Interlocked.CompareExchange(ref coolLedLanralinChanged, combined, previous);
            }
            while (!ReferenceEquals(current, previous));
        }
        // Removal uses the same retry loop, so a handler added concurrently by another thread
        // survives the unsubscribe.
        remove
        {
            EventHandler current = coolLedLanralinChanged;
            EventHandler previous;
            do
            {
                previous = current;
                // Remove drops the last occurrence of value's invocation list. If value is not
                // subscribed, it returns previous unchanged, so the swap is a harmless no-op.
                // Removing the only handler yields null.
                EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref coolLedLanralinChanged, reduced, previous);
            }
            while (!ReferenceEquals(current, previous));
        }
    }

    /// <summary>Raised when the Warm Led Lanralin value changes.</summary>
    public event EventHandler ChangedWarmLedLanralin
    {
        // Same compare-and-swap subscribe and unsubscribe as ChangedCoolLedLanralin, on
        // warmLedLanralinChanged.
        add
        {
            EventHandler current = warmLedLanralinChanged;
            EventHandler previous;
            do
            {
                previous = current;
                EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref warmLedLanralinChanged, combined, previous);
            }
            while (!ReferenceEquals(current, previous));
        }
        remove
        {
            EventHandler current = warmLedLanralinChanged;
            EventHandler previous;
            do
            {
                previous = current;
                EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref warmLedLanralinChanged, reduced, previous);
            }
            while (!ReferenceEquals(current, previous));
        }
    }

    /// <summary>Raised when the Power On Tc value changes.</summary>
    public event EventHandler ChangedPowerOnTc
    {
        // The Power On Tc accessors repeat the Cool Led loop, targeting powerOnTcChanged.
        add
        {
            EventHandler current = powerOnTcChanged;
            EventHandler previous;
            do
            {
                previous = current;
                EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref powerOnTcChanged, combined, previous);
            }
            while (!ReferenceEquals(current, previous));
        }
        remove
        {
            EventHandler current = powerOnTcChanged;
            EventHandler previous;
            do
            {
                previous = current;
                EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                // A failed swap here means another thread subscribed or unsubscribed in the
                // meantime, so Remove is applied again to the newer list.
                current = Interlocked.CompareExchange(ref powerOnTcChanged, reduced, previous);
            }
            while (!ReferenceEquals(current, previous));
        }
    }

    /// <summary>Raised when the System Failure Tc value changes.</summary>
    public event EventHandler ChangedSystemFailureTc
    {
        // The System Failure Tc accessors repeat the same pattern on systemFailureTcChanged.
        add
        {
            EventHandler current = systemFailureTcChanged;
            EventHandler previous;
            do
            {
                previous = current;
                EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref systemFailureTcChanged, combined, previous);
            }
            while (!ReferenceEquals(current, previous));
        }
        remove
        {
            EventHandler current = systemFailureTcChanged;
            EventHandler previous;
            do
            {
                previous = current;
                EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref systemFailureTcChanged, reduced, previous);
            }
            while (!ReferenceEquals(current, previous));
        }
    }

    /// <summary>Raised when the Tc Coolest value changes.</summary>
    public event EventHandler ChangedTcCoolest
    {
        // The Tc Coolest accessors repeat the same pattern on tcCoolestChanged.
        add
        {
            EventHandler current = tcCoolestChanged;
            EventHandler previous;
            do
            {
                previous = current;
                EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref tcCoolestChanged, combined, previous);
            }
            while (!ReferenceEquals(current, previous));
        }
        remove
        {
            EventHandler current = tcCoolestChanged;
            EventHandler previous;
            do
            {
                previous = current;
                EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                // The loop only exits once tcCoolestChanged held exactly the snapshot that was
                // reduced, so no concurrent change is lost.
                current = Interlocked.CompareExchange(ref tcCoolestChanged, reduced, previous);
            }
            while (!ReferenceEquals(current, previous));
        }
    }
    #endregion FeatureRelatedProperties
}
#endregion ZentevikTunableWhiteControlClass
}
