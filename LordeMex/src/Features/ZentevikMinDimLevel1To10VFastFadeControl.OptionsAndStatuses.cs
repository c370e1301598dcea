using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LordeMex.Features
{
	/// <summary>
	/// Minimum dimming to 1% and fade on time to 10ms user control class.
	/// </summary>
	public partial class ZentevikMinDimLevel1To10VFastFadeControl : UserControl
	{
		#region Public Properties

		/// <summary>
		/// Gets or sets the HasDimCurrentLevel configuration, which determines whether 
		/// the current level can be dimmed or not
		/// </summary>
		public bool HasDimCurrenntLevel
		{
			get
			{
				ThrowIfObjectDisposed();
				return _dimCurrentLevel;
			}
			set
			{
				ThrowIfObjectDisposed();
				// Stored before the refresh is queued, so UpdateEnabledStates reads the new value
				// rather than the old one.
				_dimCurrentLevel = value;
				// Every option setter refreshes the whole panel, even when the value is unchanged.
				Utility.Threading.ExecuteAction(UpdateEnabledStates, this);
			}
		}

		/// <summary>
		/// Gets or sets the HasDimToOffConfiguration, which determines whether 
		/// it is possible to dim the light up to off
		/// </summary>
		public bool HasDimToOff
		{
			get
			{
				ThrowIfObjectDisposed();
				return _hasDimToOff;
			}
			set
			{
				ThrowIfObjectDisposed();
				// Same order as above: field first, then refresh, so the redraw sees this value.
				_hasDimToOff = value;
				Utility.Threading.ExecuteAction(UpdateEnabledStates, this);
			}
		}

		/// <summary>
		/// Gets or sets the HasDimCurrentLevel
		/// </summary>
		public int HasDimCurrentLevel
		{
			get
			{
				ThrowIfObjectDisposed();
				return _hasDimCurrentLevel;
			}
			set
			{
				ThrowIfObjectDisposed();
				// Same order as above: field first, then refresh, so the redraw sees this value.
				_hasDimCurrentLevel = value;
				Utility.Threading.ExecuteAction(UpdateEnabledStates, this);
			}
		}

		/// <summary>
		/// Gets or sets the EMBiasLiteEnableSliderDC configuration value.
		/// </summary>
		public int EnableSliderDC
		{
			get
			{
				ThrowIfObjectDisposed();
				return _enableSliderDC;
			}
			set
			{
				ThrowIfObjectDisposed();
				// Same order as above: field first, then refresh, so the redraw sees this value.
				_enableSliderDC = value;
				Utility.Threading.ExecuteAction(UpdateEnabledStates, this);
			}
		}

		#endregion

		#region Public Get/Set

		/// <summary>
		/// Easy way for a consumer to set the status
		/// </summary>
		public BorderStatus ValueStatus
		{
			get
			{
				ThrowIfObjectDisposed();
				// The status lives on the slider itself, with no separate field, so the getter
				// returns whatever the widget currently shows.
				return slLightLevel.WidgetStatus;
			}
			set
			{
				ThrowIfObjectDisposed();
				// Only the write goes through ExecuteAction; the getter reads the widget directly.
				Utility.Threading.ExecuteAction(() =>
				{
					slLightLevel.WidgetStatus = value;
				}, this);
			}
		}

		/// <summary>
		/// Easy way for a consumer to set the status message
		/// </summary>
		public string ValueStatusMessage
		{
			get
			{
				ThrowIfObjectDisposed();
				// The message is held by the decorator, not by slLightLevel, so status and message
				// are set separately.
				return _valueStatusDecorator.StatusMessage;
			}
			set
			{
				ThrowIfObjectDisposed();
				Utility.Threading.ExecuteAction(() =>
				{
					_valueStatusDecorator.StatusMessage = value;
				}, this);
			}
		}

		/// <summary>
		/// Gets or sets the CurrentValueStatus associated with the status of the current level
		/// </summary>
		public BorderStatus CurrentValueStatus
		{
			get
			{
				ThrowIfObjectDisposed();
				// Current-level status uses slCurrentLevel2, paired with _valueStatusDecorator2
				// for its message.
				return slCurrentLevel2.WidgetStatus;
			}
			set
			{
				ThrowIfObjectDisposed();
				Utility.Threading.ExecuteAction(() =>
				{
					slCurrentLevel2.WidgetStatus = value;
				}, this);
			}
		}

		/// <summary>
		/// Gets or sets the CurrentValueStatusMessage associated with the status of the current level
		/// </summary>
		public string CurrentValueStatusMessage
		{
			get
			{
				ThrowIfObjectDisposed();
				return _valueStatusDecorator2.StatusMessage;
			}
			set
			{
				ThrowIfObjectDisposed();
				Utility.Threading.ExecuteAction(() =>
				{
					_valueStatusDecorator2.StatusMessage = value;
				}, this);
			}
		}

		/// <summary>
		/// Gets or sets the CurveSelectionValueStatus associated with the status of the curve selection
		/// </summary>
		public BorderStatus CurveSelectionValueStatus
		{
			get
			{
				ThrowIfObjectDisposed();
				return cboCurveSelection.WidgetStatus;
			}
			set
			{
				ThrowIfObjectDisposed();
				Utility.Threading.ExecuteAction(() =>
				{
					cboCurveSelection.WidgetStatus = value;
				}, this);
			}
		}

		/// <summary>
		/// Gets or sets the CurveSelectionValueStatusMessage associated with the status of the curve selection
		/// </summary>
		public string CurveSelectionValueStatusMessage
		{
			get
			{
				ThrowIfObjectDisposed();
				return _curveSelectionValueStatusDecorator.StatusMessage;
			}
			set
			{
				ThrowIfObjectDisposed();
				Utility.Threading.ExecuteAction(() =>
				{
					_curveSelectionValueStatusDecorator.StatusMessage = value;
				}, this);
			}
		}

		/// <summary>
		/// Easy way for a consumer to set the fade on time status
		/// </summary>
		public BorderStatus FadeOnTimeValueStatus
		{
			get
			{
				ThrowIfObjectDisposed();
				return cboFadeOnTime.WidgetStatus;
			}
			set
			{
				ThrowIfObjectDisposed();
				Utility.Threading.ExecuteAction(() =>
				{
					cboFadeOnTime.WidgetStatus = value;
				}, this);
			}
		}

		#endregion
	}
}
