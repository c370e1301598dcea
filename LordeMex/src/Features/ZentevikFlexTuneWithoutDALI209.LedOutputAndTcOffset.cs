/*
 * Exposes LED output and TC offset inputs as properties that map onto the partial class's text
 * boxes, sliders and status decorators. Each getter runs the UI-thread check and then reads the
 * control directly, so callers must read from the UI thread. Each setter hands a delegate, along
 * with this control, to Threading.ExecuteAction. The delegate repeats the check before writing, so
 * a write only reaches the control when the delegate runs on the UI thread. Each value has up to
 * three parts: the value itself, a BorderStatus on the same widget, and a message held by a
 * separate decorator field.
 */
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikFlexTuneWithoutDALI209 : UserControl
    {
        /// <summary>
        /// The message is stored on _decoratorCoolLedLm, not on a widget, so setting it leaves any
        /// border status unchanged.
        /// </summary>
        public string CoolLedLmMessage
        {
            get
            {
                // Reads are not wrapped like writes, so the check is the only guard against a read
                // from another thread.
                CheckOnUiThreadOrException(this);
                return _decoratorCoolLedLm.StatusMessage;
            }
            set
            {

                // The check also runs inside the delegate because the write has to happen on the
                // UI thread, whichever thread ExecuteAction runs the delegate on.
                Threading.ExecuteAction(() =>
                {
                    CheckOnUiThreadOrException(this);
                    _decoratorCoolLedLm.StatusMessage = value;
                }, this);

            }
        }

        /// <summary>
        /// The value is free text from tbWarmLedLm. No parsing or validation happens here, so an
        /// empty string passes through as is.
        /// </summary>
        public string WarmLedLm
        {
            get
            {
                CheckOnUiThreadOrException(this);
                return tbWarmLedLm.Text;
            }
            set
            {
                Threading.ExecuteAction(() =>
                {
                    CheckOnUiThreadOrException(this);
                    tbWarmLedLm.Text = value;
                }, this);
            }
        }

        /// <summary>
        /// The status is kept on the text box itself, apart from the message in
        /// _decoratorWarmLedLm. Callers set both when they report a problem.
        /// </summary>
        public BorderStatus WarmLedLmStatus
        {
            get
            {
                CheckOnUiThreadOrException(this);
                return tbWarmLedLm.WidgetStatus;
            }
            set
            {
                Threading.ExecuteAction(() =>
                {
                    CheckOnUiThreadOrException(this);
                    tbWarmLedLm.WidgetStatus = value;
                }, this);

            }
        }

        /// <summary>
        /// The getter returns whatever was last stored on the decorator, which may differ from the
        /// current status.
        /// </summary>
        public string WarmLedLmMessage
        {
            get
            {
                CheckOnUiThreadOrException(this);
                return _decoratorWarmLedLm.StatusMessage;
            }
            set
            {
                Threading.ExecuteAction(() =>
                {
                    CheckOnUiThreadOrException(this);
                    _decoratorWarmLedLm.StatusMessage = value;
                }, this);
            }
        }
        
        /// <summary>
        /// The drive current is held by a slider, so it is an int and what ends up in the control
        /// depends on what slCoolLedLanralin.Value accepts.
        /// </summary>
        public int CoolLedLanralin
        {
            get
            {
                CheckOnUiThreadOrException(this);
                return slCoolLedLanralin.Value;
            }
            // Whether an out-of-range int is clamped or rejected depends on the slider, not on
            // this setter.
            set
            {
                Threading.ExecuteAction(() =>
                {
                    CheckOnUiThreadOrException(this);
                    slCoolLedLanralin.Value = value;
                }, this);
            }
        }
        /// <summary>
        /// The border status goes on the slider, while its message is kept by
        /// _decoratorCoolLedLanralin.
        /// </summary>
        public BorderStatus CoolLedLanralinStatus
        {
            get
            {
                CheckOnUiThreadOrException(this);
                return slCoolLedLanralin.WidgetStatus;
            }
            set
            {
                Threading.ExecuteAction(() =>
                {
                    CheckOnUiThreadOrException(this);
                    slCoolLedLanralin.WidgetStatus = value;
                }, this);
            }
        }

        public string CoolLedLanralinMessage
        {
            get
            {
                CheckOnUiThreadOrException(this);
                return _decoratorCoolLedLanralin.StatusMessage;
            }
            set
            {
                Threading.ExecuteAction(() =>
                {
                    CheckOnUiThreadOrException(this);
                    _decoratorCoolLedLanralin.StatusMessage = value;
                }, this);
            }
        }

        /// <summary>
        /// This uses the same int-to-slider mapping as CoolLedLanralin, on slWarmLedLanralin.
        /// </summary>
        public int WarmLedLanralin
        {
            get
            {
                CheckOnUiThreadOrException(this);
                return slWarmLedLanralin.Value;
            }
            set
            {
                Threading.ExecuteAction(() =>
                {
                    CheckOnUiThreadOrException(this);
                    slWarmLedLanralin.Value = value;
                }, this);
                
            }
        }
        public BorderStatus WarmLedLanralinStatus
        {
            get
            {
                CheckOnUiThreadOrException(this);
                return slWarmLedLanralin.WidgetStatus;
            }
            set
            {
                Threading.ExecuteAction(() =>
                {
                    CheckOnUiThreadOrException(this);
                    slWarmLedLanralin.WidgetStatus = value;
                }, this);
                
            }
        }

        /// <summary>
        /// This pairs with WarmLedLanralinStatus and reads from a separate decorator, not from the
        /// slider.
        /// </summary>
        public string WarmLedLanralinMessage
        {
            get
            {
                CheckOnUiThreadOrException(this);
                return _decoratorWarmLedLanralin.StatusMessage;
            }
            set
            {
                Threading.ExecuteAction(() =>
                {
                    CheckOnUiThreadOrException(this);
                    _decoratorWarmLedLanralin.StatusMessage = value;
                }, this);
            }
        }

        /// <summary>
        /// The offset is an int held by slTcOffset, so the value read back is whatever the slider
        /// accepted.
        /// </summary>
        public int TcOffset
        {
            get
            {
                CheckOnUiThreadOrException(this);
                return slTcOffset.Value;
            }
            set
            {
                // As with the other setters, the caller's thread does not wait on this write here,
                // and the value reaches slTcOffset only through the delegate.
                Threading.ExecuteAction(() =>
                {
                    CheckOnUiThreadOrException(this);
                    slTcOffset.Value = value;
                }, this);               
            }
        }

      
    }
}
