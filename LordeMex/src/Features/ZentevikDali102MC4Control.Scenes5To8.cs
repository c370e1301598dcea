/*
 * Exposes ten byte-valued scene settings, Scene5_3 through Scene8_3, each tied to its own
 * NumericUpDown and its own backing field. Each getter reads the number straight from its
 * NumericUpDown. Each setter checks the value against its backing field, stores it there, and only
 * then passes the control update to Threading.ExecuteAction together with this control. Every
 * accessor calls VerifyObjectIsNotDisposed first. All ten properties share one pattern, so a
 * change to one usually belongs in all of them.
 */
using System.Windows.Forms;
using Utility;
using FeatureGenerics;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MC4Control : UserControl
    {
        /// <summary>
        /// The getter and setter use different sources: reads come from nudScene5_3, while the
        /// change check uses _scene5_3, which holds only the last value written through this
        /// setter.
        /// </summary>
        public byte Scene5_3
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                // NumericUpDown.Value is a decimal, so the explicit cast drops any fraction and
                // throws OverflowException for values outside 0–255.
                return (byte)this.nudScene5_3.Value;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                // When the value equals _scene5_3, nothing is queued; for example, setting 12
                // twice in a row produces one control update.
                if (this._scene5_3 != value)
                {
                    // The field is written before the action is handed off, so a repeat of the
                    // same value that arrives before the control changes is still skipped.
                    this._scene5_3 = value;
                    Threading.ExecuteAction(() =>
                    {
                        // The lambda captures the setter's value parameter, and assigning it
                        // throws ArgumentOutOfRangeException if it lies outside the
                        // NumericUpDown's Minimum and Maximum.
                        this.nudScene5_3.Value = value;
                    }, this);
                }
            }
        }

        public byte Scene6
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                // The number shown in nudScene6 is returned, not _scene6.
                return (byte)this.nudScene6.Value;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (this._scene6 != value)
                {
                    this._scene6 = value;
                    // ExecuteAction receives both the action and this control, and the assignment
                    // to nudScene6 happens only inside the action.
                    Threading.ExecuteAction(() =>
                    {
                        this.nudScene6.Value = value;
                    }, this);
                }
            }
        }
        
        public byte Scene6_2
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                return (byte)this.nudScene6_2.Value;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (this._scene6_2 != value)
                {
                    this._scene6_2 = value;
                    Threading.ExecuteAction(() =>
                    {
                        this.nudScene6_2.Value = value;
                    }, this);
                }
            }
        }

        public byte Scene6_3
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                return (byte)this.nudScene6_3.Value;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (this._scene6_3 != value)
                {
                    this._scene6_3 = value;
                    Threading.ExecuteAction(() =>
                    {
                        this.nudScene6_3.Value = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Scene7, Scene7_2 and Scene7_3 pair with nudScene7, nudScene7_2 and nudScene7_3 and their
        /// matching fields.
        /// </summary>
        public byte Scene7
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                return (byte)this.nudScene7.Value;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (this._scene7 != value)
                {
                    this._scene7 = value;
                    Threading.ExecuteAction(() =>
                    {
                        this.nudScene7.Value = value;
                    }, this);
                }
            }
        }

        public byte Scene7_2
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                return (byte)this.nudScene7_2.Value;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (this._scene7_2 != value)
                {
                    this._scene7_2 = value;
                    Threading.ExecuteAction(() =>
                    {
                        this.nudScene7_2.Value = value;
                    }, this);
                }
            }
        }
                
        public byte Scene7_3
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                return (byte)this.nudScene7_3.Value;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (this._scene7_3 != value)
                {
                    this._scene7_3 = value;
                    Threading.ExecuteAction(() =>
                    {
                        this.nudScene7_3.Value = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Scene8, Scene8_2 and Scene8_3 follow the same pattern with nudScene8, nudScene8_2 and
        /// nudScene8_3.
        /// </summary>
        public byte Scene8
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                return (byte)this.nudScene8.Value;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (this._scene8 != value)
                {
                    this._scene8 = value;
                    Threading.ExecuteAction(() =>
                    {
                        this.nudScene8.Value = value;
                    }, this);
                }
            }
        }
                
        public byte Scene8_2
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                return (byte)this.nudScene8_2.Value;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (this._scene8_2 != value)
                {
                    this._scene8_2 = value;
                    Threading.ExecuteAction(() =>
                    {
                        this.nudScene8_2.Value = value;
                    }, this);
                }
            }
        }

        public byte Scene8_3
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                return (byte)this.nudScene8_3.Value;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (this._scene8_3 != value)
                {
                    this._scene8_3 = value;
                    Threading.ExecuteAction(() =>
                    {
                        // As with the other setters, this assignment is what changes the value the
                        // Scene8_3 getter later returns.
                        this.nudScene8_3.Value = value;
                    }, this);
                }
            }
        }
    }
}
