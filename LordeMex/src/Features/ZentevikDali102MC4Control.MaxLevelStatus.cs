/*
 * Exposes the status, status message and inner minimum of the control's max-level widgets and
 * decorators as public properties. Every accessor first calls VerifyNotDisposed. Getters then read
 * straight from the widget or decorator. Setters record the value in a private field and hand the
 * widget update to Threading.ExecuteAction together with this control. Status and message setters
 * compare against that field and skip unchanged values, while inner minimum setters push every
 * assignment.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MC4Control : UserControl
    {

		/// <summary>
		/// Reads come from slMaxLevel, but the setter's change check uses _maxLevelStatus.
		/// Assigning the value last set here does nothing, even if the widget now shows another
		/// status.
		/// </summary>
		public BorderStatus MaxLevelStatus
		{
			get
			{
				VerifyNotDisposed();
				return slMaxLevel.WidgetStatus;
			}
			set
			{
				VerifyNotDisposed();
				if (_maxLevelStatus != value)
				{
					_maxLevelStatus = value;
					// The delegate captures value, so the widget receives exactly what was
					// assigned; _maxLevelStatus is updated before the delegate is handed off.
					Threading.ExecuteAction(delegate { slMaxLevel.WidgetStatus = value; }, this);
				}
			}
		}

		/// <summary>
		/// Backed by _decoratorMaxLevel rather than the slider widget; the same cached-field
		/// comparison applies, using string value equality.
		/// </summary>
		public string MaxLevelStatusMessage
		{
			get
			{
				VerifyNotDisposed();
				return _decoratorMaxLevel.StatusMessage;
			}
			set
			{
				VerifyNotDisposed();
				if (_maxLevelStatusMessage != value)
				{
					_maxLevelStatusMessage = value;
					Threading.ExecuteAction(delegate { _decoratorMaxLevel.StatusMessage = value; }, this);
				}
			}
		}

		/// <summary>
		/// No equality check here: every assignment, including a repeated value, is stored in
		/// _maxLevelminInner2 and sent to slMaxLevel2 again.
		/// </summary>
		public int MaxLevelMinInner2
		{
			get
			{
				VerifyNotDisposed();
				return slMaxLevel2.InnerMinValue;
			}
			set
			{
				VerifyNotDisposed();
				_maxLevelminInner2 = value;
				Threading.ExecuteAction(delegate { slMaxLevel2.InnerMinValue = value; }, this);
			}
		}

		public BorderStatus MaxLevelStatus2
		{
			get
			{
				VerifyNotDisposed();
				return slMaxLevel2.WidgetStatus;
			}
			set
			{
				VerifyNotDisposed();
				if (_maxLevelStatus2 != value)
				{
					_maxLevelStatus2 = value;
					Threading.ExecuteAction(delegate { slMaxLevel2.WidgetStatus = value; }, this);
				}
			}
		}

		public string MaxLevelStatusMessage2
		{
			get
			{
				VerifyNotDisposed();
				return _decoratorMaxLevel_2.StatusMessage;
			}
			set
			{
				VerifyNotDisposed();
				if (_maxLevelStatusMessage2 != value)
				{
					_maxLevelStatusMessage2 = value;
					Threading.ExecuteAction(delegate { _decoratorMaxLevel_2.StatusMessage = value; }, this);
				}
			}
		}

		public int MaxLevelMinInner3
		{
			get
			{
				VerifyNotDisposed();
				return slMaxLevel3.InnerMinValue;
			}
			set
			{
				VerifyNotDisposed();
				_maxLevelminInner3 = value;
				Threading.ExecuteAction(delegate { slMaxLevel3.InnerMinValue = value; }, this);
			}
		}

		public BorderStatus MaxLevelStatus3
		{
			get
			{
				VerifyNotDisposed();
				return slMaxLevel3.WidgetStatus;
			}
			set
			{
				VerifyNotDisposed();
				if (_maxLevelStatus3 != value)
				{
					_maxLevelStatus3 = value;
					Threading.ExecuteAction(delegate { slMaxLevel3.WidgetStatus = value; }, this);
				}
			}
		}

		public string MaxLevelStatusMessage3
		{
			get
			{
				VerifyNotDisposed();
				return _decoratorMaxLevel_3.StatusMessage;
			}
			set
			{
				VerifyNotDisposed();
				if (_maxLevelStatusMessage3 != value)
				{
					_maxLevelStatusMessage3 = value;
					Threading.ExecuteAction(delegate { _decoratorMaxLevel_3.StatusMessage = value; }, this);
				}
			}
		}

		public int MaxLevelMinInner4
		{
			get
			{
				VerifyNotDisposed();
				return slMaxLevel4.InnerMinValue;
			}
			set
			{
				VerifyNotDisposed();
				_maxLevelminInner4 = value;
				Threading.ExecuteAction(delegate { slMaxLevel4.InnerMinValue = value; }, this);
			}
		}

		/// <summary>
		/// Same pattern for the fourth widget, compared against _maxLevelStatus4.
		/// </summary>
		public BorderStatus MaxLevelStatus4
		{
			get
			{
				VerifyNotDisposed();
				return slMaxLevel4.WidgetStatus;
			}
			set
			{
				VerifyNotDisposed();
				if (_maxLevelStatus4 != value)
				{
					_maxLevelStatus4 = value;
					Threading.ExecuteAction(delegate { slMaxLevel4.WidgetStatus = value; }, this);
				}
			}
		}
    }
}
