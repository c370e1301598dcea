/*
 * Exposes ten Boolean properties, Group11_3 through Group14_3, each tied to one checkbox of this
 * partial ZentevikDali102MC4Control class. Every getter reads the Checked state of its checkbox.
 * Every setter stores the value in a private backing field and hands
 * Utility.Threading.ExecuteAction, along with this control, a delegate that writes that checkbox.
 * Both accessors call EnforceNotDisposed before doing anything else. The setter's change test
 * compares against the backing field rather than the checkbox, so the field holds the last value
 * assigned through the property while the getter reports the checkbox itself.
 */
using System;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MC4Control : UserControl
    {
        /// <summary>
        /// Group 11_3 of DALI 102MC4
        /// </summary>
        public Boolean Group11_3
        {
            //Getter
            get
            {
                // The disposal check runs first in the getter too, so reads pass through the same
                // guard as writes.
                EnforceNotDisposed();
                // Returns the checkbox state rather than _group11_3, so the result follows the
                // checkbox even when the two differ.
                return chkGroup11_3.Checked;
            }
            //Setter
            set
            {
                EnforceNotDisposed();
                // Example: with _group11_3 false, assigning true sets the field to true and hands
                // off a checkbox write; assigning true again then does nothing, since the field
                // already matches.
                if (_group11_3 != value)
                {
                    // The field is updated before the delegate is handed off, so a repeated
                    // assignment of the same value is skipped regardless of when the checkbox
                    // write runs.
                    _group11_3 = value;
                    // The checkbox write is wrapped in a delegate and passed with this control to
                    // Utility.Threading.ExecuteAction, which decides how it is run.
                    Utility.Threading.ExecuteAction(delegate ()
                    {
                        // The delegate captures the setter's value parameter, so it writes exactly
                        // what this call passed in.
                        chkGroup11_3.Checked = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Group 12 of DALI 102MC4
        /// </summary>
        public Boolean Group12
        {
            //Getter
            get
            {
                EnforceNotDisposed();
                // Like every getter here, this one reads chkGroup12 directly; _group12 is used
                // only by the setter.
                return chkGroup12.Checked;
            }
            //Setter
            set
            {
                EnforceNotDisposed();
                // Equal values are ignored, so assigning the current field value causes no
                // checkbox write.
                if (_group12 != value)
                {
                    _group12 = value;
                    Utility.Threading.ExecuteAction(delegate ()
                    {
                        chkGroup12.Checked = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Group 12_2 of DALI 102MC4
        /// </summary>
        public Boolean Group12_2
        {
            //Getter
            get
            {
                EnforceNotDisposed();
                return chkGroup12_2.Checked;
            }
            //Setter
            set
            {
                EnforceNotDisposed();
                if (_group12_2 != value)
                {
                    _group12_2 = value;
                    // Same order as Group11_3: field first, then the delegate that sets
                    // chkGroup12_2.
                    Utility.Threading.ExecuteAction(delegate ()
                    {
                        chkGroup12_2.Checked = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Group 12_3 of DALI 102MC4
        /// </summary>
        public Boolean Group12_3
        {
            //Getter
            get
            {
                EnforceNotDisposed();
                return chkGroup12_3.Checked;
            }
            //Setter
            set
            {
                EnforceNotDisposed();
                if (_group12_3 != value)
                {
                    _group12_3 = value;
                    Utility.Threading.ExecuteAction(delegate ()
                    {
                        chkGroup12_3.Checked = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Group 13 of DALI 102MC4
        /// </summary>
        public Boolean Group13
        {
            //Getter
            get
            {
                EnforceNotDisposed();
                // Reads chkGroup13.Checked, which need not equal _group13 if the checkbox changed
                // without going through this setter.
                return chkGroup13.Checked;
            }
            //Setter
            set
            {
                EnforceNotDisposed();
                if (_group13 != value)
                {
                    _group13 = value;
                    Utility.Threading.ExecuteAction(delegate ()
                    {
                        chkGroup13.Checked = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Group 13_2 of DALI 102MC4
        /// </summary>
        public Boolean Group13_2
        {
            //Getter
            get
            {
                EnforceNotDisposed();
                return chkGroup13_2.Checked;
            }
            //Setter
            set
            {
                EnforceNotDisposed();
                if (_group13_2 != value)
                {
                    _group13_2 = value;
                    // Field first, then the hand-off of the delegate that sets chkGroup13_2.
                    Utility.Threading.ExecuteAction(delegate ()
                    {
                        chkGroup13_2.Checked = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Group 13_3 of DALI 102MC4
        /// </summary>
        public Boolean Group13_3
        {
            //Getter
            get
            {
                EnforceNotDisposed();
                return chkGroup13_3.Checked;
            }
            //Setter
            set
            {
                EnforceNotDisposed();
                if (_group13_3 != value)
                {
                    _group13_3 = value;
                    Utility.Threading.ExecuteAction(delegate ()
                    {
                        chkGroup13_3.Checked = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Group 14 of DALI 102MC4
        /// </summary>
        public Boolean Group14
        {
            //Getter
            get
            {
                EnforceNotDisposed();
                return chkGroup14.Checked;
            }
            //Setter
            set
            {
                EnforceNotDisposed();
                // A false-to-true or true-to-false change of _group14 is the only case that
                // reaches the checkbox.
                if (_group14 != value)
                {
                    _group14 = value;
                    Utility.Threading.ExecuteAction(delegate ()
                    {
                        chkGroup14.Checked = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Group 14_2 of DALI 102MC4
        /// </summary>
        public Boolean Group14_2
        {
            //Getter
            get
            {
                EnforceNotDisposed();
                return chkGroup14_2.Checked;
            }
            //Setter
            set
            {
                EnforceNotDisposed();
                if (_group14_2 != value)
                {
                    _group14_2 = value;
                    Utility.Threading.ExecuteAction(delegate ()
                    {
                        chkGroup14_2.Checked = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Group 14_3 of DALI 102MC4
        /// </summary>
        public Boolean Group14_3
        {
            //Getter
            get
            {
                EnforceNotDisposed();
                return chkGroup14_3.Checked;
            }
            //Setter
            set
            {
                EnforceNotDisposed();
                if (_group14_3 != value)
                {
                    _group14_3 = value;
                    Utility.Threading.ExecuteAction(delegate ()
                    {
                        // Captures value, not _group14_3, so the write matches this call's
                        // argument.
                        chkGroup14_3.Checked = value;
                    }, this);
                }
            }
        }
    }
}
