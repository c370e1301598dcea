using System.Windows.Forms;
using Utility;
using LordeMex;

namespace LordeMex.Features
{
    public partial class ZentevikDali102Control : UserControl
    {
        #region Public Properties
        /// <summary>
        /// Sets/Gets the Fade Rate Status
        /// </summary>
        public BorderStatus FadeRateStatus
        {
            get
            {
                //Ensure the control has not been disposed
                this.ThrowIfDisposed();
                // Status is read back from the widget, so it returns whatever the widget holds
                // rather than _fadeRateStatus.
                return this.cboFadeRate.WidgetStatus;
            }
            // Disposal is checked on the calling thread before the backing field is touched, so a
            // closed panel refuses the call instead of recording a value it can no longer show.
            set
            {
                //Ensure the control has not been disposed
                this.ThrowIfDisposed();
                // The change check compares against the last value assigned through this setter,
                // not against what the widget shows, so assigning that same value again is skipped
                // even if the widget has since changed.
                if (_fadeRateStatus != value)
                {
                    //updates to two way properties the backing value variable
                    _fadeRateStatus = value;

                    // Render updates onto UI Thread
                    Threading.ExecuteAction(() =>
                    {
                        //Ensure the control has not been disposed
                        this.ThrowIfDisposed();
                        // The disposal check is repeated inside the action because the panel can
                        // be closed between the outer check and this action running on the
                        // interface thread.
                        cboFadeRate.WidgetStatus = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Sets/Gets the Fade Rate Status Message
        /// </summary>
        public string FadeRateStatusMessage
        {
            get
            {
                //Ensure the control has not been disposed
                this.ThrowIfDisposed();
                // The message is read from the decorator, not from the backing field or from the
                // combo box that the setter writes.
                return _decoratorFadeRate.StatusMessage;
            }
            set
            {
                //Ensure the control has not been disposed
                this.ThrowIfDisposed();
                // Strings compare by value here, so an equal message is not sent again, while null
                // and an empty string count as different.
                if (_fadeRateStatusMessage != value)
                {
                    //updates the backing variable
                    _fadeRateStatusMessage = value;

                    // Render updates onto UI Thread
                    Threading.ExecuteAction(() =>
                    {
                        //Ensure the control has not been disposed
                        this.ThrowIfDisposed();
                        //Set the widget status message for display
                        _decoratorFadeRate.StatusMessage = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Sets/Gets the Extended Fade Time Base
        /// </summary>
        public int ExtendedFadeTimeBase
        {
            get
            {
                //Ensure the control has not been disposed
                this.ThrowIfDisposed();
                // Unboxing SelectedValue throws NullReferenceException when nothing is selected,
                // and InvalidCastException when the item's value is not a boxed int.
                return (int)cboExtendedFadeTimeBase.SelectedValue;
            }
            set
            {
                //Ensure the control has not been disposed
                this.ThrowIfDisposed();
                // The backing field is set before the combo box is written, so if the action
                // throws, the field and the combo box disagree.
                if (_extendedFadeTimeBase != value)
                {
                    //update to two way properties the backing value variable
                    _extendedFadeTimeBase = value;

                    // Render updates onto UI Thread
                    Threading.ExecuteAction(() =>
                    {
                        //Ensure the control has not been disposed
                        this.ThrowIfDisposed();
                        // The queued write uses this call's value, not _extendedFadeTimeBase,
                        // which a later assignment may already have replaced.
                        cboExtendedFadeTimeBase.SelectedValue = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Sets/Gets the Extended Fade Time Base Status
        /// </summary>
        public BorderStatus ExtendedFadeTimeBaseStatus
        {
            get
            {
                //Ensure the control has not been disposed
                this.ThrowIfDisposed();
                return cboExtendedFadeTimeBase.WidgetStatus;
            }
            set
            {
                //Ensure the control has not been disposed
                this.ThrowIfDisposed();
                if (_extendedFadeTimeBaseStatus != value)
                {
                    //updates the backing variable
                    _extendedFadeTimeBaseStatus = value;

                    // Render updates onto UI Thread
                    Threading.ExecuteAction(() =>
                    {
                        //Ensure the control has not been disposed
                        this.ThrowIfDisposed();
                        cboExtendedFadeTimeBase.WidgetStatus = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Sets/Gets the Extended Fade Time Base Status Message
        /// </summary>
        public string ExtendedFadeTimeBaseStatusMessage
        {
            get
            {
                //Ensure the control has not been disposed
                this.ThrowIfDisposed();
                return _decoratorExtendedFadeTimeBase.StatusMessage;
            }
            set
            {
                //Ensure the control has not been disposed
                this.ThrowIfDisposed();
                if (_extendedFadeTimeBaseStatusMessage != value)
                {
                    //updates the backing variable
                    _extendedFadeTimeBaseStatusMessage = value;

                    // Render updates onto UI Thread
                    Threading.ExecuteAction(() =>
                    {
                        //Ensure the control has not been disposed
                        this.ThrowIfDisposed();
                        //Set the widget status message for display
                        _decoratorExtendedFadeTimeBase.StatusMessage = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Sets/Gets the Extended Fade Time Multiplier
        /// </summary>
        public int ExtendedFadeTimeMultiplier
        {
            get
            {
                //Ensure the control has not been disposed
                this.ThrowIfDisposed();
                // The same unboxing rules apply here: no selection or a non-int value throws.
                return (int)cboExtendedFadeTimeMultiplier.SelectedValue;
            }
            set
            {
                //Ensure the control has not been disposed
                this.ThrowIfDisposed();
                if (_extendedFadeTimeMultiplier != value)
                {
                    //updates to two way properties the backing value variable
                    _extendedFadeTimeMultiplier = value;

                    // Render updates onto UI Thread
                    Threading.ExecuteAction(() =>
                    {
                        //Ensure the control has not been disposed
                        this.ThrowIfDisposed();
                        cboExtendedFadeTimeMultiplier.SelectedValue = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Sets/Gets the Extended Fade Time Multiplier Status
        /// </summary>
        public BorderStatus ExtendedFadeTimeMultiplierStatus
        {
            get
            {
                //Ensure the control has not been disposed
                this.ThrowIfDisposed();
                return cboExtendedFadeTimeMultiplier.WidgetStatus;
            }
            set
            {
                //Ensure the control has not been disposed
                this.ThrowIfDisposed();
                if (_extendedFadeTimeMultiplierStatus != value)
                {
                    //updates the backing variable
                    _extendedFadeTimeMultiplierStatus = value;

                    // Render updates onto UI Thread
                    Threading.ExecuteAction(() =>
                    {
                        //Ensure the control has not been disposed
                        this.ThrowIfDisposed();
                        cboExtendedFadeTimeMultiplier.WidgetStatus = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Sets/Gets the Extended Fade Time Multiplier Status Message
        /// </summary>
        public string ExtendedFadeTimeMultiplierStatusMessage
        {
            get
            {
                //Ensure the control has not been disposed
                this.ThrowIfDisposed();
                return _decoratorExtendedFadeTimeMultiplier.StatusMessage;
            }
            set
            {
                //Ensure the control has not been disposed
                this.ThrowIfDisposed();
                if (_extendedFadeTimeMultiplierStatusMessage != value)
                {
                    //updates the backing variable
                    _extendedFadeTimeMultiplierStatusMessage = value;

                    // Render updates onto UI Thread
                    Threading.ExecuteAction(() =>
                    {
                        //Ensure the control has not been disposed
                        this.ThrowIfDisposed();
                        //Set the widget status message for display
                        _decoratorExtendedFadeTimeMultiplier.StatusMessage = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Sets/Gets the Scenes Status
        /// </summary>
        public BorderStatus ScenesStatus
        {
            get
            {
                //Ensure the control has not been disposed
                this.ThrowIfDisposed();
                return grpScenes.WidgetStatus;
            }
            set
            {
                //Ensure the control has not been disposed
                this.ThrowIfDisposed();
                if (_sceneStatus != value)
                {
                    //updates the backing variable
                    _sceneStatus = value;

                    // Render updates onto UI Thread
                    Threading.ExecuteAction(() =>
                    {
                        //Ensure the control has not been disposed
                        this.ThrowIfDisposed();
                        // Scenes status is shown on the group box, so it covers the whole scene
                        // area rather than a single combo box.
                        grpScenes.WidgetStatus = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Sets/Gets the Scenes Status Message
        /// </summary>
        public string ScenesStatusMessage
        {
            get
            {
                //Ensure the control has not been disposed
                this.ThrowIfDisposed();
                return _decoratorScenes.StatusMessage;
            }
            set
            {
                //Ensure the control has not been disposed
                this.ThrowIfDisposed();
                if (_sceneStatusMessage != value)
                {
                    //updates the backing variable
                    _sceneStatusMessage = value;

                    // Render updates onto UI Thread
                    Threading.ExecuteAction(() =>
                    {
                        //Ensure the control has not been disposed
                        this.ThrowIfDisposed();
                        //Set the widget status message for display
                        _decoratorScenes.StatusMessage = value;
                    }, this);
                }
            }
        } 
        #endregion
    }
}
