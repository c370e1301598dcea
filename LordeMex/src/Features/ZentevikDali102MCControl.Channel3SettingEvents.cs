/*
 * Exposes five change events for channel 3 of the control, each backed by its own delegate field.
 * Subscribing and unsubscribing avoid locks: each accessor builds a new delegate from a snapshot
 * of the field and publishes it with Interlocked.CompareExchange, retrying until no other thread
 * changed the field in between.
 */
#region Using directives
using System;
using System.Threading;
using System.Windows.Forms;
#endregion

namespace LordeMex.Features {
	public partial class ZentevikDali102MCControl : UserControl {
		public event EventHandler ChangedExtendedFadeTimeMultiplier3 {
			add {
				EventHandler current = _changedExtendedFadeTimeMultiplier3, previous;
				// CompareExchange returns the field's value before the call; a mismatch with the
				// snapshot means another thread got in first, so the loop retries on that newer
				// value rather than overwriting it. Example: two threads both read null, one
				// stores its handler, the other's exchange returns that handler instead of null
				// and it loops to combine onto it.
				do {
					previous = current;
					// Combining onto a null snapshot yields the added handler itself, so the first
					// subscriber needs no special case.
					current = Interlocked.CompareExchange(ref _changedExtendedFadeTimeMultiplier3, (EventHandler)Delegate.Combine(previous, value), previous);
				} while (current != previous);
			}
			remove {
				EventHandler current = _changedExtendedFadeTimeMultiplier3, previous;
				do {
					previous = current;
					// Delegate.Remove drops the last matching occurrence; an unsubscribed handler
					// leaves the list unchanged, and removing the only handler sets the field back
					// to null.
					current = Interlocked.CompareExchange(ref _changedExtendedFadeTimeMultiplier3, (EventHandler)Delegate.Remove(previous, value), previous);
				} while (current != previous);
			}
		}

		/// <summary>
		/// Same retry pattern, on the operating-mode field.
		/// </summary>
		public event EventHandler ChangedOperatingMode3 {
			add {
				EventHandler current = _changedOperatingMode3, previous;
				do {
					previous = current;
					current = Interlocked.CompareExchange(ref _changedOperatingMode3, (EventHandler)Delegate.Combine(previous, value), previous);
				} while (current != previous);
			}
			remove {
				EventHandler current = _changedOperatingMode3, previous;
				do {
					previous = current;
					current = Interlocked.CompareExchange(ref _changedOperatingMode3, (EventHandler)Delegate.Remove(previous, value), previous);
				} while (current != previous);
			}
		}

		/// <summary>
		/// Same retry pattern, on the short-address field.
		/// </summary>
		public event EventHandler ChangedShortAddress3 {
			add {
				EventHandler current = _changedShortAddress3, previous;
				do {
					previous = current;
					current = Interlocked.CompareExchange(ref _changedShortAddress3, (EventHandler)Delegate.Combine(previous, value), previous);
				} while (current != previous);
			}
			remove {
				EventHandler current = _changedShortAddress3, previous;
				do {
					previous = current;
					current = Interlocked.CompareExchange(ref _changedShortAddress3, (EventHandler)Delegate.Remove(previous, value), previous);
				} while (current != previous);
			}
		}

		/// <summary>
		/// Subscribers here take PropertyEventArgs, so the casts use the generic handler type.
		/// </summary>
		public event EventHandler<PropertyEventArgs> ChangedScenes3 {
			add {
				EventHandler<PropertyEventArgs> current = _changedScenes3, previous;
				do {
					previous = current;
					current = Interlocked.CompareExchange(ref _changedScenes3, (EventHandler<PropertyEventArgs>)Delegate.Combine(previous, value), previous);
				} while (current != previous);
			}
			remove {
				EventHandler<PropertyEventArgs> current = _changedScenes3, previous;
				do {
					previous = current;
					current = Interlocked.CompareExchange(ref _changedScenes3, (EventHandler<PropertyEventArgs>)Delegate.Remove(previous, value), previous);
				} while (current != previous);
			}
		}

		/// <summary>
		/// Same generic retry pattern, on the gear-groups field.
		/// </summary>
		public event EventHandler<PropertyEventArgs> ChangedGearGroups3 {
			add {
				EventHandler<PropertyEventArgs> current = _changedGearGroups3, previous;
				do {
					previous = current;
					current = Interlocked.CompareExchange(ref _changedGearGroups3, (EventHandler<PropertyEventArgs>)Delegate.Combine(previous, value), previous);
				} while (current != previous);
			}
			remove {
				EventHandler<PropertyEventArgs> current = _changedGearGroups3, previous;
				do {
					previous = current;
					current = Interlocked.CompareExchange(ref _changedGearGroups3, (EventHandler<PropertyEventArgs>)Delegate.Remove(previous, value), previous);
				} while (current != previous);
			}
		}
	}
}
