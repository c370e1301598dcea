using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LordeMex.Features
{
	/// <summary>
	/// Minimum dimming to 1% and fade on time to 10ms user control class.
	/// </summary>
	[ComVisible(false)]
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
				CheckDisposed();
				return _dimCurrentLevel;
			}
			set
			{
				CheckDisposed();
				// Stored before the refresh is queued, so UpdateControls reads the new value
				// rather than the old one.
				_dimCurrentLevel = value;
				// Every option setter refreshes the whole panel, even when the value is unchanged.
				Utility.Threading.ExecuteAction(UpdateControls, this);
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
				CheckDisposed();
				return _hasDimToOff;
			}
			set
			{
				CheckDisposed();
				// Same order as above: field first, then refresh, so the redraw sees this value.
				_hasDimToOff = value;
				Utility.Threading.ExecuteAction(UpdateControls, this);
			}
		}

		/// <summary>
		/// Gets or sets the HasDimCurrentLevel
		/// </summary>
		public int HasDimCurrentLevel
		{
			get
			{
				CheckDisposed();
				return _hasDimCurrentLevel;
			}
			set
			{
				CheckDisposed();
				// Same order as above: field first, then refresh, so the redraw sees this value.
				_hasDimCurrentLevel = value;
				Utility.Threading.ExecuteAction(UpdateControls, this);
			}
		}

		/// <summary>
		/// Gets or sets the EMBiasLiteEnableSliderDC configuration value.
		/// </summary>
		public int EnableSliderDC
		{
			get
			{
				CheckDisposed();
				return _enableSliderDC;
			}
			set
			{
				CheckDisposed();
				// Same order as above: field first, then refresh, so the redraw sees this value.
				_enableSliderDC = value;
				Utility.Threading.ExecuteAction(UpdateControls, this);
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
				CheckDisposed();
				// The status lives on the slider itself, with no separate field, so the getter
				// returns whatever the widget currently shows.
				return slLightLevel.WidgetStatus;
			}
			set
			{
				CheckDisposed();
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
				CheckDisposed();
				// The message is held by the decorator, not by slLightLevel, so status and message
				// are set separately.
				return _valueStatusDecorator.StatusMessage;
			}
			set
			{
				CheckDisposed();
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
				CheckDisposed();
				// Current-level status uses slCurrentLevel2, paired with _valueStatusDecorator2
				// for its message.
				return slCurrentLevel2.WidgetStatus;
			}
			set
			{
				CheckDisposed();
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
				CheckDisposed();
				return _valueStatusDecorator2.StatusMessage;
			}
			set
			{
				CheckDisposed();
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
				CheckDisposed();
				return cboCurveSelection.WidgetStatus;
			}
			set
			{
				CheckDisposed();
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
				CheckDisposed();
				return _curveSelectionValueStatusDecorator.StatusMessage;
			}
			set
			{
				CheckDisposed();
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
				CheckDisposed();
				return cboFadeOnTime.WidgetStatus;
			}
			set
			{
				CheckDisposed();
				Utility.Threading.ExecuteAction(() =>
				{
					cboFadeOnTime.WidgetStatus = value;
				}, this);
			}
		}

		#endregion
	}
}
