/*
 * Docking window that hosts the network tree control on one tab and, optionally, a groups control
 * on a second tab. The constructor requires the network control, and it either removes the groups
 * tab or fills it and links the tab's enabled state to the control's SupportsGroups. Tab switches
 * are passed on as TabChangedEvent, and IsNetworkTabActive tells which tab is shown. Dispose
 * disposes both child controls.
 */
using System;
using System.Windows.Forms;
using Utility;
using WeifenLuo.WinFormsUI.Docking;

namespace MultiOne.Forms.Network
{
    internal partial class NetworkView : DockContent
    {
        #region members

        private readonly GroupsUserControl _groupsUserControl;
        private readonly NetworkUserControl _networkUserControl;

        #endregion

        #region constructors

        /// <summary>
        /// ONLY USED FOR DESIGN!
        /// </summary>
        internal NetworkView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passing null for the groups control is allowed and removes the Zones tab; a null network
        /// control throws.
        /// </summary>
        internal NetworkView(NetworkUserControl networkControl, GroupsUserControl groupsControl)
        {
            if (networkControl == null)
            {
                throw new ArgumentNullException();
            }

            InitializeComponent();

            this._networkUserControl = networkControl;
            this.tabPageNetwork.Controls.Add(this._networkUserControl);
            this.tabPageNetwork.Padding = new Padding(0);
            this._networkUserControl.Dock = DockStyle.Fill;
            this._networkUserControl.Margin = new Padding(0);

            if (groupsControl == null)
            {
                this.tabControl1.TabPages.Remove(this.tabPageGroups);
            }
            else
            {
                this._groupsUserControl = groupsControl;
                this.tabPageGroups.Controls.Add(this._groupsUserControl);
                this.tabPageGroups.Text = this._groupsUserControl.Text;
                this.tabPageGroups.Padding = new Padding(0);
                // The tab starts in the state SupportsGroups has now; later changes reach it only
                // through GroupsUserControlOnSupportsGroupsChanged.
                this.tabPageGroups.Enabled = this._groupsUserControl.SupportsGroups;
                this._groupsUserControl.Dock = DockStyle.Fill;
                this._groupsUserControl.Margin = new Padding(0);
                this._groupsUserControl.SupportsGroupsChanged += GroupsUserControlOnSupportsGroupsChanged;
            }
        }

        #endregion

        #region interface

        internal event EventHandler TabChangedEvent;

        /// <summary>
        /// Throws ObjectDisposedException once the window is disposed.
        /// </summary>
        internal bool IsNetworkTabActive()
        {
            this.CheckDisposedStatus();
            TabPage selectedTab = this.tabControl1.SelectedTab;

            return (selectedTab == this.tabPageNetwork);
        }

        #endregion

        #region dispose

        protected override void Dispose(bool disposing)
        {
            this._networkUserControl.Dispose();
            // The groups control is null when the groups tab was removed in the constructor.
            if (this._groupsUserControl != null)
            {
                this._groupsUserControl.SupportsGroupsChanged -= this.GroupsUserControlOnSupportsGroupsChanged;
                this._groupsUserControl.Dispose();
            }
            base.Dispose(disposing);
        }

        private void CheckDisposedStatus()
        {
            if (this.IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        #endregion dispose

        #region event handling

        private void GroupsUserControlOnSupportsGroupsChanged(object sender, EventArgs eventArgs)
        {
            // Only the Pro and Expert profiles follow SupportsGroups changes. Under any other
            // profile the tab keeps the enabled state it got in the constructor.
            if (ApplicationState.ApplicationType == ApplicationProfile.Pro || ApplicationState.ApplicationType == ApplicationProfile.Expert)
            {
                Threading.ExecuteAction(() => this.tabPageGroups.Enabled = this._groupsUserControl.SupportsGroups, this);
                Threading.ExecuteAction(this.Refresh, this);
            }
        }

        private void TabControl1SelectedIndexChanged(object sender, EventArgs e)
        {
            // The sender passed on is the tab control itself, not this window.
            this.TabChangedEvent?.Invoke(sender, e);
        }

        #endregion
    }
}
