/*
 * Exposes five change notifications on the control, each with its own delegate field and explicit
 * add and remove accessors. Every accessor uses the same lock-free loop. It reads the field,
 * builds a new invocation list with Delegate.Combine or Delegate.Remove, and publishes it with
 * Interlocked.CompareExchange, retrying until no other thread changed the field in between.
 * Delegate lists are immutable, so code that copies a field once before invoking it sees a stable
 * list even while subscriptions change. ChangedGearGroups3 passes PropertyEventArgs, while the
 * four Level4 events use plain EventHandler.
 */
namespace LordeMex.Features
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;
    using LordeMex;

    public partial class ZentevikDali102MC4Control : UserControl
    {
        /// <summary>
        /// Handlers here must accept PropertyEventArgs, unlike the four Level4 events below.
        /// </summary>
        public event EventHandler<PropertyEventArgs> ChangedGearGroups3
        {
            add
            {
                // The field is read directly only once, to seed the first attempt. Later attempts
                // reuse the value CompareExchange returned.
                EventHandler<PropertyEventArgs> current = _changedGearGroups3;
                EventHandler<PropertyEventArgs> previous;
                do
                {
                    previous = current;
                    // Combine with a null previous returns value itself, so the first subscriber
                    // needs no special case. A null value leaves previous as it is. Adding the
                    // same handler twice lists it twice, and it then runs twice per raise.
                    EventHandler<PropertyEventArgs> combined = (EventHandler<PropertyEventArgs>)Delegate.Combine(previous, value);
                    // CompareExchange stores the new list only if _changedGearGroups3 still holds previous, and
                    // returns whatever it found. A mismatch means another thread subscribed or
                    // unsubscribed in the meantime, so the loop rebuilds from that newer list
                    // rather than overwriting it and losing a handler.
                    current = Interlocked.CompareExchange(ref _changedGearGroups3, combined, previous);
                }
                while (current != previous);
            }
            // If value is not in the list, Remove returns previous itself, so CompareExchange
            // succeeds on the first pass and stores the same list.
            remove
            {
                EventHandler<PropertyEventArgs> current = _changedGearGroups3;
                EventHandler<PropertyEventArgs> previous;
                do
                {
                    previous = current;
                    // Remove drops the last occurrence of value. An unsubscribed handler leaves
                    // the list unchanged. Removing the only handler leaves _changedGearGroups3 null, so anything
                    // raising the event must check for null first.
                    EventHandler<PropertyEventArgs> reduced = (EventHandler<PropertyEventArgs>)Delegate.Remove(previous, value);
                    // Example: the list is A+B, this call removes B, and another thread adds C
                    // first. CompareExchange finds A+B+C rather than A+B and returns it, and the
                    // next pass removes B from A+B+C, storing A+C.
                    current = Interlocked.CompareExchange(ref _changedGearGroups3, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Same retry pattern as ChangedGearGroups3, on _changedPowerOnLevel4.
        /// </summary>
        public event EventHandler ChangedPowerOnLevel4
        {
            add
            {
                // Each event has its own field, so subscribers racing on one event never force
                // retries on another.
                EventHandler current = _changedPowerOnLevel4;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref _changedPowerOnLevel4, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler current = _changedPowerOnLevel4;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref _changedPowerOnLevel4, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Both initial reads and both CompareExchange calls must name _changedSystemFailureLevel4.
        /// A mismatched field would make the loop compare against another event's list.
        /// </summary>
        public event EventHandler ChangedSystemFailureLevel4
        {
            add
            {
                EventHandler current = _changedSystemFailureLevel4;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref _changedSystemFailureLevel4, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler current = _changedSystemFailureLevel4;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref _changedSystemFailureLevel4, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// When copying an accessor pair for a new event, the field must be changed in all four
        /// places it appears.
        /// </summary>
        public event EventHandler ChangedMinLevel4
        {
            add
            {
                EventHandler current = _changedMinLevel4;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref _changedMinLevel4, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler current = _changedMinLevel4;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref _changedMinLevel4, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// The same loop runs on _changedMaxLevel4, and its remove leaves the field null once the
        /// last handler is gone.
        /// </summary>
        public event EventHandler ChangedMaxLevel4
        {
            add
            {
                EventHandler current = _changedMaxLevel4;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref _changedMaxLevel4, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler current = _changedMaxLevel4;
                EventHandler previous;
                do
                {
                    previous = current;
                    // If value is itself a multi-handler delegate, Remove drops it only where its
                    // whole list appears as a contiguous run, taking the last such run. Otherwise
                    // the list stays unchanged.
                    EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref _changedMaxLevel4, reduced, previous);
                }
                while (current != previous);
            }
        }
    }
}
