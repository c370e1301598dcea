/*
 * Declares five change-notification events on the control, each with its own delegate field whose
 * handler list is replaced rather than edited in place. Every add and remove accessor reads the
 * field and builds a new delegate from that snapshot. It then publishes the new delegate only if
 * no other thread swapped the field in the meantime, and retries otherwise.
 */
namespace LordeMex.Features
{
	using System;
	using System.Windows.Forms;
	using System.Threading;


	public partial class ZentevikDali102DCControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Each event keeps its own backing field (_changedFadeRate2 through _changedShortAddress2), so subscribing to one never
		/// touches another. All five accessors use the same compare-and-swap pattern and can be
		/// called from any thread without a lock.
		/// </summary>
		public event EventHandler ChangedFadeRate2
		{
			add
			{
				// Take a snapshot of the current handler list; it is null when nobody is
				// subscribed, and Delegate.Combine treats null as an empty list.
				EventHandler current = this._changedFadeRate2;
				EventHandler previous;
				do
				{
					previous = current;
					// Combine returns a new delegate and leaves previous intact, so a failed swap
					// below discards nothing shared; a null value yields previous itself.
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					// The field takes combined only if it still equals previous, and the returned
					// value is what was found there. Example: with A subscribed, two threads add B
					// and C at once; one swap succeeds, the other finds A+B, rebuilds A+B+C and
					// succeeds on its next pass.
					current = Interlocked.CompareExchange(ref this._changedFadeRate2, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				EventHandler current = this._changedFadeRate2;
				EventHandler previous;
				do
				{
					previous = current;
					// Remove drops the last occurrence of value; an absent value leaves the list
					// unchanged, and removing the only handler leaves null.
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref this._changedFadeRate2, reduced, previous);
				}
				while (current != previous);
			}
		}

		public event EventHandler ChangedExtendedFadeTimeBase2
		{
			add
			{
				EventHandler current = this._changedExtendedFadeTimeBase2;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref this._changedExtendedFadeTimeBase2, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				EventHandler current = this._changedExtendedFadeTimeBase2;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					// This is the same retry loop, and it ends once the swap finds the field
					// unchanged since it was read.
					current = Interlocked.CompareExchange(ref this._changedExtendedFadeTimeBase2, reduced, previous);
				}
				while (current != previous);
			}
		}

		public event EventHandler ChangedExtendedFadeTimeMultiplier2
		{
			add
			{
				EventHandler current = this._changedExtendedFadeTimeMultiplier2;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref this._changedExtendedFadeTimeMultiplier2, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				EventHandler current = this._changedExtendedFadeTimeMultiplier2;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref this._changedExtendedFadeTimeMultiplier2, reduced, previous);
				}
				while (current != previous);
			}
		}

		public event EventHandler ChangedOperatingMode2
		{
			add
			{
				EventHandler current = this._changedOperatingMode2;
				EventHandler previous;
				do
				{
					previous = current;
					// Subscribing the same handler twice appends it twice, so it runs twice; each
					// removal takes away one copy.
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref this._changedOperatingMode2, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				EventHandler current = this._changedOperatingMode2;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref this._changedOperatingMode2, reduced, previous);
				}
				while (current != previous);
			}
		}

		public event EventHandler ChangedShortAddress2
		{
			add
			{
				EventHandler current = this._changedShortAddress2;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref this._changedShortAddress2, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				EventHandler current = this._changedShortAddress2;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					// When no handler is subscribed, Remove returns null and the swap compares
					// null with null, so the loop exits after one pass.
					current = Interlocked.CompareExchange(ref this._changedShortAddress2, reduced, previous);
				}
				while (current != previous);
			}
		}
	}
}
