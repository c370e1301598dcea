#pragma warning disable 1591

using System;
using System.Windows.Forms;

namespace LordeMex.Features
{
//! <summary>
//! Zentevik Coded Mains Control User Control
//! </summary>
//! 
//! <remarks>Displays a UserControl to allow the user to configure the Zentevik Coded Mains control gear feature. The feature is used to program fade times and scene level of a DALI dimmer.</remarks>
//! 
//! <strong><u>User Control Properties</u></strong>
//! 
//! <list type="bullet">
//! <item><strong>FadeTime</strong> - is the time to fade from the current level to the new level when a non-broadcast direct arc power level command is received.</item>
//! <item><strong>FastFadeTime</strong> - is the time to fade from the current level to the new level when any of the following events occur: switch-on, level recall, step up/down commands, and auto-step mode, end, and auto-step mode, up.</item>
//! <item><strong>Scene0</strong> - Scene 0 is reserved for the system on/off switch scene. It can be programmed with this option.  If not programmed to a value, it will default to MaxLevel.  This is normally left at the default value, but in some circumstances it could be changed.  For example, it could be set to MinLevel, so that the system is turned off when it is switched on.</item>
//! </list>
public partial class ZentevikCodedMainsControl : UserControl
{
//! <summary>
//! Update Fade Time Number Formatting
//! </summary>
//! <remarks>Updates the formatted fade time in seconds.</remarks>
private void FadeTimeUpdateNumberFormatting()
{
	// SelectedIndex is -1 when nothing is chosen; that and indices past the end fall through
	// to the empty label.
	if (_fadeTimeSeconds != null && _fadeTimeSeconds.Count > 0 && cboFadeTime.SelectedIndex >= 0 && cboFadeTime.SelectedIndex <= _fadeTimeSeconds.Count - 1)
	{
		// Display number formatted
		lblFadeTimeValue.Text = _fadeTimeSeconds[cboFadeTime.SelectedIndex];
	}
	else
	{
		// Reset Default
		lblFadeTimeValue.Text = string.Empty;
	}
}
//! <summary>
//! Update Fast Fade Time Number Formatting
//! </summary>
//! <remarks>Updates the formatted fast fade time in seconds.</remarks>
private void FastFadeTimeUpdateNumberFormatting()
{
	// Like the fade-time check, a null list is tested here, so a selection change before
	// _fastFadeTimeSeconds is assigned shows the empty label.
	if (_fastFadeTimeSeconds != null && _fastFadeTimeSeconds.Count > 0 && cboFastFadeTime.SelectedIndex >= 0 && cboFastFadeTime.SelectedIndex <= _fastFadeTimeSeconds.Count - 1)
	{
		// Display number formatted
		lblFastFadeTimeValue.Text = _fastFadeTimeSeconds[cboFastFadeTime.SelectedIndex];
	}
	else
	{
		// Reset Default
		lblFastFadeTimeValue.Text = string.Empty;
	}
}
private void FadeTimeChanged(object sender, EventArgs e)
{
	OnFadeTimeSelectionChanged(sender, e);
}
private void FastFadeTimeChanged(object sender, EventArgs e)
{
	OnFastFadeTimeSelectionChanged(sender, e);
}
private void NumericValueChanged(object sender, EventArgs e)
{
	ZentevikNumericUpDown numericUpDown = sender as ZentevikNumericUpDown;
	// Only changes from a ZentevikNumericUpDown are reported; any other sender is ignored
	// silently.
	if (numericUpDown == null)
	{
		return;
	}
	// The host is told which property changed by the control's Name, so renaming a spinner changes
	// the reported name.
	RaisePropertyChanged(new PropertyEventArgs(numericUpDown.Name));
}
private void Scene0KeepLastDimLevelCheckedChanged(object sender, EventArgs e)
{
	// The spinner is disabled while the last dimming level is kept, since its value is then not
	// used.
	nudScene0.Enabled = !cbScene0KeepLastDimLevel.Checked;
	// When the box is checked Scene0 is set to 255 whatever the spinner shows; unchecked, it takes
	// the spinner's current value, so re-enabling restores that level rather than a stored one.
	Scene0 = (byte)(cbScene0KeepLastDimLevel.Checked ? 255m : nudScene0.Value);
	RaisePropertyChanged(new PropertyEventArgs(nudScene0.Name));
}
    }
}
