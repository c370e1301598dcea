/*
 * Keeps a single MinDimLevel1To10VFastFadeType object in step with a user control built from
 * sliders, combo boxes and check boxes for minimum dim level, maximum current, fade times,
 * dim-to-off and fast fade. Each widget's change handler writes the new value into that object,
 * and the slider, combo and minimum-level handlers also pass the change on through notifyChange.
 * Write-only properties let the owner set check boxes, enable or disable groups of widgets and
 * show status borders and messages on each field. The values object is created in the constructor
 * and is never replaced.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Zentevik.CDWToolKit;
using Zentevik.CDWToolKit.Widgets;

namespace LordeMex.Features
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ZentevikMinDimLevel1To10VFastFadeControl : UserControl
    {
        #region Class variables

        String _path;
        byte _dimToOffLevel;
        byte _maxCurrentLevel;
        Dictionary<byte, string> availableCurves;
        Dictionary<byte, string> availableFadeTime;

        #endregion

        #region Class properties

	// minimum dim level and maximum current
	MinDimLevel1To10VFastFadeType _MinDimLevel1To10VFastFadeValues;
	/// <summary>
	/// Returns the same instance every time, so a reference held by a caller keeps reflecting later
	/// widget edits.
	/// </summary>
	public MinDimLevel1To10VFastFadeType MinDimLevel1To10VFast_Values
	{
		get { return _MinDimLevel1To10VFastFadeValues; }
	}

	public Boolean EnablingAllowed
	{
		// The chained assignment sets enabledCheckBox.Enabled first and then the control's own
		// Enabled to the same value.
		set { this.Enabled = enabledCheckBox.Enabled = value; }
	}

	public Boolean IsEnabled
	{
		get { return enabledCheckBox.Checked; }
		set	{ enabledCheckBox.Checked = value; }
	}

	public Boolean DimToOffSelected
	{
		set { enabledDimToOffCheckBox.Checked = value; }
	}

	public Boolean ForceDimToOff05Sec
	{
		set 
		{
			// Assigning false changes nothing; only true forces the 5 second box on and the 10
			// second box off.
			if (value)
			{
				// Force Dim to Off 05 sec
				enabled05DimToOffCheckBox.Checked = true;
				enabled10DimToOffCheckBox.Checked = false;
			}
		}
	}

	public Boolean ForceDimToOff10Sec
	{
		set 
		{
			// Mirror of ForceDimToOff05Sec: true selects 10 seconds and clears 5 seconds, false
			// leaves both as they are.
			if (value)
			{
				// Force Dim to Off 10 sec
				enabled05DimToOffCheckBox.Checked = false;
				enabled10DimToOffCheckBox.Checked = true;
			}
		}
	}

	public Boolean FastFadeSelected
	{
		set { enabledFastFadeCheckBox.Checked = value; }
	}

	public Boolean ConfiguringAllowed
	{
		set
		{
			slLightLevel.EditingAllowed = value;
			enabledFastFadeCheckBox.Enabled = value;
			enabledDimToOffCheckBox.Enabled = value;
			
			// The sub-options follow the dim-to-off box as it is checked at the moment of this
			// call. For example, value true with the box unchecked gives false, so the slider and
			// the two top boxes become editable while the 05/10 boxes and the three combo boxes
			// stay disabled. Later checking of the box does not re-run this logic.
			value = value && enabledDimToOffCheckBox.Checked;

			enabled05DimToOffCheckBox.Enabled = value;
			enabled10DimToOffCheckBox.Enabled = value;

			cboCurveSelection.Enabled = value;
			cboFadeOnTime.Enabled = value;
			cboFadeOffTime.Enabled = value;
		}
	}

	public Boolean ShowEnabled
	{
		set { enabledCheckBox.Visible = value; }
	}

	public BorderStatus MinDimStatus 
	{
		set {  slLightLevel.WidgetStatus = value;}
	}

	public BorderStatus MaxCurrentDimStatus 
	{
		set {  slCurrentLevel2.WidgetStatus = value;}
	}

	public String MinDimStatusText 
	{
		set {  _valueStatusDecorator.StatusMessage = value;}
	}

	public String MaxCurrentDimStatusText 
	{
		set {  _valueStatusDecorator2.StatusMessage = value;}
	}

	public BorderStatus CurveSelectionStatus 
	{
		set {  cboCurveSelection.WidgetStatus = value;}
	}

	public BorderStatus FadeOnTimeStatus 
	{
		set {  cboFadeOnTime.WidgetStatus = value;}
	}

	public BorderStatus FadeOffTimeStatus 
	{
		set {  cboFadeOffTime.WidgetStatus = value;}
	}

	public String CurveSelectionStatusText 
	{
		set {  _curveSelectionValueStatusDecorator.StatusMessage = value;}
	}

	public String FadeOnTimeStatusText 
	{
		set {  _fadeOnTimeValueStatusDecorator.StatusMessage = value;}
	}

	public String FadeOffTimeStatusText 
	{
		set {  _fadeOffTimeValueStatusDecorator.StatusMessage = value;}
	}

	public Boolean MinCurrentLevel
	{
		set { chkMinCurrentLevel.Checked = value; }
		get { return chkMinCurrentLevel.Checked; }
	}

	public Boolean MinDimLevel
	{
		set { chkMinDimLevel.Checked = value; }
		get { return chkMinDimLevel.Checked; }
	}

	#endregion

        #region Constructor/Destructor

        public ZentevikMinDimLevel1To10VFastFadeControl()
        {
            // The values object exists before InitializeComponent runs, so any handler raised
            // while the widgets are set up has somewhere to write.
            _MinDimLevel1To10VFastFadeValues = new MinDimLevel1To10VFastFadeType();

            InitializeComponent();
        }

        #endregion

        #region Events

        private void slMinDimLevel_ValueChanged(Object sender, EventArgs e)
        {
            // Convert.ToByte throws OverflowException if the slider value falls outside 0 to 255.
            _MinDimLevel1To10VFastFadeValues.MinDimLevel = Convert.ToByte(((ZentevikIntSliderControl)sender).Value);
            notifyChange(sender, e);
        }
        
        private void slMinCurrentLevel_ValueChanged(Object sender, EventArgs e)
        {
            _MinDimLevel1To10VFastFadeValues.MaxCurrentLevel = Convert.ToByte(((ZentevikIntSliderControl)sender).Value);
            notifyChange(sender, e);
        }

        private void slFadeTime_ValueChanged(Object sender, EventArgs e)
        {
            // Convert.ToByte on a null SelectedItem yields 0. A string item is parsed as a number,
            // and non-numeric text throws FormatException.
            _MinDimLevel1To10VFastFadeValues.FadeOnTime = Convert.ToByte(((ComboBox)sender).SelectedItem);
            notifyChange(sender, e);
        }

        private void slFadeOffTime_ValueChanged(Object sender, EventArgs e)
        {
            _MinDimLevel1To10VFastFadeValues.FadeOffTime = Convert.ToByte(((ComboBox)sender).SelectedItem);
            notifyChange(sender, e);
        }

        private void enabledCheckBox_CheckedChanged(Object sender, EventArgs e)
        {
            // Only direct children are toggled. Unchecking the box disables every one of them, and
            // widgets nested deeper follow their parent's Enabled state.
            foreach (Control cItem in this.Controls)
            {
                cItem.Enabled = enabledCheckBox.Checked;
            }
        }

        private void enabledDimToOffCheckBox_CheckedChanged(Object sender, EventArgs e)
        {
            // These dim-to-off and fast-fade handlers only update the values object and do not
            // call notifyChange, unlike the slider, combo and min-level handlers.
            _MinDimLevel1To10VFastFadeValues.DimToOffSelected = enabledDimToOffCheckBox.Checked;
        }

        private void enabled05DimToOffCheckBox_CheckedChanged(Object sender, EventArgs e)
        {
            _MinDimLevel1To10VFastFadeValues.DimToOff05Sec = enabled05DimToOffCheckBox.Checked;
        }

        private void enabled10DimToOffCheckBox_CheckedChanged(Object sender, EventArgs e)
        {
            _MinDimLevel1To10VFastFadeValues.DimToOff10Sec = enabled10DimToOffCheckBox.Checked;
        }

        private void enabledFastFadeCheckBox_CheckedChanged(Object sender, EventArgs e)
        {
            _MinDimLevel1To10VFastFadeValues.FastFadeSelected = enabledFastFadeCheckBox.Checked;
        }

        private void chkMinCurrentLevel_CheckedChanged(object sender, EventArgs e)
        {
            // Reads the state from the sender, which is the box wired to this handler, then stores
            // it and notifies.
            _MinDimLevel1To10VFastFadeValues.MinCurrentLevel = ((CheckBox)sender).Checked;
            notifyChange(sender, e);
        }

        private void chkMinDimLevel_CheckedChanged(object sender, EventArgs e)
        {
            _MinDimLevel1To10VFastFadeValues.MinDimLevel = ((CheckBox)sender).Checked;
            notifyChange(sender, e);
        }
        #endregion		
    }
}
