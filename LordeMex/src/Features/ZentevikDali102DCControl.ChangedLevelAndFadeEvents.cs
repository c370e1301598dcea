using System;
using System.Threading;
using System.Windows.Forms;
using FeatureGenerics;
using System.Windows.Automation;

namespace LordeMex.Features
{
	public partial class ZentevikDali102DCControl : UserControl
	{
		/// <summary>
		/// Every event accessor in this class uses the same lock-free pattern: build a new delegate
		/// list, then publish it only if the backing field still holds the list it was built from.
		/// </summary>
		public event EventHandler ChangedMinLevel
		{
			add
			{
				EventHandler current = crv;
				EventHandler previous;
				do
				{
					previous = current;
					// Delegate lists are immutable, so combining never alters the list other
					// threads may be reading or invoking.
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					// CompareExchange returns the field's value before the swap; if another thread
					// changed it meanwhile, that newer list is retried, so no concurrent
					// subscription is lost.
					current = Interlocked.CompareExchange(ref crv, combined, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				EventHandler current = crv;
				EventHandler previous;
				do
				{
					previous = current;
					// Removing a handler that is not subscribed returns the list unchanged, and
					// removing the last one yields null, which the next add accepts as an empty
					// list.
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref crv, reduced, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}

		/// <summary>
		/// This event and the three below repeat the pattern above, each over its own backing
		/// field.
		/// </summary>
		public event EventHandler ChangedMaxLevel
		{
			add
			{
				EventHandler current = crw;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref crw, combined, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				EventHandler current = crw;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref crw, reduced, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}

		public event EventHandler ChangedFadeTime
		{
			add
			{
				EventHandler current = crx;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref crx, combined, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				EventHandler current = crx;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref crx, reduced, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}

		public event EventHandler ChangedFadeRate
		{
			add
			{
				EventHandler current = cry;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref cry, combined, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				EventHandler current = cry;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref cry, reduced, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}

		public event EventHandler ChangedExtendedFadeTimeBase
		{
			add
			{
				EventHandler current = crz;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref crz, combined, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				EventHandler current = crz;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref crz, reduced, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}
	}
}
