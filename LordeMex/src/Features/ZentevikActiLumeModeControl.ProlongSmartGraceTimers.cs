/*
 * Exposes three timer combo boxes of the control (prolong, smart and grace) as integer properties,
 * each with a border status, plus status messages for prolong and smart through their decorators.
 * Every setter and every timer getter runs its work through Utility.Threading.ExecuteAction with
 * this control, and every accessor first calls ThrowIfDisposed. Only ProlongTimer keeps a cached
 * copy of its value, which it returns when reading the combo fails.
 */
using System;
using System.Windows.Forms;

namespace LordeMex.Features
{
	public partial class ZentevikActiLumeModeControl : ZentevikActiLumeParentControl
	{
		public int ProlongTimer
		{
			get
			{
				ThrowIfDisposed();
				try
				{
					// The default from ValueLookup.ltj(2) is replaced once the lambda runs. With
					// no selection, SelectedValue is null and Convert.ToInt32 gives 0.
					int value = ValueLookup.ltj(2);
					Utility.Threading.ExecuteAction(() => value = Convert.ToInt32(cboProlongTimer.SelectedValue), this);
					return value;
				}
				catch (IndexOutOfRangeException)
				{
					// Reading the combo threw IndexOutOfRangeException, so the value last stored
					// by the setter is returned instead.
					return _prolongTimerValue;
				}
			}

			set
			{
				ThrowIfDisposed();
				// Compared with the cached value and the combo, so a value the user has changed
				// since is pushed to the control again.
				if (_prolongTimerValue != value || ProlongTimer != value)
				{
					// The condition reads the combo only when the cache already equals value,
					// because || stops at its first true test.
					_prolongTimerValue = value;
					Utility.Threading.ExecuteAction(() => cboProlongTimer.SelectedValue = value, this);
				}
			}
		}

		public BorderStatus ProlongTimerStatus
		{
			get
			{
				ThrowIfDisposed();
				return cboProlongTimer.WidgetStatus;
			}

			set
			{
				ThrowIfDisposed();
				Utility.Threading.ExecuteAction(() => cboProlongTimer.WidgetStatus = value, this);
			}
		}

		public string ProlongTimerStatusMessage
		{
			get
			{
				ThrowIfDisposed();
				return _prolongTimerDecorator.StatusMessage;
			}

			set
			{
				ThrowIfDisposed();
				Utility.Threading.ExecuteAction(() => _prolongTimerDecorator.StatusMessage = value, this);
			}
		}

		public int SmartTimer
		{
			get
			{
				ThrowIfDisposed();
				int value = ValueLookup.ltj(2);
				// Unlike ProlongTimer, nothing is caught here, so an exception from the conversion
				// reaches the caller.
				Utility.Threading.ExecuteAction(() => value = Convert.ToInt32(cboSmartTimer.SelectedValue), this);
				return value;
			}

			set
			{
				ThrowIfDisposed();
				// No cached copy is kept, so the getter reads the combo again each time.
				Utility.Threading.ExecuteAction(() => cboSmartTimer.SelectedValue = value, this);
			}
		}


		public BorderStatus SmartTimerStatus
		{
			get
			{
				ThrowIfDisposed();
				return cboSmartTimer.WidgetStatus;
			}

			set
			{
				ThrowIfDisposed();
				Utility.Threading.ExecuteAction(() => cboSmartTimer.WidgetStatus = value, this);
			}
		}

		public string SmartTimerStatusMessage
		{
			get
			{
				ThrowIfDisposed();
				return _smartTimerDecorator.StatusMessage;
			}

			set
			{
				ThrowIfDisposed();
				Utility.Threading.ExecuteAction(() => _smartTimerDecorator.StatusMessage = value, this);
			}
		}

		public int GraceTimer
		{
			get
			{
				ThrowIfDisposed();
				int value = ValueLookup.ltj(2);
				// Same reading as SmartTimer, with no fallback value if the conversion throws.
				Utility.Threading.ExecuteAction(() => value = Convert.ToInt32(cboGraceTimer.SelectedValue), this);
				return value;
			}

			set
			{
				ThrowIfDisposed();
				Utility.Threading.ExecuteAction(() => cboGraceTimer.SelectedValue = value, this);
			}
		}

		public BorderStatus GraceTimerStatus
		{
			get
			{
				ThrowIfDisposed();
				return cboGraceTimer.WidgetStatus;
			}

			set
			{
				ThrowIfDisposed();
				Utility.Threading.ExecuteAction(() => cboGraceTimer.WidgetStatus = value, this);
			}
		}
	}
}
