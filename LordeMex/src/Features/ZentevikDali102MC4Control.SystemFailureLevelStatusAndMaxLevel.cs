using System.Windows.Forms;
using FeatureGenerics;
using Utility;
using LordeMex.Features;

namespace LordeMex.Features
{
    /// <summary>
    /// Zentevik Dali 102 Control Class
    /// </summary>
    /// <seealso cref="System.Windows.Forms.UserControl" />
    public partial class ZentevikDali102MC4Control : UserControl
    {
        #region Public Properties
        /// <summary>
        /// Gets or sets the System Failure level 2 status.
        /// </summary>
        /// <value>The System Failure level 2 status.</value>
        public BorderStatus SystemFailureLevelStatus2
        {
            get
            {
                // CheckDisposed runs before any widget access in every accessor, so a disposed
                // panel is never read or written.
                CheckDisposed();
                // Reads the widget rather than the cached field, so the result reflects what the
                // panel currently shows.
                return slSystemFailureLevel2.WidgetStatus;
            }
            set
            {
                CheckDisposed();
                // The check compares against the cached field, not the widget, so a value equal to
                // the last one set through this property is skipped even if the widget has since
                // changed.
                if (_systemFailureLevelStatus2 != value)
                {
                    // The cache is updated before the interface-thread update is scheduled, so a
                    // repeat of the same value is skipped even if that update has not run yet.
                    _systemFailureLevelStatus2 = value;
                    // The widget is written only inside this action, which per the panel design
                    // runs on the interface thread; the lambda captures the new value, not the
                    // field.
                    Threading.ExecuteAction(() =>
                    {
                        slSystemFailureLevel2.WidgetStatus = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the System Failure level 3 status.
        /// </summary>
        /// <value>The System Failure level 3 status.</value>
        public BorderStatus SystemFailureLevelStatus3
        {
            get
            {
                CheckDisposed();
                return slSystemFailureLevel3.WidgetStatus;
            }
            set
            {
                CheckDisposed();
                // Same cache-then-dispatch rule as SystemFailureLevelStatus2.
                if (_systemFailureLevelStatus3 != value)
                {
                    _systemFailureLevelStatus3 = value;
                    Threading.ExecuteAction(() =>
                    {
                        slSystemFailureLevel3.WidgetStatus = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the System Failure level 4 status.
        /// </summary>
        /// <value>The System Failure level 4 status.</value>
        public BorderStatus SystemFailureLevelStatus4
        {
            get
            {
                CheckDisposed();
                return slSystemFailureLevel4.WidgetStatus;
            }
            set
            {
                CheckDisposed();
                // Same cache-then-dispatch rule as SystemFailureLevelStatus2.
                if (_systemFailureLevelStatus4 != value)
                {
                    _systemFailureLevelStatus4 = value;
                    Threading.ExecuteAction(() =>
                    {
                        slSystemFailureLevel4.WidgetStatus = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the System Failure level status message.
        /// </summary>
        /// <value>The System Failure level status message.</value>
        public string SystemFailureLevelStatusMessage
        {
            get
            {
                CheckDisposed();
                // The message comes from the decorator, not the cached string.
                return _decoratorSystemFailureLevel.StatusMessage;
            }
            set
            {
                CheckDisposed();
                // String != compares contents, so an equal message is skipped; null is allowed,
                // and setting null again while the cache is null does nothing.
                if (_systemFailureLevelStatusMessage != value)
                {
                    _systemFailureLevelStatusMessage = value;
                    Threading.ExecuteAction(() =>
                    {
                        _decoratorSystemFailureLevel.StatusMessage = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the System Failure level status message 2.
        /// </summary>
        /// <value>The System Failure level status message 2.</value>
        public string SystemFailureLevelStatusMessage2
        {
            get
            {
                CheckDisposed();
                return _decoratorSystemFailureLevel_2.StatusMessage;
            }
            set
            {
                CheckDisposed();
                // Same content comparison and null handling as SystemFailureLevelStatusMessage.
                if (_systemFailureLevelStatusMessage2 != value)
                {
                    _systemFailureLevelStatusMessage2 = value;
                    Threading.ExecuteAction(() =>
                    {
                        _decoratorSystemFailureLevel_2.StatusMessage = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the System Failure level status message 3.
        /// </summary>
        /// <value>The System Failure level status message 3.</value>
        public string SystemFailureLevelStatusMessage3
        {
            get
            {
                CheckDisposed();
                return _decoratorSystemFailureLevel_3.StatusMessage;
            }
            set
            {
                CheckDisposed();
                // Same content comparison and null handling as SystemFailureLevelStatusMessage.
                if (_systemFailureLevelStatusMessage3 != value)
                {
                    _systemFailureLevelStatusMessage3 = value;
                    Threading.ExecuteAction(() =>
                    {
                        _decoratorSystemFailureLevel_3.StatusMessage = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the System Failure level status message 4.
        /// </summary>
        /// <value>The System Failure level status message 4.</value>
        public string SystemFailureLevelStatusMessage4
        {
            get
            {
                CheckDisposed();
                return _decoratorSystemFailureLevel_4.StatusMessage;
            }
            set
            {
                CheckDisposed();
                // Same content comparison and null handling as SystemFailureLevelStatusMessage.
                if (_systemFailureLevelStatusMessage4 != value)
                {
                    _systemFailureLevelStatusMessage4 = value;
                    Threading.ExecuteAction(() =>
                    {
                        _decoratorSystemFailureLevel_4.StatusMessage = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum level.
        /// </summary>
        /// <value>The maximum level.</value>
        public int MaxLevel
        {
            get
            {
                CheckDisposed();
                // Returns the slider's current value, which can differ from the cached _maxLevel
                // after the slider changes by other means.
                return slMaxLevel.Value;
            }
            set
            {
                CheckDisposed();
                // If the slider moves to 50 by other means after MaxLevel was set to 40, setting
                // 40 again is skipped and the slider stays at 50.
                if (_maxLevel != value)
                {
                    _maxLevel = value;
                    Threading.ExecuteAction(() =>
                    {
                        slMaxLevel.Value = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum level2.
        /// </summary>
        /// <value>The maximum level2.</value>
        public int MaxLevel2
        {
            get
            {
                CheckDisposed();
                return slMaxLevel2.Value;
            }
            set
            {
                CheckDisposed();
                // Same cached comparison as MaxLevel.
                if (_maxLevel2 != value)
                {
                    _maxLevel2 = value;
                    Threading.ExecuteAction(() =>
                    {
                        slMaxLevel2.Value = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum level3.
        /// </summary>
        /// <value>The maximum level3.</value>
        public int MaxLevel3
        {
            get
            {
                CheckDisposed();
                return slMaxLevel3.Value;
            }
            set
            {
                CheckDisposed();
                // Same cached comparison as MaxLevel.
                if (_maxLevel3 != value)
                {
                    _maxLevel3 = value;
                    Threading.ExecuteAction(() =>
                    {
                        slMaxLevel3.Value = value;
                    }, this);
                }
            }
        }
        #endregion Public Properties
    }
}
