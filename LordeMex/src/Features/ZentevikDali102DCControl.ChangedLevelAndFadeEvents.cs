/*
 * Exposes five change notifications for the control's minimum level, maximum level, fade time,
 * fade rate and extended fade time base. Each event has hand-written add and remove accessors that
 * swap a new handler list into its backing field with Interlocked.CompareExchange rather than a
 * lock. Subscribing and unsubscribing from several threads at once therefore never loses or
 * revives a handler.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using FeatureGenerics;
using System.Windows.Automation;

namespace LordeMex.Features
{
	public partial class ZentevikDali102DCControl : UserControl
	{
		public event EventHandler ChangedMinLevel
		{
			add
			{
				// The current list is read once up front; each retry takes its base from the value
				// CompareExchange returns, not from a fresh read.
				EventHandler current = _changedMinLevel;
				EventHandler previous;
				do
				{
					previous = current;
					// Delegate.Combine builds a new invocation list and leaves the old one
					// untouched, so a list another thread is reading is never changed. Combining a
					// null value returns the old list, so the swap stores the same reference.
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					// The field is replaced only if it still holds previous. If another thread
					// stored a new list in between, that list is returned and differs from
					// previous, so the loop repeats on top of it instead of overwriting that
					// change.
					current = Interlocked.CompareExchange(ref _changedMinLevel, combined, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				EventHandler current = _changedMinLevel;
				EventHandler previous;
				do
				{
					previous = current;
					// Removing the only handler yields null. Removing a handler that was never
					// added returns the list unchanged, and the loop still ends after one pass.
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref _changedMinLevel, reduced, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}

		/// <summary>
		/// Same lock-free subscribe and unsubscribe loop as ChangedMinLevel, on its own backing
		/// field.
		/// </summary>
		public event EventHandler ChangedMaxLevel
		{
			add
			{
				EventHandler current = _changedMaxLevel;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref _changedMaxLevel, combined, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				EventHandler current = _changedMaxLevel;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref _changedMaxLevel, reduced, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}

		/// <summary>
		/// Same compare-and-swap pattern on the fade time handler field.
		/// </summary>
		public event EventHandler ChangedFadeTime
		{
			add
			{
				EventHandler current = _changedFadeTime;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref _changedFadeTime, combined, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				EventHandler current = _changedFadeTime;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref _changedFadeTime, reduced, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}

		/// <summary>
		/// Same compare-and-swap pattern on the fade rate handler field.
		/// </summary>
		public event EventHandler ChangedFadeRate
		{
			add
			{
				EventHandler current = _changedFadeRate;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref _changedFadeRate, combined, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				EventHandler current = _changedFadeRate;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref _changedFadeRate, reduced, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}

		/// <summary>
		/// Same compare-and-swap pattern on the extended fade time base handler field.
		/// </summary>
		public event EventHandler ChangedExtendedFadeTimeBase
		{
			add
			{
				EventHandler current = _changedExtendedFadeTimeBase;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref _changedExtendedFadeTimeBase, combined, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				EventHandler current = _changedExtendedFadeTimeBase;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref _changedExtendedFadeTimeBase, reduced, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}
	}
}
