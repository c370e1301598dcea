/*
 * Keeps a separate handler list for each of five change notifications on this control, for
 * power-on level, system-failure level, minimum level, maximum level and fade time. Each add or
 * remove accessor reads the current handler list and builds a new one from it. It then swaps the
 * new list into the field with a compare-and-exchange, retrying until no other thread has changed
 * the field in between. Nothing here raises the events; the code only maintains the lists.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Utility;
using FeatureGenerics;

namespace LordeMex.Features
{
    public partial class ZentevikDali102DCControl : UserControl
    {
        /// <summary>
        /// Each of the five events stores its handlers in its own backing field, _changedPowerOnLevel2 through _changedFadeTime2,
        /// so the host can listen for one setting without getting the others. All five use the same
        /// lock-free add and remove pattern.
        /// </summary>
        public event EventHandler ChangedPowerOnLevel2
        {
            // Adding never locks; concurrent subscribers each retry until their own combined list
            // is the one stored.
            add
            {
                // A snapshot of the current list; it may be null when nobody has subscribed yet.
                EventHandler eventHandler = this._changedPowerOnLevel2;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    // Delegates are immutable, so Combine returns a new list and leaves the
                    // snapshot untouched for any thread invoking it. A null value leaves the list
                    // as it was, and a null snapshot yields just value.
                    EventHandler value2 = (EventHandler)System.Delegate.Combine(eventHandler2, value);
                    // The field is written only if it still holds the snapshot, and the value that
                    // was there is returned either way. Example: the field holds A and B is added,
                    // so A+B is stored and A is returned, which ends the loop. If another thread
                    // stored A+C first, A+C is returned, nothing is written, and the next pass
                    // builds A+C+B.
                    eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._changedPowerOnLevel2, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            // Removal uses the same retry loop as add, so a removal racing an add does not drop
            // either change.
            remove
            {
                EventHandler eventHandler = this._changedPowerOnLevel2;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    // Remove takes out the last occurrence of value's handlers. It returns the
                    // list unchanged if value is absent, and null once the last handler goes.
                    EventHandler value2 = (EventHandler)System.Delegate.Remove(eventHandler2, value);
                    // A handler that is not subscribed still gives a successful exchange that
                    // writes back the same list, so the loop ends after one pass.
                    eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._changedPowerOnLevel2, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }


        /// <summary>
        /// The system-failure level event uses _changedSystemFailureLevel2 in the same way as the power-on event.
        /// </summary>
        public event EventHandler ChangedSystemFailureLevel2
        {
            add
            {
                // Same snapshot-and-swap scheme as above, applied to _changedSystemFailureLevel2
                // only.
                EventHandler eventHandler = this._changedSystemFailureLevel2;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)System.Delegate.Combine(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._changedSystemFailureLevel2, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            remove
            {
                // A failed exchange here is retried against the newer list, just as for the
                // power-on event.
                EventHandler eventHandler = this._changedSystemFailureLevel2;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)System.Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._changedSystemFailureLevel2, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }


        /// <summary>
        /// The minimum level event uses _changedMinLevel2.
        /// </summary>
        public event EventHandler ChangedMinLevel2
        {
            add
            {
                // The minimum-level list is updated independently, so subscribing here never
                // touches the other four fields.
                EventHandler eventHandler = this._changedMinLevel2;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)System.Delegate.Combine(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._changedMinLevel2, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            remove
            {
                // Removing from the minimum-level list leaves null once its last handler is gone.
                EventHandler eventHandler = this._changedMinLevel2;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)System.Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._changedMinLevel2, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }


        /// <summary>
        /// The maximum level event uses _changedMaxLevel2.
        /// </summary>
        public event EventHandler ChangedMaxLevel2
        {
            add
            {
                // The maximum-level add follows the same retry loop against _changedMaxLevel2.
                EventHandler eventHandler = this._changedMaxLevel2;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)System.Delegate.Combine(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._changedMaxLevel2, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            remove
            {
                // The maximum-level remove retries until its exchange succeeds.
                EventHandler eventHandler = this._changedMaxLevel2;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)System.Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._changedMaxLevel2, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }


        /// <summary>
        /// The fade time event uses _changedFadeTime2. Changing any one of the five accessors without the others
        /// would leave the events behaving differently under concurrent subscription.
        /// </summary>
        public event EventHandler ChangedFadeTime2
        {
            add
            {
                // The fade-time add reads _changedFadeTime2, which is null until the first handler
                // is added.
                EventHandler eventHandler = this._changedFadeTime2;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)System.Delegate.Combine(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._changedFadeTime2, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            remove
            {
                // The fade-time remove mirrors the other four removes.
                EventHandler eventHandler = this._changedFadeTime2;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)System.Delegate.Remove(eventHandler2, value);
                    // The exchange returns the field's prior value. If that differs from the
                    // snapshot, the loop repeats with it as the new snapshot.
                    eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._changedFadeTime2, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }
    }
}
