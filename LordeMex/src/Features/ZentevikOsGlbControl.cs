/*
 * A WinForms user control that pairs a checkbox for enabling occupancy sharing with a combo box
 * for picking a byte-valued group light behavior, each wrapped in a status decorator that shows a
 * status message. Callers load the combo box with InitializeComboBoxes, then read and write the
 * values, border statuses and messages through properties whose setters run through
 * Threading.ExecuteAction with this control. Edits in either widget raise a public change event
 * unless SuspendEvents is in effect, so code can update values silently between SuspendEvents and
 * ResumeEvents. ConfiguringAllowed enables or disables the table panel and both widgets together.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    [ComVisible(false)]
    public class ZentevikOsGlbControl : UserControl
    {
        #region Members

        #region non-public

        /// <summary>
        /// Owned by this control and disposed in Dispose; it holds the status message shown for the
        /// checkbox.
        /// </summary>
        private readonly ZentevikStatusDecorator _decoratorEnableOccupancySharing;

        private readonly ZentevikStatusDecorator _decoratorGroupLightBehavior;

        /// <summary>
        /// Starts true in the constructor and is read back through ConfiguringAllowed by
        /// AllowConfigure.
        /// </summary>
        private bool _configuringAllowed;

        /// <summary>
        /// While true, the change handlers still run but raise no public events.
        /// </summary>
        private bool _suspendEvents;

        private TableLayoutPanel tlpMain;

        private ZentevikCheckBox chkEnableOccupancySharing;

        private ZentevikComboBox cboGroupLightBehavior;

        #endregion

        #endregion

        public ZentevikOsGlbControl()
        {
            // Set before AllowConfigure runs, and the decorators are built only after
            // InitializeComponent because the widgets they wrap exist only from then on.
            _configuringAllowed = true;
            InitializeComponent();
            _decoratorEnableOccupancySharing = new ZentevikStatusDecorator(chkEnableOccupancySharing);
            _decoratorGroupLightBehavior = new ZentevikStatusDecorator(cboGroupLightBehavior);
            AllowConfigure();
        }

        #region Events

        public event EventHandler ChangedOccupancySharingEnabled;

        public event EventHandler ChangedGroupLightBehavior;

        #endregion

        #region Properties

        public bool OccupancySharingEnabled
        {
            get
            {
                CheckDispose();
                return chkEnableOccupancySharing.Checked;
            }
            set
            {
                CheckDispose();
                // Skips the dispatch when the checkbox already holds the value.
                if (chkEnableOccupancySharing.Checked != value)
                {
                    Threading.ExecuteAction(() => chkEnableOccupancySharing.Checked = value, this);
                }
            }
        }

        public BorderStatus OccupancySharingEnabledStatus
        {
            get
            {
                CheckDispose();
                return chkEnableOccupancySharing.WidgetStatus;
            }
            set 
            {
                CheckDispose();
                if (chkEnableOccupancySharing.WidgetStatus != value)
                {
                    Threading.ExecuteAction(() => chkEnableOccupancySharing.WidgetStatus = value, this);
                }
            }
        }

        public string OccupancySharingEnabledStatusMessage
        {
            get
            {
                CheckDispose();
                return _decoratorEnableOccupancySharing.StatusMessage;
            }
            set
            {
                CheckDispose();
                if (_decoratorEnableOccupancySharing.StatusMessage != value)
                {
                    Threading.ExecuteAction(() => _decoratorEnableOccupancySharing.StatusMessage = value, this);
                }
            }
        }

        /// <summary>
        /// The getter throws IndexOutOfRangeException while nothing is selected, for example before
        /// InitializeComboBoxes has run; the setter has no equality check and always dispatches.
        /// </summary>
        public byte GroupLightBehavior
        {
            get
            {
                CheckDispose();
                if (cboGroupLightBehavior.SelectedIndex > -1)
                {
                    // SelectedValue is the Key of a KeyValuePair<byte, string> item, a boxed byte,
                    // so the cast unboxes it.
                    return (byte)cboGroupLightBehavior.SelectedValue;
                }
                throw new IndexOutOfRangeException(nameof(GroupLightBehavior));
            }
            set
            {
                CheckDispose();
                Threading.ExecuteAction(() => cboGroupLightBehavior.SelectedValue = value, this);
            }
        }

        public BorderStatus GroupLightBehaviorStatus
        {
            get
            {
                CheckDispose();
                return cboGroupLightBehavior.WidgetStatus;
            }
            set
            {
                CheckDispose();
                if (cboGroupLightBehavior.WidgetStatus != value)
                {
                    Threading.ExecuteAction(() => cboGroupLightBehavior.WidgetStatus = value, this);
                }
            }
        }

        public string GroupLightBehaviorStatusMessage
        {
            get
            {
                CheckDispose();
                return _decoratorGroupLightBehavior.StatusMessage;
            }
            set
            {
                CheckDispose();
                if (_decoratorGroupLightBehavior.StatusMessage != value)
                {
                    Threading.ExecuteAction(() => _decoratorGroupLightBehavior.StatusMessage = value, this);
                }
            }
        }

        /// <summary>
        /// The field is updated before the dispatches, so AllowConfigure reads the new value
        /// through the getter.
        /// </summary>
        public bool ConfiguringAllowed
        {
            get
            {
                CheckDispose();
                return _configuringAllowed;
            }
            set
            {
                CheckDispose();
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    Threading.ExecuteAction(() => tlpMain.Enabled = value, this);
                    Threading.ExecuteAction(() => AllowConfigure(), this);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Not counted: one ResumeEvents undoes any number of SuspendEvents calls, and changes made
        /// while suspended are not raised afterwards.
        /// </summary>
        public void SuspendEvents()
        {
            CheckDispose();
            _suspendEvents = true;
        }

        public void ResumeEvents()
        {
            CheckDispose();
            _suspendEvents = false;
        }

        /// <summary>
        /// Has no disposal check; an empty dictionary makes First throw InvalidOperationException.
        /// ToList takes a snapshot, so later edits to the dictionary do not reach the combo box.
        /// Assigning DataSource and SelectedValue can raise SelectedIndexChanged and thus
        /// ChangedGroupLightBehavior unless events are suspended.
        /// </summary>
        public void InitializeComboBoxes(Dictionary<byte, string> groupLightBehaviors)
        {
            cboGroupLightBehavior.ValueMember = nameof(KeyValuePair<byte, string>.Key);
            cboGroupLightBehavior.DisplayMember = nameof(KeyValuePair<byte, string>.Value);
            cboGroupLightBehavior.DataSource = groupLightBehaviors.ToList();
            cboGroupLightBehavior.SelectedValue = groupLightBehaviors.First().Key;
        }

        /// <summary>
        /// Disposes both decorators whatever the value of disposing, then the base control and its
        /// children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _decoratorEnableOccupancySharing.Dispose();
            _decoratorGroupLightBehavior.Dispose();
            base.Dispose(disposing);
        }

        private void CheckDispose()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Reads through the ConfiguringAllowed getter, so it throws ObjectDisposedException once
        /// the control is disposed.
        /// </summary>
        private void AllowConfigure()
        {
            chkEnableOccupancySharing.Enabled = ConfiguringAllowed;
            cboGroupLightBehavior.Enabled = ConfiguringAllowed;
        }

        /// <summary>
        /// The null check skips the call when no handler is attached.
        /// </summary>
        private void OnChangedOccupancySharingEnabled()
        {
            if (!_suspendEvents)
            {
                if (ChangedOccupancySharingEnabled != null)
                {
                    ChangedOccupancySharingEnabled(this, EventArgs.Empty);
                }
            }
        }

        private void OnChangedGroupLightBehavior()
        {
            if (!_suspendEvents)
            {
                if (ChangedGroupLightBehavior != null)
                {
                    ChangedGroupLightBehavior(this, EventArgs.Empty);
                }
            }
        }

        private void OccupancySharingEnabled_Changed(object sender, EventArgs e)
        {
            OnChangedOccupancySharingEnabled();
        }

        private void GroupLightBehavior_Changed(object sender, EventArgs e)
        {
            OnChangedGroupLightBehavior();
        }

        /// <summary>
        /// Builds a three-column, three-row table: the checkbox spans the first two columns of row
        /// 0, and the label and combo box share row 1. Fonts, sizes, colours and names come from
        /// StringLookup and ValueLookup. CheckChangedEvent and SelectedIndexChanged are wired here,
        /// and they are the only routes by which widget edits reach the public events.
        /// </summary>
        private void InitializeComponent()
        {
            ZentevikLabel lblGroupLightBehavior;
            this.tlpMain = new TableLayoutPanel();
            this.chkEnableOccupancySharing = new ZentevikCheckBox();
            this.cboGroupLightBehavior = new ZentevikComboBox();
            lblGroupLightBehavior = new ZentevikLabel();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.BackColor = Color.White;
            this.tlpMain.ColumnCount = 3;
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, ValueLookup.mvf(157)));
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, ValueLookup.mvf(35)));
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, ValueLookup.mvf(5)));
            this.tlpMain.Controls.Add(this.chkEnableOccupancySharing, 0, 0);
            this.tlpMain.Controls.Add(lblGroupLightBehavior, 0, 1);
            this.tlpMain.Controls.Add(this.cboGroupLightBehavior, 1, 1);
            this.tlpMain.Location = new Point(0, 0);
            this.tlpMain.Name = StringLookup.ltg(10404);
            this.tlpMain.RowCount = 3;
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(15)));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(15)));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, ValueLookup.mvf(5)));
            this.tlpMain.Size = new Size(ValueLookup.ltj(456), ValueLookup.ltj(318));
            this.tlpMain.TabIndex = 3;
            // 
            // chkEnableOccupancySharing
            // 
            this.chkEnableOccupancySharing.Checked = false;
            this.chkEnableOccupancySharing.ChildTag = null;
            this.tlpMain.SetColumnSpan(this.chkEnableOccupancySharing, 2);
            this.chkEnableOccupancySharing.Dock = DockStyle.Fill;
            this.chkEnableOccupancySharing.Font = new Font(StringLookup.ltg(10492), ValueLookup.mvf(2));
            this.chkEnableOccupancySharing.LabelText = StringLookup.ltg(10468);
            this.chkEnableOccupancySharing.Location = new Point(3, 3);
            this.chkEnableOccupancySharing.Name = StringLookup.ltg(10394);
            this.chkEnableOccupancySharing.ParentTag = null;
            this.chkEnableOccupancySharing.Size = new Size(ValueLookup.ltj(527), ValueLookup.ltj(89));
            this.chkEnableOccupancySharing.TabIndex = 1;
            this.chkEnableOccupancySharing.WidgetStatus = BorderStatus.None;
            this.chkEnableOccupancySharing.CheckChangedEvent += new EventHandler(this.OccupancySharingEnabled_Changed);
            // 
            // lblGroupLightBehavior
            // 
            lblGroupLightBehavior.AutoSize = true;
            lblGroupLightBehavior.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            lblGroupLightBehavior.Dock = DockStyle.Fill;
            lblGroupLightBehavior.Font = new Font(StringLookup.ltg(10492), ValueLookup.mvf(2));
            lblGroupLightBehavior.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            lblGroupLightBehavior.Location = new Point(3, ValueLookup.ltj(24));
            lblGroupLightBehavior.Name = StringLookup.ltg(10412);
            lblGroupLightBehavior.Size = new Size(ValueLookup.ltj(109), ValueLookup.ltj(24));
            lblGroupLightBehavior.TabIndex = 2;
            lblGroupLightBehavior.Text = StringLookup.ltg(10568);
            lblGroupLightBehavior.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cboGroupLightBehavior
            // 
            this.cboGroupLightBehavior.BackColor = Color.White;
            this.cboGroupLightBehavior.Dock = DockStyle.Fill;
            this.cboGroupLightBehavior.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboGroupLightBehavior.Font = new Font(StringLookup.ltg(10492), ValueLookup.mvf(2));
            this.cboGroupLightBehavior.ForeColor = Color.FromArgb(ValueLookup.ltj(27), ValueLookup.ltj(27), ValueLookup.ltj(27));
            this.cboGroupLightBehavior.FormattingEnabled = true;
            this.cboGroupLightBehavior.Location = new Point(ValueLookup.ltj(80), ValueLookup.ltj(154));
            this.cboGroupLightBehavior.Name = StringLookup.ltg(10461);
            this.cboGroupLightBehavior.Size = new Size(ValueLookup.ltj(145), ValueLookup.ltj(76));
            this.cboGroupLightBehavior.TabIndex = 3;
            this.cboGroupLightBehavior.WidgetStatus = BorderStatus.None;
            this.cboGroupLightBehavior.SelectedIndexChanged += new EventHandler(this.GroupLightBehavior_Changed);
            // 
            // ZentevikOsGlbControl
            // 
            this.AutoScaleDimensions = new SizeF(ValueLookup.mvf(8), ValueLookup.mvf(9));
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tlpMain);
            this.Name = StringLookup.ltg(10443);
            this.Size = new Size(ValueLookup.ltj(528), ValueLookup.ltj(379));
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
