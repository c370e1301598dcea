/*
 * Holds ten byte-valued scene levels, Scene2_2 through Scene5_2, each backed by a NumericUpDown
 * named nud plus the property name and by a private field named after the property. Reads come
 * straight from the control, while writes are checked against the private field, which holds the
 * last value set from code. A differing write updates that field and passes the control update to
 * Threading.ExecuteAction along with this control, instead of setting the control inline. The ten
 * properties differ only in the control and field they use.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MC4Control : UserControl
    {
        public byte Scene2_2
        {
            get
            {
                // VerifyObjectIsNotDisposed() runs before every read, and in the setter before the change check,
                // so a write of an unchanged level still calls it.
                VerifyObjectIsNotDisposed();
                // The decimal-to-byte cast drops any fraction and throws OverflowException if the
                // control holds a value outside 0 to 255, so the control's range must stay within
                // a byte.
                return (byte)nudScene2_2.Value;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                // The check uses the backing field, not the control, so setting the value last set
                // from code does nothing, even when the getter would return something else.
                if (_scene2_2 != value)
                {
                    // The field is assigned before the dispatch, so an identical second set made
                    // before the dispatched action runs is already skipped.
                    _scene2_2 = value;
                    Threading.ExecuteAction(() =>
                    {
                        // The byte widens to decimal implicitly, so 200 becomes 200m.
                        // NumericUpDown.Value throws ArgumentOutOfRangeException if the result
                        // lies outside the control's Minimum and Maximum.
                        nudScene2_2.Value = value;
                    }, this);
                }
            }
        }

        public byte Scene2_3
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return (byte)nudScene2_3.Value;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_scene2_3 != value)
                {
                    _scene2_3 = value;
                    // The lambda captures the setter's argument, so the control receives the value
                    // of this call, not whatever the field holds when the action runs.
                    Threading.ExecuteAction(() =>
                    {
                        nudScene2_3.Value = value;
                    }, this);
                }
            }
        }

        public byte Scene3
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return (byte)nudScene3.Value;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                // A write equal to whatever _scene3 currently holds is skipped and leaves
                // nudScene3 untouched.
                if (_scene3 != value)
                {
                    _scene3 = value;
                    Threading.ExecuteAction(() =>
                    {
                        nudScene3.Value = value;
                    }, this);
                }
            }
        }

        public byte Scene3_2
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return (byte)nudScene3_2.Value;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_scene3_2 != value)
                {
                    _scene3_2 = value;
                    Threading.ExecuteAction(() =>
                    {
                        nudScene3_2.Value = value;
                    }, this);
                }
            }
        }

        public byte Scene3_3
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return (byte)nudScene3_3.Value;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_scene3_3 != value)
                {
                    _scene3_3 = value;
                    Threading.ExecuteAction(() =>
                    {
                        nudScene3_3.Value = value;
                    }, this);
                }
            }
        }

        public byte Scene4
        {
            get
            {
                VerifyObjectIsNotDisposed();
                // As with the other getters, this reflects any edit made directly in nudScene4,
                // not only values set through this property.
                return (byte)nudScene4.Value;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_scene4 != value)
                {
                    _scene4 = value;
                    Threading.ExecuteAction(() =>
                    {
                        nudScene4.Value = value;
                    }, this);
                }
            }
        }

        public byte Scene4_2
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return (byte)nudScene4_2.Value;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_scene4_2 != value)
                {
                    _scene4_2 = value;
                    Threading.ExecuteAction(() =>
                    {
                        nudScene4_2.Value = value;
                    }, this);
                }
            }
        }

        public byte Scene4_3
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return (byte)nudScene4_3.Value;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_scene4_3 != value)
                {
                    _scene4_3 = value;
                    Threading.ExecuteAction(() =>
                    {
                        nudScene4_3.Value = value;
                    }, this);
                }
            }
        }

        public byte Scene5
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return (byte)nudScene5.Value;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                // If the control and _scene5 disagree, setting Scene5 to the field's value does
                // not bring the control back in line.
                if (_scene5 != value)
                {
                    _scene5 = value;
                    Threading.ExecuteAction(() =>
                    {
                        nudScene5.Value = value;
                    }, this);
                }
            }
        }

        public byte Scene5_2
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return (byte)nudScene5_2.Value;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_scene5_2 != value)
                {
                    _scene5_2 = value;
                    Threading.ExecuteAction(() =>
                    {
                        // This is the last of the ten properties that share this pattern, so a
                        // change to the pattern has to be repeated in each of them.
                        nudScene5_2.Value = value;
                    }, this);
                }
            }
        }
    }
}
