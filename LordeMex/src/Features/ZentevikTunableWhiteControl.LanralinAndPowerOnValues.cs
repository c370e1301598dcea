/*
 * Exposes the warm LED Lm, cool and warm LED lanralin, and power-on Tc settings as public
 * properties that forward to child widgets and their status decorators. Every getter and setter
 * first calls EnsureNotDisposed, so a disposed control is rejected before any widget is touched.
 * Getters read the widget directly on the calling thread. Setters wrap the assignment in a lambda
 * and hand it, with this control, to Utility.Threading.ExecuteAction, so every write goes through
 * that one shared path.
 */
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikTunableWhiteControl : UserControl
    {
        /// <summary>
        /// The status is stored on the text box itself, but the matching message lives on a
        /// separate decorator, so the two are set independently and either can change without the
        /// other.
        /// </summary>
        public BorderStatus WarmLedLmStatus
        {
            get { 
                EnsureNotDisposed();
                return tbWarmLedLm.WidgetStatus; }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => tbWarmLedLm.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Reads and writes go to _decoratorWarmLedLm rather than tbWarmLedLm, so that decorator
        /// field must be assigned before this property is used.
        /// </summary>
        public string WarmLedLmMessage
        {
            get {
                EnsureNotDisposed();
                return _decoratorWarmLedLm.StatusMessage; }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => _decoratorWarmLedLm.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Returns the slider's current position. The setter passes value to the slider unchanged,
        /// so any range limit is whatever slCoolLedLanralin itself enforces.
        /// </summary>
        public int CoolLedLanralin
        {
            get
            {
                EnsureNotDisposed();
                return slCoolLedLanralin.Value;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => slCoolLedLanralin.Value = value, this);
            }
        }

        /// <summary>
        /// Uses the same split as WarmLedLm: the status is kept on slCoolLedLanralin and the text
        /// on _decoratorCoolLedLanralin.
        /// </summary>
        public BorderStatus CoolLedLanralinStatus
        {
            get
            {
                EnsureNotDisposed();
                return slCoolLedLanralin.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => slCoolLedLanralin.WidgetStatus = value, this);
            }
        }

        public string CoolLedLanralinMessage
        {
            get
            {
                EnsureNotDisposed();
                return _decoratorCoolLedLanralin.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => _decoratorCoolLedLanralin.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Mirrors CoolLedLanralin but uses slWarmLedLanralin. The two sliders share no state here,
        /// so setting one does not adjust the other.
        /// </summary>
        public int WarmLedLanralin
        {
            get
            {
                EnsureNotDisposed();
                return slWarmLedLanralin.Value;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => slWarmLedLanralin.Value = value, this);
            }
        }

        public BorderStatus WarmLedLanralinStatus
        {
            get
            {
                EnsureNotDisposed();
                return slWarmLedLanralin.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => slWarmLedLanralin.WidgetStatus = value, this);
            }
        }

        public string WarmLedLanralinMessage
        {
            get
            {
                EnsureNotDisposed();
                return _decoratorWarmLedLanralin.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => _decoratorWarmLedLanralin.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// The getter reads slPowerOnTc.Value directly instead of going through ExecuteAction,
        /// which only the setter uses.
        /// </summary>
        public int PowerOnTc
        {
            get
            {
                EnsureNotDisposed();
                return slPowerOnTc.Value;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => slPowerOnTc.Value = value, this);
            }
        }

        public BorderStatus PowerOnTcStatus
        {
            get
            {
                EnsureNotDisposed();
                return slPowerOnTc.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => slPowerOnTc.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// As with the other message properties, value goes to _decoratorPowerOnTc as is, and
        /// nothing here filters a null or empty string.
        /// </summary>
        public string PowerOnTcMessage
        {
            get
            {
                EnsureNotDisposed();
                return _decoratorPowerOnTc.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => _decoratorPowerOnTc.StatusMessage = value, this);
            }
        }
    }
}
