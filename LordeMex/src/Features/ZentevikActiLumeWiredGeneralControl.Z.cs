/*
 * Binds three combo boxes, presence sensor sensitivity, night mode hold time and night mode
 * background level, to public properties for their selected value, border status and status
 * message. Every setter, and each integer getter's read of the selection, is passed as a lambda to
 * Threading.ExecuteAction together with this control. Status and message getters read the widget
 * or decorator directly.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
	public partial class ZentevikActiLumeWiredGeneralControl : ZentevikActiLumeParentControl
	{
		/// <summary>
		/// The getter reads the combo box's WidgetStatus directly, while the setter hands the
		/// assignment to Threading.ExecuteAction.
		/// </summary>
		public BorderStatus PresenceSensorSensitivityStatus
		{
			get
			{
				this.ThrowIfDisposed();
				return this.cboPresenceSensorSensitivity.WidgetStatus;
			}
			set
			{
				this.ThrowIfDisposed();
				// Disposal is checked again inside the lambda in case it runs after the control
				// has been disposed.
				Threading.ExecuteAction(() => 
				{
					this.ThrowIfDisposed();
					this.cboPresenceSensorSensitivity.WidgetStatus = value;
				}, this);
			}
		}
		
		public string PresenceSensorSensitivityStatusMessage
		{
			get
			{
				this.ThrowIfDisposed();
				return this._presenceSensorSensitivityDecorator.StatusMessage;
			}
			set
			{
				this.ThrowIfDisposed();
				Threading.ExecuteAction(() => 
				{
					this.ThrowIfDisposed();
					this._presenceSensorSensitivityDecorator.StatusMessage = value;
				}, this);
			}
		}
		
		/// <summary>
		/// The getter returns the Key of the selected pair, so the combo box items are expected to
		/// be KeyValuePair&lt;int, string&gt; entries.
		/// </summary>
		public int NightModeHoldTime
		{
			get
			{
				this.ThrowIfDisposed();
				// This fallback is returned whenever nothing is selected.
				int result = ValueLookup.ltj(2);
				// The result is read only after this call returns, so it holds the selection only
				// if the lambda has already run by then.
				Threading.ExecuteAction(() => 
				{
					// If the selected item is (30, "30") the getter returns 30. Any other item
					// type leaves the fallback in place.
					if (this.cboNightModeHoldTime.SelectedItem is KeyValuePair<int, string> entry)
					{
						result = entry.Key;
					}
				}, this);
				return result;
			}
			set
			{
				this.ThrowIfDisposed();
				Threading.ExecuteAction(() => 
				{
					this.ThrowIfDisposed();
					this.SetComboBoxValue(this.cboNightModeHoldTime, value);
				}, this);
			}
		}
		
		public BorderStatus NightModeHoldTimeStatus
		{
			get
			{
				this.ThrowIfDisposed();
				return this.cboNightModeHoldTime.WidgetStatus;
			}
			set
			{
				this.ThrowIfDisposed();
				Threading.ExecuteAction(() => 
				{
					this.ThrowIfDisposed();
					this.cboNightModeHoldTime.WidgetStatus = value;
				}, this);
			}
		}
		
		public string NightModeHoldTimeStatusMessage
		{
			get
			{
				this.ThrowIfDisposed();
				return this._nightModeHoldTimeDecorator.StatusMessage;
			}
			set
			{
				this.ThrowIfDisposed();
				Threading.ExecuteAction(() => 
				{
					this.ThrowIfDisposed();
					this._nightModeHoldTimeDecorator.StatusMessage = value;
				}, this);
			}
		}
		
		public int NightModeBackgroundLevel
		{
			get
			{
				this.ThrowIfDisposed();
				// Uses the same fallback as NightModeHoldTime when no KeyValuePair<int, string> is
				// selected.
				int result = ValueLookup.ltj(2);
				Threading.ExecuteAction(() => 
				{
					if (this.cboNightModeBackgroundLevel.SelectedItem is KeyValuePair<int, string> entry)
					{
						result = entry.Key;
					}
				}, this);
				return result;
			}
			set
			{
				this.ThrowIfDisposed();
				Threading.ExecuteAction(() => 
				{
					this.ThrowIfDisposed();
					this.SetComboBoxValue(this.cboNightModeBackgroundLevel, value);
				}, this);
			}
		}
		
		public BorderStatus NightModeBackgroundLevelStatus
		{
			get
			{
				this.ThrowIfDisposed();
				return this.cboNightModeBackgroundLevel.WidgetStatus;
			}
			set
			{
				this.ThrowIfDisposed();
				Threading.ExecuteAction(() => 
				{
					this.ThrowIfDisposed();
					this.cboNightModeBackgroundLevel.WidgetStatus = value;
				}, this);
			}
		}
		
		/// <summary>
		/// The message is held by a separate decorator object, not by the combo box itself.
		/// </summary>
		public string NightModeBackgroundLevelStatusMessage
		{
			get
			{
				this.ThrowIfDisposed();
				return this._nightModeBackgroundLevelDecorator.StatusMessage;
			}
			set
			{
				this.ThrowIfDisposed();
				Threading.ExecuteAction(() => 
				{
					this.ThrowIfDisposed();
					this._nightModeBackgroundLevelDecorator.StatusMessage = value;
				}, this);
			}
		}
	}
}
