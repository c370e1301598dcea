using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace LordeMex.Features
{
	public partial class ZentevikZenmetixControl : UserControl
	{
		/// <summary>
		/// Each accessor below updates its delegate field without a lock. It reads the field,
		/// builds a new invocation list, and publishes that list only if no other thread replaced
		/// the field in the meantime.
		/// </summary>
		public event EventHandler PolarityChanged
		{
			add
			{
				// A stale read is harmless here because the loop retries with whatever value the
				// exchange reports.
				EventHandler et = this.fadeOnTimeChanged;
				EventHandler et2;
				do
				{
					et2 = et;
					// Delegate.Combine returns value itself when the field is null, so the first
					// subscriber needs no special case.
					EventHandler value2 = (EventHandler)Delegate.Combine(et2, value);
					// CompareExchange returns the value it found. If that differs from et2,
					// another thread got there first, so the list is rebuilt from the newer value.
					et = Interlocked.CompareExchange(ref this.fadeOnTimeChanged, value2, et2);
				}
				while (et != et2);
			}
			remove
			{
				EventHandler et = this.fadeOnTimeChanged;
				EventHandler et2;
				do
				{
					et2 = et;
					// Delegate.Remove leaves the list unchanged if value is absent and yields null
					// once the last handler goes. With duplicates, only the last occurrence is
					// removed.
					EventHandler value2 = (EventHandler)Delegate.Remove(et2, value);
					et = Interlocked.CompareExchange(ref this.fadeOnTimeChanged, value2, et2);
				}
				while (et != et2);
			}
		}

		public event EventHandler FadeOnTimeChanged
		{
			add
			{
				EventHandler et = this.fadeOnTimeHandler;
				EventHandler et2;
				do
				{
					et2 = et;
					EventHandler value2 = (EventHandler)Delegate.Combine(et2, value);
					et = Interlocked.CompareExchange(ref this.fadeOnTimeHandler, value2, et2);
				}
				while (et != et2);
			}
			remove
			{
				EventHandler et = this.fadeOnTimeHandler;
				EventHandler et2;
				do
				{
					et2 = et;
					EventHandler value2 = (EventHandler)Delegate.Remove(et2, value);
					et = Interlocked.CompareExchange(ref this.fadeOnTimeHandler, value2, et2);
				}
				while (et != et2);
			}
		}

		public event EventHandler HoldOffDelayChanged
		{
			add
			{
				EventHandler et = this.fadeOffTimeChanged;
				EventHandler et2;
				do
				{
					et2 = et;
					EventHandler value2 = (EventHandler)Delegate.Combine(et2, value);
					et = Interlocked.CompareExchange(ref this.fadeOffTimeChanged, value2, et2);
				}
				while (et != et2);
			}
			remove
			{
				EventHandler et = this.fadeOffTimeChanged;
				EventHandler et2;
				do
				{
					et2 = et;
					EventHandler value2 = (EventHandler)Delegate.Remove(et2, value);
					et = Interlocked.CompareExchange(ref this.fadeOffTimeChanged, value2, et2);
				}
				while (et != et2);
			}
		}

		public event EventHandler FadeOffTimeChanged
		{
			add
			{
				EventHandler et = this.fadeOffTimeHandler;
				EventHandler et2;
				do
				{
					et2 = et;
					EventHandler value2 = (EventHandler)Delegate.Combine(et2, value);
					et = Interlocked.CompareExchange(ref this.fadeOffTimeHandler, value2, et2);
				}
				while (et != et2);
			}
			remove
			{
				EventHandler et = this.fadeOffTimeHandler;
				EventHandler et2;
				do
				{
					et2 = et;
					EventHandler value2 = (EventHandler)Delegate.Remove(et2, value);
					et = Interlocked.CompareExchange(ref this.fadeOffTimeHandler, value2, et2);
				}
				while (et != et2);
			}
		}

		public event EventHandler SwitchOffDelayChanged
		{
			add
			{
				EventHandler et = this.enableOutputOffChanged;
				EventHandler et2;
				do
				{
					et2 = et;
					EventHandler value2 = (EventHandler)Delegate.Combine(et2, value);
					et = Interlocked.CompareExchange(ref this.enableOutputOffChanged, value2, et2);
				}
				while (et != et2);
			}
			remove
			{
				EventHandler et = this.enableOutputOffChanged;
				EventHandler et2;
				do
				{
					et2 = et;
					EventHandler value2 = (EventHandler)Delegate.Remove(et2, value);
					et = Interlocked.CompareExchange(ref this.enableOutputOffChanged, value2, et2);
				}
				while (et != et2);
			}
		}
	}
}
