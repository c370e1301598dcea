/*
 * A Windows Forms user control that shows a DTL unlock check box with status, warning and note
 * labels or, when the static IsUnLockStatusAvailable flag is false, a message label in their
 * place. The constructor builds the child controls, chooses which view shows through
 * UpdateVisibilityOfControls and, when status is available, applies the current lock state through
 * ProcessLockStatus. LockStatus and EnablingAllowed drive the check box's Enabled and Checked
 * state, with UI changes passed to Threading.ExecuteAction together with this control. The
 * availability flag, the message label and the lock object are static, so every instance shares
 * them.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    ///Represents the partial view of the G5 Unlock control
    /// </summary>
    [ComVisible(false)]
    public class ZentevikDtlUnlockControl : UserControl
    {
        #region Members & Constrcutors

        /// <summary>
        /// initializing the lock control flag
        /// </summary>
        public ZentevikDtlUnlockControl()
        {
            // Converting false to an int gives 0, and 0 back to bool gives false, so enabling
            // starts out disallowed.
            _enablingAllowed = Convert.ToBoolean(Convert.ToInt32(false));
            InitializeComponent();
            // Both branches set the visible view; only an available status also applies the lock
            // state, which on a new instance is the default false (unlocked).
            if (!IsUnLockStatusAvailable)
            {
                UpdateVisibilityOfControls();
                return;
            }
            UpdateVisibilityOfControls();
            ProcessLockStatus();
        }

        /// <summary>
        /// Occurs when the enabling state of the DTL unlock check box changes
        /// </summary>
        public event EventHandler FeatureEnabledChanged;

        /// <summary>
        /// Raised by ProcessLockStatus with the lock status it has just applied.
        /// </summary>
        public event EventHandler<bool> FeatureLockStatusChanged;
        #endregion

        #region Lock status
        /// <summary>
        /// Check if unlock status is available
        /// </summary>
        public static bool IsUnLockStatusAvailable
        {
            // Read without taking _sync; only the setter locks.
            get
            {
                return _isUnlockStatusAvailable;
            }
            set
            {
                // The setter only stores the value and refreshes nothing, so a change reaches new
                // instances through their constructors and existing ones only when
                // UpdateVisibilityOfControls is called again.
                lock (_sync)
                {
                    if (_isUnlockStatusAvailable == value)
                    {
                        return;
                    }

                    _isUnlockStatusAvailable = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the DTL unlock check box is checked
        /// </summary>
        public bool UnlockCommand
        {
            get
            {
                // Every public member checks disposal first, so a disposed control throws instead
                // of touching its disposed children.
                CheckIfNotDisposed();
                return enableCheckBoxDtlUnlock.Checked;
            }

            set
            {
                CheckIfNotDisposed();
                // The value is captured by the lambda, so the check box receives the value from
                // the time of the set.
                Threading.ExecuteAction(() =>
                {
                    enableCheckBoxDtlUnlock.Checked = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="ZentevikDtlUnlockControl"/> is Enabled
        /// </summary>
        public bool EnablingAllowed
        {
            get
            {
                CheckIfNotDisposed();
                return _enablingAllowed;
            }

            set
            {
                CheckIfNotDisposed();
                // The check box is updated when the value changes, or when enabling is disallowed
                // while the box is still enabled (the constructor never applies the initial
                // false). ProcessLockStatus also sets Enabled, so whichever runs last decides.
                if (_enablingAllowed != value || (!value && enableCheckBoxDtlUnlock.Enabled))
                {
                    _enablingAllowed = value;
                    // EnableControl reads _enablingAllowed when it runs, so the field has to be
                    // assigned first.
                    Threading.ExecuteAction(EnableControl, this);
                }
            }
        }

        /// <summary>
        /// Throws ObjectDisposedException with the runtime type name once the control has been
        /// disposed.
        /// </summary>
        private void CheckIfNotDisposed()
        {
            if (this.IsDisposed)
            {
                throw new ObjectDisposedException(this.GetType().Name);
            }
        }

        /// <summary>
        /// Gets or sets the lock status of the <see cref="ZentevikDtlUnlockControl"/>
        /// </summary>
        public bool LockStatus
        {
            get
            {
                CheckIfNotDisposed();
                return _lockStatus;
            }

            set
            {
                CheckIfNotDisposed();
                // Setting the same value returns early, so ProcessLockStatus and its event run
                // only on a real change; callers can still invoke ProcessLockStatus directly.
                if (value == _lockStatus)
                {
                    return;
                }

                _lockStatus = value;
                ProcessLockStatus();
            }
        }

        /// <summary>
        /// Process lock status 
        /// </summary>
        public void ProcessLockStatus()
        {
            CheckIfNotDisposed();
            // Locked shows the General.UnlockDTL text and leaves the box disabled and unchecked;
            // unlocked shows General.UnlockStatusAvailable and leaves it enabled and checked.
            if (_lockStatus)
            {
                Threading.ExecuteAction(ProcessLockStatusDtlLock, this);
                Threading.ExecuteAction(EnableUnlockCheckBox, this);
                Threading.ExecuteAction(DisableUnlockCheckBox, this);
            }
            else
            {
                Threading.ExecuteAction(ProcessLockStatusAvailable, this);
                Threading.ExecuteAction(EnableUnlockCheckBoxAvailable, this);
                Threading.ExecuteAction(DisableUnlockCheckBoxAvailable, this);
            }
            // The handler is copied into a local so that an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            var unlockStatusChanged = FeatureLockStatusChanged;
            if (unlockStatusChanged != null)
            {
                unlockStatusChanged(this,_lockStatus);
            }
        }

        #endregion

        #region Unlock command handling

        private void EnableControl()
        {
            enableCheckBoxDtlUnlock.Enabled = _enablingAllowed;
        }

        /// <summary>
        /// It will raise an event regarding enabling status of DTL UNLOCK control
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void Feature_Enabled_Changed_Process(object sender, EventArgs e)
        {
            // Forwards the check box's CheckChangedEvent as FeatureEnabledChanged with this
            // control as sender.
            OnFeatureEnabledChanged();
        }

        private void OnFeatureEnabledChanged()
        {
            var localFeatureEnabledChanged = FeatureEnabledChanged;
            if (localFeatureEnabledChanged != null)
            {
                localFeatureEnabledChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// prepare UI controls for message panel and UI Controls panel
        /// </summary>
        public void UpdateVisibilityOfControls()
        {
            // Unavailable puts the message label in front of the table; available removes the
            // message and shows the table, which InitializeComponent creates hidden.
            if (!IsUnLockStatusAvailable)
            {
                Threading.ExecuteAction(() => { ShowOrHideMessageAndSetupPanel(true); }, this);
            }
            else
            {
                Threading.ExecuteAction(() => { ShowOrHideUiControlsPanel(false); }, this);
            }
        }

        /// <summary>
        /// Static lock guarding the shared _message label and the static availability flag across
        /// instances.
        /// </summary>
        private static object _sync = new object();
        private void ProcessLockStatusDtlLock()
        {
            lockStatusDtlLock.Text = General.UnlockDTL;
        }

        private void EnableUnlockCheckBox()
        {
            enableCheckBoxDtlUnlock.Enabled = false;
        }

        private void DisableUnlockCheckBox()
        {
            enableCheckBoxDtlUnlock.Checked = false;
        }

        private void ProcessLockStatusAvailable()
        {
            lockStatusDtlLock.Text = General.UnlockStatusAvailable;
        }

        private void EnableUnlockCheckBoxAvailable()
        {
            enableCheckBoxDtlUnlock.Enabled = true;
        }

        private void DisableUnlockCheckBoxAvailable()
        {
            enableCheckBoxDtlUnlock.Checked = true;
        }

        private void ShowOrHideMessageAndSetupPanel(bool show)
        {
            // Layout is suspended while controls are added and toggled, and the finally block
            // resumes it even if a step throws.
            this.SuspendLayout();
            try
            {
                PrepareMessagePanelForFeature();
                lock (_sync)
                {
                    // _message is static and WinForms gives a control a single parent, so adding
                    // it here takes it out of any other instance that held it.
                    if (!this.Controls.Contains(_message))
                    {
                        this.Controls.Add(_message);
                    }
                }
                _message.Visible = show;
                // The message and the table are always set to opposite visibility.
                tableLayoutPanel1DtlUnlock.Visible = !show;
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        private void ShowOrHideUiControlsPanel(bool show)
        {
            this.SuspendLayout();
            try
            {
                PrepareMessagePanelForFeature();
                lock (_sync)
                {
                    if (this.Controls.Contains(_message))
                    {
                        // Removing the shared label only if this instance holds it leaves it
                        // untouched when another instance is its parent.
                        this.Controls.Remove(_message);
                    }
                }
                tableLayoutPanel1DtlUnlock.Visible = !show;
                _message.Visible = show;
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        #endregion Unlock command handling

        #region enabled/disable dtl unlock Control
        private Control PrepareMessagePanelForFeature()
        {
            // Double-checked creation: the unlocked test skips the lock in the common case, and
            // the second test inside the lock stops two threads from both building a label.
            if (_message is null || _message.IsDisposed)
            {
                lock (_sync)
                {
                    if (_message is null || _message.IsDisposed)
                    {
                        // A label disposed along with a previous parent is replaced here, because
                        // disposing a user control also disposes its child controls.
                        _message = new ZentevikLabel()
                        {
                            Anchor = AnchorStyles.Left | AnchorStyles.Right,
                            Padding = new Padding(2, 10, 2, 2),
                            AutoSize = false,
                            TextAlign = System.Drawing.ContentAlignment
                                       .TopCenter,
                            Text = $"{General.NoFeatureToDisplay} {Environment.NewLine} {Environment.NewLine} {General.PleaseLicensedistribution}"
                        };
                    }
                }
            }

            return _message;
        }
        /// <summary>
        /// Initialize the partial view controls
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel1DtlUnlock = new TableLayoutPanel();
            tableLayoutPanel1DtlUnlock.Visible = false;
            lockStatusDtlLock = new ZentevikLabel();
            enableCheckBoxDtlUnlock = new ZentevikCheckBox();
            noteLabel = new ZentevikLabel();
            warningLabel = new ZentevikLabel();
            tableLayoutPanel1DtlUnlock.SuspendLayout();
            this.SuspendLayout();
            tableLayoutPanel1DtlUnlock.ColumnCount = 3;
            tableLayoutPanel1DtlUnlock.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 0F));
            tableLayoutPanel1DtlUnlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            tableLayoutPanel1DtlUnlock.Controls.Add(lockStatusDtlLock, 2, 2);
            tableLayoutPanel1DtlUnlock.Controls.Add(enableCheckBoxDtlUnlock, 2, 0);
            tableLayoutPanel1DtlUnlock.Controls.Add(noteLabel, 2, 10);
            tableLayoutPanel1DtlUnlock.Controls.Add(warningLabel, 2, 1);
            tableLayoutPanel1DtlUnlock.Dock = DockStyle.Fill;
            tableLayoutPanel1DtlUnlock.Location = new System.Drawing.Point(2, 2);
            tableLayoutPanel1DtlUnlock.Name = "tableLayoutPanel1DTLUnlock";
            tableLayoutPanel1DtlUnlock.RowCount = 13;
            tableLayoutPanel1DtlUnlock.RowStyles.Add(new RowStyle(SizeType.Percent, 112F));
            tableLayoutPanel1DtlUnlock.RowStyles.Add(new RowStyle(SizeType.Percent, 112F));
            tableLayoutPanel1DtlUnlock.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1DtlUnlock.RowStyles.Add(new RowStyle(SizeType.Percent, 15F));
            tableLayoutPanel1DtlUnlock.RowStyles.Add(new RowStyle(SizeType.Percent, 13F));
            tableLayoutPanel1DtlUnlock.RowStyles.Add(new RowStyle(SizeType.Percent, 16F));
            tableLayoutPanel1DtlUnlock.RowStyles.Add(new RowStyle(SizeType.Percent, 0F));
            tableLayoutPanel1DtlUnlock.Size = new System.Drawing.Size(320, 321);
            tableLayoutPanel1DtlUnlock.TabIndex = 10;
            lockStatusDtlLock.AutoSize = false;
            lockStatusDtlLock.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            tableLayoutPanel1DtlUnlock.SetColumnSpan(lockStatusDtlLock, 3);
            lockStatusDtlLock.Dock = DockStyle.Fill;
            lockStatusDtlLock.Font = new System.Drawing.Font(ZentevikStandard.ZentevikFontWindowsUI, 8.25F);
            lockStatusDtlLock.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lockStatusDtlLock.Location = new System.Drawing.Point(10, 2);
            lockStatusDtlLock.Name = "LockStatusDTLLock";
            lockStatusDtlLock.Size = new System.Drawing.Size(319, 4);
            lockStatusDtlLock.TabIndex = 12;
            lockStatusDtlLock.Text = "Lock status";
            lockStatusDtlLock.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            enableCheckBoxDtlUnlock.Checked = Convert.ToBoolean(Convert.ToInt32(false));
            enableCheckBoxDtlUnlock.ChildTag = null;
            tableLayoutPanel1DtlUnlock.SetColumnSpan(enableCheckBoxDtlUnlock, 3);
            enableCheckBoxDtlUnlock.Dock = DockStyle.Fill;
            enableCheckBoxDtlUnlock.Font = new System.Drawing.Font(ZentevikStandard.ZentevikFontWindowsUI, 8.25F);
            enableCheckBoxDtlUnlock.LabelText = "Enable DTL Unlock CLearRead (only for standalone display with MRC 3.0)";
            enableCheckBoxDtlUnlock.Location = new System.Drawing.Point(10, 119);
            enableCheckBoxDtlUnlock.Name = "enableCheckBoxDTLUnlock";
            enableCheckBoxDtlUnlock.ParentTag = null;
            enableCheckBoxDtlUnlock.Size = new System.Drawing.Size(319, 186);
            enableCheckBoxDtlUnlock.TabIndex = 5;
            enableCheckBoxDtlUnlock.WidgetStatus = BorderStatus.Enable;
            enableCheckBoxDtlUnlock.CheckChangedEvent += new EventHandler(Feature_Enabled_Changed_Process);
            noteLabel.AutoSize = true;
            noteLabel.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            tableLayoutPanel1DtlUnlock.SetColumnSpan(noteLabel, 3);
            noteLabel.Dock = DockStyle.Fill;
            noteLabel.Font = new System.Drawing.Font(ZentevikStandard.ZentevikFontWindowsUI, 8.25F);
            noteLabel.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            noteLabel.Location = new System.Drawing.Point(10, 322);
            noteLabel.Name = "NoteLabel";
            noteLabel.Size = new System.Drawing.Size(319, 24);
            noteLabel.TabIndex = 12;
            noteLabel.Text = "Note:Connect only to devices with same unlock systems";
            noteLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            warningLabel.AutoSize = true;
            warningLabel.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            tableLayoutPanel1DtlUnlock.SetColumnSpan(warningLabel, 3);
            warningLabel.Dock = DockStyle.Fill;
            warningLabel.Font = new System.Drawing.Font(ZentevikStandard.ZentevikFontWindowsUI, 8.25F);
            warningLabel.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            warningLabel.Location = new System.Drawing.Point(10, 145);
            warningLabel.Name = "WarningLabel";
            warningLabel.Size = new System.Drawing.Size(319, 23);
            warningLabel.TabIndex = 12;
            warningLabel.Text = "DTL unlocking is not available on this package type";
            warningLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 9F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(tableLayoutPanel1DtlUnlock);
            this.Name = "ZentevikUCUnlock";
            this.Size = new System.Drawing.Size(320, 321);
            tableLayoutPanel1DtlUnlock.ResumeLayout(false);
            tableLayoutPanel1DtlUnlock.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion enabled/disable dtl unlock Control

        #region Fields
        /// <summary>
        /// message label
        /// </summary>
        private static Control _message;
        /// <summary>
        /// Defaults to false, so until it is set every new instance shows the message view.
        /// </summary>
        private static bool _isUnlockStatusAvailable;
        private bool _enablingAllowed; // Set to false as Dtl Unlock will be disabled by default
        /// <summary>
        /// Defaults to false, so a new available instance starts unlocked, with the check box
        /// enabled and checked.
        /// </summary>
        private bool _lockStatus;
        private ZentevikLabel lockStatusDtlLock;
        /// <summary>
        /// Its CheckChangedEvent is wired to Feature_Enabled_Changed_Process in
        /// InitializeComponent.
        /// </summary>
        private ZentevikCheckBox enableCheckBoxDtlUnlock;
        private ZentevikLabel noteLabel;
        private ZentevikLabel warningLabel;
        /// <summary>
        /// Created hidden and shown only when UpdateVisibilityOfControls finds the unlock status
        /// available.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel1DtlUnlock;

        #endregion Fields
    }
}
