/*
 * Wraps a "Dwell" checkbox and a "+/-1s" checkbox in a user control that exposes their checked
 * states as ActiveValue and EnabledValue and re-raises each box's change as its own event. A
 * shared ConfiguringAllowed flag decides whether either box can be edited. Setters hand their UI
 * updates to Utility.Threading.ExecuteAction, and every public accessor first throws if the
 * control is disposed.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using LordeMex;
using System.Drawing;

namespace LordeMex.Features
{
    [ComVisible(false)]
    public class ZentevikDwellTimeControl : UserControl
    {
        /// <summary>
        /// This field stores a value indicating whether configuring is allowed.
        /// </summary>
        private bool _configuringAllowed;
        private TableLayoutPanel tableLayoutPanel1;
        private ZentevikCheckBox chkActive;
        private ZentevikCheckBox chkEnabled;

        public event EventHandler ActiveValueChanged;

        public event EventHandler EnabledValueChanged;

        public ZentevikDwellTimeControl()
        {
            // Starts false so both boxes come up disabled; it must be set before UpdateControls
            // reads it.
            _configuringAllowed = false;

            InitializeComponent();
            // Must follow InitializeComponent, because UpdateControls uses the checkbox fields
            // that it creates.
            UpdateControls();
        }

        public bool ActiveValue { 
            get
            {
                GuardDisposed();

                return chkActive.Checked;
            }
            
            set {
                GuardDisposed();

                // Goes through Check rather than setting the box directly, so the "+/-1s" box is
                // enabled only when active and configuring are both true; setting false disables
                // it even if ConfiguringAllowed is true.
                Utility.Threading.ExecuteAction(() => this.Check(value), this);
            } 
        }

        public bool EnabledValue { 
            get
            {
                GuardDisposed();

                return chkEnabled.Checked;
            }

            set {
                GuardDisposed();

                Utility.Threading.ExecuteAction(() => this.chkEnabled.Checked = value, this);
            } 
        }

        /// <summary>
        /// This property gets whether configuring is allowed and sets it.
        /// </summary>
        public bool ConfiguringAllowed
        {
            get
            {
                GuardDisposed();

                return _configuringAllowed;
            }

            set
            {
                GuardDisposed();

                // Skips the UI update when the flag does not change.
                if (_configuringAllowed == value)
                {
                    return;
                }

                _configuringAllowed = value;

                Utility.Threading.ExecuteAction(UpdateControls, this);
            }
        }

        private void GuardDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// This method updates controls.
        /// </summary>
        private void UpdateControls()
        {
            // Unlike Check, this ignores the active state, so allowing configuring enables the
            // "+/-1s" box even while "Dwell" is unchecked.
            chkActive.Enabled = _configuringAllowed;
            chkEnabled.Enabled =_configuringAllowed;
        }

        private void Check(bool check)
        {
            chkActive.Checked = check;
            chkEnabled.Enabled = check && _configuringAllowed;
        }

        private void chkActive_CheckChangedEvent(object sender, EventArgs e)
        {
            // Copies the delegate so a handler removed between the null check and the call cannot
            // cause a null invocation.
            EventHandler hander = ActiveValueChanged;

            if (hander == null)
            {
                return;
            }

            hander(this, new EventArgs());
        }

        private void chkEnabled_CheckChangedEvent(object sender, EventArgs e)
        {
            EventHandler handler = EnabledValueChanged;

            if (handler == null)
            {
                return;
            }

            handler(this, new EventArgs());
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.chkActive = new ZentevikCheckBox();
            this.chkEnabled = new ZentevikCheckBox();

            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ZentevikDwellTimeControl";
            this.Size = new Size(377, 28);

            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 5F));
            tableLayoutPanel1.Controls.Add(this.chkActive, 0, 0);
            tableLayoutPanel1.Controls.Add(this.chkEnabled, 0, 1);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(2, 2);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 15F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 15F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 5F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            tableLayoutPanel1.Size = new Size(377, 28);
            tableLayoutPanel1.TabIndex = 2;

            // 
            // chkActive
            // 
            this.chkActive.Checked = false;
            this.chkActive.ChildTag = null;
            this.chkActive.Font = new Font("Franklin Gothic Demi", 7.8F);
            this.chkActive.LabelText = "Dwell";
            this.chkActive.Location = new Point(10, 10);
            this.chkActive.Name = "chkActive";
            this.chkActive.ParentTag = null;
            this.chkActive.Size = new Size(36, 21);
            this.chkActive.TabIndex = 2;
            this.chkActive.WidgetStatus = BorderStatus.InActive;
            this.chkActive.CheckChangedEvent += new EventHandler(this.chkActive_CheckChangedEvent);
            // 
            // chkEnabled
            // 
            this.chkEnabled.Checked = false;
            this.chkEnabled.ChildTag = null;
            this.chkEnabled.Font = new Font("Franklin Gothic Demi", 7.8F);
            this.chkEnabled.LabelText = "+/-1s";
            this.chkEnabled.Location = new Point(10, 154);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.ParentTag = null;
            this.chkEnabled.Size = new Size(36, 21);
            this.chkEnabled.TabIndex = 0;
            this.chkEnabled.WidgetStatus = BorderStatus.InActive;
            chkEnabled.CheckChangedEvent += new EventHandler(this.chkEnabled_CheckChangedEvent);
            
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
