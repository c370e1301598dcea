/*
 * Exposes the text, border status and status message of the widgets for scenes 9 to 12 as public
 * properties of ZentevikDali209Control; scene 9 has only a status message. Every getter and setter
 * first calls EnsureNotDisposed. Getters read straight from the scene's textbox or decorator,
 * while setters pass the actual assignment to Threading.ExecuteAction together with this control.
 * Text and status-message setters skip that call when the value is unchanged, but they judge
 * "unchanged" differently: text against the textbox itself, messages against a private cached
 * field.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali209Control : UserControl
    {
        #region Scene 9 Widgets

        /// <summary>
        /// The setter compares against the cached _scene9StatusMessage, yet the getter returns
        /// _decoratorScene9.StatusMessage, so a value equal to the cached one is dropped even if
        /// the decorator currently shows something else.
        /// </summary>
        public string Scene9StatusMessage
        {
            get
            {
                this.EnsureNotDisposed();
                return _decoratorScene9.StatusMessage;
            }
            set
            {
                this.EnsureNotDisposed();
                if (this._scene9StatusMessage != value)
                {
                    // The cache is written before ExecuteAction is called, so setting the same
                    // message again right away returns without a second call.
                    this._scene9StatusMessage = value;
                    Threading.ExecuteAction(() => _decoratorScene9.StatusMessage = value, this);
                }
            }
        }

        #endregion

        #region Scene 10 Widgets

        public string Scene10
        {
            get
            {
                this.EnsureNotDisposed();
                return scene10Textbox.Text;
            }
            set
            {
                this.EnsureNotDisposed();
                // The current text is read here in the setter itself; when it already equals
                // value, for example both "abc", ExecuteAction is never called.
                if (scene10Textbox.Text != value)
                {
                    Threading.ExecuteAction(() =>
                    {
                        scene10Textbox.Text = value;
                    }, this);
                }
            }
        }

        public string Scene10StatusMessage
        {
            set
            {
                this.EnsureNotDisposed();
                if (this._scene10StatusMessage != value)
                {
                    this._scene10StatusMessage = value;
                    Threading.ExecuteAction(() => _decoratorScene10.StatusMessage = value, this);
                }
            }
            get
            {
                this.EnsureNotDisposed();
                return _decoratorScene10.StatusMessage;
            }
        }

        /// <summary>
        /// No comparison guards this setter, so every assignment, including setting the same
        /// BorderStatus twice, goes through ExecuteAction.
        /// </summary>
        public BorderStatus Scene10Status
        {
            get
            {
                this.EnsureNotDisposed();
                return scene10Textbox.WidgetStatus;
            }
            set
            {
                this.EnsureNotDisposed();
                Threading.ExecuteAction(() => scene10Textbox.WidgetStatus = value, this);
            }
        }

        #endregion

        #region Scene 11 Widgets

        public string Scene11
        {
            get
            {
                this.EnsureNotDisposed();
                return scene11Textbox.Text;
            }
            set
            {
                this.EnsureNotDisposed();
                // Same early return as Scene10: a value equal to the current Text skips the call.
                if (scene11Textbox.Text != value)
                {
                    Threading.ExecuteAction(() => scene11Textbox.Text = value, this);
                }
            }
        }

        public BorderStatus Scene11Status
        {
            get
            {
                this.EnsureNotDisposed();
                return scene11Textbox.WidgetStatus;
            }
            set
            {
                this.EnsureNotDisposed();
                Threading.ExecuteAction(() => scene11Textbox.WidgetStatus = value, this);
            }
        }

        public string Scene11StatusMessage
        {
            get
            {
                this.EnsureNotDisposed();
                return _decoratorScene11.StatusMessage;
            }
            set
            {
                this.EnsureNotDisposed();
                // As in scene 9, the comparison uses the cached field rather than the decorator's
                // value that the getter returns.
                if (this._scene11StatusMessage != value)
                {
                    this._scene11StatusMessage = value;
                    Threading.ExecuteAction(() => _decoratorScene11.StatusMessage = value, this);
                }
            }
        }

        #endregion

        #region Scene 12 Widgets

        public string Scene12
        {
            get
            {
                this.EnsureNotDisposed();
                return scene12Textbox.Text;
            }
            set
            {
                this.EnsureNotDisposed();
                if (scene12Textbox.Text != value)
                {
                    Threading.ExecuteAction(() =>
                    {
                        scene12Textbox.Text = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Like Scene10Status and Scene11Status, every set is forwarded without a comparison.
        /// </summary>
        public BorderStatus Scene12Status
        {
            get
            {
                this.EnsureNotDisposed();
                return scene12Textbox.WidgetStatus;
            }
            set
            {
                this.EnsureNotDisposed();
                Threading.ExecuteAction(() => scene12Textbox.WidgetStatus = value, this);
            }
        }

        public string Scene12StatusMessage
        {
            get
            {
                this.EnsureNotDisposed();
                return _decoratorScene12.StatusMessage;
            }
            set
            {
                this.EnsureNotDisposed();
                if (_scene12StatusMessage != value)
                {
                    // Updated before the assignment is handed off, so the cache and the skip check
                    // follow the last requested message.
                    _scene12StatusMessage = value;
                    Threading.ExecuteAction(() => _decoratorScene12.StatusMessage = value, this);
                }
            }
        }

        #endregion
    }
}
