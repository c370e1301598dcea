using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikFttOsDh : UserControl
    {
		/// <summary>
		/// Gets or sets the background light level inner maximum.
		/// </summary>
		/// <value>The background light level inner maximum.</value>
		public int BackGroundLightLevelInnerMax
		{
			get
			{
				// Checked on the calling thread, so a disposed panel fails before anything is
				// queued for the interface thread. The read itself is not marshalled.
				EnsureNotDisposed();
				return slrBackgroundLightLevel.InnerMaxValue;
			}
			set
			{
				EnsureNotDisposed();
				// Value and limit setters wrap the slider change between two calls to
				// SetBackgroundLightLevelUpdating: first with GetValue(2) != 0, then with
				// GetValue(0) != 0. Keep this order so the change happens between them.
				SetBackgroundLightLevelUpdating(ValueLookup.GetValue(2) != 0);
				Threading.ExecuteAction(() => SetSliderProperty(slrBackgroundLightLevel, o => o.InnerMaxValue = value), this);
				SetBackgroundLightLevelUpdating(ValueLookup.GetValue(0) != 0);
			}
		}

		/// <summary>
		/// Gets or sets the background light level status.
		/// </summary>
		/// <value>The background light level status.</value>
		public BorderStatus BackgroundLightLevelStatus
		{
			get
			{
				EnsureNotDisposed();
				return slrBackgroundLightLevel.WidgetStatus;
			}
			set
			{
				EnsureNotDisposed();
				// Status and message setters set no updating flag, unlike the value and limit
				// setters.
				Threading.ExecuteAction(() => SetSliderProperty(slrBackgroundLightLevel, o => o.WidgetStatus = value), this);
			}
		}

		/// <summary>
		/// Gets or sets the background light level status message.
		/// </summary>
		/// <value>The background light level status message.</value>
		public string BackgroundLightLevelStatusMessage
		{
			get
			{
				EnsureNotDisposed();
				return _backgroundLightLevelStatusDecorator.StatusMessage;
			}
			set
			{
				EnsureNotDisposed();
				// The message is held by the status decorator, not the slider, so it goes through
				// SetLabelValue.
				Threading.ExecuteAction(() => SetLabelValue(_backgroundLightLevelStatusDecorator, o => o.StatusMessage = value), this);
			}
		}

		/// <summary>
		/// Gets or sets the hold time multiply factor.
		/// </summary>
		/// <value>The hold time multiply factor.</value>
		public double HoldTimeMultiplyFactor
		{
			get
			{
				EnsureNotDisposed();
				return slrHoldTime.MultiplyFactorDecimal;
			}
			set
			{
				EnsureNotDisposed();
				// This uses the same ordered pair of SetHoldTimeUpdating calls around the change
				// as the other hold time value and limit setters.
				SetHoldTimeUpdating(ValueLookup.GetValue(2) != 0);
				Threading.ExecuteAction(() => SetSliderProperty(slrHoldTime, o => o.MultiplyFactorDecimal = value), this);
				SetHoldTimeUpdating(ValueLookup.GetValue(0) != 0);
			}
		}

		/// <summary>
		/// Gets or sets the hold time.
		/// </summary>
		/// <value>The hold time.</value>
		public int HoldTime
		{
			get
			{
				EnsureNotDisposed();
				return slrHoldTime.Value;
			}
			set
			{
				EnsureNotDisposed();
				SetHoldTimeUpdating(ValueLookup.GetValue(2) != 0);
				Threading.ExecuteAction(() => SetSliderProperty(slrHoldTime, o => o.Value = value), this);
				SetHoldTimeUpdating(ValueLookup.GetValue(0) != 0);
			}
		}

		/// <summary>
		/// Gets or sets the hold time minimum.
		/// </summary>
		/// <value>The hold time minimum.</value>
		public int HoldTimeMin
		{
			get
			{
				EnsureNotDisposed();
				return slrHoldTime.Minimum;
			}
			set
			{
				EnsureNotDisposed();
				SetHoldTimeUpdating(ValueLookup.GetValue(2) != 0);
				// Minimum and Maximum are each set in their own setter, so the caller decides in
				// which order the two limits change.
				Threading.ExecuteAction(() => SetSliderProperty(slrHoldTime, o => o.Minimum = value), this);
				SetHoldTimeUpdating(ValueLookup.GetValue(0) != 0);
			}
		}

		/// <summary>
		/// Gets or sets the hold time maximum.
		/// </summary>
		/// <value>The hold time maximum.</value>
		public int HoldTimeMax
		{
			get
			{
				EnsureNotDisposed();
				return slrHoldTime.Maximum;
			}
			set
			{
				EnsureNotDisposed();
				SetHoldTimeUpdating(ValueLookup.GetValue(2) != 0);
				Threading.ExecuteAction(() => SetSliderProperty(slrHoldTime, o => o.Maximum = value), this);
				SetHoldTimeUpdating(ValueLookup.GetValue(0) != 0);
			}
		}

		/// <summary>
		/// Gets or sets the hold time status.
		/// </summary>
		/// <value>The hold time status.</value>
		public BorderStatus HoldTimeStatus
		{
			get
			{
				EnsureNotDisposed();
				return slrHoldTime.WidgetStatus;
			}
			set
			{
				EnsureNotDisposed();
				Threading.ExecuteAction(() => SetSliderProperty(slrHoldTime, o => o.WidgetStatus = value), this);
			}
		}

		/// <summary>
		/// Gets or sets the hold time status message.
		/// </summary>
		/// <value>The hold time status message.</value>
		public string HoldTimeStatusMessage
		{
			get
			{
				EnsureNotDisposed();
				return _holdTimeStatusDecorator.StatusMessage;
			}
			set
			{
				EnsureNotDisposed();
				Threading.ExecuteAction(() => SetLabelValue(_holdTimeStatusDecorator, o => o.StatusMessage = value), this);
			}
		}

		/// <summary>
		/// Gets or sets the prolong time.
		/// </summary>
		/// <value>The prolong time.</value>
		public int ProlongTime
		{
			get
			{
				EnsureNotDisposed();
				return slrProlongTime.Value;
			}
			set
			{
				EnsureNotDisposed();
				// This uses the same ordered pair of updating calls as the hold time setters, here
				// through SetProlongTimeUpdating.
				SetProlongTimeUpdating(ValueLookup.GetValue(2) != 0);
				Threading.ExecuteAction(() => SetSliderProperty(slrProlongTime, o => o.Value = value), this);
				SetProlongTimeUpdating(ValueLookup.GetValue(0) != 0);
			}
		}
    }
}
