/*
 * Declares five public change-notification events for the control, each with explicit add and
 * remove accessors that update a private delegate field without taking a lock. Each accessor reads
 * the field and builds a new delegate with the handler added or removed. It then publishes that
 * delegate with Interlocked.CompareExchange, retrying if another thread replaced the field in the
 * meantime. No event is raised in this file.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace LordeMex.Features
{
	public partial class ZentevikCctMultiChannelControl : UserControl
	{
		public event EventHandler MaxCctValueChanged
		{
			add
			{
				// The snapshot is read once before the loop. After a failed exchange, the value
				// returned by CompareExchange becomes the next snapshot, so no second read is
				// needed.
				EventHandler current = this.maxCctChanged;
				EventHandler original;
				do
				{
					original = current;
					// Delegate.Combine with a null field returns just the new handler, so the
					// first subscriber works without a special case.
					EventHandler combined = (EventHandler)Delegate.Combine(original, value);
					// The combined delegate is stored only if the field still holds original.
					// Otherwise the newer value comes back in current, and the loop rebuilds from
					// it, so a concurrent subscription is not lost.
					current = Interlocked.CompareExchange<EventHandler>(ref this.maxCctChanged, combined, original);
				}
				while (current != original);
			}

			remove
			{
				EventHandler current = this.maxCctChanged;
				EventHandler original;
				do
				{
					original = current;
					// Delegate.Remove drops the last matching entry. If the handler was never
					// added it returns original unchanged, and removing the only handler yields
					// null.
					EventHandler remaining = (EventHandler)Delegate.Remove(original, value);
					current = Interlocked.CompareExchange<EventHandler>(ref this.maxCctChanged, remaining, original);
				}
				while (current != original);
			}
		}

		/// <summary>
		/// Same compare-and-swap loop as MaxCctValueChanged, applied to the CCT value handler
		/// field.
		/// </summary>
		public event EventHandler CctValueChanged
		{
			add
			{
				EventHandler current = this.cctValueChanged;
				EventHandler original;
				do
				{
					original = current;
					EventHandler combined = (EventHandler)Delegate.Combine(original, value);
					current = Interlocked.CompareExchange<EventHandler>(ref this.cctValueChanged, combined, original);
				}
				while (current != original);
			}

			remove
			{
				EventHandler current = this.cctValueChanged;
				EventHandler original;
				do
				{
					original = current;
					EventHandler remaining = (EventHandler)Delegate.Remove(original, value);
					current = Interlocked.CompareExchange<EventHandler>(ref this.cctValueChanged, remaining, original);
				}
				while (current != original);
			}
		}

		/// <summary>
		/// Same lock-free pattern, on the warm efficacy handler field.
		/// </summary>
		public event EventHandler WarmEfficacyValueChanged
		{
			add
			{
				EventHandler current = this.warmEfficacyValueChangedHandler;
				EventHandler original;
				do
				{
					original = current;
					EventHandler combined = (EventHandler)Delegate.Combine(original, value);
					current = Interlocked.CompareExchange<EventHandler>(ref this.warmEfficacyValueChangedHandler, combined, original);
				}
				while (current != original);
			}

			remove
			{
				EventHandler current = this.warmEfficacyValueChangedHandler;
				EventHandler original;
				do
				{
					original = current;
					EventHandler remaining = (EventHandler)Delegate.Remove(original, value);
					current = Interlocked.CompareExchange<EventHandler>(ref this.warmEfficacyValueChangedHandler, remaining, original);
				}
				while (current != original);
			}
		}

		/// <summary>
		/// Same lock-free pattern, on the curve count handler field.
		/// </summary>
		public event EventHandler NumberOfCurvesChanged
		{
			add
			{
				EventHandler current = this.curvesCountChanged;
				EventHandler original;
				do
				{
					original = current;
					EventHandler combined = (EventHandler)Delegate.Combine(original, value);
					current = Interlocked.CompareExchange<EventHandler>(ref this.curvesCountChanged, combined, original);
				}
				while (current != original);
			}

			remove
			{
				EventHandler current = this.curvesCountChanged;
				EventHandler original;
				do
				{
					original = current;
					EventHandler remaining = (EventHandler)Delegate.Remove(original, value);
					current = Interlocked.CompareExchange<EventHandler>(ref this.curvesCountChanged, remaining, original);
				}
				while (current != original);
			}
		}

		/// <summary>
		/// Same lock-free pattern, on the cold efficacy handler field.
		/// </summary>
		public event EventHandler ColdEfficacyValueChanged
		{
			add
			{
				EventHandler current = this.coldEfficacyValueChangedHandler;
				EventHandler original;
				do
				{
					original = current;
					EventHandler combined = (EventHandler)Delegate.Combine(original, value);
					current = Interlocked.CompareExchange<EventHandler>(ref this.coldEfficacyValueChangedHandler, combined, original);
				}
				while (current != original);
			}

			remove
			{
				EventHandler current = this.coldEfficacyValueChangedHandler;
				EventHandler original;
				do
				{
					original = current;
					EventHandler remaining = (EventHandler)Delegate.Remove(original, value);
					// The loop ends once the exchange saw the expected snapshot, meaning the
					// removal was published atomically.
					current = Interlocked.CompareExchange<EventHandler>(ref this.coldEfficacyValueChangedHandler, remaining, original);
				}
				while (current != original);
			}
		}
	}
}
