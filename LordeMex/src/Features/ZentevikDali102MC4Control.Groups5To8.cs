/*
 * Exposes eight boolean properties for groups five to eight, each tied to one checkbox and one
 * backing field. Every getter returns the checkbox's live Checked state, while every setter
 * compares against its backing field, stores the new value and passes the checkbox update to
 * Threading.ExecuteAction together with this control. Both accessors call
 * VerifyObjectIsNotDisposed before doing anything else.
 */
using System.Windows.Forms;
using LordeMex;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MC4Control : UserControl
    {
        /// <summary>
        /// Reads from chkGroup5 but tracks the last assigned value in _group5, so the two can
        /// differ after a user click until the next assignment.
        /// </summary>
        public bool Group5
        {
            // Returns the checkbox state directly, not _group5.
            get
            {
                VerifyObjectIsNotDisposed();
                return chkGroup5.Checked;
            }
            // Assigning the value the field already holds does nothing, so no checkbox update is
            // queued. For example, with _group5 false, setting true stores true and updates the
            // checkbox; setting true again skips both.
            set
            {
                VerifyObjectIsNotDisposed();
                // The comparison uses the backing field, not chkGroup5.Checked.
                if (_group5 != value)
                {
                    _group5 = value;
                    // The field is written before the checkbox update is handed off, so a second
                    // assignment of the same value returns early even if that update has not run
                    // yet.
                    Threading.ExecuteAction(() => { chkGroup5.Checked = value; }, this);
                }
            }
        }

        /// <summary>
        /// Follows the same getter and setter pattern as Group5, pairing chkGroup5_2 with
        /// _group5_2.
        /// </summary>
        public bool Group5_2
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return chkGroup5_2.Checked;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_group5_2 != value)
                {
                    _group5_2 = value;
                    Threading.ExecuteAction(() => { chkGroup5_2.Checked = value; }, this);
                }
            }
        }

        public bool Group5_3
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return chkGroup5_3.Checked;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_group5_3 != value)
                {
                    _group5_3 = value;
                    Threading.ExecuteAction(() => { chkGroup5_3.Checked = value; }, this);
                }
            }
        }

        /// <summary>
        /// Group6 and its _2 and _3 variants repeat the pattern, each with its own checkbox and
        /// field.
        /// </summary>
        public bool Group6
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return chkGroup6.Checked;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_group6 != value)
                {
                    _group6 = value;
                    Threading.ExecuteAction(() => { chkGroup6.Checked = value; }, this);
                }
            }
        }

        public bool Group6_2
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return chkGroup6_2.Checked;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_group6_2 != value)
                {
                    _group6_2 = value;
                    Threading.ExecuteAction(() => { chkGroup6_2.Checked = value; }, this);
                }
            }
        }

        public bool Group6_3
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return chkGroup6_3.Checked;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_group6_3 != value)
                {
                    _group6_3 = value;
                    Threading.ExecuteAction(() => { chkGroup6_3.Checked = value; }, this);
                }
            }
        }

        /// <summary>
        /// Group7, Group7_2 and Group7_3 map to chkGroup7, chkGroup7_2 and chkGroup7_3, with fields
        /// of matching names.
        /// </summary>
        public bool Group7
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return chkGroup7.Checked;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_group7 != value)
                {
                    _group7 = value;
                    Threading.ExecuteAction(() => { chkGroup7.Checked = value; }, this);
                }
            }
        }

        public bool Group7_2
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return chkGroup7_2.Checked;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_group7_2 != value)
                {
                    _group7_2 = value;
                    Threading.ExecuteAction(() => { chkGroup7_2.Checked = value; }, this);
                }
            }
        }

        public bool Group7_3
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return chkGroup7_3.Checked;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_group7_3 != value)
                {
                    _group7_3 = value;
                    Threading.ExecuteAction(() => { chkGroup7_3.Checked = value; }, this);
                }
            }
        }

        /// <summary>
        /// Group8 has a single property here, backed by chkGroup8 and _group8.
        /// </summary>
        public bool Group8
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return chkGroup8.Checked;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_group8 != value)
                {
                    _group8 = value;
                    // The lambda captures the assigned value rather than rereading _group8, so the
                    // checkbox gets the value passed to this call.
                    Threading.ExecuteAction(() => { chkGroup8.Checked = value; }, this);
                }
            }
        }
    }
}
