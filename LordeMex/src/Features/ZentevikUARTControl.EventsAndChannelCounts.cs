/*
 * Part of a user control that offers four change events with lock-free subscription, plus
 * properties for the control protocol and the channel counts. Every property accessor calls
 * CheckDisposed first. Setters store their value in a backing field, and most then pass the UI
 * update to Threading.ExecuteAction together with this control. Lowering MaxNumberOfChannels can
 * also reset NumberOfActiveChannels, so one assignment can run ShowActiveChannels and then
 * RefillChannelCountList.
 */
using System;
using Utility;

using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikUARTControl : UserControl
	{
		public event EventHandler ChangedSlaveAddress
		{
			add
			{
				EventHandler current = this.changedSlaveAddressHandler, previous;
				do
				{
					previous = current;
					// If another thread changed changedSlaveAddressHandler after it was read, the exchange returns that
					// newer value and the loop retries, so no concurrent subscription is lost. The
					// other three events use the same loop.
					current = System.Threading.Interlocked.CompareExchange(ref this.changedSlaveAddressHandler, (EventHandler)Delegate.Combine(previous, value), previous);
				} while (current != previous);
			}
			// Delegate.Remove returns the list unchanged when value was never added, so the loop
			// ends after one pass with no change; removing the last handler leaves the field null.
			remove
			{
				EventHandler current = this.changedSlaveAddressHandler, previous;
				do
				{
					previous = current;
					current = System.Threading.Interlocked.CompareExchange(ref this.changedSlaveAddressHandler, (EventHandler)Delegate.Remove(previous, value), previous);
				} while (current != previous);
			}
		}

		public event EventHandler PowerOnLevelSliderValueChanged
		{
			add
			{
				EventHandler current = this.powerOnLevelSliderValueChangedHandler, previous;
				do
				{
					previous = current;
					current = System.Threading.Interlocked.CompareExchange(ref this.powerOnLevelSliderValueChangedHandler, (EventHandler)Delegate.Combine(previous, value), previous);
				} while (current != previous);
			}
			remove
			{
				EventHandler current = this.powerOnLevelSliderValueChangedHandler, previous;
				do
				{
					previous = current;
					current = System.Threading.Interlocked.CompareExchange(ref this.powerOnLevelSliderValueChangedHandler, (EventHandler)Delegate.Remove(previous, value), previous);
				} while (current != previous);
			}
		}

		public event EventHandler SystemFailureSliderValueChanged
		{
			add
			{
				EventHandler current = this.systemFailureSliderValueChangedHandler, previous;
				do
				{
					previous = current;
					current = System.Threading.Interlocked.CompareExchange(ref this.systemFailureSliderValueChangedHandler, (EventHandler)Delegate.Combine(previous, value), previous);
				} while (current != previous);
			}
			remove
			{
				EventHandler current = this.systemFailureSliderValueChangedHandler, previous;
				do
				{
					previous = current;
					current = System.Threading.Interlocked.CompareExchange(ref this.systemFailureSliderValueChangedHandler, (EventHandler)Delegate.Remove(previous, value), previous);
				} while (current != previous);
			}
		}

		public event EventHandler ChannelAddressValueChanged
		{
			add
			{
				EventHandler current = this.channelAddressValueChangedHandler, previous;
				do
				{
					previous = current;
					current = System.Threading.Interlocked.CompareExchange(ref this.channelAddressValueChangedHandler, (EventHandler)Delegate.Combine(previous, value), previous);
				} while (current != previous);
			}
			remove
			{
				EventHandler current = this.channelAddressValueChangedHandler, previous;
				do
				{
					previous = current;
					current = System.Threading.Interlocked.CompareExchange(ref this.channelAddressValueChangedHandler, (EventHandler)Delegate.Remove(previous, value), previous);
				} while (current != previous);
			}
		}

		public int ControlProtocol
		{
			get
			{
				this.CheckDisposed();
				// Reads the combo box rather than _configMode, so it shows what is currently
				// selected; unboxing a null SelectedValue to int throws.
				return (int)this.cboControlProtocol.SelectedValue;
			}
			set
			{
				this.CheckDisposed();
				// Only a value that differs from the cached _configMode reaches the combo box, so
				// assigning the same value again does no UI work.
				if (this._configMode != value)
                {
					this._configMode = value;
					// The lambda captures value, so the combo box receives the assigned protocol
					// even though the update runs later through ExecuteAction.
					Threading.ExecuteAction(new Action(() =>
					{
						this.cboControlProtocol.SelectedValue = value;
						// The selection handler is called directly with null sender and args, so
						// that handler must accept null arguments.
						this.cboControlProtocol_SelectedIndexChanged(null, null);
					}), this);
				}
			}
		}

		public int NumberOfActiveChannels
		{
			get
			{
				this.CheckDisposed();
				return this._numberOfActiveChannels;
			}
			set
			{
				this.CheckDisposed();
				// No range check is made here: the value is stored as given, and
				// ShowActiveChannels then reads the field.
				this._numberOfActiveChannels = value;
				Threading.ExecuteAction(new Action(this.ShowActiveChannels), this);
			}
		}

		public int MaxNumberOfChannels
		{
			get
			{
				this.CheckDisposed();
				return this._maxNumberOfChannels;
			}
			set
			{
				this.CheckDisposed();
				this._maxNumberOfChannels = value;
				// The field is set before this comparison. For example, with 6 active channels,
				// setting the maximum to 4 sets the active count to 4 and then refills the list.
				if (this._maxNumberOfChannels < this.NumberOfActiveChannels)
					this.NumberOfActiveChannels = this._maxNumberOfChannels;
				Threading.ExecuteAction(new Action(this.RefillChannelCountList), this);
			}
		}

		public int MinNumberOfChannels
		{
			get
			{
				this.CheckDisposed();
				return this._minNumberOfChannels;
			}
			set
			{
				this.CheckDisposed();
				// The minimum is only stored: nothing is redrawn here, and the active count is not
				// clamped against it.
				this._minNumberOfChannels = value;
			}
		}
	}
}
