/*
 * Five public events of a partial WinForms user control keep their subscribers in per-event
 * delegate fields, and each add or remove accessor here updates its field with the same lock-free
 * compare-and-swap loop. Each pass reads the current list, builds a new list with the handler
 * added or removed, and publishes it with Interlocked.CompareExchange only if no other thread has
 * replaced the field in between. Otherwise it retries with the newer list, so subscriptions from
 * several threads cannot overwrite each other.
 */
namespace LordeMex.Features
{
    using System;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;
    
    public partial class ZentevikDali102MCControl : UserControl
    {
        #region ZentevikDali102MC public interface
        /* no triple-slash comments (///) in this region */

        public event EventHandler ChangedSystemFailureLevel
        {
            add
            {
                EventHandler handler;
                // A single read of the field seeds the loop; later passes take the value returned
                // by CompareExchange instead of reading the field again.
                EventHandler observed = _changedSystemFailureLevel;
                do
                {
                    handler = observed;
                    // Delegates are immutable, so Combine builds a new invocation list. When _changedSystemFailureLevel
                    // is null the result is just value, and adding the same handler twice makes it
                    // run twice.
                    EventHandler combined = (EventHandler)Delegate.Combine(handler, value);
                    // The exchange succeeds only if _changedSystemFailureLevel still holds the list read into handler.
                    // Otherwise observed receives the newer list and the loop retries against it,
                    // ending once the returned value equals the one compared.
                    observed = Interlocked.CompareExchange(ref _changedSystemFailureLevel, combined, handler);
                } while (observed != handler);
            }

            // Removal mirrors add but builds the new list with Delegate.Remove, under the same
            // retry rule.
            remove
            {
                EventHandler handler;
                EventHandler observed = _changedSystemFailureLevel;
                do
                {
                    handler = observed;
                    // Delegate.Remove drops the last occurrence of value, so with a list A, B, A,
                    // removing A leaves A, B. If value is absent or null, the list comes back
                    // unchanged, and removing the only handler yields null, leaving the event with
                    // no subscribers.
                    EventHandler combined = (EventHandler)Delegate.Remove(handler, value);
                    observed = Interlocked.CompareExchange(ref _changedSystemFailureLevel, combined, handler);
                } while (observed != handler);
            }
        }

        /// <summary>
        /// Same compare-and-swap subscription pattern as ChangedSystemFailureLevel, applied to
        /// _changedMinLevel.
        /// </summary>
        public event EventHandler ChangedMinLevel
        {
            add
            {
                EventHandler handler;
                EventHandler observed = _changedMinLevel;
                do
                {
                    handler = observed;
                    EventHandler combined = (EventHandler)Delegate.Combine(handler, value);
                    // Combine with a null value returns handler itself, so without contention the
                    // exchange stores the same list and the loop ends after one pass.
                    observed = Interlocked.CompareExchange(ref _changedMinLevel, combined, handler);
                } while (observed != handler);
            }

            remove
            {
                EventHandler handler;
                EventHandler observed = _changedMinLevel;
                do
                {
                    handler = observed;
                    EventHandler combined = (EventHandler)Delegate.Remove(handler, value);
                    observed = Interlocked.CompareExchange(ref _changedMinLevel, combined, handler);
                } while (observed != handler);
            }
        }

        /// <summary>
        /// Maintains _changedMaxLevel with the same loop; each event has its own field, so
        /// contention on one never forces retries on another.
        /// </summary>
        public event EventHandler ChangedMaxLevel
        {
            add
            {
                EventHandler handler;
                EventHandler observed = _changedMaxLevel;
                do
                {
                    handler = observed;
                    EventHandler combined = (EventHandler)Delegate.Combine(handler, value);
                    observed = Interlocked.CompareExchange(ref _changedMaxLevel, combined, handler);
                } while (observed != handler);
            }

            remove
            {
                EventHandler handler;
                EventHandler observed = _changedMaxLevel;
                do
                {
                    handler = observed;
                    EventHandler combined = (EventHandler)Delegate.Remove(handler, value);
                    observed = Interlocked.CompareExchange(ref _changedMaxLevel, combined, handler);
                } while (observed != handler);
            }
        }

        /// <summary>
        /// Fade time subscribers live in _changedFadeTime, updated with the identical retry loop.
        /// </summary>
        public event EventHandler ChangedFadeTime
        {
            add
            {
                EventHandler handler;
                EventHandler observed = _changedFadeTime;
                do
                {
                    handler = observed;
                    EventHandler combined = (EventHandler)Delegate.Combine(handler, value);
                    observed = Interlocked.CompareExchange(ref _changedFadeTime, combined, handler);
                } while (observed != handler);
            }

            remove
            {
                EventHandler handler;
                EventHandler observed = _changedFadeTime;
                do
                {
                    handler = observed;
                    EventHandler combined = (EventHandler)Delegate.Remove(handler, value);
                    observed = Interlocked.CompareExchange(ref _changedFadeTime, combined, handler);
                } while (observed != handler);
            }
        }

        /// <summary>
        /// Last of the five events; _changedFadeRate follows the same add and remove rules,
        /// including a null field once every handler is removed.
        /// </summary>
        public event EventHandler ChangedFadeRate
        {
            add
            {
                EventHandler handler;
                EventHandler observed = _changedFadeRate;
                do
                {
                    handler = observed;
                    EventHandler combined = (EventHandler)Delegate.Combine(handler, value);
                    observed = Interlocked.CompareExchange(ref _changedFadeRate, combined, handler);
                } while (observed != handler);
            }

            remove
            {
                EventHandler handler;
                EventHandler observed = _changedFadeRate;
                do
                {
                    handler = observed;
                    EventHandler combined = (EventHandler)Delegate.Remove(handler, value);
                    // The loop compares by reference: a retry happens only when another thread
                    // stored a different delegate object between the read and the exchange.
                    observed = Interlocked.CompareExchange(ref _changedFadeRate, combined, handler);
                } while (observed != handler);
            }
        }
        #endregion
    }
}
