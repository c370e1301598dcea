/*
 * Keeps three scene status messages and seven byte scene numbers in step between callers and the
 * form's controls. Each setter calls CheckDisposed, compares the new value with a private cached
 * field and returns early when they match. When they differ, it stores the value in the cache and
 * passes the control update to ExecuteAction as a delegate. Getters read the control itself, so
 * they report what the control holds rather than the cache.
 */
using System.Windows.Forms;
using Languages;
using Utility;
using FeatureGenerics;


namespace LordeMex.Features
{
    /// <summary>
    /// Control for Zentevik DALI 102 MC4.
    /// </summary>
    public partial class ZentevikDali102MC4Control : UserControl
    {
        /// <summary>
        /// The getter reads the StatusMessage of the _decoratorScenes_2 decorator directly, while
        /// the setter's change check compares against _sceneStatusMessage2.
        /// </summary>
        public string ScenesStatusMessage2
        {
            get
            {
                CheckDisposed();
                return _decoratorScenes_2.StatusMessage;
            }
            set
            {
                CheckDisposed();
                // String != compares by value, so assigning an equal string, or null twice, skips
                // ExecuteAction and leaves the decorator untouched.
                if (_sceneStatusMessage2 != value)
                {
                    _sceneStatusMessage2 = value;
                    // The lambda captures value, so the decorator receives exactly the string that
                    // was cached one line earlier.
                    this.ExecuteAction(delegate { _decoratorScenes_2.StatusMessage = value; });
                }
                else
                {
                    return;
                }
            }
        }
        /// <summary>
        /// Same pattern as ScenesStatusMessage2, bound to _decoratorScenes_3 and its cache
        /// _sceneStatusMessage3.
        /// </summary>
        public string ScenesStatusMessage3
        {
            get
            {
                CheckDisposed();
                return _decoratorScenes_3.StatusMessage;
            }
            set
            {
                CheckDisposed();
                if (_sceneStatusMessage3 != value)
                {
                    _sceneStatusMessage3 = value;
                    this.ExecuteAction(delegate { _decoratorScenes_3.StatusMessage = value; });
                }
                else
                {
                    return;
                }
            }
        }
        /// <summary>
        /// Same pattern, bound to _decoratorScenes_4 and _sceneStatusMessage4.
        /// </summary>
        public string ScenesStatusMessage4
        {
            get
            {
                CheckDisposed();
                return _decoratorScenes_4.StatusMessage;
            }
            set
            {
                CheckDisposed();
                if (_sceneStatusMessage4 != value)
                {
                    _sceneStatusMessage4 = value;
                    this.ExecuteAction(delegate { _decoratorScenes_4.StatusMessage = value; });
                }
                else
                {
                    return;
                }
            }
        }
        /// <summary>
        /// Exposes the nudScene0 NumericUpDown as a byte.
        /// </summary>
        public byte Scene0
        {
            get
            {
                CheckDisposed();
                // NumericUpDown.Value is a decimal, and the explicit cast to byte drops any
                // fraction and throws OverflowException outside 0 to 255; a control showing 12
                // returns (byte)12m, which is 12.
                return (byte)nudScene0.Value;
            }
            set
            {
                CheckDisposed();
                // For example, setting 5 twice: the first call caches 5 and updates nudScene0,
                // while the second finds _scene0 already 5 and returns without touching the
                // control.
                if (_scene0 != value)
                {
                    _scene0 = value;
                    // The byte widens implicitly to decimal, and NumericUpDown throws
                    // ArgumentOutOfRangeException if it lies outside the control's Minimum to
                    // Maximum range.
                    this.ExecuteAction(() => { nudScene0.Value = value; });
                }
                else
                {
                    return;
                }
            }
        }
        /// <summary>
        /// Same as Scene0, backed by nudScene1 and _scene1.
        /// </summary>
        public byte Scene1
        {
            get
            {
                CheckDisposed();
                return (byte)nudScene1.Value;
            }
            set
            {
                CheckDisposed();
                if (_scene1 != value)
                {
                    _scene1 = value;
                    this.ExecuteAction(() => { nudScene1.Value = value; });
                }
                else
                {
                    return;
                }
            }
        }
        /// <summary>
        /// Same as Scene0, backed by nudScene2 and _scene2.
        /// </summary>
        public byte Scene2
        {
            get
            {
                CheckDisposed();
                return (byte)nudScene2.Value;
            }
            set
            {
                CheckDisposed();
                if (_scene2 != value)
                {
                    _scene2 = value;
                    this.ExecuteAction(() => { nudScene2.Value = value; });
                }
                else
                {
                    return;
                }
            }
        }
        /// <summary>
        /// The _2 suffix pairs this value with nudScene0_2 and its cache _scene0_2, following the
        /// same read-from-control, compare-with-cache pattern.
        /// </summary>
        public byte Scene0_2
        {
            get
            {
                CheckDisposed();
                return (byte)nudScene0_2.Value;
            }
            set
            {
                CheckDisposed();
                if (_scene0_2 != value)
                {
                    _scene0_2 = value;
                    this.ExecuteAction(() => { nudScene0_2.Value = value; });
                }
                else
                {
                    return;
                }
            }
        }
        /// <summary>
        /// Backed by nudScene1_2 and _scene1_2.
        /// </summary>
        public byte Scene1_2
        {
            get
            {
                CheckDisposed();
                return (byte)nudScene1_2.Value;
            }
            set
            {
                CheckDisposed();
                if (_scene1_2 != value)
                {
                    _scene1_2 = value;
                    this.ExecuteAction(() => { nudScene1_2.Value = value; });
                }
                else
                {
                    return;
                }
            }
        }
        /// <summary>
        /// Backed by nudScene0_3 and _scene0_3.
        /// </summary>
        public byte Scene0_3
        {
            get
            {
                CheckDisposed();
                return (byte)nudScene0_3.Value;
            }
            set
            {
                CheckDisposed();
                if (_scene0_3 != value)
                {
                    _scene0_3 = value;
                    this.ExecuteAction(() => { nudScene0_3.Value = value; });
                }
                else
                {
                    return;
                }
            }
        }
        /// <summary>
        /// Backed by nudScene1_3 and _scene1_3, and like the others its change check uses only the
        /// cache, not the control's current value.
        /// </summary>
        public byte Scene1_3
        {
            get
            {
                CheckDisposed();
                return (byte)nudScene1_3.Value;
            }
            set
            {
                CheckDisposed();
                if (_scene1_3 != value)
                {
                    _scene1_3 = value;
                    this.ExecuteAction(() => { nudScene1_3.Value = value; });
                }
                else
                {
                    return;
                }
            }
        }
    }
}
