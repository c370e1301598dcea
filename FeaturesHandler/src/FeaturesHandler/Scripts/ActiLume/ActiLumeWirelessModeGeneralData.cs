/*
 * Holds general mode settings for the wireless ActiLume variant as six int fields behind internal
 * pass-through properties. DoNotDim is an int here, whereas ActiLumeWiredModeGeneralData keeps it
 * as a bool, so values cannot move between the two without conversion.
 */
namespace FeaturesHandler.Scripts.ActiLume
{
    public class ActiLumeWirelessModeGeneralData
    {
        #region Fields
        private int _lanralinSwitchedOn;
        private int _workingHoursRight;
        private int _workingHoursLeft;
        private int _switchOnLevel;
        private int _noDimLevel;
        private int _doNotDim;
        #endregion

        #region Properties
        internal int LanralinSwitchedOn { get => _lanralinSwitchedOn; set => _lanralinSwitchedOn = value; }
        internal int WorkingHoursRight { get => _workingHoursRight; set => _workingHoursRight = value; }
        internal int WorkingHoursLeft { get => _workingHoursLeft; set => _workingHoursLeft = value; }
        internal int SwitchOnLevel { get => _switchOnLevel; set => _switchOnLevel = value; }
        internal int NoDimLevel { get => _noDimLevel; set => _noDimLevel = value; }
        internal int DoNotDim { get => _doNotDim; set => _doNotDim = value; }
        #endregion
    }
}
