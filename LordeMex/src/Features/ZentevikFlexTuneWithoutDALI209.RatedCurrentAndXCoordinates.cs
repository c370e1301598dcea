/*
 * Exposes the rated-current and X/Y coordinate inputs of this control as string and BorderStatus
 * properties. Each field comes as a group: the text from a text box, its border state from
 * WidgetStatus, and a status message from a matching _decorator field. Every getter and setter
 * first calls ExecuteUpdateDataFromExtra. Getters then read the widget directly, while setters
 * pass the assignment as a lambda, with this control, to Threading.ExecuteAction.
 */
using System.Windows.Forms;
using Utility;
using Languages;

namespace LordeMex.Features
{
    public partial class ZentevikFlexTuneWithoutDALI209 : UserControl
    {
        /// <summary>
        /// The message lives on _decoratorCoolRatedCurrent, not on a text box, so reading it
        /// returns whatever text was last set there.
        /// </summary>
        public string CoolRatedCurrentMessage
        {
            get
            {
                // Called before the read, so the value returned comes after whatever update
                // ExecuteUpdateDataFromExtra performs.
                ExecuteUpdateDataFromExtra();
                return _decoratorCoolRatedCurrent.StatusMessage;
            }
            set
            {
                ExecuteUpdateDataFromExtra();
                // The write is handed over as a lambda rather than assigned here, so the new
                // message is applied through Threading.ExecuteAction with this control.
                Threading.ExecuteAction(() => _decoratorCoolRatedCurrent.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Returns the raw text of tbWarmRatedCurrent; no parsing or range check happens here, so
        /// an empty or non-numeric entry comes back unchanged.
        /// </summary>
        public string WarmRatedCurrent
        {
            get
            {
                ExecuteUpdateDataFromExtra();
                return tbWarmRatedCurrent.Text;
            }
            set
            {
                ExecuteUpdateDataFromExtra();
                Threading.ExecuteAction(() => tbWarmRatedCurrent.Text = value, this);
            }
        }
        /// <summary>
        /// Reads and writes the border state of the same text box that holds WarmRatedCurrent, so
        /// the text and its border status stay on one widget.
        /// </summary>
        public BorderStatus WarmRatedCurrentStatus
        {
            get
            {
                ExecuteUpdateDataFromExtra();
                return tbWarmRatedCurrent.WidgetStatus;
            }
            set
            {
                ExecuteUpdateDataFromExtra();
                Threading.ExecuteAction(() => tbWarmRatedCurrent.WidgetStatus = value, this);
            }
        }
        public string WarmRatedCurrentMessage
        {
            get
            {
                ExecuteUpdateDataFromExtra();
                return _decoratorWarmRatedCurrent.StatusMessage;
            }
            set
            {
                ExecuteUpdateDataFromExtra();
                Threading.ExecuteAction(() => _decoratorWarmRatedCurrent.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Coordinate properties follow the same pattern as the current fields: text on tbCoolX,
        /// state on its WidgetStatus, message on _decoratorCoolX.
        /// </summary>
        public string CoolX
        {
            get
            {
                ExecuteUpdateDataFromExtra();
                return tbCoolX.Text;
            }
            set
            {
                ExecuteUpdateDataFromExtra();
                Threading.ExecuteAction(() => tbCoolX.Text = value, this);
            }
        }
        public BorderStatus CoolXStatus
        {
            get
            {
                ExecuteUpdateDataFromExtra();
                return tbCoolX.WidgetStatus;
            }
            set
            {
                ExecuteUpdateDataFromExtra();
                Threading.ExecuteAction(() => tbCoolX.WidgetStatus = value, this);
            }
        }
        public string CoolXMessage
        {
            get
            {
                ExecuteUpdateDataFromExtra();
                return _decoratorCoolX.StatusMessage;
            }
            set
            {
                ExecuteUpdateDataFromExtra();
                Threading.ExecuteAction(() => _decoratorCoolX.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Paired with CoolX; each is stored in its own text box, so setting one does not change
        /// the other.
        /// </summary>
        public string WarmX
        {
            get
            {
                ExecuteUpdateDataFromExtra();
                return tbWarmX.Text;
            }
            set
            {
                ExecuteUpdateDataFromExtra();
                Threading.ExecuteAction(() => tbWarmX.Text = value, this);
            }
        }
        public BorderStatus WarmXStatus
        {
            get
            {
                ExecuteUpdateDataFromExtra();
                return tbWarmX.WidgetStatus;
            }
            set
            {
                ExecuteUpdateDataFromExtra();
                Threading.ExecuteAction(() => tbWarmX.WidgetStatus = value, this);
            }
        }
        public string WarmXMessage
        {
            get
            {
                ExecuteUpdateDataFromExtra();
                return _decoratorWarmX.StatusMessage;
            }
            set
            {
                ExecuteUpdateDataFromExtra();
                Threading.ExecuteAction(() => _decoratorWarmX.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Returns the text of tbCoolY as entered, with no conversion to a number.
        /// </summary>
        public string CoolY
        {
            get
            {
                ExecuteUpdateDataFromExtra();
                return tbCoolY.Text;
            }
            set
            {
                ExecuteUpdateDataFromExtra();
                Threading.ExecuteAction(() => tbCoolY.Text = value, this);
            }
        }
    }
}
