/*
 * Wraps two check boxes, labelled "CLO enabled" and "Reset", in a user control that exposes their
 * checked states as properties and re-raises their change notifications as its own events. Reads
 * return a box's state directly, while writes pass the assignment to
 * Utility.Threading.ExecuteAction together with this control. Two flags decide whether each box is
 * enabled, and SetControlsStatus copies them onto the boxes. Every public accessor first checks
 * disposal and throws ObjectDisposedException once the control is disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Utility;
#pragma warning disable CS3021
#pragma warning disable CS3024

namespace LordeMex.Features
{
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class ZentevikCloHidControl : UserControl
    {
        /// <summary>
        /// Governs enabledCheckBox.Enabled; starts true and reaches the box only through
        /// SetControlsStatus.
        /// </summary>
        private bool _enablingAllowed;
        /// <summary>
        /// Governs resetCheckBox.Enabled in the same way, also starting true.
        /// </summary>
        private bool _configuringAllowed;
        private TableLayoutPanel tableLayoutPanel1;
        private ZentevikCheckBox enabledCheckBox;
        private ZentevikCheckBox resetCheckBox;

        public ZentevikCloHidControl()
        {
            _enablingAllowed = true;
            _configuringAllowed = true;
            InitializeComponent();
        }

        public event EventHandler<EventArgs> EnabledChangedEvent;
        public event EventHandler<EventArgs> ResetChangedEvent;

        public bool IsEnabled
        {
            get
            {
                CheckDisposedStatus();
                return enabledCheckBox.Checked;
            }
            set
            {
                CheckDisposedStatus();
                Utility.Threading.ExecuteAction(() => enabledCheckBox.Checked = value, this);
            }
        }

        public bool Reset
        {
            get
            {
                CheckDisposedStatus();
                return resetCheckBox.Checked;
            }
            set
            {
                CheckDisposedStatus();
                Utility.Threading.ExecuteAction(() => resetCheckBox.Checked = value, this);
            }
        }

        public bool ConfiguringAllowed
        {
            get
            {
                CheckDisposedStatus();
                return _configuringAllowed;
            }
            set
            {
                CheckDisposedStatus();
                // Skips the update when the value is unchanged, so setting false twice applies
                // resetCheckBox.Enabled = false only once.
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    Utility.Threading.ExecuteAction(SetControlsStatus, this);
                }
            }
        }

        public bool EnablingAllowed
        {
            get
            {
                CheckDisposedStatus();
                return _enablingAllowed;
            }
            set
            {
                CheckDisposedStatus();
                if (_enablingAllowed != value)
                {
                    _enablingAllowed = value;
                    Utility.Threading.ExecuteAction(SetControlsStatus, this);
                }
            }
        }

        /// <summary>
        /// Applies both flags together, so changing either one rewrites the Enabled state of both
        /// boxes.
        /// </summary>
        private void SetControlsStatus()
        {
            enabledCheckBox.Enabled = _enablingAllowed;
            resetCheckBox.Enabled = _configuringAllowed;
        }

        private void CheckDisposedStatus()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        private void enabledCheckBox_CheckChangedEvent(object sender, EventArgs eventArgs)
        {
            RaiseEnabledChangedEventSignal();
        }

        private void resetCheckBox_CheckChangedEvent(object sender, EventArgs eventArgs)
        {
            RaiseResetChangedEventSignal();
        }

        /// <summary>
        /// Sender is this control rather than the check box, with a new empty EventArgs; nothing is
        /// raised when no handler is subscribed.
        /// </summary>
        private void RaiseResetChangedEventSignal()
        {
            ResetChangedEvent?.Invoke(this, new EventArgs());
        }

        private void RaiseEnabledChangedEventSignal()
        {
            EnabledChangedEvent?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Each box's Checked value is assigned before its change handler is attached, so these
        /// initial values cannot reach the handlers that raise this control's events.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            enabledCheckBox = new ZentevikCheckBox();
            resetCheckBox = new ZentevikCheckBox();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            tableLayoutPanel1.ColumnCount = 0;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.Controls.Add(enabledCheckBox, 2, 2);
            tableLayoutPanel1.Controls.Add(resetCheckBox, 2, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(2, 2);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 0;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 23F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 23F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.Size = new Size(30, 30);
            tableLayoutPanel1.TabIndex = 2;
            // 
            // enabledCheckBox
            // 
            enabledCheckBox.Checked = true;
            enabledCheckBox.Dock = DockStyle.Fill;
            enabledCheckBox.Font = new Font("Arial", 2F);
            enabledCheckBox.LabelText = "CLO enabled";
            enabledCheckBox.Location = new Point(10, 10);
            enabledCheckBox.Name = "enabledCheckBox";
            enabledCheckBox.Size = new Size(145, 83);
            enabledCheckBox.TabIndex = 2;
            enabledCheckBox.WidgetStatus = BorderStatus.Normal;
            enabledCheckBox.CheckChangedEvent += enabledCheckBox_CheckChangedEvent;
            // 
            // resetCheckBox
            // 
            resetCheckBox.Checked = false;
            resetCheckBox.Dock = DockStyle.Fill;
            resetCheckBox.Font = new Font("Arial", 2F);
            resetCheckBox.LabelText = "Reset";
            resetCheckBox.Location = new Point(10, 125);
            resetCheckBox.Name = "resetCheckBox";
            resetCheckBox.Size = new Size(145, 83);
            resetCheckBox.TabIndex = 0;
            resetCheckBox.WidgetStatus = BorderStatus.Normal;
            resetCheckBox.CheckChangedEvent += resetCheckBox_CheckChangedEvent;
            // 
            // ZentevikCloHidControl
            // 
            AutoScaleDimensions = new SizeF(8F, 9F);
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(tableLayoutPanel1);
            Name = "ZentevikCloHidControl";
            tableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);

        }
    }
}
