/*
 * Exposes three change events whose handler lists are swapped in lock-free compare-and-swap loops,
 * and four integer power-on level properties. Each level property is backed by a checkbox, a
 * slider and a cached field. Reads and writes treat the value returned by dcq.pji(33) as a special
 * case: that value maps to the checked box, and any other value maps to the slider position with
 * the box cleared. Every property accessor calls VerifyObjectIsNotDisposed before touching any
 * control, and each setter sends its control changes through Utility.Threading.ExecuteAction with
 * this control.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
	public partial class ZentevikDali102MC4Control : UserControl
	{
		/// <summary>
		/// Subscribing reads the current handler list and builds a new list from it. The new list
		/// is installed only if the field still holds the list that was read. If another thread
		/// replaced the field in between, the loop retries with the newer list, so concurrent
		/// subscribers do not lose each other's handlers.
		/// </summary>
		public event EventHandler ChangedShortAddress4
		{
			add
			{
				EventHandler current = _changedShortAddress4;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					// CompareExchange returns the field's value from before the attempt, so a
					// result equal to previous means the swap took place.
					current = System.Threading.Interlocked.CompareExchange(ref _changedShortAddress4, combined, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			// Unsubscribing uses the same retry loop. Removing the last handler leaves the field
			// null.
			remove
			{
				EventHandler current = _changedShortAddress4;
				EventHandler previous;
				do
				{
					previous = current;
					// Delegate.Remove returns the list unchanged when value is not in it, so the
					// swap then succeeds without any effect.
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = System.Threading.Interlocked.CompareExchange(ref _changedShortAddress4, reduced, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}

		/// <summary>
		/// This uses the same compare-and-swap pattern as ChangedShortAddress4, on _changedScenes4.
		/// </summary>
		public event EventHandler<PropertyEventArgs> ChangedScenes4
		{
			add
			{
				EventHandler<PropertyEventArgs> current = _changedScenes4;
				EventHandler<PropertyEventArgs> previous;
				do
				{
					previous = current;
					EventHandler<PropertyEventArgs> combined = (EventHandler<PropertyEventArgs>)Delegate.Combine(previous, value);
					current = System.Threading.Interlocked.CompareExchange(ref _changedScenes4, combined, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				EventHandler<PropertyEventArgs> current = _changedScenes4;
				EventHandler<PropertyEventArgs> previous;
				do
				{
					previous = current;
					EventHandler<PropertyEventArgs> reduced = (EventHandler<PropertyEventArgs>)Delegate.Remove(previous, value);
					current = System.Threading.Interlocked.CompareExchange(ref _changedScenes4, reduced, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}

		/// <summary>
		/// This uses the same compare-and-swap pattern as ChangedShortAddress4, on _changedGearGroups4.
		/// </summary>
		public event EventHandler<PropertyEventArgs> ChangedGearGroups4
		{
			add
			{
				EventHandler<PropertyEventArgs> current = _changedGearGroups4;
				EventHandler<PropertyEventArgs> previous;
				do
				{
					previous = current;
					EventHandler<PropertyEventArgs> combined = (EventHandler<PropertyEventArgs>)Delegate.Combine(previous, value);
					current = System.Threading.Interlocked.CompareExchange(ref _changedGearGroups4, combined, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				EventHandler<PropertyEventArgs> current = _changedGearGroups4;
				EventHandler<PropertyEventArgs> previous;
				do
				{
					previous = current;
					EventHandler<PropertyEventArgs> reduced = (EventHandler<PropertyEventArgs>)Delegate.Remove(previous, value);
					current = System.Threading.Interlocked.CompareExchange(ref _changedGearGroups4, reduced, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}

		/// <summary>
		/// The checkbox takes precedence over the slider. While chkPowerOnLevel is checked, the
		/// getter returns dcq.pji(33) whatever the slider shows.
		/// </summary>
		public int PowerOnLevel
		{
			get
			{
				VerifyObjectIsNotDisposed();
				return chkPowerOnLevel.Checked
					? dcq.pji(33)
					: slPowerOnLevel.Value;
			}
			set
            {
                int localValue = value;
                VerifyObjectIsNotDisposed();
                // Setting the special value only checks the box and returns early, so
                // slPowerOnLevel and _powerOnLevel keep their earlier level.
                if (localValue == dcq.pji(33))
                {
                    Utility.Threading.ExecuteAction(delegate { chkPowerOnLevel.Checked = true; }, this);
                    return;
                }
                // The change test uses the cached _powerOnLevel, not the slider. For example,
                // setting 100 twice writes the slider once, but both calls still reach the uncheck
                // step.
                if (_powerOnLevel != localValue)
                {
                    _powerOnLevel = localValue;
                    Utility.Threading.ExecuteAction(delegate { slPowerOnLevel.Value = localValue; }, this);
                }
                // Every value other than the special one clears the checkbox, even when the level
                // is unchanged, so the getter reads the slider again.
                Utility.Threading.ExecuteAction(delegate { chkPowerOnLevel.Checked = false; }, this);
            }
		}

		/// <summary>
		/// This works like PowerOnLevel, using chkPowerOnLevel2, slPowerOnSlider2 and
		/// _powerOnLevel2.
		/// </summary>
		public int PowerOnLevel2
		{
			get
			{
				VerifyObjectIsNotDisposed();
				return chkPowerOnLevel2.Checked
					? dcq.pji(33)
					: slPowerOnSlider2.Value;
			}
			set
			{
                int localValue = value;
                VerifyObjectIsNotDisposed();
                if (localValue == dcq.pji(33))
                {
                    Utility.Threading.ExecuteAction(delegate { chkPowerOnLevel2.Checked = true; }, this);
                    return;
                }
                // Only a changed value updates the cache and the slider, while the checkbox below
                // is cleared on every call.
                if (_powerOnLevel2 != localValue)
                {
                    _powerOnLevel2 = localValue;
                    Utility.Threading.ExecuteAction(delegate { slPowerOnSlider2.Value = localValue; }, this);
                }
                Utility.Threading.ExecuteAction(delegate { chkPowerOnLevel2.Checked = false; }, this);
            }
		}

		/// <summary>
		/// This works like PowerOnLevel, using chkPowerOnLevel3, slPowerOnSlider3 and
		/// _powerOnLevel3.
		/// </summary>
		public int PowerOnLevel3
		{
			get
			{
				VerifyObjectIsNotDisposed();
				return chkPowerOnLevel3.Checked
					? dcq.pji(33)
					: slPowerOnSlider3.Value;
			}
			set
			{
                int localValue = value;
                VerifyObjectIsNotDisposed();
                // As in PowerOnLevel, the special value leaves the slider and cache untouched.
                if (localValue == dcq.pji(33))
                {
                    Utility.Threading.ExecuteAction(delegate { chkPowerOnLevel3.Checked = true; }, this);
                    return;
                }
                if (_powerOnLevel3 != localValue)
                {
                    _powerOnLevel3 = localValue;
                    Utility.Threading.ExecuteAction(delegate { slPowerOnSlider3.Value = localValue; }, this);
                }
                Utility.Threading.ExecuteAction(delegate { chkPowerOnLevel3.Checked = false; }, this);
            }
		}

		/// <summary>
		/// This works like PowerOnLevel, using chkPowerOnLevel4, slPowerOnSlider4 and
		/// _powerOnLevel4.
		/// </summary>
		public int PowerOnLevel4
        {
			get
			{
				VerifyObjectIsNotDisposed();
				return chkPowerOnLevel4.Checked
					? dcq.pji(33)
					: slPowerOnSlider4.Value;
			}
			set
			{
                int localValue = value;
                VerifyObjectIsNotDisposed();
                if (localValue == dcq.pji(33))
                {
                    Utility.Threading.ExecuteAction(delegate { chkPowerOnLevel4.Checked = true; }, this);
                    return;
                }
                if (_powerOnLevel4 != localValue)
                {
                    _powerOnLevel4 = localValue;
                    Utility.Threading.ExecuteAction(delegate { slPowerOnSlider4.Value = localValue; }, this);
                }
                // This runs on every value other than the special one, so the getter returns
                // slPowerOnSlider4.Value afterwards.
                Utility.Threading.ExecuteAction(delegate { chkPowerOnLevel4.Checked = false; }, this);
            }
        }
	}
}
