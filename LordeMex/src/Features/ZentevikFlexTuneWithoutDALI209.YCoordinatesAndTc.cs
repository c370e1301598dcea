/*
 * Exposes the cool and warm Y and Tc fields of this control as properties: text, border status and
 * a status message for each field. Text and status live on the matching text box, while each
 * message is held on a separate decorator field. Every getter reads the widget directly. Every
 * setter instead hands its assignment to Threading.ExecuteAction together with this control.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikFlexTuneWithoutDALI209 : UserControl
    {
        /// <summary>
        /// The getter bypasses Threading.ExecuteAction, so a read returns the widget's current
        /// state, which includes a set only once ExecuteAction has carried out its assignment.
        /// </summary>
        public BorderStatus CoolYStatus
        {
            get
            {
                return tbCoolY.WidgetStatus;
            }
            set
            {
                Threading.ExecuteAction(() => tbCoolY.WidgetStatus = value,this);
            }
        }
        /// <summary>
        /// Messages sit on _decoratorCoolY rather than on tbCoolY, so setting a message leaves the
        /// border status unchanged; status and message are always two separate assignments.
        /// </summary>
        public string CoolYMessage
        {
            get
            {
                return _decoratorCoolY.StatusMessage;
            }
            set
            {
                Threading.ExecuteAction(() => _decoratorCoolY.StatusMessage = value, this);
            }
        }
        /// <summary>
        /// Returns the raw text of tbWarmY with no parsing or validation, so callers get whatever
        /// string the box currently holds.
        /// </summary>
        public string WarmY
        {
            get
            {
                return tbWarmY.Text;
            }
            set
            {
                Threading.ExecuteAction(() => tbWarmY.Text = value, this);
            }
        }
        public BorderStatus WarmYStatus
        {
            get
            {
                return tbWarmY.WidgetStatus;
            }
            set
            {
                Threading.ExecuteAction(() => tbWarmY.WidgetStatus = value, this);
            }
        }
        public string WarmYMessage
        {
            get
            {
                return _decoratorWarmY.StatusMessage;
            }
            set
            {
                Threading.ExecuteAction(() => _decoratorWarmY.StatusMessage = value, this);
            }
        }
        /// <summary>
        /// Tc follows the Y pattern: text and status on tbCoolTc, message on _decoratorCoolTc.
        /// </summary>
        public string CoolTc
        {
            get
            {
                return tbCoolTc.Text;
            }
            set
            {
                Threading.ExecuteAction(() => tbCoolTc.Text = value, this);
            }
        }
        public BorderStatus CoolTcStatus
        {
            get
            {
                return tbCoolTc.WidgetStatus;
            }
            set
            {
                Threading.ExecuteAction(() => tbCoolTc.WidgetStatus = value, this);
            }
        }
        public string CoolTcMessage
        {
            get
            {
                return _decoratorCoolTc.StatusMessage;
            }
            set
            {
                Threading.ExecuteAction(() => _decoratorCoolTc.StatusMessage = value, this);
            }
        }
        public string WarmTc
        {
            get
            {
                return tbWarmTc.Text;
            }
            set
            {
                Threading.ExecuteAction(() => tbWarmTc.Text = value, this);
            }
        }
        public BorderStatus WarmTcStatus
        {
            get
            {
                return tbWarmTc.WidgetStatus;
            }
            set
            {
                Threading.ExecuteAction(() => tbWarmTc.WidgetStatus = value, this);
            }
        }
        /// <summary>
        /// Like every message setter, this passes this control as the second argument to
        /// Threading.ExecuteAction.
        /// </summary>
        public string WarmTcMessage
        {
            get
            {
                return _decoratorWarmTc.StatusMessage;
            }
            set
            {
                Threading.ExecuteAction(() => _decoratorWarmTc.StatusMessage = value, this);
            }
        }
    }
}
