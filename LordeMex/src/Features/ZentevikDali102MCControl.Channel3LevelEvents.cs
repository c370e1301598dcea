/*
 * Declares five public events for the third channel's minimum level, maximum level, fade time,
 * fade rate and extended fade time base, each with custom add and remove accessors. Every accessor
 * updates its event's backing delegate field with the same lock-free loop: it reads the field,
 * builds a new invocation list, and publishes it only if no other thread changed the field in
 * between.
 */
using System;
using System.Threading;
using System.Windows.Forms;


namespace LordeMex.Features
{
	public partial class ZentevikDali102MCControl : UserControl
	{
		/// <summary>
		/// Subscribers are added or removed without a lock, so concurrent subscriptions from
		/// several threads do not overwrite each other.
		/// </summary>
		public event EventHandler ChangedMinLevel3
		{
			add
			{
				// The first read seeds the loop; after a failed exchange, current holds the value
				// another thread stored, so the next pass retries against that value.
				EventHandler current = _changedMinLevel3;
				EventHandler previous;
				do
				{
					previous = current;
					// Combine returns a new delegate, leaving previous untouched; a null value
					// returns previous unchanged.
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					// CompareExchange writes combined only if the field still equals previous, and
					// always returns what the field held; equality with previous therefore means
					// the write succeeded.
					current = Interlocked.CompareExchange(ref _changedMinLevel3, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				EventHandler current = _changedMinLevel3;
				EventHandler previous;
				do
				{
					previous = current;
					// Remove drops the last matching handler; an absent handler leaves the list
					// unchanged, and removing the only handler yields null.
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref _changedMinLevel3, reduced, previous);
				}
				while (current != previous);
			}
		}

		/// <summary>
		/// Same compare-and-swap pattern as ChangedMinLevel3, applied to the maximum-level field.
		/// </summary>
		public event EventHandler ChangedMaxLevel3
		{
			add
			{
				EventHandler current = _changedMaxLevel3;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref _changedMaxLevel3, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				EventHandler current = _changedMaxLevel3;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref _changedMaxLevel3, reduced, previous);
				}
				while (current != previous);
			}
		}

		/// <summary>
		/// Fade-time subscriptions use the identical retry loop on their own field.
		/// </summary>
		public event EventHandler ChangedFadeTime3
		{
			add
			{
				EventHandler current = _changedFadeTime3;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref _changedFadeTime3, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				EventHandler current = _changedFadeTime3;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref _changedFadeTime3, reduced, previous);
				}
				while (current != previous);
			}
		}

		/// <summary>
		/// Fade-rate handlers follow the same pattern.
		/// </summary>
		public event EventHandler ChangedFadeRate3
		{
			add
			{
				EventHandler current = _changedFadeRate3;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref _changedFadeRate3, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				EventHandler current = _changedFadeRate3;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref _changedFadeRate3, reduced, previous);
				}
				while (current != previous);
			}
		}

		/// <summary>
		/// The extended fade time base event repeats the loop.
		/// </summary>
		public event EventHandler ChangedExtendedFadeTimeBase3
		{
			add
			{
				EventHandler current = _changedExtendedFadeTimeBase3;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref _changedExtendedFadeTimeBase3, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				EventHandler current = _changedExtendedFadeTimeBase3;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref _changedExtendedFadeTimeBase3, reduced, previous);
				}
				while (current != previous);
			}
		}
	}
}
