/*
 * Exposes a fade-rate status message and four extended fade time base selectors with their border
 * statuses and one status message as control properties. Getters check the control is not
 * disposed, then read straight from the widget or decorator. Setters compare against a backing
 * field holding the last value set, store it, and pass the widget update to
 * Utility.Threading.ExecuteAction with this control, so the fields track what was set, not what is
 * shown.
 */
using System.Windows.Forms;

namespace LordeMex.Features
{
	public partial class ZentevikDali102MC4Control : UserControl
	{
		/// <summary>
		/// The getter reads from _decoratorFadeRate_4, while the setter is filtered by
		/// _fadeRateStatusMessage4, so the two can differ if the decorator is changed elsewhere.
		/// </summary>
		public string FadeRateStatusMessage4
		{
			get
			{
				VerifyObjectIsNotDisposed();
				return _decoratorFadeRate_4.StatusMessage;
			}
			set
			{
				VerifyObjectIsNotDisposed();
				// String != compares content, so setting an equal string, or null after null, does
				// nothing; the field is stored before the update is queued, so a repeat set is
				// skipped even before the delegate runs.
				if (_fadeRateStatusMessage4 != value)
				{
					_fadeRateStatusMessage4 = value;
					Utility.Threading.ExecuteAction(delegate
					{
						// VerifyObjectIsNotDisposed runs again inside the delegate, which may run
						// apart from the setter.
						VerifyObjectIsNotDisposed();
						_decoratorFadeRate_4.StatusMessage = value;
					}, this);
				}
			}
		}

		public int ExtendedFadeTimeBase
		{
			get
			{
				VerifyObjectIsNotDisposed();
				// Unboxing throws NullReferenceException when SelectedValue is null and
				// InvalidCastException when it is not a boxed int.
				return (int)cboExtendedFadeTimeBase.SelectedValue;
			}
			set
			{
				VerifyObjectIsNotDisposed();
				// Example: after setting 3, the user picks 5 in the box; setting 3 again is
				// skipped because _extendedFadeTimeBase still holds 3, so the box keeps showing 5.
				if (_extendedFadeTimeBase != value)
				{
					_extendedFadeTimeBase = value;
					Utility.Threading.ExecuteAction(delegate
					{
						VerifyObjectIsNotDisposed();
						// Each setter call captures its own value, so this delegate applies the
						// value of its call even if another set happens before it runs.
						cboExtendedFadeTimeBase.SelectedValue = value;
					}, this);
				}
			}
		}

		/// <summary>
		/// Same pattern as ExtendedFadeTimeBase, bound to cboExtendedFadeTimeBase2 and its own
		/// backing field.
		/// </summary>
		public int ExtendedFadeTimeBase2
		{
			get
			{
				VerifyObjectIsNotDisposed();
				return (int)cboExtendedFadeTimeBase2.SelectedValue;
			}
			set
			{
				VerifyObjectIsNotDisposed();
				if (_extendedFadeTimeBase2 != value)
				{
					_extendedFadeTimeBase2 = value;
					Utility.Threading.ExecuteAction(delegate
					{
						VerifyObjectIsNotDisposed();
						cboExtendedFadeTimeBase2.SelectedValue = value;
					}, this);
				}
			}
		}

		public int ExtendedFadeTimeBase3
		{
			get
			{
				VerifyObjectIsNotDisposed();
				return (int)cboExtendedFadeTimeBase3.SelectedValue;
			}
			set
			{
				VerifyObjectIsNotDisposed();
				if (_extendedFadeTimeBase3 != value)
				{
					_extendedFadeTimeBase3 = value;
					Utility.Threading.ExecuteAction(delegate
					{
						VerifyObjectIsNotDisposed();
						cboExtendedFadeTimeBase3.SelectedValue = value;
					}, this);
				}
			}
		}

		public int ExtendedFadeTimeBase4
		{
			get
			{
				VerifyObjectIsNotDisposed();
				return (int)cboExtendedFadeTimeBase4.SelectedValue;
			}
			set
			{
				VerifyObjectIsNotDisposed();
				if (_extendedFadeTimeBase4 != value)
				{
					_extendedFadeTimeBase4 = value;
					Utility.Threading.ExecuteAction(delegate
					{
						VerifyObjectIsNotDisposed();
						cboExtendedFadeTimeBase4.SelectedValue = value;
					}, this);
				}
			}
		}

		/// <summary>
		/// Border status shown on the first selector; the same last-set filtering applies through
		/// _extendedFadeTimeBaseStatus.
		/// </summary>
		public BorderStatus ExtendedFadeTimeBaseStatus
		{
			get
			{
				VerifyObjectIsNotDisposed();
				return cboExtendedFadeTimeBase.WidgetStatus;
			}
			set
			{
				VerifyObjectIsNotDisposed();
				if (_extendedFadeTimeBaseStatus != value)
				{
					_extendedFadeTimeBaseStatus = value;
					Utility.Threading.ExecuteAction(delegate
					{
						VerifyObjectIsNotDisposed();
						cboExtendedFadeTimeBase.WidgetStatus = value;
					}, this);
				}
			}
		}

		public BorderStatus ExtendedFadeTimeBaseStatus2
		{
			get
			{
				VerifyObjectIsNotDisposed();
				return cboExtendedFadeTimeBase2.WidgetStatus;
			}
			set
			{
				VerifyObjectIsNotDisposed();
				if (_extendedFadeTimeBaseStatus2 != value)
				{
					_extendedFadeTimeBaseStatus2 = value;
					Utility.Threading.ExecuteAction(delegate
					{
						VerifyObjectIsNotDisposed();
						cboExtendedFadeTimeBase2.WidgetStatus = value;
					}, this);
				}
			}
		}

		public BorderStatus ExtendedFadeTimeBaseStatus3
		{
			get
			{
				VerifyObjectIsNotDisposed();
				return cboExtendedFadeTimeBase3.WidgetStatus;
			}
			set
			{
				VerifyObjectIsNotDisposed();
				if (_extendedFadeTimeBaseStatus3 != value)
				{
					_extendedFadeTimeBaseStatus3 = value;
					Utility.Threading.ExecuteAction(delegate
					{
						VerifyObjectIsNotDisposed();
						cboExtendedFadeTimeBase3.WidgetStatus = value;
					}, this);
				}
			}
		}

		public BorderStatus ExtendedFadeTimeBaseStatus4
		{
			get
			{
				VerifyObjectIsNotDisposed();
				return cboExtendedFadeTimeBase4.WidgetStatus;
			}
			set
			{
				VerifyObjectIsNotDisposed();
				if (_extendedFadeTimeBaseStatus4 != value)
				{
					_extendedFadeTimeBaseStatus4 = value;
					Utility.Threading.ExecuteAction(delegate
					{
						VerifyObjectIsNotDisposed();
						cboExtendedFadeTimeBase4.WidgetStatus = value;
					}, this);
				}
			}
		}

		/// <summary>
		/// Filtered like FadeRateStatusMessage4, but through _extendedFadeTimeBaseStatusMessage and
		/// the first selector's decorator.
		/// </summary>
		public string ExtendedFadeTimeBaseStatusMessage
		{
			get
			{
				VerifyObjectIsNotDisposed();
				return _decoratorExtendedFadeTimeBase.StatusMessage;
			}
			set
			{
				VerifyObjectIsNotDisposed();
				if (_extendedFadeTimeBaseStatusMessage != value)
				{
					_extendedFadeTimeBaseStatusMessage = value;
					Utility.Threading.ExecuteAction(delegate
					{
						VerifyObjectIsNotDisposed();
						_decoratorExtendedFadeTimeBase.StatusMessage = value;
					}, this);
				}
			}
		}
	}
}
