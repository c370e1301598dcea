/*
 * Exposes the warm rated current status and message, plus the cool and warm chromaticity x and y
 * values with their status and message, as string and BorderStatus properties over text boxes and
 * their decorators. Every accessor first calls EnsureNotDisposed. Getters read the widget or
 * decorator directly on the calling thread. Setters wrap the assignment in a lambda and pass it to
 * Threading.ExecuteAction together with this control. The properties share no state beyond those
 * widgets and need no particular call order.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features {
    public partial class ZentevikTunableWhiteControl : UserControl {
        /// <summary>
        /// The status lives on the text box itself, while the matching message property below is
        /// kept on a separate decorator, so the two are set independently.
        /// </summary>
        public BorderStatus WarmRatedCurrentStatus {
            get {
                EnsureNotDisposed();

                return tbWarmRatedCurrent.WidgetStatus;
            }
            set {
                EnsureNotDisposed();

                // The disposal check runs before the action is handed off, and the lambda captures
                // value, so the assignment uses the value given to this setter.
                Threading.ExecuteAction(() => tbWarmRatedCurrent.WidgetStatus = value, this);
            }
        }
        public string WarmRatedCurrentMessage {
            get {
                EnsureNotDisposed();

                return _decoratorWarmRatedCurrent.StatusMessage;
            }
            set {
                EnsureNotDisposed();

                Threading.ExecuteAction(() => _decoratorWarmRatedCurrent.StatusMessage = value, this);
            }
        }
        /// <summary>
        /// CoolX returns the raw text, so an empty or non-numeric entry comes back unchanged, with
        /// no parsing here.
        /// </summary>
        public string CoolX {
            get {
                EnsureNotDisposed();

                return tbCoolX.Text;
            }
            set {
                EnsureNotDisposed();

                Threading.ExecuteAction(() => tbCoolX.Text = value, this);
            }
        }
        public BorderStatus CoolXStatus {
            get {
                EnsureNotDisposed();

                return tbCoolX.WidgetStatus;
            }
            set {
                EnsureNotDisposed();

                Threading.ExecuteAction(() => tbCoolX.WidgetStatus = value, this);
            }
        }
        public string CoolXMessage {
            get {
                EnsureNotDisposed();

                return _decoratorCoolX.StatusMessage;
            }
            set {
                EnsureNotDisposed();

                Threading.ExecuteAction(() => _decoratorCoolX.StatusMessage = value, this);
            }
        }
        /// <summary>
        /// Warm x follows the same pattern as cool x, over tbWarmX and _decoratorWarmX.
        /// </summary>
        public string WarmX {
            get {
                EnsureNotDisposed();

                return tbWarmX.Text;
            }
            set {
                EnsureNotDisposed();

                Threading.ExecuteAction(() => tbWarmX.Text = value, this);
            }
        }
        public BorderStatus WarmXStatus {
            get {
                EnsureNotDisposed();

                return tbWarmX.WidgetStatus;
            }
            set {
                EnsureNotDisposed();

                Threading.ExecuteAction(() => tbWarmX.WidgetStatus = value, this);
            }
        }
        public string WarmXMessage {
            get {
                EnsureNotDisposed();

                return _decoratorWarmX.StatusMessage;
            }
            set {
                EnsureNotDisposed();

                Threading.ExecuteAction(() => _decoratorWarmX.StatusMessage = value, this);
            }
        }
        /// <summary>
        /// Cool y pairs with CoolX: tbCoolY holds the text and status, and _decoratorCoolY holds
        /// the message.
        /// </summary>
        public string CoolY {
            get {
                EnsureNotDisposed();

                return tbCoolY.Text;
            }
            set {
                EnsureNotDisposed();

                Threading.ExecuteAction(() => tbCoolY.Text = value, this);
            }
        }
        public BorderStatus CoolYStatus {
            get {
                EnsureNotDisposed();

                return tbCoolY.WidgetStatus;
            }
            set {
                EnsureNotDisposed();

                Threading.ExecuteAction(() => tbCoolY.WidgetStatus = value, this);
            }
        }
        public string CoolYMessage {
            get {
                EnsureNotDisposed();

                return _decoratorCoolY.StatusMessage;
            }
            set {
                EnsureNotDisposed();

                Threading.ExecuteAction(() => _decoratorCoolY.StatusMessage = value, this);
            }
        }
    }
}
