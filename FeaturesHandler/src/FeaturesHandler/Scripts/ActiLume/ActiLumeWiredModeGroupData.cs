/*
 * Holds per-group mode settings for the wired ActiLume variant: delay values, delay-related flags,
 * and mode-prefixed DoNotDim and LevelAdaptionTimeLonger values, all behind internal pass-through
 * properties.
 */
namespace FeaturesHandler.Scripts.ActiLume
{
    public class ActiLumeWiredModeGroupData
    {
        #region Fields
        private int _delay;
        private bool _delayControl;
        private bool _logicalDelayOn;
        private bool _mode_DoNotDim;
        private int _mode_LevelAdaptionTimeLonger;
        private int _delayOnFade;
        #endregion

        #region Properties
        internal int Delay { get => _delay; set => _delay = value; }

        internal bool DelayControl { get => _delayControl; set => _delayControl = value; }

        internal bool LogicalDelayOn { get => _logicalDelayOn; set => _logicalDelayOn = value; }

        /// <summary>
        /// Mode_DoNotDim and Mode_LevelAdaptionTimeLonger carry the same names as fields in
        /// ActiLumeWiredModeGeneralData, but at group level; nothing in either class keeps the two
        /// in step.
        /// </summary>
        internal bool Mode_DoNotDim { get => _mode_DoNotDim; set => _mode_DoNotDim = value; }

        internal int Mode_LevelAdaptionTimeLonger { get => _mode_LevelAdaptionTimeLonger; set => _mode_LevelAdaptionTimeLonger = value; }
        internal int DelayOnFade { get => _delayOnFade; set => _delayOnFade = value; }
        #endregion
    }
}
