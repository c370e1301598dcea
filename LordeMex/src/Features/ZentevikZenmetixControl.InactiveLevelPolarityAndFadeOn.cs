using System;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// User interface and logic for allowing a user to set ZENMETIX properties.
    /// </summary>
    public partial class ZentevikZenmetixControl : UserControl
    {
        /// <summary>
        /// Gets or sets the minimum inactive dim level.
        /// </summary>
        /// <value>The minimum inactive dim level.</value>
        public int MinInactiveDimLevel
        {
            get
            {
                // Getters also check for disposal first, but they read the slider directly on the
                // calling thread.
                EnsureNotDisposed();
                return inactiveDimLevelSlider.Minimum;
            }
            set
            {
                // The disposal check runs on the calling thread before anything is queued, so a
                // call on a disposed control stops here. The same order is used by every setter.
                EnsureNotDisposed();
                // Assignments to the child controls go through the user-interface thread, because
                // the setter may be called from another thread.
                Utility.Threading.ExecuteAction(() =>
                {
                    inactiveDimLevelSlider.Minimum = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets the maximum inactive dim level.
        /// </summary>
        /// <value>The maximum inactive dim level.</value>
        public int MaxInactiveDimLevel
        {
            get
            {
                EnsureNotDisposed();
                return inactiveDimLevelSlider.Maximum;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    inactiveDimLevelSlider.Maximum = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets the state of the inactive dim level indicator.
        /// </summary>
        /// <value>The state of the inactive dim level indicator.</value>
        public BorderStatus InactiveDimLevelStatus
        {
            get
            {
                EnsureNotDisposed();
                return inactiveDimLevelSlider.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    inactiveDimLevelSlider.WidgetStatus = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets the inactive dim level message.
        /// </summary>
        /// <value>The inactive dim level message.</value>
        public string InactiveDimLevelStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                // This message is held by the decorator rather than by the slider itself, which
                // holds the status.
                return _inactiveDimLevelDecorator.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    _inactiveDimLevelDecorator.StatusMessage = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets the ZENMETIX's polarity.
        /// </summary>
        /// <value>The polarity.</value>
        public int Polarity
        {
            get
            {
                EnsureNotDisposed();
                // The checked state of the low-level radio button alone decides which lookup is
                // returned, so the result depends on what the setter last marked as checked.
                return activeWhenLowLevelPresentRadioButton.Checked ? ValueLookup.ltj(2) : ValueLookup.ltj(0);
            }
            set
            {
                EnsureNotDisposed();
                // Any nonzero value takes this branch, and only zero takes the other, so callers
                // cannot pass a third polarity.
                if (value != 0)
                {
                    // The two updates are queued as separate actions in this order, so the first
                    // runs before the second.
                    Utility.Threading.ExecuteAction(new Action(SetActiveHighLevelFromLevel0), this);
                    Utility.Threading.ExecuteAction(new Action(SetActiveLowLevelFromLevel2), this);
                }
                else
                {
                    // Zero is the only value that reaches this pair, which uses the same two
                    // sources as the branch above with the roles swapped.
                    Utility.Threading.ExecuteAction(new Action(SetActiveLowLevelFromLevel0), this);
                    Utility.Threading.ExecuteAction(new Action(SetActiveHighLevelFromLevel2), this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the state of the polarity indicator.
        /// </summary>
        /// <value>The state of the polarity indicator.</value>
        public BorderStatus PolarityStatus
        {
            get
            {
                EnsureNotDisposed();
                return polarityGroupBox.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    polarityGroupBox.WidgetStatus = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets the polarity message.
        /// </summary>
        /// <value>The polarity message.</value>
        public string PolarityStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _polarityDecorator.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    _polarityDecorator.StatusMessage = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets the fade on time.
        /// </summary>
        /// <value>The fade on time.</value>
        public int FadeOnTime
        {
            get
            {
                EnsureNotDisposed();
                return fadeOnTimeSlider.Value;
            }
            set
            {
                EnsureNotDisposed();
                // This compares against the slider's current value before marshaling, so setting
                // an equal value queues no work.
                if (fadeOnTimeSlider.Value != value)
                {
                    Utility.Threading.ExecuteAction(() =>
                    {
                        fadeOnTimeSlider.Value = value;
                    }, this);
                }
            }
        }


        /// <summary>
        /// Gets or sets the minimum fade on time.
        /// </summary>
        /// <value>The minimum fade on time.</value>
        public int MinFadeOnTime
        {
            get
            {
                EnsureNotDisposed();
                return fadeOnTimeSlider.Minimum;
            }
            set
            {
                EnsureNotDisposed();
                // The minimum and maximum are applied as separate actions, so a caller changing
                // both controls their order.
                Utility.Threading.ExecuteAction(() =>
                {
                    fadeOnTimeSlider.Minimum = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets the maximum fade on time.
        /// </summary>
        /// <value>The maximum fade on time.</value>
        public int MaxFadeOnTime
        {
            get
            {
                EnsureNotDisposed();
                return fadeOnTimeSlider.Maximum;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    fadeOnTimeSlider.Maximum = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets the state of the fade on time indicator.
        /// </summary>
        /// <value>The state of the fade on time indicator.</value>
        public BorderStatus FadeOnTimeStatus
        {
            get
            {
                EnsureNotDisposed();
                return fadeOnTimeSlider.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    fadeOnTimeSlider.WidgetStatus = value;
                }, this);
            }
        }
    }
}
