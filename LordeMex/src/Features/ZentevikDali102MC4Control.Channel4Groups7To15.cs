/*
 * Exposes the group 7 to 15 checkboxes of channel 4, plus a switch that enables or disables the
 * configuration panels. Every accessor calls CheckDisposed before it does anything else. Each
 * getter reads the live checkbox state. Each setter compares the new value with a backing field
 * that holds the last value assigned through the property. Only when they differ does it store the
 * value and pass the control update to Utility.Threading.ExecuteAction, together with this
 * control.
 */
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MC4Control : UserControl
    {
        /// <summary>
        /// The getter reads chkGroup7_4 directly, so it also reflects clicks made in the UI. The
        /// setter checks _group7_4 instead.
        /// </summary>
        public bool Group7_4
        {
            get
            {
                CheckDisposed();
                return chkGroup7_4.Checked;
            }

            set
            {
                CheckDisposed();
                // The comparison uses _group7_4, not the checkbox. Assigning true twice in a row
                // queues the checkbox update only once.
                if (_group7_4 != value)
                {
                    _group7_4 = value;
                    // The lambda captures value, so the checkbox receives the value passed to this
                    // call even when the action runs later.
                    Utility.Threading.ExecuteAction(() => chkGroup7_4.Checked = value, this);
                }
            }
        }

        /// <summary>
        /// Same getter and setter pattern as Group7_4, for chkGroup8_4 with _group8_4.
        /// </summary>
        public bool Group8_4
        {
            get
            {
                CheckDisposed();
                return chkGroup8_4.Checked;
            }

            set
            {
                CheckDisposed();
                if (_group8_4 != value)
                {
                    _group8_4 = value;
                    Utility.Threading.ExecuteAction(() => chkGroup8_4.Checked = value, this);
                }
            }
        }

        public bool Group9_4
        {
            get
            {
                CheckDisposed();
                return chkGroup9_4.Checked;
            }

            set
            {
                CheckDisposed();
                if (_group9_4 != value)
                {
                    _group9_4 = value;
                    Utility.Threading.ExecuteAction(() => chkGroup9_4.Checked = value, this);
                }
            }
        }

        /// <summary>
        /// Groups 9 to 15 follow the same pattern, each pairing chkGroupN_4 with its own _groupN_4
        /// field.
        /// </summary>
        public bool Group10_4
        {
            get
            {
                CheckDisposed();
                return chkGroup10_4.Checked;
            }

            set
            {
                CheckDisposed();
                if (_group10_4 != value)
                {
                    _group10_4 = value;
                    Utility.Threading.ExecuteAction(() => chkGroup10_4.Checked = value, this);
                }
            }
        }

        public bool Group11_4
        {
            get
            {
                CheckDisposed();
                return chkGroup11_4.Checked;
            }

            set
            {
                CheckDisposed();
                if (_group11_4 != value)
                {
                    _group11_4 = value;
                    Utility.Threading.ExecuteAction(() => chkGroup11_4.Checked = value, this);
                }
            }
        }

        public bool Group12_4
        {
            get
            {
                CheckDisposed();
                return chkGroup12_4.Checked;
            }

            set
            {
                CheckDisposed();
                if (_group12_4 != value)
                {
                    _group12_4 = value;
                    Utility.Threading.ExecuteAction(() => chkGroup12_4.Checked = value, this);
                }
            }
        }

        public bool Group13_4
        {
            get
            {
                CheckDisposed();
                return chkGroup13_4.Checked;
            }

            set
            {
                CheckDisposed();
                if (_group13_4 != value)
                {
                    _group13_4 = value;
                    Utility.Threading.ExecuteAction(() => chkGroup13_4.Checked = value, this);
                }
            }
        }

        public bool Group14_4
        {
            get
            {
                CheckDisposed();
                return chkGroup14_4.Checked;
            }

            set
            {
                CheckDisposed();
                if (_group14_4 != value)
                {
                    _group14_4 = value;
                    Utility.Threading.ExecuteAction(() => chkGroup14_4.Checked = value, this);
                }
            }
        }

        /// <summary>
        /// Group15_4 is the last group property in this part of the class.
        /// </summary>
        public bool Group15_4
        {
            get
            {
                CheckDisposed();
                return chkGroup15_4.Checked;
            }

            set
            {
                CheckDisposed();
                if (_group15_4 != value)
                {
                    _group15_4 = value;
                    Utility.Threading.ExecuteAction(() => chkGroup15_4.Checked = value, this);
                }
            }
        }

        /// <summary>
        /// Unlike the group properties, the getter returns the backing field rather than any
        /// control state.
        /// </summary>
        public bool ConfiguringAllowed
        {
            get
            {
                CheckDisposed();
                return _configuringAllowed;
            }

            set
            {
                CheckDisposed();
                // An unchanged value skips the panel update entirely.
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    // The chained assignment gives panel1 through panel4 the same Enabled value in
                    // a single action. Setting false disables all four panels together.
                    Utility.Threading.ExecuteAction(() => panel1.Enabled = panel2.Enabled = panel3.Enabled = panel4.Enabled = value, this);
                }
            }
        }
    }
}
