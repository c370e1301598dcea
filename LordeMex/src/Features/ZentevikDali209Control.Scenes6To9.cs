/*
 * Exposes the border status, status message and text of the scene 6 to 9 widgets as properties of
 * the control. Each accessor first calls EnsureNotDisposed. Getters read the textbox or decorator
 * directly. Setters pass the assignment to Threading.ExecuteAction together with this control
 * instead of writing the widget inline.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali209Control : UserControl
    {
        public BorderStatus Scene6Status
        {
            get { EnsureNotDisposed(); return scene6Textbox.WidgetStatus; }
            // Status setters do not compare against the current status, so assigning the value
            // already shown still goes through ExecuteAction.
            set { EnsureNotDisposed(); Threading.ExecuteAction(() => scene6Textbox.WidgetStatus = value, this); }
        }
        public BorderStatus Scene7Status
        {
            get { EnsureNotDisposed(); return scene7Textbox.WidgetStatus; }
            set { EnsureNotDisposed(); Threading.ExecuteAction(() => scene7Textbox.WidgetStatus = value, this); }
        }
        public BorderStatus Scene8Status
        {
            get { EnsureNotDisposed(); return scene8Textbox.WidgetStatus; }
            set { EnsureNotDisposed(); Threading.ExecuteAction(() => scene8Textbox.WidgetStatus = value, this); }
        }
        public BorderStatus Scene9Status
        {
            get { EnsureNotDisposed(); return scene9Textbox.WidgetStatus; }
            set { EnsureNotDisposed(); Threading.ExecuteAction(() => scene9Textbox.WidgetStatus = value, this); }
        }

        public string Scene6StatusMessage
        {
            get { EnsureNotDisposed(); return _decoratorScene6.StatusMessage; }
            // The change check compares against the cached _scene6StatusMessage field, not the
            // decorator value that the getter returns. Setting "Ready" twice therefore schedules
            // only the first update, and scenes 7 and 8 work the same way.
            set { EnsureNotDisposed(); if (_scene6StatusMessage != value) { _scene6StatusMessage = value; Threading.ExecuteAction(() => _decoratorScene6.StatusMessage = value, this); } }
        }
        public string Scene7StatusMessage
        {
            get { EnsureNotDisposed(); return _decoratorScene7.StatusMessage; }
            set { EnsureNotDisposed(); if (_scene7StatusMessage != value) { _scene7StatusMessage = value; Threading.ExecuteAction(() => _decoratorScene7.StatusMessage = value, this); } }
        }
        public string Scene8StatusMessage
        {
            get { EnsureNotDisposed(); return _decoratorScene8.StatusMessage; }
            set { EnsureNotDisposed(); if (_scene8StatusMessage != value) { _scene8StatusMessage = value; Threading.ExecuteAction(() => _decoratorScene8.StatusMessage = value, this); } }
        }

        /// <summary>
        /// Text setters skip ExecuteAction when the textbox already holds the value. That
        /// comparison reads Text on the calling thread before any work is handed off.
        /// </summary>
        public string Scene9 { get { EnsureNotDisposed(); return scene9Textbox.Text; } set { EnsureNotDisposed(); if (scene9Textbox.Text != value) { Threading.ExecuteAction(() => scene9Textbox.Text = value, this); } } }
        public string Scene7 { get { EnsureNotDisposed(); return scene7Textbox.Text; } set { EnsureNotDisposed(); if (scene7Textbox.Text != value) { Threading.ExecuteAction(() => scene7Textbox.Text = value, this); } } }
        public string Scene8 { get { EnsureNotDisposed(); return scene8Textbox.Text; } set { EnsureNotDisposed(); if (scene8Textbox.Text != value) { Threading.ExecuteAction(() => scene8Textbox.Text = value, this); } } }
    }
}
