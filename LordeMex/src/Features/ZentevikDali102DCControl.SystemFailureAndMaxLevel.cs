/*
 * Exposes settings of two system-failure sliders and two max-level sliders, plus their status
 * decorators, as properties of this control. Each getter reads straight from the slider or
 * decorator. Each setter keeps its own backing field and passes a new value on only when it
 * differs from that field. The widget write is wrapped in a lambda and handed, together with this
 * control, to Threading.ExecuteAction, rather than done inline. Every accessor calls
 * EnsureNotDisposed before touching any field or widget.
 */
using System.Windows.Forms;
using Languages;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali102DCControl : UserControl
    {
        /// <summary>
        /// Lower bound of the second system-failure slider; reading returns the slider's current
        /// Minimum, not _systemFailureLevelMin2.
        /// </summary>
        public int SystemFailureLevelMin2
        {
            get
            {
                EnsureNotDisposed();

                return slSystemFailureLevel2.Minimum;
            }

            set
            {
                EnsureNotDisposed();

                // The check compares against the cached field, not the slider, so setting 3 twice
                // calls ExecuteAction only once, whatever the slider holds in between.
                if (_systemFailureLevelMin2 == value)
                    return;

                _systemFailureLevelMin2 = value;

                // The lambda captures this call's value, so the widget receives the number passed
                // here even if the field is set again before the action runs.
                Threading.ExecuteAction(() => slSystemFailureLevel2.Minimum = value, this);
            }
        }

        /// <summary>
        /// Border status of the first system-failure slider, read from and written to its
        /// WidgetStatus; SystemFailureLevelStatus2 does the same for the second slider.
        /// </summary>
        public BorderStatus SystemFailureLevelStatus
        {
            get
            {
                EnsureNotDisposed();

                return slSystemFailureLevel.WidgetStatus;
            }

            set
            {
                EnsureNotDisposed();

                if (_systemFailureLevelStatus == value)
                    return;

                _systemFailureLevelStatus = value;

                Threading.ExecuteAction(() => slSystemFailureLevel.WidgetStatus = value, this);
            }
        }

        public BorderStatus SystemFailureLevelStatus2
        {
            get
            {
                EnsureNotDisposed();

                return slSystemFailureLevel2.WidgetStatus;
            }

            set
            {
                EnsureNotDisposed();

                if (_systemFailureLevelStatus2 == value)
                    return;

                _systemFailureLevelStatus2 = value;

                Threading.ExecuteAction(() => slSystemFailureLevel2.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Status text of the decorator for the first system-failure slider. Strings compare by
        /// content with ==, so assigning an equal string is a no-op, and null matches only null.
        /// </summary>
        public string SystemFailureLevelStatusMessage
        {
            get
            {
                EnsureNotDisposed();

                return _decoratorSystemFailureLevel.StatusMessage;
            }

            set
            {
                EnsureNotDisposed();

                if (_systemFailureLevelStatusMessage == value)
                    return;

                _systemFailureLevelStatusMessage = value;

                Threading.ExecuteAction(() => _decoratorSystemFailureLevel.StatusMessage = value, this);
            }
        }

        public string SystemFailureLevelStatusMessage2
        {
            get
            {
                EnsureNotDisposed();

                return _decoratorSystemFailureLevel_2.StatusMessage;
            }

            set
            {
                EnsureNotDisposed();

                if (_systemFailureLevelStatusMessage2 == value)
                    return;

                _systemFailureLevelStatusMessage2 = value;

                Threading.ExecuteAction(() => _decoratorSystemFailureLevel_2.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Current position of the first max-level slider; MaxLevel2 is the same for the second
        /// slider.
        /// </summary>
        public int MaxLevel
        {
            get
            {
                EnsureNotDisposed();

                return slMaxLevel.Value;
            }

            set
            {
                EnsureNotDisposed();

                // After MaxLevel has been set to 40, setting 40 again returns here without queuing
                // another slMaxLevel.Value write.
                if (_maxLevel == value)
                    return;

                _maxLevel = value;

                Threading.ExecuteAction(() => slMaxLevel.Value = value, this);
            }
        }

        public int MaxLevel2
        {
            get
            {
                EnsureNotDisposed();

                return slMaxLevel2.Value;
            }

            set
            {
                EnsureNotDisposed();

                if (_maxLevel2 == value)
                    return;

                _maxLevel2 = value;

                Threading.ExecuteAction(() => slMaxLevel2.Value = value, this);
            }
        }

        /// <summary>
        /// Upper bound of the first max-level slider; MaxLevelMax2 is its counterpart for the
        /// second, and each keeps its own cached field.
        /// </summary>
        public int MaxLevelMax
        {
            get
            {
                EnsureNotDisposed();

                return slMaxLevel.Maximum;
            }

            set
            {
                EnsureNotDisposed();

                if (_maxLevelMax == value)
                    return;

                _maxLevelMax = value;

                Threading.ExecuteAction(() => slMaxLevel.Maximum = value, this);
            }
        }

        public int MaxLevelMax2
        {
            get
            {
                EnsureNotDisposed();

                return slMaxLevel2.Maximum;
            }

            set
            {
                EnsureNotDisposed();

                if (_maxLevelMax2 == value)
                    return;

                _maxLevelMax2 = value;

                Threading.ExecuteAction(() => slMaxLevel2.Maximum = value, this);
            }
        }

        /// <summary>
        /// Lower bound of the first max-level slider, cached in _maxLevelMin and applied through
        /// the same deferred write as the other setters.
        /// </summary>
        public int MaxLevelMin
        {
            get
            {
                EnsureNotDisposed();

                return slMaxLevel.Minimum;
            }

            set
            {
                EnsureNotDisposed();

                if (_maxLevelMin == value)
                    return;

                _maxLevelMin = value;

                Threading.ExecuteAction(() => slMaxLevel.Minimum = value, this);
            }
        }

    }
}
