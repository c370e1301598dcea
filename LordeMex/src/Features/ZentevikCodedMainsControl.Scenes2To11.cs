/*
 * Exposes ten byte properties, Scene2 through Scene11, each tied to a numeric up-down control
 * nudSceneN and a field _sceneN. Reads come straight from the control's Value. Writes first
 * compare against and update the field, then pass the control assignment to
 * Threading.ExecuteAction together with this control. Every accessor calls EnsureNotDisposed
 * before doing anything else.
 */
using Utility;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikCodedMainsControl : UserControl
    {
        /// <summary>
        /// The getter reads nudScene2, while the setter's change test looks only at _scene2.
        /// </summary>
        public byte Scene2
        {
            get
            {
                EnsureNotDisposed();

                // The decimal-to-byte cast drops any fraction and throws OverflowException for a
                // Value below 0 or above 255. For example, 12.7 becomes 12.
                return (byte)nudScene2.Value;
            }
            set
            {
                EnsureNotDisposed();
                // Writing the value already held in _scene2 skips the control entirely, so three
                // writes of 7 in a row cause only one assignment.
                if (_scene2 != value)
                {
                    // The field is updated before the assignment is handed off, so a repeated
                    // write of the same value is skipped regardless of when that assignment runs.
                    _scene2 = value;

                    // The lambda captures value, so the control receives exactly the byte passed
                    // to this setter.
                    Threading.ExecuteAction(() => nudScene2.Value = value, this);
                }
            }
        }

        /// <summary>
        /// Same pattern as Scene2, using nudScene3 for reads and _scene3 for the change test.
        /// </summary>
        public byte Scene3
        {
            get
            {
                EnsureNotDisposed();

                return (byte)nudScene3.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_scene3 != value)
                {
                    _scene3 = value;

                    Threading.ExecuteAction(() => nudScene3.Value = value, this);
                }
            }
        }

        public byte Scene4
        {
            get
            {
                EnsureNotDisposed();

                return (byte)nudScene4.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_scene4 != value)
                {
                    _scene4 = value;

                    Threading.ExecuteAction(() => nudScene4.Value = value, this);
                }
            }
        }

        /// <summary>
        /// Scene5 follows the Scene2 pattern, so its getter can also throw on a control Value
        /// outside 0–255.
        /// </summary>
        public byte Scene5
        {
            get
            {
                EnsureNotDisposed();

                return (byte)nudScene5.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_scene5 != value)
                {
                    _scene5 = value;

                    Threading.ExecuteAction(() => nudScene5.Value = value, this);
                }
            }
        }

        public byte Scene6
        {
            get
            {
                EnsureNotDisposed();

                return (byte)nudScene6.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_scene6 != value)
                {
                    _scene6 = value;

                    Threading.ExecuteAction(() => nudScene6.Value = value, this);
                }
            }
        }

        /// <summary>
        /// Same pattern as Scene2, using nudScene7 and _scene7.
        /// </summary>
        public byte Scene7
        {
            get
            {
                EnsureNotDisposed();

                return (byte)nudScene7.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_scene7 != value)
                {
                    _scene7 = value;

                    Threading.ExecuteAction(() => nudScene7.Value = value, this);
                }
            }
        }

        public byte Scene8
        {
            get
            {
                EnsureNotDisposed();

                return (byte)nudScene8.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_scene8 != value)
                {
                    _scene8 = value;

                    Threading.ExecuteAction(() => nudScene8.Value = value, this);
                }
            }
        }

        /// <summary>
        /// Same pattern as Scene2, using nudScene9 and _scene9.
        /// </summary>
        public byte Scene9
        {
            get
            {
                EnsureNotDisposed();

                return (byte)nudScene9.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_scene9 != value)
                {
                    _scene9 = value;

                    Threading.ExecuteAction(() => nudScene9.Value = value, this);
                }
            }
        }

        public byte Scene10
        {
            get
            {
                EnsureNotDisposed();

                return (byte)nudScene10.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_scene10 != value)
                {
                    _scene10 = value;

                    Threading.ExecuteAction(() => nudScene10.Value = value, this);
                }
            }
        }

        /// <summary>
        /// Last of the series, with the same read-from-control, write-through-field behaviour as
        /// Scene2, using nudScene11 and _scene11.
        /// </summary>
        public byte Scene11
        {
            get
            {
                EnsureNotDisposed();

                return (byte)nudScene11.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_scene11 != value)
                {
                    _scene11 = value;

                    Threading.ExecuteAction(() => nudScene11.Value = value, this);
                }
            }
        }
    }
}
