/*
 * Exposes four text fields of the tunable-white panel as string properties, alongside each field's
 * border status and, for three of them, the status message held by a matching decorator. Every
 * accessor first calls EnsureNotDisposed, so the control is checked before any widget is touched.
 * Getters read the widget directly on the calling thread. Setters wrap the assignment in a lambda
 * and hand it, together with this control, to Utility.Threading.ExecuteAction.
 */
using System;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikTunableWhiteControl : UserControl
    {
        #region Properties
        #region Proxy

        /// <summary>
        /// Returns the raw text, not a parsed number, so callers converting it must handle empty or
        /// malformed input themselves.
        /// </summary>
        public string WarmY
        {
            get
            {
                // The disposal check comes before the text box is read.
                EnsureNotDisposed();
                return this.tbWarmY.Text;
            }
            set
            {
                EnsureNotDisposed();
                // The lambda captures value, so the text applied is the one passed here even if
                // ExecuteAction runs the action later.
                Utility.Threading.ExecuteAction(new Action(() => tbWarmY.Text = value), this);
            }
        }

        /// <summary>
        /// Status is stored on the text box itself, while the message lives on a separate
        /// decorator, so the two are set independently and can disagree.
        /// </summary>
        public BorderStatus WarmYStatus
        {
            get
            {
                EnsureNotDisposed();
                return this.tbWarmY.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(new Action(() => tbWarmY.WidgetStatus = value), this);
            }
        }

        public string WarmYMessage
        {
            get
            {
                EnsureNotDisposed();
                // This reads from the decorator rather than the text box, and like every getter
                // here it is not routed through ExecuteAction.
                return this._decoratorWarmY.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(new Action(() => this._decoratorWarmY.StatusMessage = value), this);
            }
        }


        /// <summary>
        /// CoolTc and WarmTc repeat the WarmY pattern: text and status proxy the text box, and the
        /// message proxies its decorator.
        /// </summary>
        public string CoolTc
        {
            get
            {
                EnsureNotDisposed();
                return this.tbCoolTc.Text;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(new Action(() => tbCoolTc.Text = value), this);
            }
        }

        public BorderStatus CoolTcStatus
        {
            get
            {
                EnsureNotDisposed();
                return this.tbCoolTc.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(new Action(() => tbCoolTc.WidgetStatus = value), this);
            }
        }

        public string CoolTcMessage
        {
            get
            {
                EnsureNotDisposed();
                return this._decoratorCoolTc.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(new Action(() => this._decoratorCoolTc.StatusMessage = value), this);
            }
        }


        public string WarmTc
        {
            get
            {
                EnsureNotDisposed();
                return this.tbWarmTc.Text;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(new Action(() => tbWarmTc.Text = value), this);
            }
        }

        public BorderStatus WarmTcStatus
        {
            get
            {
                EnsureNotDisposed();
                return this.tbWarmTc.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(new Action(() => tbWarmTc.WidgetStatus = value), this);
            }
        }

        public string WarmTcMessage
        {
            get
            {
                EnsureNotDisposed();
                return this._decoratorWarmTc.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(new Action(() => this._decoratorWarmTc.StatusMessage = value), this);
            }
        }

        /// <summary>
        /// The rated-lumen box exposes only text and status, the same two widget members the other
        /// boxes proxy.
        /// </summary>
        public string CoolRatedLumen
        {
            get
            {
                EnsureNotDisposed();
                return this.tbCoolRatedLumen.Text;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(new Action(() => tbCoolRatedLumen.Text = value), this);
            }
        }

        public BorderStatus CoolRatedLumenStatus
        {
            get
            {
                EnsureNotDisposed();
                return this.tbCoolRatedLumen.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                // This setter is passed to ExecuteAction with this control, the same as every
                // other setter here.
                Utility.Threading.ExecuteAction(new Action(() => tbCoolRatedLumen.WidgetStatus = value), this);
            }
        }
        #endregion
        #endregion
    }
}
