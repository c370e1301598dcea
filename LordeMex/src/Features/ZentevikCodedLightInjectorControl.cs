/*
 * A control that exposes five change-notification events, each keeping its subscribers in its own
 * delegate field. Every add and remove accessor uses the same lock-free retry loop, so handlers
 * can be attached or detached from any thread without taking a lock.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace LordeMex.Features
{
	public partial class ZentevikCodedLightInjectorControl : UserControl
	{
		/// <summary>
		/// The accessors use compare-and-swap instead of the default event pattern. A subscription
		/// made on one thread at the same moment as one made on another thread is therefore never
		/// lost.
		/// </summary>
		public event EventHandler AbsRelChanged
		{
			add
			{
				// Snapshot the current list. A null field means no subscribers, and combining null
				// with the new handler yields just that handler.
				EventHandler current = absRelHandler;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					// The swap happens only if the field still holds the snapshot. The call
					// returns the value actually found, so if another thread changed the field in
					// between, the loop repeats with that newer list.
					current = Interlocked.CompareExchange(ref absRelHandler, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				EventHandler current = absRelHandler;
				EventHandler previous;
				do
				{
					previous = current;
					// Removing a handler that is not subscribed returns the list unchanged.
					// Removing the last one leaves the field null.
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref absRelHandler, reduced, previous);
				}
				while (current != previous);
			}
		}

		/// <summary>
		/// Same retry loop as above, applied to the data-length handler field.
		/// </summary>
		public event EventHandler DataLengthChanged
		{
			add
			{
				EventHandler current = dataLengthHandler;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref dataLengthHandler, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				EventHandler current = dataLengthHandler;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref dataLengthHandler, reduced, previous);
				}
				while (current != previous);
			}
		}

		/// <summary>
		/// Same retry loop, applied to the coded-light-data handler field.
		/// </summary>
		public event EventHandler CodedLightDataChanged
		{
			add
			{
				EventHandler current = codedLightDataHandler;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref codedLightDataHandler, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				EventHandler current = codedLightDataHandler;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref codedLightDataHandler, reduced, previous);
				}
				while (current != previous);
			}
		}

		/// <summary>
		/// Same retry loop, applied to the imi handler field.
		/// </summary>
		public event EventHandler ImiChanged
		{
			add
			{
				EventHandler current = imiHandler;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref imiHandler, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				EventHandler current = imiHandler;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref imiHandler, reduced, previous);
				}
				while (current != previous);
			}
		}

		/// <summary>
		/// Same retry loop, applied to the ipi handler field.
		/// </summary>
		public event EventHandler IpiChanged
		{
			add
			{
				EventHandler current = ipiHandler;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref ipiHandler, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				EventHandler current = ipiHandler;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref ipiHandler, reduced, previous);
				}
				while (current != previous);
			}
		}
	}
}
