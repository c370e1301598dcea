/*
 * Exposes the text, border status and status message of three scene text boxes, plus one switch
 * that enables or disables the main table layout. Every getter and setter first calls
 * EnsureNotDisposed. Setters hand the actual widget change to Threading.ExecuteAction together
 * with this control. Text and status-message setters skip unchanged values, while status setters
 * always dispatch. Status messages and the configuring flag are cached in fields, and the
 * decorators or layout hold the displayed state.
 */
using LordeMex.Features;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali209Control : UserControl
    {
        /// <summary>
        /// Reads straight from the text box, so the getter returns whatever the box currently
        /// shows.
        /// </summary>
        public string Scene13
        {
            get
            {
                EnsureNotDisposed();
                return scene13Textbox.Text;
            }
            set
            {
                EnsureNotDisposed();
                // The comparison uses the box's current text, so setting the same string twice
                // does no work and sends nothing to Threading.ExecuteAction.
                if (scene13Textbox.Text == value)
                {
                    return;
                }

                Threading.ExecuteAction(
                    () =>
                    {
                        // The disposal check is repeated inside the action so it also holds at the
                        // moment the action runs, not only when the setter was called.
                        EnsureNotDisposed();
                        scene13Textbox.Text = value;
                    }, this);
            }
        }

        /// <summary>
        /// Unlike the text and message setters, this one has no equality check, so every assignment
        /// dispatches an action, even one that repeats the current status.
        /// </summary>
        public BorderStatus Scene13Status
        {
            get
            {
                EnsureNotDisposed();
                return scene13Textbox.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(
                    () =>
                    {
                        EnsureNotDisposed();
                        scene13Textbox.WidgetStatus = value;
                    }, this);
            }
        }

        public string Scene13StatusMessage
        {
            get
            {
                EnsureNotDisposed();
                // The getter reads the decorator, while the setter compares against the cached
                // field. The two can differ if the decorator's message is changed by other means.
                return _decoratorScene13.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                // For example, assigning "A" and then "A" again returns here on the second call,
                // even if the decorator now shows something else.
                if (_scene13StatusMessage == value)
                {
                    return;
                }

                _scene13StatusMessage = value;
                Threading.ExecuteAction(
                    () =>
                    {
                        EnsureNotDisposed();
                        // The action reads the cached field when it runs rather than the captured
                        // value. It therefore applies whichever message was cached last.
                        _decoratorScene13.StatusMessage = _scene13StatusMessage;
                    }, this);
            }
        }

        /// <summary>
        /// Scene 14 repeats the Scene13 pattern of reading from the text box and skipping unchanged
        /// text.
        /// </summary>
        public string Scene14
        {
            get
            {
                EnsureNotDisposed();
                return scene14Textbox.Text;
            }
            set
            {
                EnsureNotDisposed();
                if (scene14Textbox.Text == value)
                {
                    return;
                }

                Threading.ExecuteAction(
                    () =>
                    {
                        EnsureNotDisposed();
                        scene14Textbox.Text = value;
                    }, this);
            }
        }

        public BorderStatus Scene14Status
        {
            get
            {
                EnsureNotDisposed();
                return scene14Textbox.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(
                    () =>
                    {
                        EnsureNotDisposed();
                        scene14Textbox.WidgetStatus = value;
                    }, this);
            }
        }

        /// <summary>
        /// Same cached-field comparison and field-reading action as Scene13StatusMessage, applied
        /// to the scene 14 decorator.
        /// </summary>
        public string Scene14StatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _decoratorScene14.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                if (_scene14StatusMessage == value)
                {
                    return;
                }

                _scene14StatusMessage = value;
                Threading.ExecuteAction(
                    () =>
                    {
                        EnsureNotDisposed();
                        _decoratorScene14.StatusMessage = _scene14StatusMessage;
                    }, this);
            }
        }

        /// <summary>
        /// Scene 15 text follows the same read-from-box, skip-if-equal, dispatch-on-change pattern.
        /// </summary>
        public string Scene15
        {
            get
            {
                EnsureNotDisposed();
                return scene15Textbox.Text;
            }
            set
            {
                EnsureNotDisposed();
                if (scene15Textbox.Text == value)
                {
                    return;
                }

                Threading.ExecuteAction(
                    () =>
                    {
                        EnsureNotDisposed();
                        scene15Textbox.Text = value;
                    }, this);
            }
        }

        public BorderStatus Scene15Status
        {
            get
            {
                EnsureNotDisposed();
                return scene15Textbox.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(
                    () =>
                    {
                        EnsureNotDisposed();
                        scene15Textbox.WidgetStatus = value;
                    }, this);
            }
        }

        /// <summary>
        /// Same caching rule as the other status messages, applied to the scene 15 decorator.
        /// </summary>
        public string Scene15StatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _decoratorScene15.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                if (_scene15StatusMessage == value)
                {
                    return;
                }

                _scene15StatusMessage = value;
                Threading.ExecuteAction(
                    () =>
                    {
                        EnsureNotDisposed();
                        _decoratorScene15.StatusMessage = _scene15StatusMessage;
                    }, this);
            }
        }

        public bool ConfiguringAllowed
        {
            get
            {
                EnsureNotDisposed();
                // Returns the cached flag, not MainTableLayout209.Enabled, so it reports the newly
                // set value as soon as the setter stores it.
                return _configuringAllowed;
            }
            set
            {
                EnsureNotDisposed();
                if (_configuringAllowed == value)
                {
                    return;
                }

                // The field is updated before dispatching, so the duplicate check above sees the
                // new value on the next call.
                _configuringAllowed = value;
                Threading.ExecuteAction(
                    () =>
                    {
                        EnsureNotDisposed();
                        // Uses the captured value rather than the field, so each dispatched action
                        // applies the value from its own call.
                        MainTableLayout209.Enabled = value;
                    }, this);
            }
        }
    }
}
