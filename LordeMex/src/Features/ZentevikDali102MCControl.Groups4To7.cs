/*
 * Exposes ten boolean properties, Group4 through Group7 with their _2 and _3 variants, each
 * mirroring one check box on this user control. Each getter reports the check box's current
 * Checked state. Each setter records the value in a private backing field and hands the check box
 * assignment to Utility.Threading.ExecuteAction together with this control. Every accessor checks
 * disposal before doing anything else, and the ten properties share the same pattern.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MCControl : UserControl
    {
        /// <summary>
        /// Readers get the on-screen state, while the setter's change test uses _group4, so the two
        /// can differ if the check box changes by another route.
        /// </summary>
        public bool Group4
        {
            // The disposal check runs before chkGroup4 is read, so a disposed control is never
            // queried.
            get
            {
                ThrowIfDisposed();
                return chkGroup4.Checked;
            }
            set
            {
                ThrowIfDisposed();
                // The change test compares against the backing field, not the check box. For
                // example, if _group4 is false, setting true stores true and schedules the check
                // box update, and a second true assignment then does nothing.
                if (_group4 != value)
                {
                    _group4 = value;
                    // The field is written before the check box update is requested. The lambda
                    // captures value, not the field, so the requested state is the one passed to
                    // this setter.
                    Utility.Threading.ExecuteAction(() => chkGroup4.Checked = value, this);
                }
            }
        }

        /// <summary>
        /// Same pattern as Group4, bound to chkGroup4_2 and _group4_2.
        /// </summary>
        public bool Group4_2
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup4_2.Checked;
            }
            set
            {
                ThrowIfDisposed();
                if (_group4_2 != value)
                {
                    _group4_2 = value;
                    Utility.Threading.ExecuteAction(() => chkGroup4_2.Checked = value, this);
                }
            }
        }

        public bool Group4_3
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup4_3.Checked;
            }
            set
            {
                ThrowIfDisposed();
                if (_group4_3 != value)
                {
                    _group4_3 = value;
                    Utility.Threading.ExecuteAction(() => chkGroup4_3.Checked = value, this);
                }
            }
        }

        /// <summary>
        /// Group5 and its variants follow the Group4 pattern, each with its own check box and
        /// backing field.
        /// </summary>
        public bool Group5
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup5.Checked;
            }
            set
            {
                ThrowIfDisposed();
                if (_group5 != value)
                {
                    _group5 = value;
                    Utility.Threading.ExecuteAction(() => chkGroup5.Checked = value, this);
                }
            }
        }

        public bool Group5_2
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup5_2.Checked;
            }
            set
            {
                ThrowIfDisposed();
                if (_group5_2 != value)
                {
                    _group5_2 = value;
                    Utility.Threading.ExecuteAction(() => chkGroup5_2.Checked = value, this);
                }
            }
        }

        public bool Group5_3
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup5_3.Checked;
            }
            set
            {
                ThrowIfDisposed();
                if (_group5_3 != value)
                {
                    _group5_3 = value;
                    Utility.Threading.ExecuteAction(() => chkGroup5_3.Checked = value, this);
                }
            }
        }

        /// <summary>
        /// Group6 and its variants follow the same pattern, so a change to the shared logic has to
        /// be made in each property.
        /// </summary>
        public bool Group6
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup6.Checked;
            }
            set
            {
                ThrowIfDisposed();
                if (_group6 != value)
                {
                    _group6 = value;
                    Utility.Threading.ExecuteAction(() => chkGroup6.Checked = value, this);
                }
            }
        }

        public bool Group6_2
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup6_2.Checked;
            }
            set
            {
                ThrowIfDisposed();
                if (_group6_2 != value)
                {
                    _group6_2 = value;
                    Utility.Threading.ExecuteAction(() => chkGroup6_2.Checked = value, this);
                }
            }
        }

        public bool Group6_3
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup6_3.Checked;
            }
            set
            {
                ThrowIfDisposed();
                if (_group6_3 != value)
                {
                    _group6_3 = value;
                    Utility.Threading.ExecuteAction(() => chkGroup6_3.Checked = value, this);
                }
            }
        }

        public bool Group7
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup7.Checked;
            }
            set
            {
                ThrowIfDisposed();
                if (_group7 != value)
                {
                    _group7 = value;
                    // As in the other setters, the field and check box are updated only when value
                    // differs from _group7.
                    Utility.Threading.ExecuteAction(() => chkGroup7.Checked = value, this);
                }
            }
        }
    }
}
