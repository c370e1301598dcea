using Utility;
using System;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace LordeMex.Features
{
	public partial class ZentevikDali102MCControl : UserControl
	{
		/// <summary>
		/// Gets or sets the widget value
		/// </summary>
		public Byte OperatingMode3
		{
			get
			{
				ThrowIfDisposed();
				// The decimal-to-byte conversion drops any fractional part and throws
				// OverflowException above 255, so OperatingModeMax3 should stay at or below 255.
				return (Byte)nudOperatingMode3.Value;
			}
			set
			{
				ThrowIfDisposed();
				// The comparison is with the last value set through this property, while the
				// getter reads the control, so a user edit makes the two differ.
				if (_operatingMode3 != value)
				{
					_operatingMode3 = value;
					Threading.ExecuteAction(() => {
						// NumericUpDown throws if this lies outside the control's Minimum..Maximum
						// range, so raise OperatingModeMax3 before setting a larger value here.
						nudOperatingMode3.Value = value;
					}, this);
				}
			}
		}

		/// <summary>
		/// Gets or sets the maximum value which can be set
		/// </summary>
		public Decimal OperatingModeMax
		{
			get
			{
				ThrowIfDisposed();
				return nudOperatingMode.Maximum;
			}
			set
			{
				ThrowIfDisposed();
				if (_operatingModeMax != value)
				{
					_operatingModeMax = value;
					Threading.ExecuteAction(() =>
					{
						// NumericUpDown pulls Value down to a lower Maximum, and lowers Minimum to
						// match if the new Maximum falls below it.
						nudOperatingMode.Maximum = value;
					}, this);
				}
			}
		}

		/// <summary>
		/// Gets or sets the maximum value which can be set
		/// </summary>
		public Decimal OperatingModeMax2
		{
			get
			{
				ThrowIfDisposed();
				return nudOperatingMode2.Maximum;
			}
			set
			{
				ThrowIfDisposed();
				if (_operatingModeMax2 != value)
				{
					_operatingModeMax2 = value;
					Threading.ExecuteAction(() =>
					{
						// Lowering this clamps the second control's Value and Minimum, as with
						// OperatingModeMax.
						nudOperatingMode2.Maximum = value;
					}, this);
				}
			}
		}

		/// <summary>
		/// Gets or sets the maximum value which can be set
		/// </summary>
		public Decimal OperatingModeMax3
		{
			get
			{
				ThrowIfDisposed();
				return nudOperatingMode3.Maximum;
			}
			set
			{
				ThrowIfDisposed();
				if (_operatingModeMax3 != value)
				{
					_operatingModeMax3 = value;
					Threading.ExecuteAction(() =>
					{
						// Lowering this clamps OperatingMode3 too, which changes what its getter
						// returns.
						nudOperatingMode3.Maximum = value;
					}, this);
				}
			}
		}


		/// <summary>
		/// Gets or sets the border color which can be set
		/// </summary>
		public BorderStatus OperatingModeStatus
		{
			get
			{
				ThrowIfDisposed();
				return nudOperatingMode.WidgetStatus;
			}
			set
			{
				ThrowIfDisposed();
				if (_operatingModeStatus != value)
				{
					_operatingModeStatus = value;
					Threading.ExecuteAction(() => {
						nudOperatingMode.WidgetStatus = value;
					}, this);
				}
			}
		}

		/// <summary>
		/// Gets or sets the border color which can be set
		/// </summary>
		public BorderStatus OperatingModeStatus2
		{
			get
			{
				ThrowIfDisposed();
				return nudOperatingMode2.WidgetStatus;
			}
			set
			{
				ThrowIfDisposed();
				if (_operatingModeStatus2 != value)
				{
					_operatingModeStatus2 = value;
					Threading.ExecuteAction(() => {
						nudOperatingMode2.WidgetStatus = value;
					}, this);
				}
			}
		}

		/// <summary>
		/// Gets or sets the border color which can be set
		/// </summary>
		public BorderStatus OperatingModeStatus3
		{
			get
			{
				ThrowIfDisposed();
				return nudOperatingMode3.WidgetStatus;
			}
			set
			{
				ThrowIfDisposed();
				if (_operatingModeStatus3 != value)
				{
					_operatingModeStatus3 = value;
					Threading.ExecuteAction(() => {
						nudOperatingMode3.WidgetStatus = value;
					}, this);
				}
			}
		}

		/// <summary>
		/// Gets or sets the status message
		/// </summary>
		public String OperatingModeStatusMessage
		{
			get
			{
				ThrowIfDisposed();
				// Reads the decorator, not the value stored by the setter.
				return _decoratorOperatingMode.StatusMessage;
			}
			set
			{
				ThrowIfDisposed();
				if (_operatingModeStatusMessage != value)
				{
					_operatingModeStatusMessage = value;
					Threading.ExecuteAction(() => {
						_decoratorOperatingMode.StatusMessage = value;
					}, this);
				}
			}
		}

		/// <summary>
		/// Gets or sets the status message
		/// </summary>
		public String OperatingModeStatusMessage2
		{
			get
			{
				ThrowIfDisposed();
				return _decoratorOperatingMode_2.StatusMessage;
			}
			set
			{
				ThrowIfDisposed();
				if (_operatingModeStatusMessage2 != value)
				{
					_operatingModeStatusMessage2 = value;
					Threading.ExecuteAction(() =>
					{
						_decoratorOperatingMode_2.StatusMessage = value;
					}, this);
				}
			}
		}

		/// <summary>
		/// Gets or sets the status message
		/// </summary>
		public String OperatingModeStatusMessage3
		{
			get
			{
				ThrowIfDisposed();
				return _decoratorOperatingMode_3.StatusMessage;
			}
			set
			{
				ThrowIfDisposed();
				if (_operatingModeStatusMessage3 != value)
				{
					_operatingModeStatusMessage3 = value;
					Threading.ExecuteAction(() => {
						_decoratorOperatingMode_3.StatusMessage = value;
					}, this);
				}
			}
		}
	}
}
