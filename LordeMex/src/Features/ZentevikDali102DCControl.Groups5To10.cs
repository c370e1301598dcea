/*
 * Exposes the group checkboxes 5[2] through 10 on this control as bool properties that code can
 * read and set. Every getter and setter first calls EnsureNotDisposed. Getters read the checkbox
 * itself. Setters compare the new value with a private field, store it there, and then pass the
 * checkbox update to Threading.ExecuteAction together with this control. The properties share no
 * state with one another, since each one pairs a single checkbox with a single field.
 */
using System.Windows.Forms;
using System.Windows.Automation;
using Utility;
using Languages;

namespace LordeMex.Features
{
    public partial class ZentevikDali102DCControl : UserControl
    {
        #region - DALI Feature Properties -

        //Public Properties
        //Group 5[2]
        public bool Group5_2
        {
            // Reads the checkbox rather than _group5_2, so a tick made directly on the control is
            // reported here even though the field was never updated.
            get
            {
                EnsureNotDisposed();
                return chkGroup5_2.Checked;
            }

            set
            {
                EnsureNotDisposed();
                // The change test uses the field, not the checkbox: if the field is true and the
                // user has since cleared the box, assigning true is skipped and the box stays
                // clear.
                if (_group5_2 != value)
                {
                    _group5_2 = value;
                    // The field is assigned before ExecuteAction is called, so repeating the same
                    // value right after skips the call entirely.
                    Threading.ExecuteAction(() => { chkGroup5_2.Checked = value; }, this);
                }
            }
        }

        //Group 6
        public bool Group6
        {
            get
            {
                EnsureNotDisposed();
                return chkGroup6.Checked;
            }

            set
            {
                EnsureNotDisposed();
                if (_group6 != value)
                {
                    _group6 = value;
                    // The lambda captures the value from this setter call, so the checkbox
                    // receives exactly the assigned value whenever ExecuteAction runs it.
                    Threading.ExecuteAction(() => { chkGroup6.Checked = value; }, this);
                }
            }
        }

        //Group 6[2]
        public bool Group6_2
        {
            get
            {
                EnsureNotDisposed();
                return chkGroup6_2.Checked;
            }

            set
            {
                EnsureNotDisposed();
                if (_group6_2 != value)
                {
                    _group6_2 = value;
                    Threading.ExecuteAction(() => { chkGroup6_2.Checked = value; }, this);
                }
            }
        }

        //Group 7
        public bool Group7
        {
            get
            {
                EnsureNotDisposed();
                return chkGroup7.Checked;
            }

            set
            {
                EnsureNotDisposed();
                if (_group7 != value)
                {
                    _group7 = value;
                    Threading.ExecuteAction(() => { chkGroup7.Checked = value; }, this);
                }
            }
        }

        //Group 7[2]
        public bool Group7_2
        {
            get
            {
                EnsureNotDisposed();
                return chkGroup7_2.Checked;
            }

            set
            {
                EnsureNotDisposed();
                if (_group7_2 != value)
                {
                    _group7_2 = value;
                    // Each pair such as Group7 and Group7_2 has its own checkbox and field, so
                    // setting one never touches the other.
                    Threading.ExecuteAction(() => { chkGroup7_2.Checked = value; }, this);
                }
            }
        }

        //Group 8
        public bool Group8
        {
            get
            {
                EnsureNotDisposed();
                return chkGroup8.Checked;
            }

            set
            {
                EnsureNotDisposed();
                if (_group8 != value)
                {
                    _group8 = value;
                    Threading.ExecuteAction(() => { chkGroup8.Checked = value; }, this);
                }
            }
        }

        //Group 8[2]
        public bool Group8_2
        {
            get
            {
                EnsureNotDisposed();
                return chkGroup8_2.Checked;
            }

            set
            {
                EnsureNotDisposed();
                if (_group8_2 != value)
                {
                    _group8_2 = value;
                    Threading.ExecuteAction(() => { chkGroup8_2.Checked = value; }, this);
                }
            }
        }

        //Group 9
        public bool Group9
        {
            get
            {
                EnsureNotDisposed();
                return chkGroup9.Checked;
            }

            set
            {
                EnsureNotDisposed();
                if (_group9 != value)
                {
                    _group9 = value;
                    Threading.ExecuteAction(() => { chkGroup9.Checked = value; }, this);
                }
            }
        }

        //Group 9[2]
        public bool Group9_2
        {
            get
            {
                EnsureNotDisposed();
                return chkGroup9_2.Checked;
            }

            set
            {
                EnsureNotDisposed();
                if (_group9_2 != value)
                {
                    _group9_2 = value;
                    Threading.ExecuteAction(() => { chkGroup9_2.Checked = value; }, this);
                }
            }
        }       

        //Group 10
        public bool Group10
        {
            get
            {
                EnsureNotDisposed();
                return chkGroup10.Checked;
            }

            set
            {
                EnsureNotDisposed();
                // Assigning the value _group10 already holds does nothing, so the checkbox keeps
                // whatever state it has, including one set in the designer or by the user.
                if (_group10 != value)
                {
                    _group10 = value;
                    Threading.ExecuteAction(() => { chkGroup10.Checked = value; }, this);
                }
            }
        }   

        #endregion
    }
}
