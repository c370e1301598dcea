/*
 * Holds per-mode general values for the wired ActiLume variant: eight working-hours integers named
 * by position (Left, Right to Right3, Bottom to Bottom4), a DoNotDim flag, a
 * LevelAdaptionTimeLonger value and a LanralinSwitchedOn byte. Every field starts at zero or false
 * and is stored and returned unchanged by its internal property.
 */
namespace FeaturesHandler.Scripts.ActiLume
{
    public class ActiLumeWiredModeGeneralData
    {
        #region Fields
        int _workingHoursLeft;
        int _workingHoursRight;
        int _workingHoursRight2;
        int _workingHoursRight3;
        int _workingHoursBottom;
        int _workingHoursBottom2;
        int _workingHoursBottom3;
        int _workingHoursBottom4;
        bool _doNotDim;
        int _levelAdaptionTimeLonger;
        /// <summary>
        /// Unlike the int fields here and the int LanralinSwitchedOn in
        /// ActiLumeWirelessModeGeneralData, this is a byte, so an int must be cast before
        /// assignment and only values from 0 to 255 can be held.
        /// </summary>
        byte _lanralinSwitchedOn;
        #endregion

        #region Properties
        internal int WorkingHoursLeft { get => _workingHoursLeft; set => _workingHoursLeft = value; }
        internal int WorkingHoursRight { get => _workingHoursRight; set => _workingHoursRight = value; }
        internal int WorkingHoursRight2 { get => _workingHoursRight2; set => _workingHoursRight2 = value; }
        internal int WorkingHoursRight3 { get => _workingHoursRight3; set => _workingHoursRight3 = value; }
        internal int WorkingHoursBottom { get => _workingHoursBottom; set => _workingHoursBottom = value; }
        internal int WorkingHoursBottom2 { get => _workingHoursBottom2; set => _workingHoursBottom2 = value; }
        internal int WorkingHoursBottom3 { get => _workingHoursBottom3; set => _workingHoursBottom3 = value; }
        internal int WorkingHoursBottom4 { get => _workingHoursBottom4; set => _workingHoursBottom4 = value; }
        internal bool DoNotDim { get => _doNotDim; set => _doNotDim = value; }
        internal int LevelAdaptionTimeLonger { get => _levelAdaptionTimeLonger; set => _levelAdaptionTimeLonger = value; }
        internal byte LanralinSwitchedOn { get => _lanralinSwitchedOn; set => _lanralinSwitchedOn = value; }
        #endregion
    }
}
