/*
 * Exposes the prolong, smart and grace timer settings of this control, each with a border status
 * and a status message. Every accessor first calls EnsureNotDisposed. Setters, and the getters
 * that read a control's value, run their work through Threading.ExecuteAction with this control.
 * Status getters read WidgetStatus or the decorator's StatusMessage directly. The smart timer
 * value is held in _smartTime and copied into tbSmartTime as text.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeWiredModeControl : ZentevikActiLumeParentControl
    {
        public BorderStatus ProlongTimerStatus
        {
            get
            {
                EnsureNotDisposed();
                return tbProlongTime.WidgetStatus;
            }

            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(()=>tbProlongTime.WidgetStatus = value, this);
            }
        }


        public string ProlongTimerStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _prolongTimeDecorator.StatusMessage;
            }

            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(()=>_prolongTimeDecorator.StatusMessage=value, this);
            }
        }


        public int SmartTimer
        {
            get
            {
                EnsureNotDisposed();
                return _smartTime;
            }

            set
            {
                EnsureNotDisposed();
                // Equal values are skipped, so tbSmartTime.Text is not rewritten: setting 30 twice
                // updates the box only once. The getter returns _smartTime, not the text in the
                // box.
                if (_smartTime != value)
                {
                    _smartTime = value;
                    // The lambda captures value rather than _smartTime, so the box shows the
                    // number passed to this call even if the field changes before the action runs.
                    Threading.ExecuteAction(()=>tbSmartTime.Text = value.ToString(), this);
                }
            }
        }


        public BorderStatus SmartTimerStatus
        {
            get
            {
                EnsureNotDisposed();
                return tbSmartTime.WidgetStatus;
            }

            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(()=> tbSmartTime.WidgetStatus=value, this);
            }
        }


        public string SmartTimerStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _smartTimeDecorator.StatusMessage;
            }

            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(()=>_smartTimeDecorator.StatusMessage = value, this);
            }

        }


        public int GraceTimer
        {
            get
            {
                // ret stays 0 unless the action has assigned it by the time ExecuteAction returns.
                int ret = 0;
                EnsureNotDisposed();
                // SelectedValue must hold a boxed int; the unboxing cast throws if it is null or
                // of another type.
                Threading.ExecuteAction(() => ret = (int)cboGraceTimer.SelectedValue, this);
                return ret;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(()=> cboGraceTimer.SelectedValue = value, this);
            }
        }

        public BorderStatus GraceTimerStatus
        {
            get
            {
                EnsureNotDisposed();
                return cboGraceTimer.WidgetStatus;
            }

            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(()=> cboGraceTimer.WidgetStatus = value, this);
            }
        }


        public string GraceTimerStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _graceTimerDecorator.StatusMessage;
            }

            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(()=>_graceTimerDecorator.StatusMessage = value, this);
            }

        }


        public bool GraceFading
        {
            get
            {
                // As with GraceTimer, false is returned if the action has not assigned ret when
                // ExecuteAction returns.
                bool ret = false;
                EnsureNotDisposed();
                Threading.ExecuteAction(() => ret = chkGraceFading.Checked, this);
                return ret;
            }

            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(()=> chkGraceFading.Checked=value, this);
            }
        }
    }
}
