/*
 * Exposes ten checkbox states of this control as boolean properties, grouped in pairs of getter
 * and setter that all follow one pattern. Each getter returns the checkbox's live Checked value,
 * while each setter compares the new value with a private backing field, stores it, and then hands
 * the checkbox update to Threading.ExecuteAction together with this control. Both accessors call
 * VerifyObjectIsNotDisposed before touching any field or control. The backing fields only act as
 * change guards here, and the checkboxes stay the source that reads report.
 */
using System;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MC4Control : UserControl
    {
        #region Set/Get functions
        public Boolean Group1_3
        {
            // Reads the checkbox itself rather than _group1_3, so a change made directly on the
            // checkbox shows up here even though the backing field is not updated by this code.
            get
            {
                this.VerifyObjectIsNotDisposed();
                return this.chkGroup1_3.Checked;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                // Only the backing field decides whether anything happens: setting true when
                // _group1_3 is already true skips the checkbox update entirely, whatever the
                // checkbox currently shows.
                if (_group1_3 != value)
                {
                    // The field is stored before the handoff, so a repeated set with the same
                    // value is filtered out no matter when the delegate below actually runs.
                    _group1_3 = value;
                    // The checkbox write is not done inline but passed as a delegate with this
                    // control, and the anonymous method captures the value parameter so it writes
                    // the value given to this call.
                    Threading.ExecuteAction(delegate()
                    {
                        chkGroup1_3.Checked = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Names pair by suffix: Group2 has no suffix and maps to chkGroup2 and _group2, unlike
        /// Group2_2 and Group2_3.
        /// </summary>
        public Boolean Group2
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                return this.chkGroup2.Checked;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                // Example: with _group2 false, setting true updates the field and queues
                // chkGroup2.Checked = true, while a second set to true does nothing.
                if (_group2 != value)
                {
                    _group2 = value;
                    Threading.ExecuteAction(delegate()
                    {
                        chkGroup2.Checked = value;
                    }, this);
                }
            }
        }

        public Boolean Group2_2
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                return this.chkGroup2_2.Checked;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (_group2_2 != value)
                {
                    _group2_2 = value;
                    Threading.ExecuteAction(delegate()
                    {
                        chkGroup2_2.Checked = value;
                    }, this);
                }
            }
        }

        public Boolean Group2_3
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                return this.chkGroup2_3.Checked;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (_group2_3 != value)
                {
                    _group2_3 = value;
                    Threading.ExecuteAction(delegate()
                    {
                        chkGroup2_3.Checked = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Same guard-then-handoff pattern as the other group properties, bound to chkGroup3 and
        /// _group3.
        /// </summary>
        public Boolean Group3
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                return this.chkGroup3.Checked;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (_group3 != value)
                {
                    _group3 = value;
                    Threading.ExecuteAction(delegate()
                    {
                        chkGroup3.Checked = value;
                    }, this);
                }
            }
        }

        public Boolean Group3_2
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                return this.chkGroup3_2.Checked;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (_group3_2 != value)
                {
                    _group3_2 = value;
                    Threading.ExecuteAction(delegate()
                    {
                        chkGroup3_2.Checked = value;
                    }, this);
                }
            }
        }

        public Boolean Group3_3
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                return this.chkGroup3_3.Checked;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                // Compares with _group3_3, not chkGroup3_3.Checked, so the getter and this test
                // can see different states.
                if (_group3_3 != value)
                {
                    _group3_3 = value;
                    Threading.ExecuteAction(delegate()
                    {
                        chkGroup3_3.Checked = value;
                    }, this);
                }
            }
        }

        public Boolean Group4
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                return this.chkGroup4.Checked;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                // Setting false when _group4 is already false returns without calling
                // Threading.ExecuteAction.
                if (_group4 != value)
                {
                    _group4 = value;
                    Threading.ExecuteAction(delegate()
                    {
                        chkGroup4.Checked = value;
                    }, this);
                }
            }
        }

        public Boolean Group4_2
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                return this.chkGroup4_2.Checked;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (_group4_2 != value)
                {
                    _group4_2 = value;
                    Threading.ExecuteAction(delegate()
                    {
                        chkGroup4_2.Checked = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Last of the ten properties, bound to chkGroup4_3 and _group4_3 with the same disposal
        /// check in both accessors.
        /// </summary>
        public Boolean Group4_3
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                return this.chkGroup4_3.Checked;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (_group4_3 != value)
                {
                    _group4_3 = value;
                    // The delegate runs against chkGroup4_3 only and leaves the other group
                    // checkboxes untouched.
                    Threading.ExecuteAction(delegate()
                    {
                        chkGroup4_3.Checked = value;
                    }, this);
                }
            }
        }
        #endregion
    }
}
