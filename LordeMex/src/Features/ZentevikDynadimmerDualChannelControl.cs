/*
 * Provides the change-notification events of a dual-channel dimmer user control, each backed by
 * its own delegate field. Subscribing or unsubscribing swaps that field without a lock: a loop
 * reads the current delegate, builds a new combined or reduced delegate, and publishes it through
 * Interlocked.CompareExchange only if the field still holds the value it read. If another thread
 * changed the field first, the loop retries from the newer value. Because delegates are immutable,
 * a failed attempt leaves nothing half-updated, and no handler added on another thread is lost.
 */
namespace LordeMex.Features
{
    using System;
    using System.Windows.Forms;
    
    public partial class ZentevikDynadimmerDualChannelControl : System.Windows.Forms.UserControl, LordeMex.IDynadimmerDualChannelCommon
    {
        /// <summary>
        /// Raised when the control's values change; subscribers are kept in a separate delegate
        /// field from the other events.
        /// </summary>
        public event System.EventHandler ValuesChanged
        {
            add
            {
                // Holds the delegate this pass was built from; the loop compares against it to
                // detect a concurrent change.
                System.EventHandler previous;
                // Reads the field once before the loop; each retry reuses what CompareExchange
                // returned instead of reading the field again.
                System.EventHandler current = this.valuesChangedHandler;
                do
                {
                    previous = current;
                    // Combine builds a new delegate, so the one stored in the field is never
                    // mutated. Combine(null, value) yields value alone, which covers the first
                    // subscriber. The cast is needed because Combine returns Delegate.
                    System.EventHandler updated = ((System.EventHandler)(System.Delegate.Combine(previous, value)));
                    // Stores updated only if the field still equals previous, and returns whatever
                    // the field held. If threads adding A and B both read null, one stores A; the
                    // other gets A back, so A != null and it retries, building A+B.
                    current = System.Threading.Interlocked.CompareExchange(ref this.valuesChangedHandler, updated, previous);
                }
                while ((current != previous));
            }
            remove
            {
                System.EventHandler previous;
                System.EventHandler current = this.valuesChangedHandler;
                do
                {
                    previous = current;
                    // Remove takes out the last occurrence of value's invocation list. If value is
                    // not subscribed, previous comes back unchanged. If nothing remains, the
                    // result is null, which clears the field.
                    System.EventHandler updated = ((System.EventHandler)(System.Delegate.Remove(previous, value)));
                    // Uses the same compare-and-retry step as add, so a removal racing with an add
                    // on another thread cannot drop the added handler.
                    current = System.Threading.Interlocked.CompareExchange(ref this.valuesChangedHandler, updated, previous);
                }
                while ((current != previous));
            }
        }
        
        /// <summary>
        /// Has the same lock-free add and remove logic as ValuesChanged, but for a second schedule,
        /// stored in its own field.
        /// </summary>
        public event System.EventHandler ValuesChangedScheduleTwo
        {
            add
            {
                System.EventHandler previous;
                System.EventHandler current = this.valuesChangedScheduleTwoHandler;
                do
                {
                    previous = current;
                    System.EventHandler updated = ((System.EventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.valuesChangedScheduleTwoHandler, updated, previous);
                }
                while ((current != previous));
            }
            remove
            {
                System.EventHandler previous;
                System.EventHandler current = this.valuesChangedScheduleTwoHandler;
                do
                {
                    previous = current;
                    System.EventHandler updated = ((System.EventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.valuesChangedScheduleTwoHandler, updated, previous);
                }
                while ((current != previous));
            }
        }
        
        /// <summary>
        /// Notifies subscribers that the feature's enabled state changed; its subscription logic
        /// matches the other events.
        /// </summary>
        public event System.EventHandler FeatureEnabledChanged
        {
            add
            {
                System.EventHandler previous;
                System.EventHandler current = this.featureEnabledChangedHandler;
                do
                {
                    previous = current;
                    System.EventHandler updated = ((System.EventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.featureEnabledChangedHandler, updated, previous);
                }
                while ((current != previous));
            }
            remove
            {
                System.EventHandler previous;
                System.EventHandler current = this.featureEnabledChangedHandler;
                do
                {
                    previous = current;
                    System.EventHandler updated = ((System.EventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.featureEnabledChangedHandler, updated, previous);
                }
                while ((current != previous));
            }
        }
        
        /// <summary>
        /// Uses the generic EventHandler&lt;EventArgs&gt; type, so handlers must match that
        /// delegate type, and the casts below target it.
        /// </summary>
        public event System.EventHandler<System.EventArgs> MidnightLineChanged
        {
            add
            {
                System.EventHandler<System.EventArgs> previous;
                System.EventHandler<System.EventArgs> current = this.midnightLineChangedHandler;
                do
                {
                    previous = current;
                    System.EventHandler<System.EventArgs> updated = ((System.EventHandler<System.EventArgs>)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.midnightLineChangedHandler, updated, previous);
                }
                while ((current != previous));
            }
            remove
            {
                System.EventHandler<System.EventArgs> previous;
                System.EventHandler<System.EventArgs> current = this.midnightLineChangedHandler;
                do
                {
                    previous = current;
                    System.EventHandler<System.EventArgs> updated = ((System.EventHandler<System.EventArgs>)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.midnightLineChangedHandler, updated, previous);
                }
                while ((current != previous));
            }
        }
        
        /// <summary>
        /// Signals a change in the time-based setting; its subscriptions are kept in their own
        /// field, as for the other events.
        /// </summary>
        public event System.EventHandler TimeBasedChanged
        {
            add
            {
                System.EventHandler previous;
                System.EventHandler current = this.timeBasedChangedHandler;
                do
                {
                    previous = current;
                    System.EventHandler updated = ((System.EventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.timeBasedChangedHandler, updated, previous);
                }
                while ((current != previous));
            }
            remove
            {
                System.EventHandler previous;
                System.EventHandler current = this.timeBasedChangedHandler;
                do
                {
                    previous = current;
                    System.EventHandler updated = ((System.EventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.timeBasedChangedHandler, updated, previous);
                }
                while ((current != previous));
            }
        }
    }
}
