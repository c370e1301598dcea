using Utility;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikCodedMainsControl : UserControl
    {
        /// <summary>
        /// Scene2 to Scene11 all repeat this same pattern with their own control and field, so a
        /// change here belongs in each of them.
        /// </summary>
        public byte Scene2
        {
            get
            {
                EnsureNotDisposed();

                // Reads the control rather than _scene2, so on-screen edits are returned. The
                // decimal-to-byte cast drops any fraction and throws OverflowException outside
                // 0–255.
                return (byte)nudScene2.Value;
            }
            set
            {
                byte value1 = value;
                // Runs before the comparison and the cache write, so if it fails, _scene2 is left
                // unchanged.
                EnsureNotDisposed();
                // Compares with the last value set through this property, not with what the
                // control shows. After an on-screen edit, setting the previous value again is
                // skipped and the control keeps the edit.
                if (_scene2 != value1)
                {
                    // The cache changes on the calling thread before the control is updated, so a
                    // repeated equal set made before the update runs is still skipped.
                    _scene2 = value1;

                    // NumericUpDown throws ArgumentOutOfRangeException for a value outside its
                    // Minimum–Maximum range. By then _scene2 already holds the new value.
                    Threading.ExecuteAction(() => nudScene2.Value = value, this);
                }
            }
        }

        public byte Scene3
        {
            get
            {
                EnsureNotDisposed();

                return (byte)nudScene3.Value;
            }
            set
            {
                byte value1 = value;
                EnsureNotDisposed();
                if (_scene3 != value1)
                {
                    _scene3 = value1;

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
                byte value1 = value;
                EnsureNotDisposed();
                if (_scene4 != value1)
                {
                    _scene4 = value1;

                    Threading.ExecuteAction(() => nudScene4.Value = value, this);
                }
            }
        }

        public byte Scene5
        {
            get
            {
                EnsureNotDisposed();

                return (byte)nudScene5.Value;
            }
            set
            {
                byte value1 = value;
                EnsureNotDisposed();
                if (_scene5 != value1)
                {
                    _scene5 = value1;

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
                byte value1 = value;
                EnsureNotDisposed();
                if (_scene6 != value1)
                {
                    _scene6 = value1;

                    Threading.ExecuteAction(() => nudScene6.Value = value, this);
                }
            }
        }

        public byte Scene7
        {
            get
            {
                EnsureNotDisposed();

                return (byte)nudScene7.Value;
            }
            set
            {
                byte value1 = value;
                EnsureNotDisposed();
                if (_scene7 != value1)
                {
                    _scene7 = value1;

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
                byte value1 = value;
                EnsureNotDisposed();
                if (_scene8 != value1)
                {
                    _scene8 = value1;

                    Threading.ExecuteAction(() => nudScene8.Value = value, this);
                }
            }
        }

        public byte Scene9
        {
            get
            {
                EnsureNotDisposed();

                return (byte)nudScene9.Value;
            }
            set
            {
                byte value1 = value;
                EnsureNotDisposed();
                if (_scene9 != value1)
                {
                    _scene9 = value1;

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
                byte value1 = value;
                EnsureNotDisposed();
                if (_scene10 != value1)
                {
                    _scene10 = value1;

                    Threading.ExecuteAction(() => nudScene10.Value = value, this);
                }
            }
        }

        public byte Scene11
        {
            get
            {
                EnsureNotDisposed();

                return (byte)nudScene11.Value;
            }
            set
            {
                byte value1 = value;
                EnsureNotDisposed();
                if (_scene11 != value1)
                {
                    _scene11 = value1;

                    Threading.ExecuteAction(() => nudScene11.Value = value, this);
                }
            }
        }
    }
}
