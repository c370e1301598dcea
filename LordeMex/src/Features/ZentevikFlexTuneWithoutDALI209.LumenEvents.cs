/*
 * Declares five public change notifications on the control, each with its own delegate field and
 * custom add and remove accessors that update that field without taking a lock. Each accessor
 * takes a snapshot of the current delegate and builds a new combined or reduced delegate from it.
 * It then publishes the result with Interlocked.CompareExchange, retrying until the swap succeeds,
 * so concurrent subscribers on different threads do not overwrite each other.
 */
using System;
using System.Windows.Forms;

namespace LordeMex.Features
{

    public partial class ZentevikFlexTuneWithoutDALI209 : UserControl
    {

        /// <summary>
        /// Delegates are immutable, so Combine and Remove return a new invocation list rather than
        /// editing the old one. CompareExchange stores that list only if the field still equals the
        /// snapshot eventHandler2, and it returns the value it found. If another thread changed the
        /// field in the meantime, the returned value differs from the snapshot. The loop then
        /// retries from that fresh value. Combine with a null field yields just the new handler,
        /// and removing the only handler leaves the field null.
        /// </summary>
        public event EventHandler ChangedCoolRatedLumen { add { EventHandler eventHandler = this.coolRatedLumenHandler; EventHandler eventHandler2; do { eventHandler2 = eventHandler; eventHandler = System.Threading.Interlocked.CompareExchange(ref this.coolRatedLumenHandler, (EventHandler)System.Delegate.Combine(eventHandler2, value), eventHandler2); } while (eventHandler != eventHandler2); } remove { EventHandler eventHandler = this.coolRatedLumenHandler; EventHandler eventHandler2; do { eventHandler2 = eventHandler; eventHandler = System.Threading.Interlocked.CompareExchange(ref this.coolRatedLumenHandler, (EventHandler)System.Delegate.Remove(eventHandler2, value), eventHandler2); } while (eventHandler != eventHandler2); } }

        /// <summary>
        /// Uses the same retry loop as the cool rated event but on a separate field, so
        /// subscriptions to one event never change another's invocation list.
        /// </summary>
        public event EventHandler ChangedWarmRatedLumen { add { EventHandler eventHandler = this.warmRatedLumenHandler; EventHandler eventHandler2; do { eventHandler2 = eventHandler; eventHandler = System.Threading.Interlocked.CompareExchange(ref this.warmRatedLumenHandler, (EventHandler)System.Delegate.Combine(eventHandler2, value), eventHandler2); } while (eventHandler != eventHandler2); } remove { EventHandler eventHandler = this.warmRatedLumenHandler; EventHandler eventHandler2; do { eventHandler2 = eventHandler; eventHandler = System.Threading.Interlocked.CompareExchange(ref this.warmRatedLumenHandler, (EventHandler)System.Delegate.Remove(eventHandler2, value), eventHandler2); } while (eventHandler != eventHandler2); } }

        /// <summary>
        /// Same lock-free pattern; removing a handler that was never added leaves the list
        /// unchanged, and the loop still exits after one successful swap.
        /// </summary>
        public event EventHandler ChangedLightOutputOverTcRange { add { EventHandler eventHandler = this.lightOutputOverTcRangeHandler; EventHandler eventHandler2; do { eventHandler2 = eventHandler; eventHandler = System.Threading.Interlocked.CompareExchange(ref this.lightOutputOverTcRangeHandler, (EventHandler)System.Delegate.Combine(eventHandler2, value), eventHandler2); } while (eventHandler != eventHandler2); } remove { EventHandler eventHandler = this.lightOutputOverTcRangeHandler; EventHandler eventHandler2; do { eventHandler2 = eventHandler; eventHandler = System.Threading.Interlocked.CompareExchange(ref this.lightOutputOverTcRangeHandler, (EventHandler)System.Delegate.Remove(eventHandler2, value), eventHandler2); } while (eventHandler != eventHandler2); } }

        /// <summary>
        /// Same pattern on its own field; adding one handler twice puts it in the list twice, and
        /// each remove takes out one copy.
        /// </summary>
        public event EventHandler ChangedCoolLedLm { add { EventHandler eventHandler = this.coolLedLmHandler; EventHandler eventHandler2; do { eventHandler2 = eventHandler; eventHandler = System.Threading.Interlocked.CompareExchange(ref this.coolLedLmHandler, (EventHandler)System.Delegate.Combine(eventHandler2, value), eventHandler2); } while (eventHandler != eventHandler2); } remove { EventHandler eventHandler = this.coolLedLmHandler; EventHandler eventHandler2; do { eventHandler2 = eventHandler; eventHandler = System.Threading.Interlocked.CompareExchange(ref this.coolLedLmHandler, (EventHandler)System.Delegate.Remove(eventHandler2, value), eventHandler2); } while (eventHandler != eventHandler2); } }

        /// <summary>
        /// Same pattern on its own field.
        /// </summary>
        public event EventHandler ChangedWarmLedLm { add { EventHandler eventHandler = this.warmLedLmHandler; EventHandler eventHandler2; do { eventHandler2 = eventHandler; eventHandler = System.Threading.Interlocked.CompareExchange(ref this.warmLedLmHandler, (EventHandler)System.Delegate.Combine(eventHandler2, value), eventHandler2); } while (eventHandler != eventHandler2); } remove { EventHandler eventHandler = this.warmLedLmHandler; EventHandler eventHandler2; do { eventHandler2 = eventHandler; eventHandler = System.Threading.Interlocked.CompareExchange(ref this.warmLedLmHandler, (EventHandler)System.Delegate.Remove(eventHandler2, value), eventHandler2); } while (eventHandler != eventHandler2); } }
    }
}
