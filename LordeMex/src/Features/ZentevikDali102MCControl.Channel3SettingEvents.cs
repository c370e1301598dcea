#region Using directives
using System;
using System.Threading;
using System.Windows.Forms;
#endregion

namespace LordeMex.Features {
	public partial class ZentevikDali102MCControl : UserControl {
		/// <summary>
		/// Subscription uses a lock-free compare-and-swap loop instead of a lock, so handlers can
		/// be added or removed from any thread without losing a concurrent change.
		/// </summary>
		public event EventHandler ChangedExtendedFadeTimeMultiplier3 {
			add {
				EventHandler current = fsb, previous;
				do {
					previous = current;
					// Combine builds a new delegate list. The field is replaced only if it still
					// holds the snapshot. Otherwise the loop retries against the newer list.
					current = Interlocked.CompareExchange(ref fsb, (EventHandler)Delegate.Combine(previous, value), previous);
				} while (current != previous);
			}
			remove {
				EventHandler current = fsb, previous;
				do {
					previous = current;
					// Removing a handler that was never added leaves the list unchanged. Removing
					// the last one leaves the field null, so callers must null-check before
					// raising.
					current = Interlocked.CompareExchange(ref fsb, (EventHandler)Delegate.Remove(previous, value), previous);
				} while (current != previous);
			}
		}

		public event EventHandler ChangedOperatingMode3 {
			add {
				EventHandler current = fsc, previous;
				do {
					previous = current;
					current = Interlocked.CompareExchange(ref fsc, (EventHandler)Delegate.Combine(previous, value), previous);
				} while (current != previous);
			}
			remove {
				EventHandler current = fsc, previous;
				do {
					previous = current;
					current = Interlocked.CompareExchange(ref fsc, (EventHandler)Delegate.Remove(previous, value), previous);
				} while (current != previous);
			}
		}

		public event EventHandler ChangedShortAddress3 {
			add {
				EventHandler current = fsd, previous;
				do {
					previous = current;
					current = Interlocked.CompareExchange(ref fsd, (EventHandler)Delegate.Combine(previous, value), previous);
				} while (current != previous);
			}
			remove {
				EventHandler current = fsd, previous;
				do {
					previous = current;
					current = Interlocked.CompareExchange(ref fsd, (EventHandler)Delegate.Remove(previous, value), previous);
				} while (current != previous);
			}
		}

		/// <summary>
		/// The PropertyEventArgs events use the same retry pattern.
		/// </summary>
		public event EventHandler<PropertyEventArgs> ChangedScenes3 {
			add {
				EventHandler<PropertyEventArgs> current = fse, previous;
				do {
					previous = current;
					current = Interlocked.CompareExchange(ref fse, (EventHandler<PropertyEventArgs>)Delegate.Combine(previous, value), previous);
				} while (current != previous);
			}
			remove {
				EventHandler<PropertyEventArgs> current = fse, previous;
				do {
					previous = current;
					current = Interlocked.CompareExchange(ref fse, (EventHandler<PropertyEventArgs>)Delegate.Remove(previous, value), previous);
				} while (current != previous);
			}
		}

		public event EventHandler<PropertyEventArgs> ChangedGearGroups3 {
			add {
				EventHandler<PropertyEventArgs> current = fsf, previous;
				do {
					previous = current;
					current = Interlocked.CompareExchange(ref fsf, (EventHandler<PropertyEventArgs>)Delegate.Combine(previous, value), previous);
				} while (current != previous);
			}
			remove {
				EventHandler<PropertyEventArgs> current = fsf, previous;
				do {
					previous = current;
					current = Interlocked.CompareExchange(ref fsf, (EventHandler<PropertyEventArgs>)Delegate.Remove(previous, value), previous);
				} while (current != previous);
			}
		}
	}
}
