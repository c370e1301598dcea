/*
 * Exposes the control's lumen fields as properties: text, border status and status message. Text
 * and status are read from text boxes or a combo box, and messages from separate decorator
 * objects. Every getter first calls EnsureNotDisposed and then reads the widget directly. Every
 * setter checks disposal, then hands the write to Threading.ExecuteAction with this control as
 * context. Inside that action it checks disposal again, so the test also applies at the moment the
 * write happens.
 */
using System.Windows.Forms;

using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikTunableWhiteControl : UserControl
    {
        /// <summary>
        /// Only a message property is defined here for the cool rated lumen. It reads and writes
        /// _decoratorCoolRatedLumen rather than a text box.
        /// </summary>
        public string CoolRatedLumenMessage
        {
            get
            {
                EnsureNotDisposed();
                return _decoratorCoolRatedLumen.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() =>
                {
                    EnsureNotDisposed();
                    _decoratorCoolRatedLumen.StatusMessage = value;
                }, this);
            }
        }
        /// <summary>
        /// Passes the raw text box string through unchanged, without parsing or validation, so
        /// callers receive and supply unconverted text.
        /// </summary>
        public string WarmRatedLumen
        {
            get
            {
                EnsureNotDisposed();
                return tbWarmRatedLumen.Text;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() =>
                {
                    EnsureNotDisposed();
                    tbWarmRatedLumen.Text = value;
                }, this);
            }
        }
        /// <summary>
        /// Reads or sets the BorderStatus kept on the warm rated lumen text box itself. This is
        /// separate from the message text held by its decorator.
        /// </summary>
        public BorderStatus WarmRatedLumenStatus
        {
            get
            {
                EnsureNotDisposed();
                return tbWarmRatedLumen.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() =>
                {
                    EnsureNotDisposed();
                    tbWarmRatedLumen.WidgetStatus = value;
                }, this);
            }
        }
        /// <summary>
        /// The message lives on _decoratorWarmRatedLumen, so setting it leaves the text box's Text
        /// and WidgetStatus untouched.
        /// </summary>
        public string WarmRatedLumenMessage
        {
            get
            {
                EnsureNotDisposed();
                return _decoratorWarmRatedLumen.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() =>
                {
                    EnsureNotDisposed();
                    _decoratorWarmRatedLumen.StatusMessage = value;
                }, this);
            }
        }
        /// <summary>
        /// Exposed as the combo box's selected index rather than its item text, so callers work
        /// with positions in its item list.
        /// </summary>
        public int LightOutputOverTcRange
        {
            get
            {
                EnsureNotDisposed();
                return cbsLightOutputOverTcRange.SelectedIndex;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() =>
                {
                    EnsureNotDisposed();
                    cbsLightOutputOverTcRange.SelectedIndex = value;
                }, this);
                // A second ExecuteAction call runs
                // ManufacturingStrategyComboBox_SelectedIndexChanged with the requested value
                // itself, not an index read back from the combo box. For example, setting 2 passes
                // 2 to the handler right after the index is assigned.
                Threading.ExecuteAction(() => ManufacturingStrategyComboBox_SelectedIndexChanged(value), this);
            }
        }
        /// <summary>
        /// The border status is stored on cbsLightOutputOverTcRange, the same widget whose
        /// SelectedIndex backs LightOutputOverTcRange.
        /// </summary>
        public BorderStatus LightOutputOverTcRangeStatus
        {
            get
            {
                EnsureNotDisposed();
                return cbsLightOutputOverTcRange.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() =>
                {
                    EnsureNotDisposed();
                    cbsLightOutputOverTcRange.WidgetStatus = value;
                }, this);
            }
        }
        /// <summary>
        /// Writes go to _decoratorLightOutputOverTcRange, not the combo box, so the selection is
        /// left unchanged.
        /// </summary>
        public string LightOutputOverTcRangeMessage
        {
            get
            {
                EnsureNotDisposed();
                return _decoratorLightOutputOverTcRange.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() =>
                {
                    EnsureNotDisposed();
                    _decoratorLightOutputOverTcRange.StatusMessage = value;
                }, this);
            }
        }
        /// <summary>
        /// Raw text of tbCoolLedLm, exchanged as a string with no numeric conversion in either
        /// direction.
        /// </summary>
        public string CoolLedLm
        {
            get
            {
                EnsureNotDisposed();
                return tbCoolLedLm.Text;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() =>
                {
                    EnsureNotDisposed();
                    tbCoolLedLm.Text = value;
                }, this);
            }
        }
        /// <summary>
        /// Border status of tbCoolLedLm, set through the same guarded ExecuteAction pattern as the
        /// text.
        /// </summary>
        public BorderStatus CoolLedLmStatus
        {
            get
            {
                EnsureNotDisposed();
                return tbCoolLedLm.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() =>
                {
                    EnsureNotDisposed();
                    tbCoolLedLm.WidgetStatus = value;
                }, this);
            }
        }
        /// <summary>
        /// Status message kept on _decoratorCoolLedLm, apart from the text box's text and border.
        /// </summary>
        public string CoolLedLmMessage
        {
            get
            {
                EnsureNotDisposed();
                return _decoratorCoolLedLm.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() =>
                {
                    EnsureNotDisposed();
                    _decoratorCoolLedLm.StatusMessage = value;
                }, this);
            }
        }
        /// <summary>
        /// Raw text of tbWarmLedLm. In this part only the value property is defined for it.
        /// </summary>
        public string WarmLedLm
        {
            get
            {
                EnsureNotDisposed();
                return tbWarmLedLm.Text;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() =>
                {
                    EnsureNotDisposed();
                    tbWarmLedLm.Text = value;
                }, this);
            }
        }
    }
}
