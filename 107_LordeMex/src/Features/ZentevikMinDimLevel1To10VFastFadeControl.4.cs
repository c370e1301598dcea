using System.Windows.Forms;
using Utility;


namespace LordeMex.Features
{
    public partial class ZentevikMinDimLevel1To10VFastFadeControl : UserControl
    {
        /// <summary>
        /// Master switch for the feature. Its setter refreshes which options are enabled instead of
        /// calling OnSettingChanged.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                EnsureController();
                return enabledCheckBox.Checked;
            }

            set
            {
                EnsureController();
                // EnsureController runs again inside the action because the action may run apart
                // from the caller's own check.
                Threading.ExecuteAction(() => { EnsureController(); enabledCheckBox.Checked = value; },
                    this);
                // This is queued after the check box write so UpdateEnabledStates reads the new
                // value.
                Threading.ExecuteAction(UpdateEnabledStates, this);
            }
        }

        public bool EnableDimToOff
        {
            get
            {
                EnsureController();
                return enabledDimToOffCheckBox.Checked;
            }

            set
            {
                EnsureController();
                Threading.ExecuteAction(() => { EnsureController(); enabledDimToOffCheckBox.Checked = value; }, this);
                // OnSettingChanged is queued after the write so it sees the updated check box.
                Threading.ExecuteAction(OnSettingChanged, this);
            }
        }

        public bool EnableMinDimCurrenntLevelChecked
        {
            get
            {
                EnsureController();
                return chkMinCurrentLevel.Checked;
            }

            set
            {
                EnsureController();
                // Only this setter and DisableMinDimCurrenntLevelChecked compare first, so
                // OnSettingChanged fires only on a real change. The other setters call it even
                // when the value is unchanged.
                if (chkMinCurrentLevel.Checked != value)
                {
                    Threading.ExecuteAction(() => { EnsureController(); chkMinCurrentLevel.Checked = value; }, this);
                    Threading.ExecuteAction(OnSettingChanged, this);
                }
            }
        }

        public bool DisableMinDimCurrenntLevelChecked
        {
            get
            {
                EnsureController();
                return chkMinDimLevel.Checked;
            }

            set
            {
                EnsureController();
                if (chkMinDimLevel.Checked != value)
                {
                    Threading.ExecuteAction(() => { EnsureController(); chkMinDimLevel.Checked = value; }, this);
                    Threading.ExecuteAction(OnSettingChanged, this);
                }
            }
        }

        public bool EnableFastFade
        {
            get
            {
                EnsureController();
                return enabledFastFadeCheckBox.Checked;
            }

            set
            {
                EnsureController();
                Threading.ExecuteAction(() => { EnsureController(); enabledFastFadeCheckBox.Checked = value; },
                    this);
                Threading.ExecuteAction(OnSettingChanged, this);
            }
        }

        /// <summary>
        /// The Has... flags describe what the connected driver offers. They only store the flag and
        /// refresh enabled states, and do not call OnSettingChanged themselves.
        /// </summary>
        public bool HasFastFade
        {
            get
            {
                EnsureController();
                return _hasFastFade;
            }

            set
            {
                EnsureController();

                // The flag is stored before the refresh so UpdateEnabledStates reads the new
                // value.
                _hasFastFade = value;
                Threading.ExecuteAction(UpdateEnabledStates, this);
            }
        }

        public bool HasFadeOnFadeOff
        {
            get
            {
                EnsureController();
                return _hasFadeOnFadeOff;
            }

            set
            {
                EnsureController();

                _hasFadeOnFadeOff = value;
                Threading.ExecuteAction(UpdateEnabledStates, this);
            }
        }

        public bool Enable05DimtoOffthreshold
        {
            get
            {
                EnsureController();
                return enabled05DimToOffCheckBox.Checked;
            }

            set
            {
                EnsureController();
                Threading.ExecuteAction(() => { EnsureController(); enabled05DimToOffCheckBox.Checked = value; },
                    this);
                Threading.ExecuteAction(OnSettingChanged, this);
            }
        }

        public bool Enable10DimtoOffthreshold
        {
            get
            {
                EnsureController();
                return enabled10DimToOffCheckBox.Checked;
            }

            set
            {
                EnsureController();
                Threading.ExecuteAction(() => { EnsureController(); enabled10DimToOffCheckBox.Checked = value; },
                    this);
                Threading.ExecuteAction(OnSettingChanged, this);
            }
        }

        public bool HasDimOffThreshold
        {
            get
            {
                EnsureController();
                return _hasDimOffThreshold;
            }

            set
            {
                EnsureController();

                _hasDimOffThreshold = value;
                Threading.ExecuteAction(UpdateEnabledStates, this);
            }
        }

        public bool HasCurveSelection
        {
            get
            {
                EnsureController();
                return _curveSelection;
            }

            set
            {
                EnsureController();

                // The HasCurveSelection flag is kept in _curveSelection.
                _curveSelection = value;
                Threading.ExecuteAction(UpdateEnabledStates, this);
            }
        }
    }
}
