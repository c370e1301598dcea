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
        /// Subscription uses a lock-free retry loop instead of a lock. The four EventHandler events
        /// below repeat the same pattern on their own backing fields, so a change here should be
        /// made there too.
        /// </summary>
        public event EventHandler<PropertyEventArgs> ChangedGearGroups3
        {
            add
            {
                EventHandler<PropertyEventArgs> current = emr;
                EventHandler<PropertyEventArgs> previous;
                do
                {
                    previous = current;
                    // Delegates are immutable, so Combine builds a new invocation list and leaves
                    // previous intact for the comparison. A null value returns previous unchanged,
                    // and a null previous yields value alone.
                    EventHandler<PropertyEventArgs> combined = (EventHandler<PropertyEventArgs>)Delegate.Combine(previous, value);
                    // CompareExchange stores the new list only if emr still holds previous, and
                    // returns whatever it found. A mismatch means another thread subscribed or
                    // unsubscribed in the meantime, so the loop rebuilds from that newer list
                    // rather than overwriting it and losing a handler.
                    current = Interlocked.CompareExchange(ref emr, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler<PropertyEventArgs> current = emr;
                EventHandler<PropertyEventArgs> previous;
                do
                {
                    previous = current;
                    // Remove drops the last occurrence of value. An unsubscribed handler leaves
                    // the list unchanged. Removing the only handler leaves emr null, so anything
                    // raising the event must check for null first.
                    EventHandler<PropertyEventArgs> reduced = (EventHandler<PropertyEventArgs>)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref emr, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Same retry pattern as ChangedGearGroups3, on ems.
        /// </summary>
        public event EventHandler ChangedPowerOnLevel4
        {
            add
            {
                EventHandler current = ems;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref ems, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler current = ems;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref ems, reduced, previous);
                }
                while (current != previous);
            }
        }

        public event EventHandler ChangedSystemFailureLevel4
        {
            add
            {
                EventHandler current = emt;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref emt, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler current = emt;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref emt, reduced, previous);
                }
                while (current != previous);
            }
        }

        public event EventHandler ChangedMinLevel4
        {
            add
            {
                EventHandler current = emu;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref emu, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler current = emu;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref emu, reduced, previous);
                }
                while (current != previous);
            }
        }

        public event EventHandler ChangedMaxLevel4
        {
            add
            {
                EventHandler current = emv;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref emv, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler current = emv;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref emv, reduced, previous);
                }
                while (current != previous);
            }
        }
    }
}
