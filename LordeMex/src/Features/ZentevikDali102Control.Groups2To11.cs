/*
 * Exposes ten boolean settings, Group2 through Group11, each tied to a checkbox on this control
 * and to a private cached field. Reads come straight from the checkbox, while writes go through
 * the cached field. A write that matches the field is dropped; otherwise the field is updated and
 * the checkbox assignment is handed to Threading.ExecuteAction along with this control. Every
 * getter and setter calls ThrowIfDisposed before doing anything else.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali102Control : UserControl
    {
        public bool Group2
        {
            get
            {
                ThrowIfDisposed();
                // The getter reads the checkbox, not _group2, so a user clicking the box shows up
                // here without going through the setter.
                return chkGroup2.Checked;
            }
            set
            {
                ThrowIfDisposed();
                // The comparison uses the cached field rather than the checkbox. For example, with
                // _group2 false, setting true updates the field and requests the checkbox change;
                // setting true again then does nothing, even if the checkbox itself currently
                // shows something else.
                if (_group2 != value)
                {
                    _group2 = value;
                    // The field is assigned before this call, and the checkbox write is wrapped in
                    // a lambda that captures value and is passed to Threading.ExecuteAction with
                    // this control instead of being written directly.
                    Threading.ExecuteAction(() => { this.chkGroup2.Checked = value; }, this);
                }
            }
        }

        public bool Group3
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup3.Checked;
            }
            set
            {
                ThrowIfDisposed();
                if (_group3 != value)
                {
                    _group3 = value;
                    Threading.ExecuteAction(() => { this.chkGroup3.Checked = value; }, this);
                }
            }
        }

        public bool Group4
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup4.Checked;
            }

            set
            {
                ThrowIfDisposed();
                if (_group4 != value)
                {
                    _group4 = value;
                    Threading.ExecuteAction(() => { this.chkGroup4.Checked = value; }, this);
                }

            }
        }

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
                    Threading.ExecuteAction(() => { this.chkGroup5.Checked = value; }, this);
                }
            }
        }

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
                    Threading.ExecuteAction(() => { this.chkGroup6.Checked = value; }, this);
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
                    Threading.ExecuteAction(() => { this.chkGroup7.Checked = value; }, this);
                }
            }
        }

        public bool Group8
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup8.Checked;
            }

            set
            {
                ThrowIfDisposed();
                if (_group8 != value)
                {
                    _group8 = value;
                    Threading.ExecuteAction(() => { this.chkGroup8.Checked = value; }, this);
                }
            }
        }

        public bool Group9
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup9.Checked;
            }

            set
            {
                ThrowIfDisposed();
                if (_group9 != value)
                {
                    _group9 = value;
                    Threading.ExecuteAction(() => { this.chkGroup9.Checked = value; }, this);
                }
            }
        }

        public bool Group10
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup10.Checked;
            }

            set
            {
                ThrowIfDisposed();
                if (_group10 != value)
                {
                    _group10 = value;
                    Threading.ExecuteAction(() => { this.chkGroup10.Checked = value; }, this);
                }
            }
        }

        /// <summary>
        /// The last group repeats the same pattern. The numeric suffix ties together the property,
        /// the chkGroup11 checkbox and the _group11 field. A new group therefore needs all three,
        /// plus an accessor pair built the same way, so that reads and writes stay consistent.
        /// </summary>
        public bool Group11
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup11.Checked;
            }

            set
            {
                ThrowIfDisposed();
                if (_group11 != value)
                {
                    _group11 = value;
                    Threading.ExecuteAction(() => { this.chkGroup11.Checked = value; }, this);
                }
            }
        }


    }
}
