/*
 * Exposes the fade time, fast fade time and fallback detection time settings as properties backed
 * by two combo boxes, a slider and two status decorators. Every getter reads the live widget
 * state, while every setter compares the new value with a private cached field, stores it there,
 * and passes the widget update to Utility.Threading.ExecuteAction together with this control. Each
 * accessor calls EnsureNotDisposed before anything else. Only the FadeTime setter also triggers
 * RaiseShowEnabledChanged after queuing its widget update.
 */
namespace LordeMex.Features
{
    public partial class ZentevikCodedMainsControl : System.Windows.Forms.UserControl
    {
        public int FadeTime
        {
            get
            {
                EnsureNotDisposed();
                // Unboxes the combo box selection, so the selected value must be a boxed int; a
                // null selection or another boxed type makes the cast throw.
                return (int)cboFadeTime.SelectedValue;
            }

            set
            {
                EnsureNotDisposed();
                // The change check uses the cached _fadeTime, not the combo box, so assigning the
                // value last set here does nothing even if the user has since picked another
                // entry.
                if (_fadeTime != value)
                {
                    _fadeTime = value;
                    // The lambda captures value, so the combo box receives exactly the value
                    // passed to this call whenever ExecuteAction runs it.
                    Utility.Threading.ExecuteAction(() =>
                    {
                        cboFadeTime.SelectedValue = value;
                    }, this);
                    // Triggered only when the fade time actually changes; none of the other
                    // setters here trigger it.
                    Utility.Threading.ExecuteAction(RaiseShowEnabledChanged, this);
                }
            }
        }
        public BorderStatus FadeTimeStatus
        {
            get
            {
                EnsureNotDisposed();
                // Reads the status from the combo box itself, while the setter below compares
                // against the cached _fadeTimeStatus.
                return cboFadeTime.WidgetStatus;
            }

            set
            {
                EnsureNotDisposed();
                if (_fadeTimeStatus != value)
                {
                    _fadeTimeStatus = value;
                    Utility.Threading.ExecuteAction(() =>
                    {
                        cboFadeTime.WidgetStatus = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Color/status indicator
        /// </summary>
        public string FadeTimeStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                // Returns the decorator's message rather than the cached _fadeTimeStatusMessage
                // field.
                return _decoratorFadeTime.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                // String inequality compares text, so assigning identical text is skipped, while a
                // change from null to any text, including an empty string, counts as a change.
                if (_fadeTimeStatusMessage != value)
                {
                    _fadeTimeStatusMessage = value;
                    Utility.Threading.ExecuteAction(() =>
                    {
                        _decoratorFadeTime.StatusMessage = value;
                    }, this);
                }
            }
        }
        public int FastFadeTime
        {
            get
            {
                EnsureNotDisposed();
                // Same unboxing rule as FadeTime: the selected value must be a boxed int.
                return (int)cboFastFadeTime.SelectedValue;
            }

            set
            {
                EnsureNotDisposed();
                if (_fastFadeTime != value)
                {
                    _fastFadeTime = value;
                    Utility.Threading.ExecuteAction(() =>
                    {
                        cboFastFadeTime.SelectedValue = value;
                    }, this);
                }
            }
        }
        public BorderStatus FastFadeTimeStatus
        {
            get
            {
                EnsureNotDisposed();
                return cboFastFadeTime.WidgetStatus;
            }

            set
            {
                EnsureNotDisposed();
                if (_fastFadeTimeStatus != value)
                {
                    _fastFadeTimeStatus = value;
                    Utility.Threading.ExecuteAction(() =>
                    {
                        cboFastFadeTime.WidgetStatus = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Color/status indicator
        /// </summary>
        public string FastFadeTimeStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _decoratorFastFadeTime.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                if (_fastFadeTimeStatusMessage != value)
                {
                    _fastFadeTimeStatusMessage = value;
                    Utility.Threading.ExecuteAction(() =>
                    {
                        _decoratorFastFadeTime.StatusMessage = value;
                    }, this);
                }
            }
        }
        public int FallbackDetectionTime
        {
            get
            {
                EnsureNotDisposed();
                // The slider value is already an int, so no cast is needed here.
                return slFallbackDetectionTime.Value;
            }

            set
            {
                EnsureNotDisposed();
                // As with the other setters, only a value different from the last one assigned
                // through this property reaches the slider.
                if (_fallbackDetectionTime != value)
                {
                    _fallbackDetectionTime = value;
                    Utility.Threading.ExecuteAction(() =>
                    {
                        slFallbackDetectionTime.Value = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// The maximum value of the property
        /// </summary>
        public int FallbackDetectionTimeMax
        {
            get
            {
                EnsureNotDisposed();
                // Reports the slider's own Maximum, not the cached _fallbackDetectionTimeMax.
                return slFallbackDetectionTime.Maximum;
            }
            set
            {
                // Minimum, maximum and value each have their own setter and none adjusts the
                // others, so callers choose the order in which bounds and value reach the slider.
                EnsureNotDisposed();
                if (_fallbackDetectionTimeMax != value)
                {
                    _fallbackDetectionTimeMax = value;
                    Utility.Threading.ExecuteAction(() =>
                    {
                        slFallbackDetectionTime.Maximum = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// The minimum value of the property
        /// </summary>
        public int FallbackDetectionTimeMin
        {
            get
            {
                EnsureNotDisposed();
                return slFallbackDetectionTime.Minimum;
            }
            set
            {
                EnsureNotDisposed();
                if (_fallbackDetectionTimeMin != value)
                {
                    _fallbackDetectionTimeMin = value;
                    Utility.Threading.ExecuteAction(() =>
                    {
                        slFallbackDetectionTime.Minimum = value;
                    }, this);
                }
            }
        }

        public BorderStatus FallbackDetectionTimeStatus
        {
            get
            {
                EnsureNotDisposed();
                // Reads the slider's WidgetStatus; the setter below updates it only when the value
                // differs from the cached _fallbackDetectionTimeStatus.
                return slFallbackDetectionTime.WidgetStatus;
            }

            set
            {
                EnsureNotDisposed();
                if (_fallbackDetectionTimeStatus != value)
                {
                    _fallbackDetectionTimeStatus = value;
                    Utility.Threading.ExecuteAction(() =>
                    {
                        slFallbackDetectionTime.WidgetStatus = value;
                    }, this);
                }
            }
        }

    }
}
