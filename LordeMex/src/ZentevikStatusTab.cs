using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using LordeMex.Properties;

using Utility;
namespace LordeMex {
    /// <summary>
    ///     A status tab is used to simulate a control tab that displays a label, an icon describing the action that has
    ///     been performed, the status of that action and a progress indicator.
    /// </summary>
    [ComVisible(false)]
    public class ZentevikStatusTab : UserControl {
        private const    int    STATUS_ICON_MARGIN = 5;
        private const    int    LABEL_MARGIN_RIGHT = 5;
        private const    string LABEL_MODIFIED_SUFFIX = "*";
        private readonly ToolTip _toolTip;
        private          string _label;
        private          string _labelSuffix;
        private          bool   _modified;
        private          TabStatus _status;
        private          string    _statusMessage;
        private          bool      _active;
        private          int       _progress;
        private          TabAction _action;
        private          bool      _drawIcon;
        private          Bitmap    _icon;
        private          ProgressStyle _progressStyle;
        private          int           _marqueeMinProgress;
        private          int           _marqueeMaxProgress;
        private volatile Thread        _progressMarqueeThread;

        /// <summary>
        ///     The progress bar styling options that are available to this control.
        /// </summary>
        public enum ProgressStyle {
            /// <summary>
            ///     Indicates progress as a regular progress bar.
            /// </summary>
            Continuous,

            /// <summary>
            ///     Indicates progress as a back and forth movement.
            /// </summary>
            Marquee
        }

        /// <summary>
        ///     The status options that are visually representated by this control.
        /// </summary>
        public enum TabStatus {
            /// <summary>
            ///     Indicates that the result of an action is unknown.
            /// </summary>
            Unknown,

            /// <summary>
            ///     Indicates that an action has been requested, but has not yet started processing.
            /// </summary>
            Pending,

            /// <summary>
            ///     Indicates that an action is executing.
            /// </summary>
            InProgress,

            /// <summary>
            ///     Indicates that an action completed successfully.
            /// </summary>
            Success,

            /// <summary>
            ///     Indicates that an action completed, but with warnings.
            /// </summary>
            Warning,

            /// <summary>
            ///     Indicates that an action experienced an error.
            /// </summary>
            Error,

            /// <summary>
            ///     Indicates that the tab was reset before an action; no result is shown yet.
            /// </summary>
            Init,

            /// <summary>
            ///     Indicates that an action is executing (shown as <see cref="InProgress"/>).
            /// </summary>
            Progressing,

            /// <summary>
            ///     Indicates that an action failed (shown as <see cref="Error"/>).
            /// </summary>
            Failed,

            /// <summary>
            ///     Indicates that no action is running and the last one did not fail.
            /// </summary>
            Idle,

            /// <summary>
            ///     Indicates that the device reports the configuration as not valid (shown as <see cref="Warning"/>).
            /// </summary>
            InvalidConfiguration
        }

        /// <summary>
        ///     The common action identifiers available for use with this component.
        /// </summary>
        public enum TabAction {
            Unknown,
            Reading,
            Writing,
            WriteAndVerifyRead,
            WriteAndVerifyWrite,
            Verify,
            Error,
            Resetting,
            NoActions,
            Programming,
            Verifying,
            Calculating
        }

        public ZentevikStatusTab() {
            _toolTip                 = new ToolTip();
            // Marquee is the default style, so ProgressMarqueeStart works on a new control without
            // setting ProgressionStyle first.
            _progressStyle           = ProgressStyle.Marquee;
            SetAutoScaleMode();
            // Double buffering avoids flicker from the frequent repaints driven by the marquee
            // thread.
            DoubleBuffered = true;
            Load          += ctrlZentevikTab_Load;
            Paint         += OnPaint;
            Resize        += OnResize;
            _progress      = 0;
            _modified      = false;
            _status        = TabStatus.Unknown;
            _active        = false;
            // Click is an EventHandler, so this binds to the OnPaint(object, EventArgs) overload
            // that refreshes the tooltip, not to the painting overload that Paint binds to.
            Click         += OnPaint;
        }

        /// <summary>
        ///     Controls the text to show on this tab.
        /// </summary>
        public string Label {
            get {
                ThrowIfDisposed();
                return _label;
            }
            set {
                ThrowIfDisposed();

                _label = value;
                Invalidate();
            }
        }

        /// <summary>
        ///     Controls the current status being shown on this tab. This will adjust the iconography being shown to represent
        ///     the currently specified status.
        /// </summary>
        public TabStatus Status {
            get {
                ThrowIfDisposed();
                return _status;
            }
            set {
                ThrowIfDisposed();

                _status = value;
                Invalidate();
            }
        }

        /// <summary>
        ///     Controls the current action to represent to the user as part of the feedback shown by this tab.
        /// </summary>
        public TabAction Action {
            get {
                ThrowIfDisposed();
                return _action;
            }
            set {
                ThrowIfDisposed();

                _action = value;
                Invalidate();
            }
        }

        /// <summary>
        ///     Gets/Sets the status message on this status tab which will be shown as a tooltip that follows the current cursor as
        ///     it rests on the tab
        /// </summary>
        public string StatusMessage {
            get {
                ThrowIfDisposed();
                return _statusMessage;
            }
            set {
                ThrowIfDisposed();

                _statusMessage = value;
                // The tooltip update is passed to Threading.ExecuteActionAsync with this control
                // instead of being run inline in the setter.
                Threading.ExecuteActionAsync(ShowOrHideStatusMessageAsToolTip, this);
            }
        }

        /// <summary>
        ///     Controls the dirty status of this tab.
        /// </summary>
        public bool Modified {
            get {
                ThrowIfDisposed();
                return _modified;
            }
            set {
                ThrowIfDisposed();

                _modified = value;
                // _labelSuffix is recomputed from _modified by SetIncompleteFlag. Setting
                // _modified alone does not change the drawn text until that runs.
                Threading.ExecuteActionAsync(SetIncompleteFlag, this);
            }
        }

        /// <summary>
        ///     Gets and sets if the status tab is to be shown as active.  A tab is set to active if it has a user control hosted
        ///     under it that is
        ///     set to visible == true.
        /// </summary>
        public bool Active {
            get {
                ThrowIfDisposed();
                return _active;
            }
            set {
                ThrowIfDisposed();

                _active = value;
                // The background colour follows _active through UpdateActiveStatus. Load also
                // calls it so the initial colour matches _active.
                Threading.ExecuteActionAsync(UpdateActiveStatus, this);
            }
        }

        /// <summary>
        ///     Gets or sets the visual style of the progress bar.
        /// </summary>
        public ProgressStyle ProgressionStyle {
            get {
                ThrowIfDisposed();
                return _progressStyle;
            }
            set {
                ThrowIfDisposed();

                _progressStyle = value;
                Invalidate();
            }
        }

        /// <summary>
        ///     Gets or sets the progress percentage the user control in this tab is reporting.
        /// </summary>
        public int Progress {
            get {
                ThrowIfDisposed();
                return _progress;
            }
            set {
                ThrowIfDisposed();

                // Values outside 0..100 are clipped, for example 150 becomes 100 and -5 becomes 0.
                _progress = Validation.Clip(value, 0, 100);
                Invalidate();
            }
        }

        /// <summary>
        ///     Starts the marquee animation timer.
        /// </summary>
        public void ProgressMarqueeStart() {
            // The animation starts only in Marquee style, and only one thread is created while one
            // is already running. Calling this twice has no further effect.
            if (_progressStyle.Equals(ProgressStyle.Marquee)) {
                if (_progressMarqueeThread == null) {
                    _progressMarqueeThread = new Thread(ProgressMarqueeThread);
                    _progressMarqueeThread.Start();
                }
            }
        }

        /// <summary>
        ///     Stops the marquee animation.
        /// </summary>
        public void ProgressMarqueeStop() {
            // The field is copied to a local first so a null field makes this a no-op. The thread
            // is joined before the bounds are reset, so the animation cannot advance them again
            // after they are cleared.
            var thread = _progressMarqueeThread;
            if (thread != null) {
                _progressMarqueeThread.Abort();
                _progressMarqueeThread.Join();
                _marqueeMinProgress    = 0;
                _marqueeMaxProgress    = 0;
                _progressMarqueeThread = null;
            }
        }

        /// <summary>
        ///     Performs the marquee timer.
        /// </summary>
        private void ProgressMarqueeThread() {
            try {
                // The loop ends when ProgressMarqueeStop clears the field or the thread is no
                // longer Running. An abort from ProgressMarqueeStop ends up in the
                // ThreadAbortException handler below.
                while (_progressMarqueeThread != null) {
                    if (!_progressMarqueeThread.ThreadState.Equals(ThreadState.Running)) {
                        break;
                    }

                    Invalidate();
                    // Invalidate is called about every 10 ms, so the marquee steps at most about
                    // 100 times a second. A full sweep of 200 steps (max to 100, then min to 100)
                    // takes roughly two seconds or more.
                    Thread.Sleep(0x0A);
                }
            } catch (ThreadAbortException) { }
        }

        #region Overrides

        protected override void Dispose(bool disposing) {
            if (disposing) {
                // The animation thread is stopped before the tooltip and icon are disposed, so no
                // further Invalidate calls come from it during teardown.
                ProgressMarqueeStop();
                _toolTip.Dispose();
                _icon?.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        ///     Shows or hides the status message as a tooltip.
        /// </summary>
        private void ShowOrHideStatusMessageAsToolTip() {
            // A null or empty message removes every tooltip from this ToolTip rather than setting
            // blank text.
            if (!string.IsNullOrEmpty(_statusMessage)) {
                _toolTip.SetToolTip(this, _statusMessage);
            } else {
                _toolTip.RemoveAll();
            }
        }

        /// <summary>
        ///     Determines if this control has been disposed of.
        /// </summary>
        private void ThrowIfDisposed() {
            // Every public property accessor checks this first, so using the control after
            // disposal throws ObjectDisposedException instead of touching disposed resources.
            if (IsDisposed) {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        #endregion
        #region Paint handlers

        /// <summary>
        ///     Helper method used during painting to draw the status icon.
        /// </summary>
        /// <param name="g"> The graphics to render into </param>
        private void DrawStatusIcon(Graphics g) {
            // This value centres the icon vertically. For example, with Height 24 and a 16 px
            // icon, the margin is 12 - 8 = 4.
            var verticalProgressBarIconMargin = (Height / 2) - (_icon.Height / 2);
            if (_drawIcon) {
                g.DrawImage(_icon, new Rectangle(STATUS_ICON_MARGIN, verticalProgressBarIconMargin, _icon.Width, _icon.Height));
            }
        }

        /// <summary>
        ///     Helper method used during painting to draw the tab title.
        /// </summary>
        /// <param name="g"> The graphics to render into </param>
        private void DrawTabText(Graphics g) {
            Font font = ColorScheme.ZentevikStatusTabColors.Font;
            int  textWidth;
            // The label's available width leaves room for the icon with a margin on both sides.
            // For example, with Width 200 and an icon 16 wide, the width is 200 - 10 - 16 - 5 =
            // 169. Without an icon it is Width - 10.
            if (_drawIcon) {
                textWidth = Width - (2 * STATUS_ICON_MARGIN) - _icon.Width - LABEL_MARGIN_RIGHT;
            } else {
                textWidth = Width - LABEL_MARGIN_RIGHT - LABEL_MARGIN_RIGHT;
            }

            // The truncation is given _labelSuffix so the modified marker stays visible when the
            // label is shortened to fit textWidth.
            var truncatedString = TextTruncation.Truncate(_label, g, font, textWidth, _labelSuffix);

            var textHeight = (int) g.MeasureString(truncatedString, font) .Height;

            var color = _active
                            ? ColorScheme.ZentevikStatusTabColors.ActiveForeground
                            : ColorScheme.ZentevikStatusTabColors.InactiveForeground;

            var brush = new SolidBrush(color);

            if (_drawIcon) {
                // With an icon, the text starts just right of it at icon width + 10. Without one,
                // it starts at a fixed 10 px. In both cases the text is centred vertically using
                // its measured height.
                g.DrawString(truncatedString, font, brush, _icon.Width + 2 * STATUS_ICON_MARGIN, ((Height / 2) - (textHeight / 2)));
            } else {
                const float OFFSET = 10f;
                g.DrawString(truncatedString, font, brush, OFFSET, ((Height / 2) - (textHeight / 2)));
            }

            brush.Dispose();
        }

        /// <summary>
        ///     Helper method that paints the progress bar.
        /// </summary>
        /// <param name="g"> The graphics to render into </param>
        private void DrawProgressBar(Graphics g) {
            if (_progressStyle.Equals(ProgressStyle.Continuous)) {
                if (_progress > 0) {
                    Brush brush;

                    // The continuous fill is proportional to _progress, which is kept in 0..100.
                    // For example, 40 with Width 200 fills 80 px. Nothing is drawn at 0.
                    int fillWidth = (int) ((_progress / 100.0f) * Width);

                    brush = new LinearGradientBrush(new Point(0, 0), new Point(0, Height), ColorScheme.ZentevikStatusTabColors.ProgressBarLight, ColorScheme.ZentevikStatusTabColors.ProgressBarDark);

                    g.FillRectangle(brush, 0, 0, fillWidth, Height);

                    brush.Dispose();
                }
            }

            if (_progressStyle.Equals(ProgressStyle.Marquee)) {
                // Each paint advances the marquee by one step. _marqueeMaxProgress grows from 0 to
                // 100 first, then _marqueeMinProgress grows to 100, and when both reach 100 they
                // return to 0. For example, with Width 200, min 30 and max 100 give a start x of
                // 60 and a fill width argument of 200. The marquee advances only while the
                // animation thread exists, so painting alone does not move it.
                if (_progressMarqueeThread != null) {
                    if (_marqueeMaxProgress == 100) {
                        _marqueeMinProgress += 1;
                    } else {
                        _marqueeMaxProgress += 1;
                    }

                    int fillWidth = (int) ((_marqueeMinProgress / 100.0f) * Width);
                    int fillWidthMax = (int) ((_marqueeMaxProgress / 100.0f) * Width);

                    Brush brush = new LinearGradientBrush(new Point(0, 0), new Point(0, Height), ColorScheme.ZentevikStatusTabColors.ProgressBarLight, ColorScheme.ZentevikStatusTabColors.ProgressBarDark);

                    g.FillRectangle(brush, fillWidth, 0, fillWidthMax, Height);
                    brush.Dispose();
                    if (_marqueeMinProgress == 100 && _marqueeMaxProgress == 100) {
                        _marqueeMinProgress = 0;
                        _marqueeMaxProgress = 0;
                    }
                }
            }
        }

        /// <summary>
        ///     Refreshes the status message tooltip when the control is clicked.
        /// </summary>
        /// <param name="sender"> The sender of this message </param>
        /// <param name="eventArgs"> Event arguments detailing this event </param>
        private void OnPaint(object sender, EventArgs eventArgs) {
            // The tooltip is deactivated while its text is replaced and then reactivated, so the
            // current _statusMessage takes effect on click.
            _toolTip.Active = false;
            ShowOrHideStatusMessageAsToolTip();
            _toolTip.Active = true;
        }

        /// <summary>
        ///     Helper method that handles the repainting logic for this control.
        /// </summary>
        /// <param name="sender"> The sender of this message </param>
        /// <param name="e"> Event arguments detailing this event </param>
        private void OnPaint(object sender, PaintEventArgs e) {
            // The order of these steps matters. The icon is reset to the NoStatus image and marked
            // as not drawn before SetStatusIcon runs, so a status or action that no case matches
            // never shows a stale icon from an earlier paint. _icon also stays non-null, which
            // DrawStatusIcon and DrawTabText rely on because they read _icon.Height and
            // _icon.Width. The progress bar is drawn first so the icon and text are painted over
            // it.
            _drawIcon = false;
            _icon     = Resources.NoStatus;
            DrawProgressBar(e.Graphics);
            SetStatusIcon();
            DrawStatusIcon(e.Graphics);
            DrawTabText(e.Graphics);
        }

        /// <summary>
        ///     Repaints the control when the control is resized.
        /// </summary>
        /// <param name="sender"> The object sending this message </param>
        /// <param name="eventArgs"> Event arguments detailing this event </param>
        private void OnResize(object sender, EventArgs eventArgs) {
            Invalidate();
        }

        #endregion

        /// <summary>
        ///     Helper method used to show an asterisk on the tab as a sign that the tab has been modified but not
        ///     saved.
        /// </summary>
        private void SetIncompleteFlag() {
            // An unmodified tab gets an empty suffix, so the label is drawn without a marker.
            _labelSuffix = _modified ? LABEL_MODIFIED_SUFFIX : string.Empty;
            Invalidate();
        }

        /// <summary>
        ///     Updates the colors of the tab depending on whether or not it is active
        /// </summary>
        private void UpdateActiveStatus() {
            BackColor = _active
                            ? ColorScheme.ZentevikStatusTabColors.ActiveBackground
                            : ColorScheme.ZentevikStatusTabColors.InactiveBackground;
            Invalidate();
        }
        /// <summary>
        ///     This methods sets the status icon based on the
        ///     properties currently set in the control
        /// </summary>
        /// <remarks>
        ///     This method is intended to be called from the paint handler to
        ///     set the currently correct image before it is drawn
        /// </remarks>
        private void SetStatusIcon() {
            // Pending, InProgress and Progressing share the same icons. Verify and WriteAndVerifyRead share the
            // warning icon. Programming shows as Writing, Verifying as Verify.
            switch (_status) {
                case TabStatus.Pending:
                case TabStatus.InProgress:
                case TabStatus.Progressing: {
                    switch (_action) {
                        case TabAction.Reading: {
                            _icon = Resources.ReadPending;
                            break;
                        }

                        case TabAction.Writing:
                        case TabAction.Programming: {
                            _icon = Resources.WritePending;
                            break;
                        }

                        case TabAction.Resetting: {
                            _icon = Resources.ResetPending;
                            break;
                        }

                        case TabAction.WriteAndVerifyRead:
                        case TabAction.WriteAndVerifyWrite: {
                            _icon = Resources.WriteAndVerifyPending;
                            break;
                        }
                    }

                    break;
                }

                case TabStatus.Success: {
                    switch (_action) {
                        case TabAction.Reading: {
                            _icon = Resources.ReadSuccess;
                            break;
                        }

                        case TabAction.Writing:
                        case TabAction.Programming: {
                            _icon = Resources.WriteSuccess;
                            break;
                        }

                        case TabAction.Resetting: {
                            _icon = Resources.ResetSuccess;
                            break;
                        }

                        case TabAction.WriteAndVerifyRead: {
                            _icon = Resources.WriteAndVerifysuccess;
                            break;
                        }

                        case TabAction.Verify:
                        case TabAction.Verifying: {
                            _icon = Resources.VerifySuccess;
                            break;
                        }
                    }

                    break;
                }

                case TabStatus.Warning:
                case TabStatus.InvalidConfiguration: {
                    switch (_action) {
                        case TabAction.Reading: {
                            _icon = Resources.ReadWarning;
                            break;
                        }

                        case TabAction.Writing:
                        case TabAction.Programming: {
                            _icon = Resources.WriteWarning;
                            break;
                        }

                        case TabAction.Resetting: {
                            _icon = Resources.ResetWarning;
                            break;
                        }

                        case TabAction.Verify:
                        case TabAction.Verifying:
                        case TabAction.WriteAndVerifyRead: {
                            _icon = Resources.WriteAndVerifyWarning;
                            break;
                        }
                    }

                    break;
                }

                case TabStatus.Error:
                case TabStatus.Failed: {
                    switch (_action) {
                        case TabAction.Reading: {
                            _icon = Resources.ReadError;
                            break;
                        }

                        case TabAction.Writing:
                        case TabAction.Programming: {
                            _icon = Resources.WriteError;
                            break;
                        }

                        case TabAction.Resetting: {
                            _icon = Resources.ResetError;
                            break;
                        }

                        case TabAction.WriteAndVerifyRead: {
                            _icon = Resources.WriteAndVerifyReadError;
                            break;
                        }

                        case TabAction.WriteAndVerifyWrite: {
                            _icon = Resources.WriteAndVerifyWriteError;
                            break;
                        }

                        case TabAction.Verify:
                        case TabAction.Verifying: {
                            _icon = Resources.VerifyError;
                            break;
                        }

                        case TabAction.Error: {
                            _icon = Resources.InternalError;
                            break;
                        }
                    }

                    break;
                }

                // Unknown, and any status not listed, draws no icon. In the cases above, an action
                // with no matching branch leaves the NoStatus image set by OnPaint, and _drawIcon
                // still becomes true. For example, Success with Writing shows WriteSuccess, while
                // Success with WriteAndVerifyWrite shows NoStatus.
                default: {
                    _drawIcon = false;
                    return;
                }
            }

            _drawIcon = true;
        }

        /// <summary>
        ///     Event handler for when the component is loaded.
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="args"> </param>
        private void ctrlZentevikTab_Load(object sender, EventArgs args) {
            UpdateActiveStatus();
        }

        private void SetAutoScaleMode() {
            AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
