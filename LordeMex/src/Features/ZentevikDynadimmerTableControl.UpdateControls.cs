namespace LordeMex.Features
{
    /// <summary>
    /// What shows and what can be edited in <see cref="ZentevikDynadimmerTableControl"/>, which no
    /// piece of the control holds.
    /// </summary>
    public partial class ZentevikDynadimmerTableControl
    {
        /// <summary>
        /// The enable switch follows ShowEnabled and EnablingAllowed; the time-based switch
        /// ShowTimeBased; the override switch shows where the device has one that the interface
        /// selection does not handle, and the note where it does. The rest follows
        /// ConfiguringAllowed; the midnight line applies only to a schedule that is not time based.
        /// </summary>
        private void UpdateControls()
        {
            chkEnabled.Visible = _showEnabled;
            chkEnabled.Enabled = _enablingAllowed;
            chkTimeBased.Visible = _showTimeBased;
            chkOverride.Visible = _dynadimOverride && !_overrideHandledByInterfaceSelection;
            tlpOverrideNote.Visible = _dynadimOverride && _overrideHandledByInterfaceSelection;
            chkTimeBased.Enabled = _configuringAllowed;
            chkOverride.Enabled = _configuringAllowed;
            scheduleGroupBox.Enabled = _configuringAllowed;
            locationGroupBox.Enabled = _configuringAllowed && !chkTimeBased.Checked;
        }
    }
}
