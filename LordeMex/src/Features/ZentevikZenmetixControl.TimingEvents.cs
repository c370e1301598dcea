/*
 * Declares five public change events on the control, each with hand-written add and remove
 * accessors that update a backing delegate field without a lock. Every accessor snapshots the
 * field, builds a new delegate list from that snapshot, and publishes it with
 * Interlocked.CompareExchange, retrying until no other thread changed the field in between.
 * Concurrent subscribe and unsubscribe calls therefore never lose a handler.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace LordeMex.Features
{
	public partial class ZentevikZenmetixControl : UserControl
	{
		public event EventHandler PolarityChanged
		{
			add
			{
				// The field is read only once, before the loop; each retry uses the value that
				// CompareExchange returned instead of reading the field again.
				EventHandler current = this.polarityChanged;
				EventHandler original;
				do
				{
					original = current;
					// Delegate.Combine returns a new delegate and leaves original untouched, so a
					// lost race simply discards combined. When original is null, as for the first
					// subscriber, the result is value alone.
					EventHandler combined = (EventHandler)Delegate.Combine(original, value);
					// CompareExchange returns the value it found. If that differs from original,
					// another thread got there first, so the list is rebuilt from the newer value.
					current = Interlocked.CompareExchange(ref this.polarityChanged, combined, original);
				}
				while (current != original);
			}
			remove
			{
				EventHandler current = this.polarityChanged;
				EventHandler original;
				do
				{
					original = current;
					// If value is not in the list, Remove returns original unchanged and the
					// exchange stores the same list. Removing the only handler yields null.
					EventHandler reduced = (EventHandler)Delegate.Remove(original, value);
					current = Interlocked.CompareExchange(ref this.polarityChanged, reduced, original);
				}
				while (current != original);
			}
		}

		/// <summary>
		/// This event uses the same lock-free pattern as PolarityChanged, on the fadeOnTimeChanged
		/// field.
		/// </summary>
		public event EventHandler FadeOnTimeChanged
		{
			add
			{
				EventHandler current = this.fadeOnTimeChanged;
				EventHandler original;
				do
				{
					original = current;
					EventHandler combined = (EventHandler)Delegate.Combine(original, value);
					current = Interlocked.CompareExchange(ref this.fadeOnTimeChanged, combined, original);
				}
				while (current != original);
			}
			remove
			{
				EventHandler current = this.fadeOnTimeChanged;
				EventHandler original;
				do
				{
					original = current;
					// Remove takes out only the last matching occurrence, so a handler subscribed
					// twice must be unsubscribed twice before it stops being called.
					EventHandler reduced = (EventHandler)Delegate.Remove(original, value);
					current = Interlocked.CompareExchange(ref this.fadeOnTimeChanged, reduced, original);
				}
				while (current != original);
			}
		}

		/// <summary>
		/// This event uses the same pattern, but on its own holdOffDelayChanged field, so a race on
		/// one event never forces a retry on another.
		/// </summary>
		public event EventHandler HoldOffDelayChanged
		{
			add
			{
				EventHandler current = this.holdOffDelayChanged;
				EventHandler original;
				do
				{
					original = current;
					EventHandler combined = (EventHandler)Delegate.Combine(original, value);
					current = Interlocked.CompareExchange(ref this.holdOffDelayChanged, combined, original);
				}
				while (current != original);
			}
			remove
			{
				EventHandler current = this.holdOffDelayChanged;
				EventHandler original;
				do
				{
					original = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(original, value);
					current = Interlocked.CompareExchange(ref this.holdOffDelayChanged, reduced, original);
				}
				while (current != original);
			}
		}

		/// <summary>
		/// This event applies the same combine-and-exchange loop to fadeOffTimeChanged.
		/// </summary>
		public event EventHandler FadeOffTimeChanged
		{
			add
			{
				EventHandler current = this.fadeOffTimeChanged;
				EventHandler original;
				do
				{
					original = current;
					EventHandler combined = (EventHandler)Delegate.Combine(original, value);
					current = Interlocked.CompareExchange(ref this.fadeOffTimeChanged, combined, original);
				}
				while (current != original);
			}
			remove
			{
				EventHandler current = this.fadeOffTimeChanged;
				EventHandler original;
				do
				{
					original = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(original, value);
					current = Interlocked.CompareExchange(ref this.fadeOffTimeChanged, reduced, original);
				}
				while (current != original);
			}
		}

		/// <summary>
		/// This event applies the same loop to switchOffDelayChanged.
		/// </summary>
		public event EventHandler SwitchOffDelayChanged
		{
			add
			{
				EventHandler current = this.switchOffDelayChanged;
				EventHandler original;
				do
				{
					original = current;
					EventHandler combined = (EventHandler)Delegate.Combine(original, value);
					current = Interlocked.CompareExchange(ref this.switchOffDelayChanged, combined, original);
				}
				while (current != original);
			}
			remove
			{
				EventHandler current = this.switchOffDelayChanged;
				EventHandler original;
				do
				{
					original = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(original, value);
					current = Interlocked.CompareExchange(ref this.switchOffDelayChanged, reduced, original);
				}
				while (current != original);
			}
		}
	}
}
