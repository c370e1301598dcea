/*
 * Exposes five change-notification events whose add and remove accessors update each backing
 * delegate field with a lock-free compare-and-swap loop rather than a lock. Each accessor reads
 * the field, builds a new immutable delegate with Delegate.Combine or Delegate.Remove, and stores
 * it only if the field still holds the delegate it started from; otherwise it retries against the
 * newer value. Subscriptions made at once from several threads therefore do not overwrite one
 * another, and no call order is required.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MCControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Unlike the four level events below, which use plain EventHandler, this event's handlers
        /// receive PropertyEventArgs.
        /// </summary>
        public event System.EventHandler<PropertyEventArgs> ChangedGearGroups
        {
            add
            {
                // Only the first pass reads the field directly; later passes start from the value
                // CompareExchange hands back.
                System.EventHandler<PropertyEventArgs> current = _changedGearGroups;
                System.EventHandler<PropertyEventArgs> previous;
                do
                {
                    previous = current;
                    // Combine returns a new delegate and leaves previous untouched. Adding the
                    // same handler twice lists it twice, so it runs twice; combining with a null
                    // value yields previous.
                    System.EventHandler<PropertyEventArgs> combined = (System.EventHandler<PropertyEventArgs>)Delegate.Combine(previous, value);
                    // CompareExchange stores combined only if the field still equals previous, and
                    // returns what was there either way. Example: threads A and B both start from
                    // null, and B stores first; A gets back B, which is not null, so it loops and
                    // stores B followed by A.
                    current = Interlocked.CompareExchange(ref _changedGearGroups, combined, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
            remove
            {
                System.EventHandler<PropertyEventArgs> current = _changedGearGroups;
                System.EventHandler<PropertyEventArgs> previous;
                do
                {
                    previous = current;
                    // Remove takes out the last occurrence of value's invocation list; if value is
                    // absent it returns previous, and removing the sole handler yields null.
                    System.EventHandler<PropertyEventArgs> reduced = (System.EventHandler<PropertyEventArgs>)Delegate.Remove(previous, value);
                    // The returned reference matches previous only when the swap took place, which
                    // ends the loop.
                    current = Interlocked.CompareExchange(ref _changedGearGroups, reduced, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }

        /// <summary>
        /// Same retry pattern as the group event, against _changedPowerOnLevel2; the level events below
        /// use _changedSystemFailureLevel2, _changedMinLevel2 and _changedMaxLevel2.
        /// </summary>
        public event EventHandler ChangedPowerOnLevel2
        {
            add
            {
                EventHandler current = _changedPowerOnLevel2;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref _changedPowerOnLevel2, combined, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
            remove
            {
                EventHandler current = _changedPowerOnLevel2;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref _changedPowerOnLevel2, reduced, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }

        public event EventHandler ChangedSystemFailureLevel2
        {
            add
            {
                EventHandler current = _changedSystemFailureLevel2;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref _changedSystemFailureLevel2, combined, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
            // Removing a handler that was never added returns previous unchanged, so the swap
            // writes back the same delegate and the loop exits on its first pass.
            remove
            {
                EventHandler current = _changedSystemFailureLevel2;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref _changedSystemFailureLevel2, reduced, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }

        public event EventHandler ChangedMinLevel2
        {
            add
            {
                EventHandler current = _changedMinLevel2;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    // A failed swap means another thread changed the field in between, so each
                    // retry follows someone else's success.
                    current = Interlocked.CompareExchange(ref _changedMinLevel2, combined, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
            remove
            {
                EventHandler current = _changedMinLevel2;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref _changedMinLevel2, reduced, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }

        public event EventHandler ChangedMaxLevel2
        {
            add
            {
                EventHandler current = _changedMaxLevel2;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref _changedMaxLevel2, combined, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
            remove
            {
                EventHandler current = _changedMaxLevel2;
                EventHandler previous;
                do
                {
                    previous = current;
                    // A copy of the field already held elsewhere keeps its old handler list,
                    // because Remove builds a new delegate instead of changing the stored one.
                    EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref _changedMaxLevel2, reduced, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }
    }
}
