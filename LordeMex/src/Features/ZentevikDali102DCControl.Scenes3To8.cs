/*
 * Exposes Scene3_2 through Scene8 as byte properties backed by NumericUpDown controls. Each getter
 * reads the live control value and casts its decimal to a byte. Each setter compares the new value
 * with a cached private field and returns early on a match. Otherwise it stores the value and
 * passes the control update to Threading.ExecuteAction along with this control. EnsureNotDisposed
 * runs first in every accessor.
 */
using System.Windows.Forms;
using Utility;
using Languages;

namespace LordeMex.Features
{
    public partial class ZentevikDali102DCControl : UserControl
    {
        public byte Scene3_2
        {
            get
            {
                EnsureNotDisposed();
                // The getter reads the control rather than _scene3_2, so it reflects whatever the
                // NumericUpDown currently holds. The explicit decimal-to-byte cast throws
                // OverflowException if the control holds a value above 255.
                return (byte)nudScene3_2.Value;
            }
            set
            {
                EnsureNotDisposed();
                // The equality check uses the cached field, not the control. For example, if
                // _scene3_2 is 10, setting 10 again returns here without touching the control.
                if (_scene3_2 == value) return;
                _scene3_2 = value;
                // The delegate captures value, so the control receives the same number that was
                // just cached. Assigning NumericUpDown.Value throws ArgumentOutOfRangeException if
                // the number lies outside the control's Minimum to Maximum range.
                Threading.ExecuteAction(delegate { nudScene3_2.Value = value; }, this);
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
                // The cached _scene4 is updated before the control, so a repeated set with the
                // same value returns here whether or not the earlier control update has completed.
                if (_scene4 == value) return;
                _scene4 = value;
                Threading.ExecuteAction(delegate { nudScene4.Value = value; }, this);
            }
        }

        public byte Scene4_2
        {
            get
            {
                EnsureNotDisposed();
                return (byte)nudScene4_2.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_scene4_2 == value) return;
                _scene4_2 = value;
                Threading.ExecuteAction(delegate { nudScene4_2.Value = value; }, this);
            }
        }

        public byte Scene5
        {
            get
            {
                EnsureNotDisposed();
                // The byte cast truncates any fraction, so a control value of 5.7 reads as 5.
                return (byte)nudScene5.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_scene5 == value) return;
                _scene5 = value;
                Threading.ExecuteAction(delegate { nudScene5.Value = value; }, this);
            }
        }

        public byte Scene5_2
        {
            get
            {
                EnsureNotDisposed();
                return (byte)nudScene5_2.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_scene5_2 == value) return;
                _scene5_2 = value;
                Threading.ExecuteAction(delegate { nudScene5_2.Value = value; }, this);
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
                // The same skip-if-unchanged rule applies, comparing against _scene6 rather than
                // nudScene6.Value.
                if (_scene6 == value) return;
                _scene6 = value;
                Threading.ExecuteAction(delegate { nudScene6.Value = value; }, this);
            }
        }

        public byte Scene6_2
        {
            get
            {
                EnsureNotDisposed();
                return (byte)nudScene6_2.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_scene6_2 == value) return;
                _scene6_2 = value;
                Threading.ExecuteAction(delegate { nudScene6_2.Value = value; }, this);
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
                EnsureNotDisposed();
                if (_scene7 == value) return;
                _scene7 = value;
                Threading.ExecuteAction(delegate { nudScene7.Value = value; }, this);
            }
        }

        public byte Scene7_2
        {
            get
            {
                EnsureNotDisposed();
                return (byte)nudScene7_2.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_scene7_2 == value) return;
                _scene7_2 = value;
                Threading.ExecuteAction(delegate { nudScene7_2.Value = value; }, this);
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
                if (_scene8 == value) return;
                _scene8 = value;
                // The byte converts implicitly to decimal, so values 0 to 255 reach the control
                // unchanged, subject to its configured range.
                Threading.ExecuteAction(delegate { nudScene8.Value = value; }, this);
            }
        }
    }
}
