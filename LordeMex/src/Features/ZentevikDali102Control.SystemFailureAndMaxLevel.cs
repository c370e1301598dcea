/*
 * Exposes the DALI-102 widget's power-on status message, system failure level and maximum level
 * settings as properties. Each getter reads the live slider, checkbox or decorator. Each setter
 * except MaxLevelMinInner first compares the value with a private cached field, and only on a
 * change hands the widget update to Threading.ExecuteAction together with this control. Every
 * accessor starts with ThrowIfDisposed. The system failure level pairs a slider with a checkbox
 * that stands for one special value.
 */
using System.Windows.Forms;

using Utility;

namespace LordeMex.Features
{
	/// <summary>
	/// This class represent the DALI-102 Command widget control.
	/// </summary>
	public partial class ZentevikDali102Control: UserControl
	{
		/// <summary>
		/// Called when status message is need.
		/// </summary>
		/// <value>Status message.</value>
		public string PowerOnLevelStatusMessage
		{
			get
			{
				ThrowIfDisposed();
				return _decoratorPowerOnLevel.StatusMessage;
			}
			set
			{
				ThrowIfDisposed();
				// The check is made against the cached field, not the decorator, so a message
				// equal to the last one set is not sent again even if the decorator's text has
				// changed since.
				if (_powerOnLevelStatusMessage != value)
				{
					_powerOnLevelStatusMessage = value;
					Threading.ExecuteAction(delegate()
					{
						_decoratorPowerOnLevel.StatusMessage = value;
					}, this);
				}
			}
		}
		public int SystemFailureLevel
		{
			get
			{
				ThrowIfDisposed();
				// While the checkbox is ticked, the slider position is ignored and the value from
				// ValueLookup.ltj(33) is returned instead.
				if (chkSystemFailureLevel.Checked)
				{
					return ValueLookup.ltj(33);
				}
				return slSystemFailureLevel.Value;
			}
			set
			{
				ThrowIfDisposed();
				// Setting the special value only ticks the checkbox and returns. The slider and
				// _systemFailureLevel keep their old values, so setting that same old number later
				// skips the slider update but still unticks the box.
				if (value == ValueLookup.ltj(33))
				{
					Threading.ExecuteAction(delegate()
					{
						chkSystemFailureLevel.Checked = true;
					}, this);
					return;
				}
				if (_systemFailureLevel != value)
				{
					_systemFailureLevel = value;
					Threading.ExecuteAction(delegate()
					{
						slSystemFailureLevel.Value = value;
					}, this);
				}
				// This runs even when the value is unchanged, so assigning any ordinary value
				// clears the checkbox.
				Threading.ExecuteAction(delegate()
				{
					chkSystemFailureLevel.Checked = false;
				}, this);
			}
		}
		public int SystemFailureLevelMax
		{
			get
			{
				ThrowIfDisposed();
				return slSystemFailureLevel.Maximum;
			}
			set
			{
				ThrowIfDisposed();
				// The getter reads slSystemFailureLevel.Maximum directly, so it reports the
				// widget's value rather than _systemFailureLevelMax.
				if (_systemFailureLevelMax != value)
				{
					_systemFailureLevelMax = value;
					Threading.ExecuteAction(delegate()
					{
						slSystemFailureLevel.Maximum = value;
					}, this);
				}
			}
		}
		public int SystemFailureLevelMin
		{
			get
			{
				ThrowIfDisposed();
				return slSystemFailureLevel.Minimum;
			}
			set
			{
				ThrowIfDisposed();
				if (_systemFailureLevelMin != value)
				{
					_systemFailureLevelMin = value;
					Threading.ExecuteAction(delegate()
					{
						slSystemFailureLevel.Minimum = value;
					}, this);
				}
			}
		}
		public BorderStatus SystemFailureLevelStatus
		{
			get
			{
				ThrowIfDisposed();
				return slSystemFailureLevel.WidgetStatus;
			}
			set
			{
				ThrowIfDisposed();
				if (_systemFailureLevelStatus != value)
				{
					_systemFailureLevelStatus = value;
					Threading.ExecuteAction(delegate()
					{
						slSystemFailureLevel.WidgetStatus = value;
					}, this);
				}
			}
		}
		public string SystemFailureLevelStatusMessage
		{
			get
			{
				ThrowIfDisposed();
				return _decoratorSystemFailureLevel.StatusMessage;
			}
			set
			{
				ThrowIfDisposed();
				if (_systemFailureLevelStatusMessage != value)
				{
					_systemFailureLevelStatusMessage = value;
					Threading.ExecuteAction(delegate()
					{
						_decoratorSystemFailureLevel.StatusMessage = value;
					}, this);
				}
			}
		}
		/// <summary>
		/// Called when setting maximum level variable.
		/// </summary>
		public int MaxLevel
		{
			get
			{
				ThrowIfDisposed();
				return slMaxLevel.Value;
			}
			set
			{
				ThrowIfDisposed();
				// If slMaxLevel.Value is moved without going through this setter, it can differ
				// from _maxLevel, and then assigning the cached number again sends nothing.
				if (_maxLevel != value)
				{
					_maxLevel = value;
					Threading.ExecuteAction(delegate()
					{
						slMaxLevel.Value = value;
					}, this);
				}
			}
		}
		/// <summary>
		/// Called when setting maximum range of maximum level.
		/// </summary>
		public int MaxLevelMax
		{
			get
			{
				ThrowIfDisposed();
				return slMaxLevel.Maximum;
			}
			set
			{
				ThrowIfDisposed();
				if (_maxLevelMax != value)
				{
					_maxLevelMax = value;
					Threading.ExecuteAction(delegate()
					{
						slMaxLevel.Maximum = value;
					}, this);
				}
			}
		}
		/// <summary>
		/// Called when setting minimum range of the maximum level.
		/// </summary>
		public int MaxLevelMin
		{
			get
			{
				ThrowIfDisposed();
				return slMaxLevel.Minimum;
			}
			set
			{
				ThrowIfDisposed();
				if (_maxLevelMin != value)
				{
					_maxLevelMin = value;
					Threading.ExecuteAction(delegate()
					{
						slMaxLevel.Minimum = value;
					}, this);
				}
			}
		}
		/// <summary>
		/// Called when setting alternate range of the maximum level.
		/// </summary>
		public int MaxLevelMinInner
		{
			get
			{
				ThrowIfDisposed();
				return slMaxLevel.InnerMinValue;
			}
			set
			{
				ThrowIfDisposed();
				// No comparison is made here, so every assignment queues a widget update.
				_maxLevelminInner = value;
				Threading.ExecuteAction(delegate()
				{
					slMaxLevel.InnerMinValue = value;
				}, this);
			}
		}
	}
}
