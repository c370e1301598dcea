/*
 * A Windows Forms user control that gathers a content format from a combo box, a GTIN and an
 * identification number whose typed keys are limited to digits, and a device UID checkbox. It
 * reports edits to its host through four events. The host fills the combo box with
 * InitializeComboBoxes, then reads and writes values through properties that throw
 * ObjectDisposedException once the control is disposed. A shared _suspendEvents flag mutes the
 * combo box and checkbox notifications, while the text boxes raise their events on Validating.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    [ComVisible(false)]
    public class ZentevikOemTraceabilityControl : UserControl
    {
        private readonly ZentevikStatusDecorator _txtGtinDecorator;
        private readonly ZentevikStatusDecorator _txtIdentificationNumberDecorator;

        private bool _configuringAllowed;
        /// <summary>
        /// Set by InitializeComboBoxes and SuspendEvent. While it is true, the combo box selection
        /// handler and the checkbox handler return without raising their events; GtinChanged and
        /// IdentificationNumberChanged are not affected.
        /// </summary>
        private bool _suspendEvents;
        private bool _hasUseDeviceUid;

        private TableLayoutPanel tlpOemTraceability;
        private TableLayoutPanel tlpFixedItems;
        private ZentevikTextBox txtIdentificationNumber;
        private ZentevikTextBox txtGtin;
        private ZentevikComboBox cboContentFormatId;
        public TableLayoutPanel tlpDynamicItems;
        private ZentevikCheckBox enabledDeviceUid;

        public ZentevikOemTraceabilityControl()
        {
            // Starts true to match the outer panel, which is enabled by default, so
            // ConfiguringAllowed only touches the panel on a real change.
            _configuringAllowed = (true);

            InitializeComponent();

            // The decorators wrap the text boxes, so they can only be created after
            // InitializeComponent has constructed those boxes.
            _txtIdentificationNumberDecorator = new ZentevikStatusDecorator(txtIdentificationNumber);
            _txtGtinDecorator = new ZentevikStatusDecorator(txtGtin);
        }

        public event EventHandler ContentFormatIdChanged;

        public event EventHandler GtinChanged;

        public event EventHandler IdentificationNumberChanged;

        public event EventHandler EnabledUseDeviceUidChanged;

        #region Properties

        public ushort ContentFormatId
        {
            get
            {
                ThrowIfDisposed();

                // SelectedIndex is -1 when nothing is selected, for example before
                // InitializeComboBoxes runs, and the getter then returns 0 instead of unboxing a
                // null SelectedValue.
                if((bool)Threading.ExecuteActionWithReturn(() => cboContentFormatId.SelectedIndex > (-1), this))
                {
                    // Because ValueMember is Key, SelectedValue holds the boxed ushort key of the
                    // bound pair.
                    return ((ushort)Threading.ExecuteActionWithReturn(() => cboContentFormatId.SelectedValue, this));
                }

                return (0);
            }
            set
            {
                ThrowIfDisposed();

                Threading.ExecuteAction(() => cboContentFormatId.SelectedValue = value, this);
            }
        }

        public string Gtin
        {
            get
            {
                ThrowIfDisposed();

                return (txtGtin.Text);
            }
            set
            {
                ThrowIfDisposed();

                // Writing only on a difference leaves the text box untouched when the host echoes
                // back the current value.
                if(txtGtin.Text != value)
                {
                    Threading.ExecuteAction(() => txtGtin.Text = value, this);
                }
            }
        }

        public BorderStatus GtinStatus
        {
            get
            {
                ThrowIfDisposed();

                return (txtGtin.WidgetStatus);
            }
            set
            {
                ThrowIfDisposed();

                Threading.ExecuteAction(() => txtGtin.WidgetStatus = value, this);
            }
        }

        public string GtinStatusMessage
        {
            get
            {
                ThrowIfDisposed();

                return (_txtGtinDecorator.StatusMessage);
            }
            set
            {
                ThrowIfDisposed();

                Threading.ExecuteAction(() => _txtGtinDecorator.StatusMessage = value, this);
            }
        }

        public string IdentificationNumber
        {
            get
            {
                ThrowIfDisposed();

                return (txtIdentificationNumber.Text);
            }
            set
            {
                ThrowIfDisposed();

                if(txtIdentificationNumber.Text != value)
                {
                    Threading.ExecuteAction(() => txtIdentificationNumber.Text = value, this);
                }
            }
        }

        public BorderStatus IdentificationNumberStatus
        {
            get
            {
                ThrowIfDisposed();

                return (txtIdentificationNumber.WidgetStatus);
            }
            set
            {
                ThrowIfDisposed();

                Threading.ExecuteAction(() => txtIdentificationNumber.WidgetStatus = value, this);
            }
        }

        public string IdentificationNumberStatusMessage
        {
            get
            {
                ThrowIfDisposed();

                return (_txtIdentificationNumberDecorator.StatusMessage);
            }
            set
            {
                ThrowIfDisposed();

                Threading.ExecuteAction(() => _txtIdentificationNumberDecorator.StatusMessage = value, this);
            }
        }

        public bool HasUseDeviceUid
        {
            get
            {
                ThrowIfDisposed();

                return _hasUseDeviceUid;
            }
            set
            {
                ThrowIfDisposed();

                _hasUseDeviceUid = (value);
                // Only the checkbox visibility follows this flag; its checked state and the
                // identification number box stay as they are.
                Threading.ExecuteAction(DeviceUidVisibleChange, this);
            }
        }

        public bool EnabledUseDeviceUid
        {
            get
            {
                ThrowIfDisposed();

                return enabledDeviceUid.Checked;
            }
            set
            {
                ThrowIfDisposed();

                Threading.ExecuteAction(() => SetChecked(value), this);
            }
        }

        public bool ConfiguringAllowed
        {
            get
            {
                ThrowIfDisposed();

                return _configuringAllowed;
            }
            set
            {
                ThrowIfDisposed();

                // Disabling the outer layout panel disables every child input at once; an equal
                // value skips the call.
                if(_configuringAllowed != value)
                {
                    _configuringAllowed = (value);
                    Threading.ExecuteAction(() => tlpOemTraceability.Enabled = value, this);
                }
            }
        }
        #endregion

        public void InitializeComboBoxes(Dictionary<ushort, string> contentFormats)
        {
            // Events are muted so that binding the data source and selecting the first key do not
            // raise ContentFormatIdChanged. The flag is cleared afterwards even if SuspendEvent
            // had set it earlier.
            _suspendEvents = (true);

            cboContentFormatId.ValueMember = ("Key");
            cboContentFormatId.DisplayMember = ("Value");
            cboContentFormatId.DataSource = contentFormats.ToList();
            // First() throws InvalidOperationException on an empty dictionary. Example: for keys 3
            // and 7 enumerated in that order, key 3 is selected and ContentFormatId reads 3.
            cboContentFormatId.SelectedValue = contentFormats.First().Key;

            _suspendEvents = (false);
        }

        public void SuspendEvent() => _suspendEvents = (true);

        public void ResumeEvent() => _suspendEvents = (false);

        protected override void Dispose(bool disposing)
        {
            // The decorators are disposed before the base call, whatever the disposing flag.
            _txtGtinDecorator.Dispose();
            _txtIdentificationNumberDecorator.Dispose();
            base.Dispose(disposing);
        }

        private void ThrowIfDisposed()
        {
            if(IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Validating fires when focus leaves the box, so the host is told when the user leaves the
        /// field rather than on each keystroke. This event is raised even while _suspendEvents is
        /// set.
        /// </summary>
        private void GtinValidating(object sender, CancelEventArgs e)
        {
            GtinChanged?.Invoke(this, new EventArgs());
        }

        private void GtinKeyPress(object sender, KeyPressEventArgs e)
        {
            // A key marked handled is dropped. Digits and control characters such as Backspace
            // pass, so '7' is typed and 'a' is discarded; both text boxes use this filter.
            e.Handled = !(char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar));
        }

        private void IdentificationNumberValidating(
            object sender,
            CancelEventArgs e)
        {
            IdentificationNumberChanged?.Invoke(this, new EventArgs());
        }

        private void EnabledUseDeviceUidCheckChanged(object sender, EventArgs e)
        {
            if(_suspendEvents)
            {
                return;
            }

            EnabledUseDeviceUidChanged?.Invoke(this, new EventArgs());
        }

        private void DeviceUidVisibleChange()
        {
            enabledDeviceUid.Visible = HasUseDeviceUid;
        }

        /// <summary>
        /// Checking the device UID box disables manual entry of the identification number, and
        /// unchecking enables it again; SetChecked(true) leaves txtIdentificationNumber.Enabled
        /// false.
        /// </summary>
        private void SetChecked(bool value)
        {
            enabledDeviceUid.Checked = value;
            txtIdentificationNumber.Enabled = (!value);
        }

        private void ContentFormatIdSelectedIndexChanged(object sender, EventArgs e)
        {
            if(_suspendEvents)
            {
                return;
            }

            ContentFormatIdChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Builds a 4-column grid with labels in column 0, inputs in column 1 and the checkbox in
        /// column 2 beside the identification number. That grid sits in row 1 of the outer panel,
        /// and the public dynamic grid sits in row 2.
        /// </summary>
        private void InitializeComponent()
        {
            tlpOemTraceability = new TableLayoutPanel();
            tlpFixedItems = new TableLayoutPanel();
            enabledDeviceUid = new ZentevikCheckBox();
            txtIdentificationNumber = new ZentevikTextBox();
            txtGtin = new ZentevikTextBox();
            cboContentFormatId = new ZentevikComboBox();
            tlpDynamicItems = new TableLayoutPanel();
            var lblContentFormatId = new ZentevikLabel();
            var lblIdentificationNumber = new ZentevikLabel();
            var lblGtin = new ZentevikLabel();
            tlpOemTraceability.SuspendLayout();
            tlpFixedItems.SuspendLayout();
            SuspendLayout();

            // lblContentFormatId
            lblContentFormatId.BackColor = Color.FromArgb(245, 245, 245);
            lblContentFormatId.Dock = DockStyle.Fill;
            lblContentFormatId.Font = new Font("", 12F);
            lblContentFormatId.ForeColor = Color.FromArgb(64, 64, 64);
            lblContentFormatId.Location = new Point(3, 3);
            lblContentFormatId.Margin = new Padding(3);
            lblContentFormatId.Name = "";
            lblContentFormatId.Size = new Size(194, 34);
            lblContentFormatId.TabIndex = 3;
            lblContentFormatId.Text = "";
            lblContentFormatId.TextAlign = ContentAlignment.MiddleLeft;

            // lblIdentificationNumber
            lblIdentificationNumber.BackColor = Color.FromArgb(245, 245, 245);
            lblIdentificationNumber.Dock = DockStyle.Fill;
            lblIdentificationNumber.Font = new Font("", 12F);
            lblIdentificationNumber.ForeColor = Color.FromArgb(64, 64, 64);
            lblIdentificationNumber.Location = new Point(3, 83);
            lblIdentificationNumber.Margin = new Padding(3);
            lblIdentificationNumber.Name = "";
            lblIdentificationNumber.Size = new Size(194, 34);
            lblIdentificationNumber.TabIndex = 0;
            lblIdentificationNumber.Text = "";
            lblIdentificationNumber.TextAlign = ContentAlignment.MiddleLeft;

            // lblGtin
            lblGtin.BackColor = Color.FromArgb(245, 245, 245);
            lblGtin.Dock = DockStyle.Fill;
            lblGtin.Font = new Font("", 12F);
            lblGtin.ForeColor = Color.FromArgb(64, 64, 64);
            lblGtin.Location = new Point(3, 43);
            lblGtin.Margin = new Padding(3);
            lblGtin.Name = "";
            lblGtin.Size = new Size(194, 34);
            lblGtin.TabIndex = 0;
            lblGtin.Text = "";
            lblGtin.TextAlign = ContentAlignment.MiddleLeft;

            // tlpOemTraceability
            tlpOemTraceability.ColumnCount = 1;
            tlpOemTraceability.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpOemTraceability.Controls.Add(tlpFixedItems, 0, 1);
            tlpOemTraceability.Controls.Add(tlpDynamicItems, 0, 2);
            tlpOemTraceability.Dock = DockStyle.Fill;
            tlpOemTraceability.Location = new Point(0, 0);
            tlpOemTraceability.Name = "";
            tlpOemTraceability.RowCount = 4;
            tlpOemTraceability.RowStyles.Add(new RowStyle(SizeType.Absolute, 15F));
            tlpOemTraceability.RowStyles.Add(new RowStyle());
            tlpOemTraceability.RowStyles.Add(new RowStyle());
            tlpOemTraceability.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpOemTraceability.Size = new Size(506, 300);
            tlpOemTraceability.TabIndex = 0;

            // tlpFixedItems
            tlpFixedItems.AutoSize = true;
            tlpFixedItems.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpFixedItems.ColumnCount = 4;
            tlpFixedItems.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));
            tlpFixedItems.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            tlpFixedItems.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            tlpFixedItems.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpFixedItems.Controls.Add(enabledDeviceUid, 2, 2);
            tlpFixedItems.Controls.Add(txtIdentificationNumber, 1, 2);
            tlpFixedItems.Controls.Add(txtGtin, 1, 1);
            tlpFixedItems.Controls.Add(cboContentFormatId, 1, 0);
            tlpFixedItems.Controls.Add(lblContentFormatId, 0, 0);
            tlpFixedItems.Controls.Add(lblIdentificationNumber, 0, 2);
            tlpFixedItems.Controls.Add(lblGtin, 0, 1);
            tlpFixedItems.Dock = DockStyle.Fill;
            tlpFixedItems.Location = new Point(3, 18);
            tlpFixedItems.Name = "";
            tlpFixedItems.RowCount = 4;
            tlpFixedItems.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            tlpFixedItems.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            tlpFixedItems.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            tlpFixedItems.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpFixedItems.Size = new Size(500, 120);
            tlpFixedItems.TabIndex = 4;

            // enabledDeviceUid
            enabledDeviceUid.Checked = true;
            enabledDeviceUid.ChildTag = null;
            enabledDeviceUid.Dock = DockStyle.Fill;
            enabledDeviceUid.Font = new Font("", 12F);
            enabledDeviceUid.LabelText = "";
            enabledDeviceUid.Location = new Point(353, 83);
            enabledDeviceUid.Name = "";
            enabledDeviceUid.ParentTag = null;
            enabledDeviceUid.Size = new Size(144, 34);
            enabledDeviceUid.TabIndex = 4;
            enabledDeviceUid.WidgetStatus = BorderStatus.Normal;
            enabledDeviceUid.CheckChangedEvent += EnabledUseDeviceUidCheckChanged;

            // txtIdentificationNumber
            txtIdentificationNumber.BackColor = Color.FromArgb(245, 245, 245);
            txtIdentificationNumber.BorderStyle = BorderStyle.FixedSingle;
            txtIdentificationNumber.Dock = DockStyle.Fill;
            txtIdentificationNumber.Font = new Font("", 12F);
            txtIdentificationNumber.ForeColor = Color.FromArgb(0, 0, 0);
            txtIdentificationNumber.Location = new Point(203, 83);
            txtIdentificationNumber.Name = "";
            txtIdentificationNumber.Size = new Size(144, 34);
            txtIdentificationNumber.TabIndex = 2;
            txtIdentificationNumber.WidgetStatus = BorderStatus.Normal;
            txtIdentificationNumber.KeyPress += GtinKeyPress;
            txtIdentificationNumber.Validating += IdentificationNumberValidating;

            // txtGtin
            txtGtin.BackColor = Color.FromArgb(245, 245, 245);
            txtGtin.BorderStyle = BorderStyle.FixedSingle;
            txtGtin.Dock = DockStyle.Fill;
            txtGtin.Font = new Font("", 12F);
            txtGtin.ForeColor = Color.FromArgb(0, 0, 0);
            txtGtin.Location = new Point(203, 43);
            txtGtin.Name = "";
            txtGtin.Size = new Size(144, 34);
            txtGtin.TabIndex = 1;
            txtGtin.WidgetStatus = BorderStatus.Normal;
            txtGtin.KeyPress += GtinKeyPress;
            txtGtin.Validating += GtinValidating;

            // cboContentFormatId
            cboContentFormatId.BackColor = Color.White;
            cboContentFormatId.Dock = DockStyle.Fill;
            cboContentFormatId.DropDownStyle = ComboBoxStyle.DropDownList;
            cboContentFormatId.Font = new Font("", 12F);
            cboContentFormatId.ForeColor = Color.FromArgb(32, 32, 32);
            cboContentFormatId.FormattingEnabled = true;
            cboContentFormatId.Location = new Point(203, 3);
            cboContentFormatId.Name = "";
            cboContentFormatId.Size = new Size(144, 34);
            cboContentFormatId.TabIndex = 0;
            cboContentFormatId.WidgetStatus = BorderStatus.Normal;
            cboContentFormatId.SelectedIndexChanged += ContentFormatIdSelectedIndexChanged;

            // tlpDynamicItems
            tlpDynamicItems.AutoSize = true;
            tlpDynamicItems.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpDynamicItems.ColumnCount = 3;
            tlpDynamicItems.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));
            tlpDynamicItems.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            tlpDynamicItems.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpDynamicItems.Dock = DockStyle.Fill;
            tlpDynamicItems.Location = new Point(3, 144);
            tlpDynamicItems.Name = "";
            tlpDynamicItems.RowCount = 1;
            tlpDynamicItems.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpDynamicItems.Size = new Size(500, 1);
            tlpDynamicItems.TabIndex = 5;

            // ZentevikOemTraceabilityControl
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(tlpOemTraceability);
            Name = "";
            Size = new Size(506, 300);
            tlpOemTraceability.ResumeLayout(false);
            tlpOemTraceability.PerformLayout();
            tlpFixedItems.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
