/*
 * Exposes the settings for the extended fade time base and multiplier, a second set of each, and
 * the scenes group as public properties of the control. Each getter calls EnsureNotDisposed and
 * then reads the live combo box, decorator or group box, not the private cached field. Each setter
 * calls EnsureNotDisposed and compares the new value with a private cached field. Only when they
 * differ does it store the value and pass the widget update to Threading.ExecuteAction along with
 * this control, instead of assigning the widget directly.
 */
using System.Windows.Forms;

using FeatureGenerics;
using Languages;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali102DCControl : UserControl
    {
        /// <summary>
        /// Change detection compares against _extendedFadeTimeBaseStatus2, not against the widget.
        /// If the widget's status is changed by some other route, setting the cached value again
        /// does nothing, because the values already match.
        /// </summary>
        public BorderStatus ExtendedFadeTimeBaseStatus2
        {
            get
            {
                EnsureNotDisposed();
                return cboExtendedFadeTimeBase2.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                if (value != _extendedFadeTimeBaseStatus2)
                {
                    _extendedFadeTimeBaseStatus2 = value;
                    // The lambda captures value, so the widget gets exactly the value that was
                    // just written to the cache.
                    Threading.ExecuteAction(() => cboExtendedFadeTimeBase2.WidgetStatus = value, this);
                }
            }
        }

        public string ExtendedFadeTimeBaseStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                // Status messages are read from the decorator that wraps the control, not from the
                // combo box. The setter below writes to that same decorator.
                return _decoratorExtendedFadeTimeBase.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                if (value != _extendedFadeTimeBaseStatusMessage)
                {
                    _extendedFadeTimeBaseStatusMessage = value;
                    Threading.ExecuteAction(() => _decoratorExtendedFadeTimeBase.StatusMessage = value, this);
                }
            }
        }

        /// <summary>
        /// Works with _decoratorExtendedFadeTimeBase_2 and has its own cache field, so changes are
        /// tracked separately from the first set.
        /// </summary>
        public string ExtendedFadeTimeBaseStatusMessage2
        {
            get
            {
                EnsureNotDisposed();
                return _decoratorExtendedFadeTimeBase_2.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                if (value != _extendedFadeTimeBaseStatusMessage2)
                {
                    _extendedFadeTimeBaseStatusMessage2 = value;
                    Threading.ExecuteAction(() => _decoratorExtendedFadeTimeBase_2.StatusMessage = value, this);
                }
            }
        }

        public int ExtendedFadeTimeMultiplier
        {
            get
            {
                EnsureNotDisposed();
                // Unboxing SelectedValue to int throws if SelectedValue is null or holds a type
                // other than int, so this getter depends on the combo box holding int values.
                return (int)cboExtendedFadeTimeMultiplier.SelectedValue;
            }
            set
            {
                EnsureNotDisposed();
                // For example, setting 4 twice in a row updates the widget only once: on the
                // second call _extendedFadeTimeMultiplier is already 4, so the body is skipped.
                if (value != _extendedFadeTimeMultiplier)
                {
                    _extendedFadeTimeMultiplier = value;
                    Threading.ExecuteAction(() => cboExtendedFadeTimeMultiplier.SelectedValue = value, this);
                }
            }
        }

        /// <summary>
        /// Uses the same pattern for the second multiplier combo box. _extendedFadeTimeMultiplier2
        /// is its own cache, so the two multipliers never suppress each other's updates.
        /// </summary>
        public int ExtendedFadeTimeMultiplier2
        {
            get
            {
                EnsureNotDisposed();
                return (int)cboExtendedFadeTimeMultiplier2.SelectedValue;
            }
            set
            {
                EnsureNotDisposed();
                if (value != _extendedFadeTimeMultiplier2)
                {
                    _extendedFadeTimeMultiplier2 = value;
                    Threading.ExecuteAction(() => cboExtendedFadeTimeMultiplier2.SelectedValue = value, this);
                }
            }
        }

        public BorderStatus ExtendedFadeTimeMultiplierStatus
        {
            get
            {
                EnsureNotDisposed();
                return cboExtendedFadeTimeMultiplier.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                if (value != _extendedFadeTimeMultiplierStatus)
                {
                    _extendedFadeTimeMultiplierStatus = value;
                    Threading.ExecuteAction(() => cboExtendedFadeTimeMultiplier.WidgetStatus = value, this);
                }
            }
        }

        public BorderStatus ExtendedFadeTimeMultiplierStatus2
        {
            get
            {
                EnsureNotDisposed();
                return cboExtendedFadeTimeMultiplier2.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                if (value != _extendedFadeTimeMultiplierStatus2)
                {
                    _extendedFadeTimeMultiplierStatus2 = value;
                    Threading.ExecuteAction(() => cboExtendedFadeTimeMultiplier2.WidgetStatus = value, this);
                }
            }
        }

        /// <summary>
        /// Unlike the Status properties, which go to the combo box's WidgetStatus, this message
        /// goes to _decoratorExtendedFadeTimeMultiplier.
        /// </summary>
        public string ExtendedFadeTimeMultiplierStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _decoratorExtendedFadeTimeMultiplier.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                if (value != _extendedFadeTimeMultiplierStatusMessage)
                {
                    _extendedFadeTimeMultiplierStatusMessage = value;
                    Threading.ExecuteAction(() => _decoratorExtendedFadeTimeMultiplier.StatusMessage = value, this);
                }
            }
        }

        public string ExtendedFadeTimeMultiplierStatusMessage2
        {
            get
            {
                EnsureNotDisposed();

                return _decoratorExtendedFadeTimeMultiplier_2.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                if (value != _extendedFadeTimeMultiplierStatusMessage2)
                {
                    _extendedFadeTimeMultiplierStatusMessage2 = value;
                    Threading.ExecuteAction(() => _decoratorExtendedFadeTimeMultiplier_2.StatusMessage = value, this);
                }
            }
        }

        /// <summary>
        /// Applies the status to the grpScenes group box rather than to a combo box. Its cache
        /// field is _sceneStatus.
        /// </summary>
        public BorderStatus ScenesStatus
        {
            get
            {
                EnsureNotDisposed();
                return grpScenes.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                if (value != _sceneStatus)
                {
                    _sceneStatus = value;
                    Threading.ExecuteAction(() => grpScenes.WidgetStatus = value, this);
                }
            }
        }
    }
}
