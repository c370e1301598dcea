using System;
using System.Drawing;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    ///     User control for Zentevik DALI 2.0 9 extension.
    /// </summary>
    public partial class ZentevikDali209Control : UserControl
    {
        /// <summary>
        ///     Gets or sets the coolest Correlated Color Temperature (CCT) value.
        /// </summary>
        /// <value>The coolest Correlated Color Temperature (CCT) value.</value>
        public string CCTCoolest
        {
            get
            {
                EnsureNotDisposed();

                return cctCoolestTextbox.Text;
            }
            set
            {
                // Checked on the calling thread, before anything is queued for the interface
                // thread.
                EnsureNotDisposed();
                // The comparison reads the text box on the calling thread; only the assignment and
                // the repaint go through Threading.ExecuteAction to the interface thread. An
                // unchanged value queues nothing.
                if (cctCoolestTextbox.Text != value)
                {
                    Threading.ExecuteAction(() =>
                    {
                        // A text box keeps null as an empty string, so setting null again still
                        // differs from Text and queues another update each time.
                        cctCoolestTextbox.Text = value;
                        Invalidate();
                    }, this);
                }
            }
        }

        /// <summary>
        ///     Gets or sets the coolest Correlated Color Temperature (CCT) value Status.
        /// </summary>
        /// <value>The coolest Correlated Color Temperature (CCT) value Status.</value>
        public BorderStatus CCTCoolestStatus
        {
            get
            {
                EnsureNotDisposed();

                // Reads the widget's own status, not _cctCoolestStatus, which is the field the
                // setter writes.
                return cctCoolestTextbox.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                // Compared with the stored field rather than the widget; only a change stores the
                // value and asks for a repaint.
                if (_cctCoolestStatus != value)
                {
                    _cctCoolestStatus = value;
                    Threading.ExecuteAction(() =>
                    {
                        cctCoolestTextbox.WidgetStatus = value;
                        Invalidate();
                    }, this);
                }
            }
        }

        /// <summary>
        ///     Gets or sets the coolest Correlated Color Temperature (CCT) message.
        /// </summary>
        /// <value>The coolest Correlated Color Temperature (CCT) message.</value>
        public string CCTCoolestStatusMessage
        {
            get
            {
                EnsureNotDisposed();

                // Reads the decorator's message, not _cctCoolestStatusMessage, which the setter
                // writes.
                return _decoratorCCTCoolest.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                if (_cctCoolestStatusMessage != value)
                {
                    _cctCoolestStatusMessage = value;
                    Threading.ExecuteAction(() =>
                    {
                        _decoratorCCTCoolest.StatusMessage = value;
                        Invalidate();
                    }, this);
                }
            }
        }

        /// <summary>
        ///     Gets or sets the warmest Correlated Color Temperature (CCT) value.
        /// </summary>
        /// <value>The warmest Correlated Color Temperature (CCT) value.</value>
        public string CCTWarmest
        {
            get
            {
                EnsureNotDisposed();

                return cctWarmestTextbox.Text;
            }
            set
            {
                EnsureNotDisposed();
                // Same pattern as CCTCoolest: compare on the calling thread, then assign and
                // repaint on the interface thread.
                if (cctWarmestTextbox.Text != value)
                {
                    Threading.ExecuteAction(() =>
                    {
                        cctWarmestTextbox.Text = value;
                        Invalidate();
                    }, this);
                }
            }
        }

        /// <summary>
        ///     Gets or sets the warmest Correlated Color Temperature (CCT) value Status.
        /// </summary>
        /// <value>The warmest Correlated Color Temperature (CCT) value Status.</value>
        public BorderStatus CCTWarmestStatus
        {
            get
            {
                EnsureNotDisposed();

                return cctWarmestTextbox.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                if (_cctWarmestStatus != value)
                {
                    _cctWarmestStatus = value;
                    Threading.ExecuteAction(() =>
                    {
                        cctWarmestTextbox.WidgetStatus = value;
                        Invalidate();
                    }, this);
                }
            }
        }

        /// <summary>
        ///     Gets or sets the warmest Correlated Color Temperature (CCT) message.
        /// </summary>
        /// <value>The warmest Correlated Color Temperature (CCT) message.</value>
        public string CCTWarmestStatusMessage
        {
            get
            {
                EnsureNotDisposed();

                return _decoratorCCTWarmest.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                if (_cctWarmestStatusMessage != value)
                {
                    _cctWarmestStatusMessage = value;
                    Threading.ExecuteAction(() =>
                    {
                        _decoratorCCTWarmest.StatusMessage = value;
                        Invalidate();
                    }, this);
                }
            }
        }

        /// <summary>
        ///     Gets or sets the Correlated Color Temperature (CCT) stepping.
        /// </summary>
        /// <value>The Correlated Color Temperature (CCT) stepping.</value>
        public int CCTStep
        {
            get
            {
                EnsureNotDisposed();

                // NumericUpDown.Value is a decimal, and Convert.ToInt32 rounds half to even, so
                // 2.5 gives 2 and 3.5 gives 4; a value outside the Int32 range throws
                // OverflowException.
                return Convert.ToInt32(numericCCTStep209.Value);
            }
            set
            {
                EnsureNotDisposed();
                if (_cctStep != value)
                {
                    _cctStep = value;
                    Threading.ExecuteAction(() =>
                    {
                        numericCCTStep209.Value = value;
                        Invalidate();
                    }, this);
                }
            }
        }

        /// <summary>
        ///     Gets or sets the Correlated Color Temperature (CCT) stepping Status.
        /// </summary>
        /// <value>The Correlated Color Temperature (CCT) stepping Status.</value>
        public BorderStatus CCTStepStatus
        {
            get
            {
                EnsureNotDisposed();

                return numericCCTStep209.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                if (_cctStepStatus != value)
                {
                    _cctStepStatus = value;
                    Threading.ExecuteAction(() =>
                    {
                        numericCCTStep209.WidgetStatus = value;
                        Invalidate();
                    }, this);
                }
            }
        }

        /// <summary>
        ///     Gets or sets the Correlated Color Temperature (CCT) stepping message.
        /// </summary>
        /// <value>The Correlated Color Temperature (CCT) stepping message.</value>
        public string CCTStepStatusMessage
        {
            get
            {
                EnsureNotDisposed();

                return _decoratorCCTStep.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                if (_cctStepStatusMessage != value)
                {
                    _cctStepStatusMessage = value;
                    Threading.ExecuteAction(() =>
                    {
                        _decoratorCCTStep.StatusMessage = value;
                        Invalidate();
                    }, this);
                }
            }
        }

        /// <summary>
        ///     Gets or sets the scene status.
        /// </summary>
        /// <value> The scene status.</value>
        public BorderStatus ScenesStatus
        {
            get
            {
                EnsureNotDisposed();

                // Reads the group's status, while the setter writes _sceneStatus.
                return grpScenes209.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                if (_sceneStatus != value)
                {
                    _sceneStatus = value;
                    Threading.ExecuteAction(() =>
                    {
                        grpScenes209.WidgetStatus = value;
                        Invalidate();
                    }, this);
                }
            }
        }
    }
}
