/*
 * Exposes five change events on the control, each with hand-written add and remove accessors that
 * update a delegate field only through an atomic swap, so subscribers on different threads never
 * lose one another's changes. All ten accessors follow one pattern: read the field, build a new
 * immutable delegate from that snapshot, and publish it only if the field still holds the
 * snapshot, retrying otherwise. The accessors only maintain the handler lists; nothing shown here
 * invokes them.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikFlexTuneWithoutDALI209 : UserControl
    {
        /// <summary>
        /// Each event below keeps its handlers in its own field through a lock-free
        /// compare-and-swap loop, so handlers can be attached or detached from any thread without a
        /// lock. This event uses warmXHandler, and the four after it use coolYHandler, warmYHandler,
        /// coolTcHandler and warmTcHandler, in that order.
        /// </summary>
        public event EventHandler ChangedWarmX
        {
            // Appends value to the invocation list. Delegate.Combine(null, h) yields h itself, so
            // the first subscriber needs no special case, and a null value leaves the list as it
            // was.
            add
            {
                // The snapshot is read once before the loop. On a retry, the value that
                // CompareExchange returned serves as the next snapshot, so no second read of the
                // field is needed.
                EventHandler current = warmXHandler;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    // CompareExchange writes combined only if the field still equals previous, and
                    // it returns what it found. For example, this thread snapshots null, another
                    // thread stores h2 first, and the call returns h2; the loop then retries with
                    // previous set to h2 and publishes h2 followed by this handler.
                    current = Interlocked.CompareExchange(ref warmXHandler, combined, previous);
                }
                while (current != previous);
            }
            // Removes value from the invocation list, using the same retry loop as add.
            remove
            {
                EventHandler current = warmXHandler;
                EventHandler previous;
                do
                {
                    previous = current;
                    // Delegate.Remove drops the last occurrence of value and returns previous
                    // unchanged if value is absent. It returns null once the final handler is
                    // removed, so the field goes back to null.
                    EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref warmXHandler, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Only coolYHandler is touched here, so subscribing to or leaving this event never alters
        /// the handler lists of the other four events.
        /// </summary>
        public event EventHandler ChangedCoolY
        {
            add
            {
                EventHandler current = coolYHandler;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref coolYHandler, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler current = coolYHandler;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref coolYHandler, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Same snapshot, build and swap loop as above, acting on warmYHandler.
        /// </summary>
        public event EventHandler ChangedWarmY
        {
            add
            {
                EventHandler current = warmYHandler;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref warmYHandler, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler current = warmYHandler;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref warmYHandler, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Same snapshot, build and swap loop as above, acting on coolTcHandler.
        /// </summary>
        public event EventHandler ChangedCoolTc
        {
            add
            {
                EventHandler current = coolTcHandler;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref coolTcHandler, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler current = coolTcHandler;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref coolTcHandler, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Same pattern against warmTcHandler. An unsubscribe that leaves the list equal to
        /// previous still succeeds on the first pass, because the swap stores an identical value
        /// and ends the loop.
        /// </summary>
        public event EventHandler ChangedWarmTc
        {
            add
            {
                EventHandler current = warmTcHandler;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref warmTcHandler, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler current = warmTcHandler;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref warmTcHandler, reduced, previous);
                }
                while (current != previous);
            }
        }
    }
}
