using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeWiredModeControl : ZentevikActiLumeParentControl
    {
        /// <summary>
        /// Every accessor calls CheckInit first, so no value is read or written before that check.
        /// </summary>
        public BorderStatus ProlongTimerStatus
        {
            get
            {
                CheckInit();
                // Status getters read the widget directly without ExecuteAction, while setters
                // marshal through it.
                return tbProlongTime.WidgetStatus;
            }

            set
            {
                CheckInit();
                Threading.ExecuteAction(()=>tbProlongTime.WidgetStatus = value, this);
            }
        }


        public string ProlongTimerStatusMessage
        {
            get
            {
                CheckInit();
                return _prolongTimeDecorator.StatusMessage;
            }

            set
            {
                CheckInit();
                Threading.ExecuteAction(()=>_prolongTimeDecorator.StatusMessage=value, this);
            }
        }


        public int SmartTimer
        {
            get
            {
                CheckInit();
                // Returns the cached value, not the text box, so edits typed into tbSmartTime are
                // not reflected here.
                return _smartTime;
            }

            set
            {
                CheckInit();
                // Comparing the cached field skips the marshalled write when the value is
                // unchanged, so the box is not rewritten with the same text.
                if (_smartTime != value)
                {
                    _smartTime = value;
                    Threading.ExecuteAction(()=>tbSmartTime.Text = value.ToString(), this);
                }
            }
        }


        public BorderStatus SmartTimerStatus
        {
            get
            {
                CheckInit();
                return tbSmartTime.WidgetStatus;
            }

            set
            {
                CheckInit();
                Threading.ExecuteAction(()=> tbSmartTime.WidgetStatus=value, this);
            }
        }


        public string SmartTimerStatusMessage
        {
            get
            {
                CheckInit();
                return _smartTimeDecorator.StatusMessage;
            }

            set
            {
                CheckInit();
                Threading.ExecuteAction(()=>_smartTimeDecorator.StatusMessage = value, this);
            }

        }


        public int GraceTimer
        {
            get
            {
                // Stays 0 only if the action does not run before return; the getter relies on
                // ExecuteAction finishing the read before returning.
                int ret = 0;
                CheckInit();
                // Throws if no item is selected, since a null SelectedValue cannot be cast to int.
                Threading.ExecuteAction(() => ret = (int)cboGraceTimer.SelectedValue, this);
                return ret;
            }
            set
            {
                CheckInit();
                Threading.ExecuteAction(()=> cboGraceTimer.SelectedValue = value, this);
            }
        }

        public BorderStatus GraceTimerStatus
        {
            get
            {
                CheckInit();
                return cboGraceTimer.WidgetStatus;
            }

            set
            {
                CheckInit();
                Threading.ExecuteAction(()=> cboGraceTimer.WidgetStatus = value, this);
            }
        }


        public string GraceTimerStatusMessage
        {
            get
            {
                CheckInit();
                return _graceTimerDecorator.StatusMessage;
            }

            set
            {
                CheckInit();
                Threading.ExecuteAction(()=>_graceTimerDecorator.StatusMessage = value, this);
            }

        }


        public bool GraceFading
        {
            get
            {
                // Same pattern as GraceTimer: the checkbox is read through ExecuteAction and
                // copied out via the captured local.
                bool ret = false;
                CheckInit();
                Threading.ExecuteAction(() => ret = cbGraceFading.Checked, this);
                return ret;
            }

            set
            {
                CheckInit();
                Threading.ExecuteAction(()=> cbGraceFading.Checked=value, this);
            }
        }
    }
}
