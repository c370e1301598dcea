/*
 * Exposes Group15, Group15_2, Group15_3 and Group0_4 through Group6_4 as boolean properties, each
 * tied to one checkbox. Every property has the same shape: the getter reads the checkbox itself,
 * and the setter stores the value in a private backing field, skips the update when that field
 * already holds it, and passes the checkbox write to Threading.ExecuteAction along with this
 * control. Both accessors and the action call VerifyObjectIsNotDisposed first.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MC4Control : UserControl
    {
        #region Public properties

        /// <summary>
        /// The getter reads chkGroup15.Checked, while the setter writes _group15 and then updates
        /// the checkbox through a queued action.
        /// </summary>
        public bool Group15 {
            // The getter does not read _group15, so after a set it returns the new value only once
            // the action has written it to chkGroup15.
            get {
                VerifyObjectIsNotDisposed();
                return chkGroup15.Checked;
            }
            set {
                VerifyObjectIsNotDisposed();
                // This compares against _group15, not the checkbox, so setting the same value
                // again starts no new action; setting true twice calls ExecuteAction once.
                if (_group15 == value) return;
                _group15 = value;
                // The lambda captures value, so the checkbox gets the value passed to this call
                // even if the action runs after the setter returns.
                Threading.ExecuteAction(() => {
                    // The check is repeated here because the control's state may change between
                    // the setter's check and the moment the action runs.
                    VerifyObjectIsNotDisposed();
                    chkGroup15.Checked = value;
                }, this);
            }
        }

        /// <summary>
        /// Same pattern as Group15, using _group15_2 and chkGroup15_2.
        /// </summary>
        public bool Group15_2 {
            get {
                VerifyObjectIsNotDisposed();
                return chkGroup15_2.Checked;
            }
            set {
                VerifyObjectIsNotDisposed();
                if (_group15_2 == value) return;
                _group15_2 = value;
                Threading.ExecuteAction(() => {
                    VerifyObjectIsNotDisposed();
                    chkGroup15_2.Checked = value;
                }, this);
            }
        }

        /// <summary>
        /// Same pattern, using _group15_3 and chkGroup15_3.
        /// </summary>
        public bool Group15_3 {
            get {
                VerifyObjectIsNotDisposed();
                return chkGroup15_3.Checked;
            }
            set {
                VerifyObjectIsNotDisposed();
                if (_group15_3 == value) return;
                _group15_3 = value;
                Threading.ExecuteAction(() => {
                    VerifyObjectIsNotDisposed();
                    chkGroup15_3.Checked = value;
                }, this);
            }
        }

        /// <summary>
        /// Group0_4 through Group6_4 follow the same pattern one to one: GroupN_4 uses _groupN_4
        /// and chkGroupN_4, for N from 0 to 6.
        /// </summary>
        public bool Group0_4 {
            get {
                VerifyObjectIsNotDisposed();
                return chkGroup0_4.Checked;
            }
            set {
                VerifyObjectIsNotDisposed();
                if (_group0_4 == value) return;
                _group0_4 = value;
                Threading.ExecuteAction(() => {
                    VerifyObjectIsNotDisposed();
                    chkGroup0_4.Checked = value;
                }, this);
            }
        }

        public bool Group1_4 {
            get {
                VerifyObjectIsNotDisposed();
                return chkGroup1_4.Checked;
            }
            set {
                VerifyObjectIsNotDisposed();
                if (_group1_4 == value) return;
                _group1_4 = value;
                Threading.ExecuteAction(() => {
                    VerifyObjectIsNotDisposed();
                    chkGroup1_4.Checked = value;
                }, this);
            }
        }

        public bool Group2_4 {
            get {
                VerifyObjectIsNotDisposed();
                return chkGroup2_4.Checked;
            }
            set {
                VerifyObjectIsNotDisposed();
                // The skip compares value only with _group2_4, and the current state of
                // chkGroup2_4 plays no part in it.
                if (_group2_4 == value) return;
                _group2_4 = value;
                Threading.ExecuteAction(() => {
                    VerifyObjectIsNotDisposed();
                    chkGroup2_4.Checked = value;
                }, this);
            }
        }

        public bool Group3_4 {
            get {
                VerifyObjectIsNotDisposed();
                return chkGroup3_4.Checked;
            }
            set {
                VerifyObjectIsNotDisposed();
                if (_group3_4 == value) return;
                _group3_4 = value;
                Threading.ExecuteAction(() => {
                    VerifyObjectIsNotDisposed();
                    chkGroup3_4.Checked = value;
                }, this);
            }
        }

        public bool Group4_4 {
            get {
                VerifyObjectIsNotDisposed();
                return chkGroup4_4.Checked;
            }
            set {
                VerifyObjectIsNotDisposed();
                if (_group4_4 == value) return;
                _group4_4 = value;
                Threading.ExecuteAction(() => {
                    VerifyObjectIsNotDisposed();
                    chkGroup4_4.Checked = value;
                }, this);
            }
        }

        public bool Group5_4 {
            get {
                VerifyObjectIsNotDisposed();
                return chkGroup5_4.Checked;
            }
            set {
                VerifyObjectIsNotDisposed();
                if (_group5_4 == value) return;
                _group5_4 = value;
                Threading.ExecuteAction(() => {
                    VerifyObjectIsNotDisposed();
                    chkGroup5_4.Checked = value;
                }, this);
            }
        }

        public bool Group6_4 {
            get {
                VerifyObjectIsNotDisposed();
                return chkGroup6_4.Checked;
            }
            set {
                VerifyObjectIsNotDisposed();
                if (_group6_4 == value) return;
                _group6_4 = value;
                Threading.ExecuteAction(() => {
                    VerifyObjectIsNotDisposed();
                    // Later reads of Group6_4 see this write, because its getter reads chkGroup6_4
                    // directly.
                    chkGroup6_4.Checked = value;
                }, this);
            }
        }

        #endregion
    }
}
