/*
 * Exposes scene-status values, status messages and six scene numbers of the control as public
 * properties. Each getter reads the value live from a child widget, such as a group box, a
 * decorator or a numeric up-down. Each setter stores the new value in a private field instead and,
 * only when it differs from that field, raises a change event through
 * Utility.Threading.ExecuteAction. Status setters raise OnStatusChanged, while scene setters raise
 * OnSceneChanged.
 */
using System;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MCControl : UserControl
    {       
        /// <summary>
        /// The getter reads grpScenes3.WidgetStatus, not _sceneStatus3, so it reports whatever the
        /// widget shows rather than the last value set here.
        /// </summary>
        public BorderStatus ScenesStatus3
        {
            get
            {
                CheckWidgetDisposed();
                return grpScenes3.WidgetStatus;
            }
            set
            {
                CheckWidgetDisposed();
                // The comparison is against the stored field, so setting the same status twice
                // raises the event once and the second call does nothing.
                if (_sceneStatus3 != value)
                {
                   _sceneStatus3 = value;
                   // The event is passed as an action with this control as the second argument,
                   // instead of being called directly.
                   Utility.Threading.ExecuteAction(() => OnStatusChanged(EventArgs.Empty), this);
                }
            }
        }

        /// <summary>
        /// Reads the message from _decoratorScenes, while the setter only updates
        /// _sceneStatusMessage and signals StatusChanged.
        /// </summary>
        public string ScenesStatusMessage
        {
            get
            {
                CheckWidgetDisposed();
                return _decoratorScenes.StatusMessage;
            }
            set
            {
                CheckWidgetDisposed();
                if (_sceneStatusMessage != value)
                {
                   _sceneStatusMessage = value;
                   Utility.Threading.ExecuteAction(() => OnStatusChanged(EventArgs.Empty), this);
                }
            }
        }

        /// <summary>
        /// Same pattern as ScenesStatusMessage, paired with _decoratorScenes_2 and
        /// _sceneStatusMessage2.
        /// </summary>
        public string ScenesStatusMessage2
        {
            get
            {
                CheckWidgetDisposed();
                return _decoratorScenes_2.StatusMessage;
            }
            set
            {
                CheckWidgetDisposed();
                if (_sceneStatusMessage2 != value)
                {
                   _sceneStatusMessage2 = value;
                   Utility.Threading.ExecuteAction(() => OnStatusChanged(EventArgs.Empty), this);
                }
            }
        }

        /// <summary>
        /// Same pattern again, paired with _decoratorScenes_3 and _sceneStatusMessage3.
        /// </summary>
        public string ScenesStatusMessage3
        {
            get
            {
                CheckWidgetDisposed();
                return _decoratorScenes_3.StatusMessage;
            }
            set
            {
                CheckWidgetDisposed();
                if (_sceneStatusMessage3 != value)
                {
                   _sceneStatusMessage3 = value;
                   Utility.Threading.ExecuteAction(() => OnStatusChanged(EventArgs.Empty), this);
                }
            }
        }

        /// <summary>
        /// Scene properties follow the status pattern but raise OnSceneChanged, so listeners can
        /// tell a scene edit from a status edit.
        /// </summary>
        public byte Scene0
        {
            get
            {
                CheckWidgetDisposed();
                // The decimal-to-byte cast drops any fraction, so 12.7 becomes 12. A value outside
                // 0 to 255 throws OverflowException.
                return (Byte)nudScene0.Value;
            }
            set
            {
                CheckWidgetDisposed();
                if (_scene0 != value)
                {
                   _scene0 = value;
                   Utility.Threading.ExecuteAction(() => OnSceneChanged(EventArgs.Empty), this);
                }
            }
        }

        /// <summary>
        /// Second counterpart of Scene0, read from nudScene0_2 and stored in _scene0_2.
        /// </summary>
        public byte Scene0_2
        {
            get
            {
                CheckWidgetDisposed();
                return (Byte)nudScene0_2.Value;
            }
            set
            {
                CheckWidgetDisposed();
                if (_scene0_2 != value)
                {
                   _scene0_2 = value;
                   Utility.Threading.ExecuteAction(() => OnSceneChanged(EventArgs.Empty), this);
                }
            }
        }

        /// <summary>
        /// Third counterpart of Scene0, read from nudScene0_3 and stored in _scene0_3.
        /// </summary>
        public byte Scene0_3
        {
            get
            {
                CheckWidgetDisposed();
                return (Byte)nudScene0_3.Value;
            }
            set
            {
                CheckWidgetDisposed();
                if (_scene0_3 != value)
                {
                   _scene0_3 = value;
                   Utility.Threading.ExecuteAction(() => OnSceneChanged(EventArgs.Empty), this);
                }
            }
        }

        /// <summary>
        /// Scene1 and its _2 and _3 variants repeat the Scene0 pattern with their own up-down
        /// controls and fields.
        /// </summary>
        public byte Scene1
        {
            get
            {
                CheckWidgetDisposed();
                return (Byte)nudScene1.Value;
            }
            set
            {
                CheckWidgetDisposed();
                if (_scene1 != value)
                {
                   _scene1 = value;
                   Utility.Threading.ExecuteAction(() => OnSceneChanged(EventArgs.Empty), this);
                }
            }
        }

        public byte Scene1_2
        {
            get
            {
                CheckWidgetDisposed();
                return (Byte)nudScene1_2.Value;
            }
            set
            {
                CheckWidgetDisposed();
                if (_scene1_2 != value)
                {
                   _scene1_2 = value;
                   Utility.Threading.ExecuteAction(() => OnSceneChanged(EventArgs.Empty), this);
                }
            }
        }

        public byte Scene1_3
        {
            get
            {
                CheckWidgetDisposed();
                return (Byte)nudScene1_3.Value;
            }
            set
            {
                CheckWidgetDisposed();
                // Only a real change from _scene1_3 raises SceneChanged. Assigning the current
                // value leaves the field as it is and raises nothing.
                if (_scene1_3 != value)
                {
                   _scene1_3 = value;
                   Utility.Threading.ExecuteAction(() => OnSceneChanged(EventArgs.Empty), this);
                }
            }
        }
    }
}
