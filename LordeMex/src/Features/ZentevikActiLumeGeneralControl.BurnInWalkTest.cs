/*
 * Exposes the burn-in and walk-test checkboxes, the calibrated setpoint field's border status, the
 * status messages of three decorators and a configuring flag as properties of the general control.
 * Every setter routes its widget change through Threading.ExecuteAction with this control as
 * target. The BurnIn and WalkTest getters read their checkbox the same way. The status and message
 * getters read directly on the calling thread. All accessors except BurnIn and WalkTest call
 * ThrowIfDisposed first.
 */
namespace LordeMex.Features
{
    using System.Windows.Forms;
    using Utility;
    
    public partial class ZentevikActiLumeGeneralControl : ZentevikActiLumeParentControl
    {
        /// <summary>
        /// The getter returns the setpoint field's WidgetStatus directly, while the setter applies
        /// the new status inside ExecuteAction.
        /// </summary>
        public BorderStatus CalibratedSetpointStatus 
        { 
            get
            {
                ThrowIfDisposed();
                return txtCalibratedSetpoint.WidgetStatus;
            }

            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(delegate
                {
                    txtCalibratedSetpoint.WidgetStatus = value;
                }, this);
            }
        }

        /// <summary>
        /// The message text is held by _calibratedSetpointDecorator rather than by the setpoint
        /// field itself.
        /// </summary>
        public string CalibratedSetpointStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _calibratedSetpointDecorator.StatusMessage;
            }

            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(delegate
                {
                    _calibratedSetpointDecorator.StatusMessage = value;
                }, this);
            }
        }

        /// <summary>
        /// Neither accessor calls ThrowIfDisposed, so a disposed control reaches ExecuteAction
        /// instead of failing here.
        /// </summary>
        public bool BurnIn
        {
            get
            {
                var isBurnInOn = false;
                // The checkbox is read inside the delegate and copied out through a captured local
                // that is returned after the call. This relies on the delegate having run before
                // ExecuteAction returns; if it has not, false is returned.
                Threading.ExecuteAction(delegate
                {
                    isBurnInOn = chkBurnIn.Checked;
                }, this);
                return isBurnInOn;
            }

            set
            {
                Threading.ExecuteAction(delegate
                {
                    chkBurnIn.Checked = value;
                }, this);
            }
        }

        /// <summary>
        /// The border status is kept on the checkbox widget, while the matching text is kept on
        /// _burnInDecorator in BurnInStatusMessage.
        /// </summary>
        public BorderStatus BurnInStatus
        {
            get
            {
                ThrowIfDisposed();
                return chkBurnIn.WidgetStatus;
            }

            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(delegate
                {
                    chkBurnIn.WidgetStatus = value;
                }, this);
            }
        }

        public string BurnInStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _burnInDecorator.StatusMessage;
            }

            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(delegate
                {
                    _burnInDecorator.StatusMessage = value;
                }, this);
            }
        }

        /// <summary>
        /// Reads the checkbox through a captured local in the same way as BurnIn. Like BurnIn, it
        /// skips the disposal check.
        /// </summary>
        public bool WalkTest
        {
            get
            {
                var isWalkTestOn = false;
                Threading.ExecuteAction(delegate
                {
                    isWalkTestOn = chkWalkTest.Checked;
                }, this);
                return isWalkTestOn;
            }

            set
            {
                Threading.ExecuteAction(delegate
                {
                    chkWalkTest.Checked = value;
                }, this);
            }
        }

        public BorderStatus WalkTestStatus
        {
            get
            {
                ThrowIfDisposed();
                return chkWalkTest.WidgetStatus;
            }

            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(delegate
                {
                    chkWalkTest.WidgetStatus = value;
                }, this);
            }
        }

        /// <summary>
        /// The walk-test message is kept on _walkTestDecorator, separate from the checkbox's
        /// WidgetStatus.
        /// </summary>
        public string WalkTestStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _walkTestDecorator.StatusMessage;
            }

            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(delegate
                {
                    _walkTestDecorator.StatusMessage = value;
                }, this);
            }
        }

        public bool ConfiguringAllowed
        {
            get
            {
                ThrowIfDisposed();
                return _configuringAllowed;
            }

            set
            {
                ThrowIfDisposed();
                // Only a real change stores the flag and schedules UpdateConfiguringState. Setting
                // the same value twice does no UI work.
                if (_configuringAllowed != value)
                {
                    // The field is written on the calling thread before the delegate is handed
                    // over, so UpdateConfiguringState sees the new value. The getter also returns
                    // it at once, whether or not ExecuteAction has run the delegate yet.
                    _configuringAllowed = value;
                    Threading.ExecuteAction(delegate
                        {
                            UpdateConfiguringState();
                        }, this);
                }
            }
        }
    }
}
