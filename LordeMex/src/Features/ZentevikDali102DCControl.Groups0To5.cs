/*
 * Exposes ten boolean group flags on the control, each tied to its own checkbox. Every getter and
 * setter first calls EnsureNotDisposed. Reads come straight from the checkbox's Checked state.
 * Writes go through a private backing field: a write that matches the field is ignored, and
 * otherwise the field is updated and the checkbox change is passed to
 * Utility.Threading.ExecuteAction along with this control.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali102DCControl : UserControl
    {
        public bool Group5
        {
            // Returns the checkbox state rather than _group5, so a user click on the box shows up
            // here.
            get { EnsureNotDisposed(); return chkGroup5.Checked; }
            // Example: if _group5 is false and true is assigned, the field becomes true and the
            // delegate setting chkGroup5.Checked = true is handed over. Assigning true again is
            // skipped because the field already matches.
            set { EnsureNotDisposed(); if (_group5 != value) { _group5 = value; Utility.Threading.ExecuteAction(() => { chkGroup5.Checked = value; }, this); } }
        }

        public bool Group4
        {
            get { EnsureNotDisposed(); return chkGroup4.Checked; }
            set { EnsureNotDisposed(); if (_group4 != value) { _group4 = value; Utility.Threading.ExecuteAction(() => { chkGroup4.Checked = value; }, this); } }
        }

        public bool Group3
        {
            get { EnsureNotDisposed(); return chkGroup3.Checked; }
            set { EnsureNotDisposed(); if (_group3 != value) { _group3 = value; Utility.Threading.ExecuteAction(() => { chkGroup3.Checked = value; }, this); } }
        }

        public bool Group2
        {
            get { EnsureNotDisposed(); return chkGroup2.Checked; }
            set { EnsureNotDisposed(); if (_group2 != value) { _group2 = value; Utility.Threading.ExecuteAction(() => { chkGroup2.Checked = value; }, this); } }
        }

        public bool Group1
        {
            get { EnsureNotDisposed(); return chkGroup1.Checked; }
            set { EnsureNotDisposed(); if (_group1 != value) { _group1 = value; Utility.Threading.ExecuteAction(() => { chkGroup1.Checked = value; }, this); } }
        }

        /// <summary>
        /// The _2 properties follow the same pattern, each with its own field and checkbox.
        /// </summary>
        public bool Group0_2
        {
            get { EnsureNotDisposed(); return chkGroup0_2.Checked; }
            set { EnsureNotDisposed(); if (_group0_2 != value) { _group0_2 = value; Utility.Threading.ExecuteAction(() => { chkGroup0_2.Checked = value; }, this); } }
        }

        public bool Group1_2
        {
            get { EnsureNotDisposed(); return chkGroup1_2.Checked; }
            set { EnsureNotDisposed(); if (_group1_2 != value) { _group1_2 = value; Utility.Threading.ExecuteAction(() => { chkGroup1_2.Checked = value; }, this); } }
        }

        public bool Group2_2
        {
            get { EnsureNotDisposed(); return chkGroup2_2.Checked; }
            set { EnsureNotDisposed(); if (_group2_2 != value) { _group2_2 = value; Utility.Threading.ExecuteAction(() => { chkGroup2_2.Checked = value; }, this); } }
        }

        public bool Group3_2
        {
            get { EnsureNotDisposed(); return chkGroup3_2.Checked; }
            set { EnsureNotDisposed(); if (_group3_2 != value) { _group3_2 = value; Utility.Threading.ExecuteAction(() => { chkGroup3_2.Checked = value; }, this); } }
        }

        public bool Group4_2
        {
            get { EnsureNotDisposed(); return chkGroup4_2.Checked; }
            // As in the others, the lambda captures value, so the checkbox gets the assigned value
            // whenever ExecuteAction runs it.
            set { EnsureNotDisposed(); if (_group4_2 != value) { _group4_2 = value; Utility.Threading.ExecuteAction(() => { chkGroup4_2.Checked = value; }, this); } }
        }
    }
}
