/*
 * Exposes the limits, border status and status message of three system-failure-level sliders as
 * public properties of the control. Each getter reads straight from a widget:
 * slSystemFailureLevel, slSystemFailureLevel2 or slSystemFailureLevel3, or
 * _decoratorSystemFailureLevel for the message. Each setter first compares the new value with a
 * private backing field and updates that field. Only then does it hand the widget assignment to
 * Utility.Threading.ExecuteAction together with this control. The fields therefore hold the last
 * value set through these properties, not necessarily what the widget currently shows.
 */
namespace LordeMex.Features
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Forms;

    using Utility;

    /// <summary>
    /// Implements the functionality of ZentevikDALI102MC control class.
    /// </summary>
    public partial class ZentevikDali102MCControl : UserControl
    {
        #region Properties

        #region SystemFailureLevelMax

        /// <summary>
        /// Upper bound of the first slider. The getter returns slSystemFailureLevel.Maximum, so a
        /// value set here shows up only once the action passed to ExecuteAction has assigned it.
        /// </summary>
        public int SystemFailureLevelMax
        {
            get
            {
                // This check comes first in every accessor here, ahead of any field or widget
                // access.
                this.ThrowIfDisposed();
                return slSystemFailureLevel.Maximum;
            }

            set
            {
                this.ThrowIfDisposed();
                // The comparison is against _systemFailureLevelMax, not the slider. If other code
                // changed slSystemFailureLevel.Maximum to 80 after this property set 100, setting
                // 100 again is skipped and the slider stays at 80.
                if (_systemFailureLevelMax != value)
                {
                    _systemFailureLevelMax = value;
                    // The lambda captures value, so the slider receives exactly the value just
                    // stored in the field. This control is passed along with the action.
                    Utility.Threading.ExecuteAction(() => slSystemFailureLevel.Maximum = value, this);
                }
            }
        }

        #endregion

        #region SystemFailureLevelMax2

        /// <summary>
        /// Same pattern as SystemFailureLevelMax, applied to the second slider and its own field
        /// _systemFailureLevelMax2.
        /// </summary>
        public int SystemFailureLevelMax2
        {
            get
            {
                this.ThrowIfDisposed();
                return slSystemFailureLevel2.Maximum;
            }

            set
            {
                this.ThrowIfDisposed();
                if (_systemFailureLevelMax2 != value)
                {
                    _systemFailureLevelMax2 = value;
                    Utility.Threading.ExecuteAction(() => slSystemFailureLevel2.Maximum = value, this);
                }
            }
        }

        #endregion

        #region SystemFailureLevelMax3

        /// <summary>
        /// Same pattern for the third slider, backed by _systemFailureLevelMax3.
        /// </summary>
        public int SystemFailureLevelMax3
        {
            get
            {
                this.ThrowIfDisposed();
                return slSystemFailureLevel3.Maximum;
            }

            set
            {
                this.ThrowIfDisposed();
                if (_systemFailureLevelMax3 != value)
                {
                    _systemFailureLevelMax3 = value;
                    Utility.Threading.ExecuteAction(() => slSystemFailureLevel3.Maximum = value, this);
                }
            }
        }

        #endregion

        #region SystemFailureLevelMin

        /// <summary>
        /// Lower bound of the first slider, read from slSystemFailureLevel.Minimum. The Min and Max
        /// setters do not consult each other, and each writes only its own bound.
        /// </summary>
        public int SystemFailureLevelMin
        {
            get
            {
                this.ThrowIfDisposed();
                return slSystemFailureLevel.Minimum;
            }

            set
            {
                this.ThrowIfDisposed();
                // Repeated assignments of the same minimum stop at this field check and cause no
                // widget update.
                if (_systemFailureLevelMin != value)
                {
                    _systemFailureLevelMin = value;
                    Utility.Threading.ExecuteAction(() => slSystemFailureLevel.Minimum = value, this);
                }
            }
        }

        #endregion

        #region SystemFailureLevelMin2

        /// <summary>
        /// Second slider's minimum, cached in _systemFailureLevelMin2 and read back from
        /// slSystemFailureLevel2.Minimum.
        /// </summary>
        public int SystemFailureLevelMin2
        {
            get
            {
                this.ThrowIfDisposed();
                return slSystemFailureLevel2.Minimum;
            }

            set
            {
                this.ThrowIfDisposed();
                if (_systemFailureLevelMin2 != value)
                {
                    _systemFailureLevelMin2 = value;
                    Utility.Threading.ExecuteAction(() => slSystemFailureLevel2.Minimum = value, this);
                }
            }
        }

        #endregion

        #region SystemFailureLevelMin3

        /// <summary>
        /// Third slider's minimum, cached in _systemFailureLevelMin3 and read back from
        /// slSystemFailureLevel3.Minimum.
        /// </summary>
        public int SystemFailureLevelMin3
        {
            get
            {
                this.ThrowIfDisposed();
                return slSystemFailureLevel3.Minimum;
            }

            set
            {
                this.ThrowIfDisposed();
                if (_systemFailureLevelMin3 != value)
                {
                    _systemFailureLevelMin3 = value;
                    Utility.Threading.ExecuteAction(() => slSystemFailureLevel3.Minimum = value, this);
                }
            }
        }

        #endregion

        #region SystemFailureLevelStatus

        /// <summary>
        /// Border status of the first slider, taken from its WidgetStatus. Only a status that
        /// differs from the cached one is forwarded.
        /// </summary>
        public BorderStatus SystemFailureLevelStatus
        {
            get
            {
                this.ThrowIfDisposed();
                return slSystemFailureLevel.WidgetStatus;
            }

            set
            {
                this.ThrowIfDisposed();
                // As with the limits, the change test uses the cached _systemFailureLevelStatus
                // rather than slSystemFailureLevel.WidgetStatus.
                if (_systemFailureLevelStatus != value)
                {
                    _systemFailureLevelStatus = value;
                    Utility.Threading.ExecuteAction(() => slSystemFailureLevel.WidgetStatus = value, this);
                }
            }
        }

        #endregion

        #region SystemFailureLevelStatus2

        /// <summary>
        /// Status of the second slider, through slSystemFailureLevel2.WidgetStatus and the field
        /// _systemFailureLevelStatus2.
        /// </summary>
        public BorderStatus SystemFailureLevelStatus2
        {
            get
            {
                this.ThrowIfDisposed();
                return slSystemFailureLevel2.WidgetStatus;
            }

            set
            {
                this.ThrowIfDisposed();
                if (_systemFailureLevelStatus2 != value)
                {
                    _systemFailureLevelStatus2 = value;
                    Utility.Threading.ExecuteAction(() => slSystemFailureLevel2.WidgetStatus = value, this);
                }
            }
        }

        #endregion

        #region SystemFailureLevelStatus3

        /// <summary>
        /// Status of the third slider, through slSystemFailureLevel3.WidgetStatus and the field
        /// _systemFailureLevelStatus3.
        /// </summary>
        public BorderStatus SystemFailureLevelStatus3
        {
            get
            {
                this.ThrowIfDisposed();
                return slSystemFailureLevel3.WidgetStatus;
            }

            set
            {
                this.ThrowIfDisposed();
                if (_systemFailureLevelStatus3 != value)
                {
                    _systemFailureLevelStatus3 = value;
                    Utility.Threading.ExecuteAction(() => slSystemFailureLevel3.WidgetStatus = value, this);
                }
            }
        }

        #endregion

        #region SystemFailureLevelStatusMessage

        /// <summary>
        /// Only the first slider has a status message here, and it is stored on
        /// _decoratorSystemFailureLevel rather than on a slider.
        /// </summary>
        public string SystemFailureLevelStatusMessage
        {
            get
            {
                this.ThrowIfDisposed();
                return _decoratorSystemFailureLevel.StatusMessage;
            }

            set
            {
                this.ThrowIfDisposed();
                // String != compares contents, so setting equal text skips the update. Setting
                // null while the field holds text counts as a change and is passed on.
                if (_systemFailureLevelStatusMessage != value)
                {
                    _systemFailureLevelStatusMessage = value;
                    // The decorator's StatusMessage is what the getter returns, so a read reflects
                    // the decorator, not _systemFailureLevelStatusMessage.
                    Utility.Threading.ExecuteAction(() => _decoratorSystemFailureLevel.StatusMessage = value, this);
                }
            }
        }

        #endregion

        #endregion
    }
}
