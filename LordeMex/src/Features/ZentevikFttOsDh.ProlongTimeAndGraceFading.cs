using System;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikFttOsDh : UserControl
    {
        /// <summary>
        /// Each property first calls EnsureNotDisposed, so any access after disposal throws
        /// ObjectDisposedException instead of reaching the disposed child controls. Getters read
        /// the slider slrProlongTime directly, while setters pass the assignment as a lambda to
        /// Threading.ExecuteAction together with this control.
        /// </summary>
        public int ProlongTimeMin
        {
            get
            {
                EnsureNotDisposed();
                return slrProlongTime.Minimum;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { slrProlongTime.Minimum = value; }, this);
            }
        }

        public int ProlongTimeMax
        {
            get
            {
                EnsureNotDisposed();
                return slrProlongTime.Maximum;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { slrProlongTime.Maximum = value; }, this);
            }
        }

        public BorderStatus ProlongTimeStatus
        {
            get
            {
                EnsureNotDisposed();
                return slrProlongTime.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { slrProlongTime.WidgetStatus = value; }, this);
            }
        }

        /// <summary>
        /// The message is held by _prolongTimeStatusDecorator, not the slider, while the matching
        /// BorderStatus above sits on slrProlongTime itself, so the two are set independently.
        /// </summary>
        public string ProlongTimeStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _prolongTimeStatusDecorator.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { _prolongTimeStatusDecorator.StatusMessage = value; }, this);
            }
        }

        /// <summary>
        /// The getter reads chkProlongTimeInfinite directly, but the setter goes through
        /// SetProlongInfinite rather than assigning Checked, so whatever that method does alongside
        /// the checkbox also runs on every assignment.
        /// </summary>
        public bool ProlongTimeInfinite
        {
            get
            {
                EnsureNotDisposed();
                return chkProlongTimeInfinite.Checked;
            }
            set
            {
                EnsureNotDisposed();
                SetProlongInfinite(value);
            }
        }

        /// <summary>
        /// Unlike the prolong slider, the grace fading slider's current Value is exposed here along
        /// with its range and status, using the same guard and ExecuteAction pattern.
        /// </summary>
        public int GraceFading
        {
            get
            {
                EnsureNotDisposed();
                return slrGraceFading.Value;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { slrGraceFading.Value = value; }, this);
            }
        }

        public int GraceFadingMin
        {
            get
            {
                EnsureNotDisposed();
                return slrGraceFading.Minimum;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { slrGraceFading.Minimum = value; }, this);
            }
        }

        public int GraceFadingMax
        {
            get
            {
                EnsureNotDisposed();
                return slrGraceFading.Maximum;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { slrGraceFading.Maximum = value; }, this);
            }
        }

        public BorderStatus GraceFadingStatus
        {
            get
            {
                EnsureNotDisposed();
                return slrGraceFading.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { slrGraceFading.WidgetStatus = value; }, this);
            }
        }

        /// <summary>
        /// The message is held by _graceFadingStatusDecorator, paired with the slider's own
        /// WidgetStatus above.
        /// </summary>
        public string GraceFadingStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _graceFadingStatusDecorator.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { _graceFadingStatusDecorator.StatusMessage = value; }, this);
            }
        }

        /// <summary>
        /// The flag lives in _configuringAllowed rather than being read back from
        /// tableLayoutPanel.Enabled, so the getter works without touching the panel.
        /// </summary>
        public bool ConfiguringAllowed
        {
            get
            {
                EnsureNotDisposed();
                return _configuringAllowed;
            }
            set
            {
                EnsureNotDisposed();

                // UpdateTableLayoutEnabled is only handed to Threading.ExecuteAction when the
                // value actually changes, so assigning the same value twice schedules no work.
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    Threading.ExecuteAction(UpdateTableLayoutEnabled, this);
                }
            }
        }

        /// <summary>
        /// Each status decorator is disposed with the null-conditional operator, so any decorator
        /// that was never created is skipped without an exception. This happens before
        /// base.Dispose(disposing) runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _holdTimeStatusDecorator?.Dispose();
            _prolongTimeStatusDecorator?.Dispose();
            _backgroundLightLevelStatusDecorator?.Dispose();
            _graceFadingStatusDecorator?.Dispose();
            _occupancyStatusDecorator?.Dispose();
            _daylightBasedControlStatusDecorator?.Dispose();
            _ledIndicatorStatusDecorator?.Dispose();
            _fieldTaskLevelDecorator?.Dispose();
            base.Dispose(disposing);
        }

        private void UpdateTableLayoutEnabled()
        {
            // Disabling the panel also disables every control it contains, which is how one flag
            // turns off all configuration inputs at once.
            tableLayoutPanel.Enabled = _configuringAllowed;
        }

        private void EnsureNotDisposed()
        {
            // The exception uses GetType().Name, so a derived control reports its own runtime type
            // name rather than ZentevikFttOsDh.
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }
    }
}
