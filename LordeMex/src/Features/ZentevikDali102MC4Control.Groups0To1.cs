/*
 * Exposes the status text, checkbox states and one border status of this control's group widgets
 * as properties. Each getter reads the widget's current value directly. Each setter first compares
 * the new value with a private backing field and acts only when they differ: it records the value
 * and hands the widget update to Utility.Threading.ExecuteAction together with this control.
 * Because getters and setters consult different sources, a backing field holds the last value set
 * through its property, not changes made on the widget itself. A disposal check runs before every
 * read and write.
 */
using System.Windows.Forms;

namespace LordeMex.Features
{
    /// <summary>
    /// Defines a control to list the programmed groups and corresponding gears address details
    /// </summary>
    public partial class ZentevikDali102MC4Control : UserControl
    {
        #region MC4Test Group Status
        /// <summary>
        /// GroupStatusMessage Group
        /// </summary>
        public string GroupStatusMessage
        {
            // Returns what the first group decorator currently shows. This can differ from
            // _groupStatusMessage if the decorator's text was changed elsewhere or a null was last
            // assigned.
            get
            {
                this.VerifyObjectIsNotDisposed();
                string value = _decoratorGearGroups.StatusMessage;
                return value;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                // The test uses the cached field, not the displayed text, so assigning the same
                // string twice causes one widget update; for example "Busy" followed by "Busy"
                // passes only the first.
                if (_groupStatusMessage != value)
                {
                    _groupStatusMessage = value;
                    // The decorator is not written here; the assignment is passed as a delegate,
                    // with this control, to the threading helper.
                    Utility.Threading.ExecuteAction(() =>
                    {
                        // Repeating the disposal check inside the delegate applies it when the
                        // decorator is actually written, not only when the setter was entered.
                        this.VerifyObjectIsNotDisposed();
                        // A null value is cached as null but shown as empty text. After setting
                        // null the getter returns "", and a later set to "" still passes the
                        // inequality test because the cache holds null.
                        _decoratorGearGroups.StatusMessage = value ?? string.Empty;
                    }, this);
                }
            }
        }
        #endregion

        #region MC4Test Group_2 Status
        /// <summary>
        /// GroupStatusMessage Group_2
        /// </summary>
        public string GroupStatusMessage2
        {
            // Same pattern as GroupStatusMessage, bound to _decoratorGearGroups_2 with
            // _groupStatusMessage2 as the cache.
            get
            {
                this.VerifyObjectIsNotDisposed();
                string value = _decoratorGearGroups_2.StatusMessage;
                return value;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (_groupStatusMessage2 != value)
                {
                    _groupStatusMessage2 = value;
                    Utility.Threading.ExecuteAction(() =>
                    {
                        this.VerifyObjectIsNotDisposed();
                        _decoratorGearGroups_2.StatusMessage = value ?? string.Empty;
                    }, this);
                }
            }
        }
        #endregion

        #region MC4Test Group_3 Status
        /// <summary>
        /// GroupStatusMessage Group_3
        /// </summary>
        public string GroupStatusMessage3
        {
            // Same pattern, bound to _decoratorGearGroups_3 with _groupStatusMessage3 as the
            // cache.
            get
            {
                this.VerifyObjectIsNotDisposed();
                string value = _decoratorGearGroups_3.StatusMessage;
                return value;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (_groupStatusMessage3 != value)
                {
                    _groupStatusMessage3 = value;
                    Utility.Threading.ExecuteAction(() =>
                    {
                        this.VerifyObjectIsNotDisposed();
                        _decoratorGearGroups_3.StatusMessage = value ?? string.Empty;
                    }, this);
                }
            }
        }
        #endregion

        #region MC4Test Group_4 Status
        /// <summary>
        /// GroupStatusMessage Group_4
        /// </summary>
        public string GroupStatusMessage4
        {
            // Same pattern, bound to _decoratorGearGroups_4 with _groupStatusMessage4 as the
            // cache.
            get
            {
                this.VerifyObjectIsNotDisposed();
                string value = _decoratorGearGroups_4.StatusMessage;
                return value;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (_groupStatusMessage4 != value)
                {
                    _groupStatusMessage4 = value;
                    Utility.Threading.ExecuteAction(() =>
                    {
                        this.VerifyObjectIsNotDisposed();
                        _decoratorGearGroups_4.StatusMessage = value ?? string.Empty;
                    }, this);
                }
            }
        }
        #endregion

        #region MC4Test Group Visibility
        /// <summary>
        /// Check state of Group0
        /// </summary>
        public bool Group0
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                // Reports the checkbox's live Checked state, which includes changes made by
                // clicking the box.
                return chkGroup0.Checked;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                // _group0 tracks only values assigned through this property. If _group0 is false
                // and the user checks the box, a later set to false matches the cache and is
                // skipped, so the box stays checked.
                if (_group0 != value)
                {
                    _group0 = value;
                    Utility.Threading.ExecuteAction(() =>
                    {
                        this.VerifyObjectIsNotDisposed();
                        // Setting Checked here updates the widget but does not read it back, so
                        // the cache and the box agree only until the next user click.
                        chkGroup0.Checked = value;
                    }, this);
                }
            }
        }
        #endregion

        #region MC4Test Group_2 Visibility
        /// <summary>
        /// Check state of Group1
        /// </summary>
        public bool Group1
        {
            // Same check-state pattern for chkGroup1, with _group1 as the cache; the same
            // stale-cache case applies.
            get
            {
                this.VerifyObjectIsNotDisposed();
                return chkGroup1.Checked;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (_group1 != value)
                {
                    _group1 = value;
                    Utility.Threading.ExecuteAction(() =>
                    {
                        this.VerifyObjectIsNotDisposed();
                        chkGroup1.Checked = value;
                    }, this);
                }
            }
        }
        #endregion

        #region MC4Test Group_3_2 Visibility
        /// <summary>
        /// Check state of Group0_2
        /// </summary>
        public bool Group0_2
        {
            // Same check-state pattern for chkGroup0_2, with _group0_2 as the cache.
            get
            {
                this.VerifyObjectIsNotDisposed();
                return chkGroup0_2.Checked;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (_group0_2 != value)
                {
                    _group0_2 = value;
                    Utility.Threading.ExecuteAction(() =>
                    {
                        this.VerifyObjectIsNotDisposed();
                        chkGroup0_2.Checked = value;
                    }, this);
                }
            }
        }
        #endregion

        #region MC4Test Group_3_3 Visibility
        /// <summary>
        /// Check state of Group1_2
        /// </summary>
        public bool Group1_2
        {
            // Same check-state pattern for chkGroup1_2, with _group1_2 as the cache.
            get
            {
                this.VerifyObjectIsNotDisposed();
                return chkGroup1_2.Checked;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (_group1_2 != value)
                {
                    _group1_2 = value;
                    Utility.Threading.ExecuteAction(() =>
                    {
                        this.VerifyObjectIsNotDisposed();
                        chkGroup1_2.Checked = value;
                    }, this);
                }
            }
        }
        #endregion

        #region MC4Test Group_3_5 Visibility
        /// <summary>
        /// Check state of Group0_3
        /// </summary>
        public bool Group0_3
        {
            // Same check-state pattern for chkGroup0_3, with _group0_3 as the cache.
            get
            {
                this.VerifyObjectIsNotDisposed();
                return chkGroup0_3.Checked;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (_group0_3 != value)
                {
                    _group0_3 = value;
                    Utility.Threading.ExecuteAction(() =>
                    {
                        this.VerifyObjectIsNotDisposed();
                        chkGroup0_3.Checked = value;
                    }, this);
                }
            }
        }
        #endregion

        #region MC4Test Group_3_6 Status
        /// <summary>
        /// GroupBorder Group
        /// </summary>
        public BorderStatus GroupStatus4
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                // Reads the border status straight from grpGroups4 rather than from _groupStatus4.
                BorderStatus value = grpGroups4.WidgetStatus;
                return value;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                // As with the other setters, the cached _groupStatus4 alone decides whether
                // grpGroups4 is updated, so a status changed on the widget elsewhere is not
                // detected here.
                if (_groupStatus4 != value)
                {
                    _groupStatus4 = value;
                    Utility.Threading.ExecuteAction(() =>
                    {
                        this.VerifyObjectIsNotDisposed();
                        // The widget's status is written inside the delegate, after the repeated
                        // disposal check.
                        grpGroups4.WidgetStatus = value;
                    }, this);
                }
            }
        }
        #endregion
    }
}
