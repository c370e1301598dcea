/*
 * Exposes five change events for the fourth channel's fade time, fade rate, extended fade time
 * base and multiplier, and operating mode. Each event's add and remove accessors pass their own
 * backing delegate field by reference to one of two shared helpers. The helpers rebuild the
 * handler list and publish it with a compare-and-swap retry loop, so subscribing and unsubscribing
 * take no lock.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MC4Control : UserControl
    {
        #region changed occured event

        /// <summary>
        /// changed Fade Time occured.
        /// </summary>
        public event EventHandler ChangedFadeTime4
        {
            add { AddChangedHandler(ref _changedFadeTime4, value); }
            remove { RemoveChangedHandler(ref _changedFadeTime4, value); }
        }

        /// <summary>
        /// changed Fade Rate occured.
        /// </summary>
        public event EventHandler ChangedFadeRate4
        {
            add { AddChangedHandler(ref _changedFadeRate4, value); }
            remove { RemoveChangedHandler(ref _changedFadeRate4, value); }
        }

        /// <summary>
        /// changed Extended Fade Time Base occured.
        /// </summary>
        public event EventHandler ChangedExtendedFadeTimeBase4
        {
            add { AddChangedHandler(ref _changedExtendedFadeTimeBase4, value); }
            remove { RemoveChangedHandler(ref _changedExtendedFadeTimeBase4, value); }
        }

        /// <summary>
        /// changed Extended Fade Time Multiplier occured.
        /// </summary>
        public event EventHandler ChangedExtendedFadeTimeMultiplier4
        {
            add { AddChangedHandler(ref _changedExtendedFadeTimeMultiplier4, value); }
            remove { RemoveChangedHandler(ref _changedExtendedFadeTimeMultiplier4, value); }
        }

        /// <summary>
        /// changed Operating Mode occured.
        /// </summary>
        public event EventHandler ChangedOperatingMode4
        {
            add { AddChangedHandler(ref _changedOperatingMode4, value); }
            remove { RemoveChangedHandler(ref _changedOperatingMode4, value); }
        }

        /// <summary>
        /// Combines the handler onto a snapshot of the field and stores the result only if the
        /// field still holds that snapshot. If another thread changed the field first, it retries
        /// on that newer value, so neither subscription is lost.
        /// </summary>
        private static void AddChangedHandler(ref EventHandler handlerField, EventHandler value)
        {
            EventHandler current = handlerField;
            EventHandler previous;
            do
            {
                previous = current;
                // When the field is null, combining yields value itself, so the first subscriber
                // needs no special case.
                EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                // CompareExchange returns what the field held before the call, and the loop ends
                // when that equals previous.
                current = Interlocked.CompareExchange(ref handlerField, combined, previous);
            }
            while (current != previous);
        }

        private static void RemoveChangedHandler(ref EventHandler handlerField, EventHandler value)
        {
            EventHandler current = handlerField;
            EventHandler previous;
            do
            {
                previous = current;
                // Delegate.Remove drops the last matching occurrence and returns the list
                // unchanged if value was never added. It yields null when the last handler goes.
                EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref handlerField, reduced, previous);
            }
            while (current != previous);
        }

        #endregion changed occured event
    }
}
