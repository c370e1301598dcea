/*
 * Event handlers for a user control that edits numeric, checkbox and slider settings, passing each
 * edit on to the control's events. Slider moves first rebuild every slider's unit label and then
 * raise a change event for that slider's group. Checkbox and numeric edits become
 * PropertyEventArgs that carry the sender's Name. Two numeric boxes are clamped before their
 * events fire. All property-change events stay silent while _holdEvents is set.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Forms;
using Utility;
namespace LordeMex.Features
{
  public partial class ZentevikDali102Control : UserControl
  {
    /// <summary>
    /// Nothing is raised while _holdEvents is true. The handler is copied to a local first, so an
    /// unsubscribe between the null check and the call cannot leave a null delegate.
    /// </summary>
    private void OnNumericPropertyChanged(PropertyEventArgs value)
    {
      if( _holdEvents )
        return;
      var handler = NumericPropertyChanged;
      if( handler == null )
        return;
      handler( this, value );
    }

    /// <summary>
    /// Follows the same rules as OnNumericPropertyChanged: it is suppressed by _holdEvents and the
    /// delegate is copied before it is called.
    /// </summary>
    private void OnCheckBoxPropertyChanged(PropertyEventArgs value)
    {
      if( _holdEvents )
        return;
      var handler = CheckBoxPropertyChanged;
      if( handler == null )
        return;
      handler( this, value );
    }

    /// <summary>
    /// The units are refreshed before the group event is raised, so listeners see labels that are
    /// already current.
    /// </summary>
    private void OnMaxLevelSliderChanged(object sender, EventArgs e)
    {
      RefreshSliderUnits( );
      RaiseGroup14Changed( );
    }

    private void OnMinLevelSliderChanged(object sender, EventArgs e)
    {
      RefreshSliderUnits( );
      RaiseGroup15Changed( );
    }
    
    
    private void OnPowerOnLevelSliderChanged(object sender, EventArgs e)
    {
      RefreshSliderUnits( );
      RaiseGroup12Changed( );
    }

    private void OnSystemFailureLevelSliderChanged(object sender, EventArgs e)
    {
      RefreshSliderUnits( );
      RaiseGroup13Changed( );
    }

    private void OnPowerOnLevelStateChanged(object sender, EventArgs e)
    {
      RaiseConfiguringAllowedChanged( );
    }

    private void OnMaxLevelStateChanged(object sender, EventArgs e)
    {
      RaiseFadeRateChanged( );
    }

    private void OnMinLevelStateChanged(object sender, EventArgs e)
    {
      RaiseFadeTimeChanged( );
    }

    private void OnShortAddressStateChanged(object sender, EventArgs e)
    {
      RaiseExtendedFadeTimeBaseChanged( );
    }
    
    /// <summary>
    /// The checks run one after another on the updated value, so a value written by one check is
    /// tested again by the later ones. Two exact values are swapped for others, and any value
    /// strictly between ltj(157) and ltj(33) drops to ltj(157). RaiseSceneChanged is raised every
    /// time, even when nothing changed.
    /// </summary>
    private void ValidateShortAddress(object sender, EventArgs e)
    {
      if( nudShortAddress.Value == ValueLookup.ltj( 7 ) )
      {
        nudShortAddress.Value = ValueLookup.ltj( 33 );
      }

      if( nudShortAddress.Value == ValueLookup.ltj( 44 ) )
      {
        nudShortAddress.Value = ValueLookup.ltj( 157 );
      }

      if( nudShortAddress.Value > ValueLookup.ltj( 157 ) && nudShortAddress.Value < ValueLookup.ltj( 33 ) )
      {
        nudShortAddress.Value = ValueLookup.ltj( 157 );
      }
      RaiseSceneChanged( );
    }

    /// <summary>
    /// A value of 1 jumps to ltj(137), and ltj(169) becomes 0. Any value above 0 and below ltj(137)
    /// is then forced to 0. Because the first rewrite lands exactly on ltj(137), the later range
    /// test does not reset it.
    /// </summary>
    private void ValidateOperatingMode(object sender, EventArgs e)
    {
      if( nudOperatingMode.Value == 0x01 )
      {
        nudOperatingMode.Value = ValueLookup.ltj( 137 );
      }

      if( nudOperatingMode.Value == ValueLookup.ltj( 169 ) )
      {
        nudOperatingMode.Value = 0x00;
      }

      if( nudOperatingMode.Value > 0x00 && nudOperatingMode.Value < ValueLookup.ltj( 137 ) )
      {
        nudOperatingMode.Value = 0x00;
      }
      RaiseExtendedFadeTimeMultiplierChanged( );
    }

    private void OnNumericValueChanged(object sender, EventArgs e)
    {
      // Senders of any other type are ignored, and no event is raised for them.
      var s = sender as ZentevikNumericUpDown;
      if( s == null )
        return;
      OnNumericPropertyChanged( new PropertyEventArgs( s.Name ));
    }

    private void OnCheckBoxCheckedChanged(object sender, EventArgs e)
    {
      var s = sender as ZentevikCheckBox;
      if( s == null )
        return;
      OnCheckBoxPropertyChanged( new PropertyEventArgs( s.Name ));
    }

    private void OnSystemFailureCheckedChanged(object sender, EventArgs e)
    {
      // When checked, the slider is disabled and pinned to SystemFailureLevelMax. When unchecked,
      // it is enabled and set one step lower, to SystemFailureLevelMax - 1.
      slSystemFailureLevel.Enabled = chkSystemFailureLevel.Checked == false;
      slSystemFailureLevel.Value = chkSystemFailureLevel.Checked == true ? SystemFailureLevelMax : SystemFailureLevelMax - 1;
      RaiseGroup13Changed( );
    }

    private void OnPowerOnCheckedChanged(object sender, EventArgs e)
    {
      // Same pattern as the system-failure checkbox, using PowerOnLevelMax.
      slPowerOnLevel.Enabled = chkPowerOnLevel.Checked == false;
      slPowerOnLevel.Value = chkPowerOnLevel.Checked == true ? PowerOnLevelMax : PowerOnLevelMax - 1;
      RaiseGroup12Changed( );
    }

    private void OnOperatingModeValidating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // The direct cast throws for any sender that is not a ZentevikNumericUpDown.
      var n = (ZentevikNumericUpDown)sender;
      // A blank box is refilled from Value using invariant-culture text, so the field never stays
      // empty after validation.
      if( string.IsNullOrEmpty( n.Text ) )
        n.Text = n.Value.ToString( CultureInfo.InvariantCulture );
    }

    /// <summary>
    /// The OFF test reads each slider's Value, but the label numbers come from the _powerOnLevel,
    /// _systemFailureLevel, _maxLevel and _minLevel fields. Those fields must therefore be current
    /// before this method runs.
    /// </summary>
    private void RefreshSliderUnits()
    {
      slPowerOnLevel.Unit = slPowerOnLevel.Value == ValueLookup.ltj( 33 ) ? "OFF" : StringLookup.ltg( 1975 ) + Dali.ArcPowerToLightLevel( _powerOnLevel ) + "(" + Dali.ArcPowerToLinearPercentage( _powerOnLevel ) + "%)";
      slSystemFailureLevel.Unit = slSystemFailureLevel.Value == ValueLookup.ltj( 33 ) ? "OFF" : StringLookup.ltg( 1975 ) + Dali.ArcPowerToLightLevel( _systemFailureLevel ) + "(" + Dali.ArcPowerToLinearPercentage( _systemFailureLevel ) + "%)";

      // The max and min sliders have no OFF case and always show the level and percentage.
      slMaxLevel.Unit = StringLookup.ltg( 1975 ) + Dali.ArcPowerToLightLevel( _maxLevel ) + "(" + Dali.ArcPowerToLinearPercentage( _maxLevel ) + "%)";
      slMinLevel.Unit = StringLookup.ltg( 1975 ) + Dali.ArcPowerToLightLevel( _minLevel ) + "(" + Dali.ArcPowerToLinearPercentage( _minLevel ) + "%)";
    }
  }
}
