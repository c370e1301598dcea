/*
 * A WinForms user control that stacks two labeled checkboxes, one for advisory override and one
 * for switching, in a one-column table. Each public property first checks for disposal, then
 * compares against the current widget value and passes the write to Threading.ExecuteAction with
 * this control as target only when it differs. A box's CheckChangedEvent goes through a handler to
 * ChangedOverride or ChangedSwitching, unless SuspentEvents has set the shared suspend flag and
 * ResumeEvents has not yet cleared it. ConfiguringAllowed controls whether the table and both
 * boxes are enabled.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Utility;

namespace LordeMex.Features
{
    [ComVisible(false)]
    public class ZentevikDloDlsControl : UserControl
    {
        private readonly ZentevikStatusDecorator _decoratorOverride;
        private readonly ZentevikStatusDecorator _decoratorSwitching;

        /// <summary>
        /// Backs ConfiguringAllowed and is read by ConfigureChecboxes to set Enabled on both boxes.
        /// </summary>
        private bool _configuringAllowed;

        /// <summary>
        /// While true, OnOverrideChanged and OnSwitchingChanged return early, so checkbox changes
        /// reach no ChangedOverride or ChangedSwitching subscriber.
        /// </summary>
        private bool _suspendEvents;

        private TableLayoutPanel tlpMain;
        private ZentevikCheckBox chkOverrideEnabled;
        private ZentevikCheckBox chkSwitchingEnabled;

        [SuppressMessage(
            "Microsoft.Globalization",
            "CA1303: IntroduceLiteralsAsLocalizedParameters",
            MessageId = "System.Windows.Forms.TableLayoutPanelCellPosition.#ctor(System.Int32,System.Int32)",
            Justification = "Copied from generated code")]
        public ZentevikDloDlsControl()
        {
            // Set before ConfigureChecboxes runs, so its first call reads true and leaves both
            // boxes enabled.
            _configuringAllowed = true;
            InitializeComponent();

            // The decorators wrap the checkboxes, so they can only be built after
            // InitializeComponent has created them; earlier they would receive null.
            _decoratorOverride = new ZentevikStatusDecorator(chkOverrideEnabled);
            _decoratorSwitching = new ZentevikStatusDecorator(chkSwitchingEnabled);

            ConfigureChecboxes();
        }

        public event EventHandler ChangedOverride;

        public event EventHandler ChangedSwitching;

        public bool Override
        {
            get
            {
                CheckDisposed();

                return chkOverrideEnabled.Checked;
            }

            set
            {
                CheckDisposed();

                // The current value is read before the write goes to ExecuteAction, and an equal
                // value skips that call entirely.
                if (chkOverrideEnabled.Checked != value)
                    Threading.ExecuteAction(() => chkOverrideEnabled.Checked = value, this);
            }
        }

        public BorderStatus OverrideStatus
        {
            get
            {
                CheckDisposed();

                return chkOverrideEnabled.WidgetStatus;
            }

            set
            {
                CheckDisposed();

                if (chkOverrideEnabled.WidgetStatus != value)
                    Threading.ExecuteAction(() => chkOverrideEnabled.WidgetStatus = value, this);
            }
        }

        public string OverrideStatusMessage
        {
            get
            {
                CheckDisposed();

                return _decoratorOverride.StatusMessage;
            }

            set
            {
                CheckDisposed();

                if (_decoratorOverride.StatusMessage != value)
                    Threading.ExecuteAction(() => _decoratorOverride.StatusMessage = value, this);
            }
        }

        public bool Switching
        {
            get
            {
                CheckDisposed();

                return chkSwitchingEnabled.Checked;
            }

            set
            {
                CheckDisposed();

                if (chkSwitchingEnabled.Checked != value)
                    Threading.ExecuteAction(() => chkSwitchingEnabled.Checked = value, this);
            }
        }

        public BorderStatus SwitchingStatus
        {
            get
            {
                CheckDisposed();

                return chkSwitchingEnabled.WidgetStatus;
            }

            set
            {
                CheckDisposed();

                if (chkSwitchingEnabled.WidgetStatus != value)
                    Threading.ExecuteAction(() => chkSwitchingEnabled.WidgetStatus = value, this);
            }
        }

        public string SwitchingStatusMessage
        {
            get
            {
                CheckDisposed();

                return _decoratorSwitching.StatusMessage;
            }

            set
            {
                CheckDisposed();

                if (_decoratorSwitching.StatusMessage != value)
                    Threading.ExecuteAction(() => _decoratorSwitching.StatusMessage = value, this);
            }
        }

        public bool ConfiguringAllowed
        {
            get
            {
                CheckDisposed();

                return _configuringAllowed;
            }

            set
            {
                CheckDisposed();

                // The field is stored first so that ConfigureChecboxes, reading the getter, sees
                // the new value. For example, setting false disables tlpMain and both boxes, while
                // setting false a second time changes nothing.
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    Threading.ExecuteAction(() => tlpMain.Enabled = value, this);
                    Threading.ExecuteAction(ConfigureChecboxes, this);
                }
            }
        }

        /// <summary>
        /// This is a plain flag, not a counter, so one ResumeEvents call clears it no matter how
        /// many suspend calls came before.
        /// </summary>
        public void SuspentEvents()
        {
            CheckDisposed();

            _suspendEvents = true;
        }

        public void ResumeEvents()
        {
            CheckDisposed();

            _suspendEvents = false;
        }

        /// <summary>
        /// Both decorators are disposed on every call, including when disposing is false, before
        /// base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _decoratorOverride.Dispose();
            _decoratorSwitching.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Every public property and method calls this first, so any use after disposal throws
        /// ObjectDisposedException carrying the runtime type's name, which is a subclass name when
        /// one is used.
        /// </summary>
        private void CheckDisposed()
        {
            if(IsDisposed) 
                throw new ObjectDisposedException(GetType().Name);
        }

        /// <summary>
        /// Reads the ConfiguringAllowed property rather than the field, so this also passes through
        /// CheckDisposed; it is called by the constructor and by the ConfiguringAllowed setter.
        /// </summary>
        private void ConfigureChecboxes()
        {
            chkOverrideEnabled.Enabled = ConfiguringAllowed;
            chkSwitchingEnabled.Enabled = ConfiguringAllowed;
        }

        private void OnOverrideChanged()
        {
            if (_suspendEvents) return;

            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot lead to invoking null.
            var eventHandler = ChangedOverride;
            if (eventHandler == null) return;

            eventHandler(this, EventArgs.Empty);
        }

        private void OnSwitchingChanged()
        {
            if (_suspendEvents) return;

            var eventHandler = ChangedSwitching;
            if (eventHandler == null) return;

            eventHandler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Wired to chkOverrideEnabled.CheckChangedEvent in InitializeComponent; the incoming
        /// sender and args are dropped, and subscribers receive this control and EventArgs.Empty
        /// instead.
        /// </summary>
        private void OnChkOverrideCheckedChanged(object sender, EventArgs e)
        {
            OnOverrideChanged();
        }

        private void OnChkSwitchingCheckedChanged(object sender, EventArgs e)
        {
            OnSwitchingChanged();
        }

        #region InitializeComponent

        /// <summary>
        /// Puts the override box in row 0 and the switching box in row 1 of the single-column
        /// table, each docked to fill its cell, and attaches both CheckChangedEvent handlers.
        /// </summary>
        [SuppressMessage(
            "Microsoft.Globalization",
            "CA1303: IntroduceLiteralsAsLocalizedParameters",
            MessageId = "System.Windows.Forms.TableLayoutPanel.SetCellPosition(System.Windows.Forms.Control,System.Windows.Forms.TableLayoutPanelCellPosition)",
            Justification = "Copied from generated code")]
        private void InitializeComponent()
        {
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.chkSwitchingEnabled = new ZentevikCheckBox();
            this.chkOverrideEnabled = new ZentevikCheckBox();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.BackColor = System.Drawing.Color.White;
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMain.Controls.Add(this.chkSwitchingEnabled, 0, 1);
            this.tlpMain.Controls.Add(this.chkOverrideEnabled, 0, 0);
            this.tlpMain.Location = new System.Drawing.Point(2, 2);
            this.tlpMain.Name = "_mainTable";
            this.tlpMain.RowCount = 2;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMain.Size = new System.Drawing.Size(389, 28);
            this.tlpMain.TabIndex = 0;
            // 
            // chkSwitchingEnabled
            // 
            this.chkSwitchingEnabled.ChildTag = null;
            this.chkSwitchingEnabled.Checked = false;
            this.chkSwitchingEnabled.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkSwitchingEnabled.Font = new System.Drawing.Font("Tahoma", 8F);
            this.chkSwitchingEnabled.LabelText = "Switching &enabled";
            this.chkSwitchingEnabled.Location = new System.Drawing.Point(10, 154);
            this.chkSwitchingEnabled.Name = "_chkSwitchingEnabled";
            this.chkSwitchingEnabled.ParentTag = null;
            this.chkSwitchingEnabled.Size = new System.Drawing.Size(284, 89);
            this.chkSwitchingEnabled.TabIndex = 3;
            this.chkSwitchingEnabled.WidgetStatus = BorderStatus.Default;
            this.chkSwitchingEnabled.CheckChangedEvent += new System.EventHandler(this.OnChkSwitchingCheckedChanged);
            // 
            // chkOverrideEnabled
            // 
            this.chkOverrideEnabled.ChildTag = null;
            this.chkOverrideEnabled.Checked = false;
            this.chkOverrideEnabled.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkOverrideEnabled.Font = new System.Drawing.Font("Tahoma", 8F);
            this.chkOverrideEnabled.LabelText = "Advisory &Override enabled";
            this.chkOverrideEnabled.Location = new System.Drawing.Point(10, 10);
            this.chkOverrideEnabled.Name = "_chkOverrideEnabled";
            this.chkOverrideEnabled.ParentTag = null;
            this.chkOverrideEnabled.Size = new System.Drawing.Size(284, 89);
            this.chkOverrideEnabled.TabIndex = 0;
            this.chkOverrideEnabled.WidgetStatus = BorderStatus.Default;
            this.chkOverrideEnabled.CheckChangedEvent += new System.EventHandler(this.OnChkOverrideCheckedChanged);
            // 
            // ZentevikDloDlsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 9F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpMain);
            this.Name = "ZentevikDloDlsControl";
            this.Size = new System.Drawing.Size(337, 177);
            this.tlpMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
