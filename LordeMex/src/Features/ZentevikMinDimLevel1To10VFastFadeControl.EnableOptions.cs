/*
 * Exposes a settings control's option check boxes and capability flags as properties that other
 * code reads and sets. Every getter and setter first calls ThrowIfObjectDisposed. Getters then
 * read a check box or a backing field directly. Setters for check boxes pass the write to
 * Threading.ExecuteAction along with this control, then pass UpdateEnabledStates the same way. The
 * Has… setters assign their field right away and route only that refresh through
 * Threading.ExecuteAction, so the UI's enabled states follow both the user's choices and what the
 * driver offers.
 */
using System.Windows.Forms;
using Utility;


namespace LordeMex.Features
{
    public partial class ZentevikMinDimLevel1To10VFastFadeControl : UserControl
    {
        /// <summary>
        /// Master switch for the feature. Its setter refreshes which options are enabled.
        /// </summary>
        public bool IsEnabled
        {
            // The getter reads the check box on the calling thread without going through
            // Threading.ExecuteAction. Only the setter goes through that path.
            get
            {
                ThrowIfObjectDisposed();
                return enabledCheckBox.Checked;
            }

            set
            {
                ThrowIfObjectDisposed();
                // ThrowIfObjectDisposed runs again inside the action because the action may run apart
                // from the caller's own check.
                Threading.ExecuteAction(() => { ThrowIfObjectDisposed(); enabledCheckBox.Checked = value; },
                    this);
                // Run after the write is queued, so the refresh follows the new master value.
                // Setting the same value again still triggers a refresh.
                Threading.ExecuteAction(UpdateEnabledStates, this);
            }
        }

        public bool EnableDimToOff
        {
            get
            {
                ThrowIfObjectDisposed();
                return enabledDimToOffCheckBox.Checked;
            }

            set
            {
                ThrowIfObjectDisposed();
                Threading.ExecuteAction(() => { ThrowIfObjectDisposed(); enabledDimToOffCheckBox.Checked = value; }, this);
                // UpdateEnabledStates is queued after the write so it sees the updated check box.
                Threading.ExecuteAction(UpdateEnabledStates, this);
            }
        }

        /// <summary>
        /// Backed by chkMinCurrentLevel. The setter compares against the check box's current state
        /// before queuing anything.
        /// </summary>
        public bool EnableMinDimCurrenntLevelChecked
        {
            get
            {
                ThrowIfObjectDisposed();
                return chkMinCurrentLevel.Checked;
            }

            set
            {
                ThrowIfObjectDisposed();
                // Only this setter and DisableMinDimCurrenntLevelChecked compare first, so
                // UpdateEnabledStates runs only on a real change. The other setters call it even
                // when the value is unchanged.
                if (chkMinCurrentLevel.Checked != value)
                {
                    // For example, with the box already checked, setting true queues nothing, so
                    // neither the write nor the refresh runs.
                    Threading.ExecuteAction(() => { ThrowIfObjectDisposed(); chkMinCurrentLevel.Checked = value; }, this);
                    Threading.ExecuteAction(UpdateEnabledStates, this);
                }
            }
        }

        public bool DisableMinDimCurrenntLevelChecked
        {
            // This property is backed by chkMinDimLevel, which is a different box from the one
            // EnableMinDimCurrenntLevelChecked uses.
            get
            {
                ThrowIfObjectDisposed();
                return chkMinDimLevel.Checked;
            }

            set
            {
                ThrowIfObjectDisposed();
                if (chkMinDimLevel.Checked != value)
                {
                    Threading.ExecuteAction(() => { ThrowIfObjectDisposed(); chkMinDimLevel.Checked = value; }, this);
                    Threading.ExecuteAction(UpdateEnabledStates, this);
                }
            }
        }

        /// <summary>
        /// Like EnableDimToOff, this setter does no comparison, so repeated writes each queue a
        /// write and a refresh.
        /// </summary>
        public bool EnableFastFade
        {
            get
            {
                ThrowIfObjectDisposed();
                return enabledFastFadeCheckBox.Checked;
            }

            set
            {
                ThrowIfObjectDisposed();
                Threading.ExecuteAction(() => { ThrowIfObjectDisposed(); enabledFastFadeCheckBox.Checked = value; },
                    this);
                Threading.ExecuteAction(UpdateEnabledStates, this);
            }
        }

        /// <summary>
        /// The Has... flags describe what the connected driver offers. They only store the flag and
        /// refresh enabled states.
        /// </summary>
        public bool HasFastFade
        {
            get
            {
                ThrowIfObjectDisposed();
                return _hasFastFade;
            }

            set
            {
                ThrowIfObjectDisposed();

                // The field is assigned on the calling thread before the refresh is queued, so
                // UpdateEnabledStates runs after the new flag is stored.
                _hasFastFade = value;
                Threading.ExecuteAction(UpdateEnabledStates, this);
            }
        }

        public bool HasFadeOnFadeOff
        {
            get
            {
                ThrowIfObjectDisposed();
                return _hasFadeOnFadeOff;
            }

            set
            {
                ThrowIfObjectDisposed();

                _hasFadeOnFadeOff = value;
                Threading.ExecuteAction(UpdateEnabledStates, this);
            }
        }

        /// <summary>
        /// Backed by its own check box, separate from Enable10DimtoOffthreshold. Neither setter
        /// here changes the other box, so any rule between the two thresholds is left to other
        /// code.
        /// </summary>
        public bool Enable05DimtoOffthreshold
        {
            get
            {
                ThrowIfObjectDisposed();
                return enabled05DimToOffCheckBox.Checked;
            }

            set
            {
                ThrowIfObjectDisposed();
                Threading.ExecuteAction(() => { ThrowIfObjectDisposed(); enabled05DimToOffCheckBox.Checked = value; },
                    this);
                Threading.ExecuteAction(UpdateEnabledStates, this);
            }
        }

        public bool Enable10DimtoOffthreshold
        {
            get
            {
                ThrowIfObjectDisposed();
                return enabled10DimToOffCheckBox.Checked;
            }

            set
            {
                ThrowIfObjectDisposed();
                Threading.ExecuteAction(() => { ThrowIfObjectDisposed(); enabled10DimToOffCheckBox.Checked = value; },
                    this);
                Threading.ExecuteAction(UpdateEnabledStates, this);
            }
        }

        /// <summary>
        /// Same pattern as HasFastFade: store the flag, then queue a refresh even when the value
        /// has not changed.
        /// </summary>
        public bool HasDimOffThreshold
        {
            get
            {
                ThrowIfObjectDisposed();
                return _hasDimOffThreshold;
            }

            set
            {
                ThrowIfObjectDisposed();

                _hasDimOffThreshold = value;
                Threading.ExecuteAction(UpdateEnabledStates, this);
            }
        }

        /// <summary>
        /// Backed by _curveSelection. The field name differs from the property, but it works the
        /// same way as the other Has… flags.
        /// </summary>
        public bool HasCurveSelection
        {
            get
            {
                ThrowIfObjectDisposed();
                return _curveSelection;
            }

            set
            {
                ThrowIfObjectDisposed();

                _curveSelection = value;
                Threading.ExecuteAction(UpdateEnabledStates, this);
            }
        }
    }
}
