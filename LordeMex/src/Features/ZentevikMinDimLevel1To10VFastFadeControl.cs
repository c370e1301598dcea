/*
 * Declares the fields of a partial Windows Forms UserControl: its child controls (a slider pair,
 * check boxes, combo boxes, labels, a group box and two table layouts), byte constants, five
 * readonly status decorators, option flags and five public events.
 */
using System;
using System.Windows.Forms;

namespace LordeMex.Features
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public partial class ZentevikMinDimLevel1To10VFastFadeControl : UserControl
	{
		/// <summary>
		/// No field here has an initializer, so every child control reference is null until
		/// assigned.
		/// </summary>
		private ZentevikSlider slLightLevel;
		private TableLayoutPanel tableLayoutPanel1;
		private ZentevikCheckBox enabledCheckBox;
		private ZentevikLabel lblCurveSelection;
		private ZentevikLabel lblMinimumDimLevel;
		private ZentevikGroupBox grbDimToOff;
		private TableLayoutPanel tlpDimToOff;
		private ZentevikLabel lblFadeOffTimeUnit;
		private ZentevikCheckBox enabledDimToOffCheckBox;
		private ZentevikCheckBox enabled05DimToOffCheckBox;
		private ZentevikCheckBox enabled10DimToOffCheckBox;
		private ZentevikCheckBox enabledFastFadeCheckBox;
		private ZentevikLabel lblFadeOnTimeUnit;
		private ZentevikLabel lblFadeOnTime;
		private ZentevikComboBox cboFadeOffTime;
		private ZentevikLabel lblFadeOffTime;
		private ZentevikComboBox cboFadeOnTime;
		private ZentevikLabel zentevikNote;
		private ZentevikComboBox cboCurveSelection;
		private ZentevikLabel lblMinCurrentLevel;
		private ZentevikLabel lblEnabled;
		private ZentevikSlider slCurrentLevel2;
		private ZentevikCheckBox chkMinDimLevel;
		private ZentevikCheckBox chkMinCurrentLevel;
		/// <summary>
		/// The byte type keeps each constant within 0 to 255; byte converts implicitly to int where
		/// wider values are needed.
		/// </summary>
		private const byte DEFAULT_ROW_HEIGHT = 35;
		private const byte ONE_TO_NINE_VOLT_LINEAR_INDEX = 2;
		private const byte ONE_TO_NINE_REVERSED_LINEAR_INDEX = 4;
		private const byte ZERO_TO_FIVE_REVERSED_LINEAR_INDEX = 5;
		private const byte HIDE_ROW = 0;
		/// <summary>
		/// Being readonly, each decorator can be set only in an initializer or constructor and then
		/// stays the same instance for the control's lifetime.
		/// </summary>
		private readonly ZentevikStatusDecorator _valueStatusDecorator;
		private readonly ZentevikStatusDecorator _valueStatusDecorator2;
		private readonly ZentevikStatusDecorator _curveSelectionValueStatusDecorator;
		private readonly ZentevikStatusDecorator _fadeOnTimeValueStatusDecorator;
		private readonly ZentevikStatusDecorator _fadeOffTimeValueStatusDecorator;
		/// <summary>
		/// Unassigned bool fields start as false.
		/// </summary>
		private bool _canEnableDisable;
		private bool _curveSelection;
		private bool _fireEvents;
		private bool _dimCurrentLevel;
		private bool _hasDimToOff;
		private bool _hasFastFade;
		private bool _hasDimOffThreshold;
		private bool _hasFadeOnFadeOff;
		/// <summary>
		/// These two are int, unlike the neighbouring bool flags, and start at 0.
		/// </summary>
		private int _hasDimCurrentLevel;
		private int _enableSliderDC;
		private bool _enablingAllowed;
		private bool _configuringAllowed;
		/// <summary>
		/// An event with no handlers attached is null, so raising it needs a null check.
		/// </summary>
		public event EventHandler<EventArgs> ValueChanged;
		public event EventHandler<EventArgs> EnabledChanged;
		/// <summary>
		/// Plain EventHandler has the same (object, EventArgs) signature as
		/// EventHandler&lt;EventArgs&gt; above.
		/// </summary>
		public event EventHandler EnabledDimToOffChanged;
		public event EventHandler EnableMinDimCurrenntLevel;
		public event EventHandler DisableMinDimCurrenntLevel;
	}
}
