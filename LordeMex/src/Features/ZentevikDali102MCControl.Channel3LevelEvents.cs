using System;
using System.Threading;
using System.Windows.Forms;


namespace LordeMex.Features
{
	public partial class ZentevikDali102MCControl : UserControl
	{
		/// <summary>
		/// All five events update their handler lists this way, without a lock.
		/// </summary>
		public event EventHandler ChangedMinLevel3
		{
			add
			{
				EventHandler current = frw;
				EventHandler previous;
				do
				{
					previous = current;
					// Combine builds a new delegate, so a raiser holding the earlier list still
					// sees it whole. A null value adds nothing, and adding a handler twice makes
					// it run twice.
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					// CompareExchange stores the new list only if the field still holds the one
					// read. Otherwise it returns the newer list and the loop retries, so a
					// concurrent add or remove is never lost.
					current = Interlocked.CompareExchange(ref frw, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				EventHandler current = frw;
				EventHandler previous;
				do
				{
					previous = current;
					// Only the last matching occurrence is removed. An absent handler leaves the
					// list unchanged, and removing the sole handler leaves null.
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref frw, reduced, previous);
				}
				while (current != previous);
			}
		}

		public event EventHandler ChangedMaxLevel3
		{
			add
			{
				EventHandler current = frx;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref frx, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				EventHandler current = frx;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref frx, reduced, previous);
				}
				while (current != previous);
			}
		}

		public event EventHandler ChangedFadeTime3
		{
			add
			{
				EventHandler current = fry;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref fry, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				EventHandler current = fry;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref fry, reduced, previous);
				}
				while (current != previous);
			}
		}

		public event EventHandler ChangedFadeRate3
		{
			add
			{
				EventHandler current = frz;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref frz, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				EventHandler current = frz;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref frz, reduced, previous);
				}
				while (current != previous);
			}
		}

		public event EventHandler ChangedExtendedFadeTimeBase3
		{
			add
			{
				EventHandler current = fsa;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref fsa, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				EventHandler current = fsa;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref fsa, reduced, previous);
				}
				while (current != previous);
			}
		}
	}
}
