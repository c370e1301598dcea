/*
 * Wraps one drop-down list for choosing an auxiliary supply voltage, plus a status decorator that
 * shows a border status and message on it, in a user control. The list binds to KeyValuePair
 * items: the key is the value and the text is what is shown. Programmatic setters keep a cached
 * copy of each value and skip the update when nothing changed. The combo box's
 * SelectedIndexChanged handler refreshes the cached voltage and raises ChangedAuxSupplyVoltage.
 * Callers can hold that event between SuspendEvent and ResumeEvents.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Utility;

namespace LordeMex.Features
{
    [ComVisible(false)]
    public class ZentevikAuxPowerSupplyControl : UserControl
    {
        /// <summary>
        /// Raised after every selection change, whether from the user or from the AuxSupplyVoltage
        /// setter, unless events are held.
        /// </summary>
        public event EventHandler ChangedAuxSupplyVoltage;

        private readonly ZentevikStatusDecorator _decoratorAuxSupplyVoltage;

        #region Private data

        private bool _configuringAllowed;
        /// <summary>
        /// Set by SuspendEvent and cleared by ResumeEvents; it only holds back
        /// ChangedAuxSupplyVoltage, and the cached voltage still updates while it is set.
        /// </summary>
        private bool _holdEvents;

        private TableLayoutPanel tlpMain;
        private ZentevikLabel lblAuxSupplyVoltage;
        private ZentevikComboBox cboAuxSupplyVoltage;

        #endregion

        #region Private methods

        /// <summary>
        /// Guards every public member so use after disposal throws ObjectDisposedException instead
        /// of touching disposed child controls.
        /// </summary>
        private void CheckDisposed()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        #endregion

        public ZentevikAuxPowerSupplyControl()
        {
            _configuringAllowed = true;

            InitializeComponent();
            // The decorator wraps the combo box, so it can only be built after InitializeComponent
            // has created it.
            _decoratorAuxSupplyVoltage = new ZentevikStatusDecorator(cboAuxSupplyVoltage);
            _auxSupplyVoltageList = new List<KeyValuePair<byte, string>>();
            // Binds to the empty list at first; assigning AuxSupplyVoltageList later swaps in the
            // real items.
            cboAuxSupplyVoltage.DataSource = AuxSupplyVoltageList;
            cboAuxSupplyVoltage.ValueMember = "Key";
            cboAuxSupplyVoltage.DisplayMember = "Value";
        }

        #region Properties

        public List<KeyValuePair<byte, string>> AuxSupplyVoltageList
        {
            get
            {
                CheckDisposed();
                return _auxSupplyVoltageList;
            }
            set
            {
                CheckDisposed();
                _auxSupplyVoltageList = value;
                Threading.ExecuteAction(() => cboAuxSupplyVoltage.DataSource = value, this);
            }
        }
        private List<KeyValuePair<byte, string>> _auxSupplyVoltageList;

        /// <summary>
        /// The value is the list position (SelectedIndex), not the byte Key of the selected pair.
        /// </summary>
        public byte AuxSupplyVoltage
        {
            get
            {
                CheckDisposed();
                return (byte)cboAuxSupplyVoltage.SelectedIndex;
            }
            set
            {
                CheckDisposed();
                // Compares against the cached field, which the SelectedIndexChanged handler keeps
                // in step with user picks, so a value the user already chose is not set again.
                if (_auxSupplyVoltage == value)
                    return;
                _auxSupplyVoltage = value;
                // Changing SelectedIndex fires the handler and so ChangedAuxSupplyVoltage; call
                // SuspendEvent first to set the value quietly.
                Threading.ExecuteAction(() => cboAuxSupplyVoltage.SelectedIndex = value, this);
            }
        }
        private byte _auxSupplyVoltage;

        public BorderStatus AuxSupplyVoltageStatus
        {
            get
            {
                CheckDisposed();
                // The getter reads the widget, while the setter compares against the cached field,
                // so the two can differ before the first set.
                return (cboAuxSupplyVoltage.WidgetStatus);
            }
            set
            {
                CheckDisposed();
                if (_auxSupplyVoltageStatus != value)
                {
                    _auxSupplyVoltageStatus = value;
                    Threading.ExecuteAction(() => cboAuxSupplyVoltage.WidgetStatus = value, this);
                }
            }
        }
        private BorderStatus _auxSupplyVoltageStatus;

        public string AuxSupplyVoltageStatusMessage
        {
            get
            {
                CheckDisposed();
                return (_decoratorAuxSupplyVoltage.StatusMessage);
            }
            set
            {
                CheckDisposed();
                if (_auxSupplyVoltageMessage != value)
                {
                    _auxSupplyVoltageMessage = value;
                    Threading.ExecuteAction(() => _decoratorAuxSupplyVoltage.StatusMessage = value, this);
                }
            }
        }
        private string _auxSupplyVoltageMessage;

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
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    // Enabling or disabling the layout panel turns the label and the combo box on
                    // or off together.
                    Threading.ExecuteAction(() => tlpMain.Enabled = value, this);
                }
            }
        }
        #endregion

        #region Public methods

        public void SuspendEvent()
        {
            CheckDisposed();

            _holdEvents = true;
        }

        public void ResumeEvents()
        {
            CheckDisposed();

            _holdEvents = false;
        }

        #endregion

        #region Disposing

        protected override void Dispose(bool disposing)
        {
            _decoratorAuxSupplyVoltage.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Event backward

        private void BackwardChangedAuxSupplyVoltage()
        {
            if (_holdEvents == true) return;

            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot leave a null handler.
            EventHandler handler = ChangedAuxSupplyVoltage;
            if (handler == null) return;
            handler(this, EventArgs.Empty);
        }
        #endregion

        #region Events

        private void cboAuxSupplyVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            _auxSupplyVoltage = (byte)cboAuxSupplyVoltage.SelectedIndex;
            BackwardChangedAuxSupplyVoltage();
        }
        #endregion

        #region Designer

        /// <summary>
        /// Builds a two-cell layout with the label in column 0 and the combo box in column 1. All
        /// names, sizes and colours come from StringLookup and ValueLookup calls.
        /// </summary>
        private void InitializeComponent()
        {
            tlpMain = new TableLayoutPanel();
            lblAuxSupplyVoltage = new ZentevikLabel();
            cboAuxSupplyVoltage = new ZentevikComboBox();
            tlpMain.SuspendLayout();
            SuspendLayout();
            // 
            // tlpMain
            // 
            tlpMain.ColumnCount = 2;
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, ValueLookup.mvf(35)));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, ValueLookup.mvf(5)));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, ValueLookup.mvf(6)));
            tlpMain.Controls.Add(lblAuxSupplyVoltage, 0, 0);
            tlpMain.Controls.Add(cboAuxSupplyVoltage, 1, 0);
            tlpMain.Location = new Point(0, 0);
            tlpMain.Name = StringLookup.ltg(23183);
            tlpMain.RowCount = 2;
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(23)));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, ValueLookup.mvf(5)));
            tlpMain.Size = new Size(ValueLookup.ltj(144), ValueLookup.ltj(93));
            tlpMain.TabIndex = 0;
            // 
            // lblAuxSupplyVoltage
            // 
            lblAuxSupplyVoltage.AutoSize = true;
            lblAuxSupplyVoltage.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            lblAuxSupplyVoltage.Dock = (DockStyle)ValueLookup.ltj(1);
            lblAuxSupplyVoltage.Font = new Font(StringLookup.ltg(23222), ValueLookup.mvf(2));
            lblAuxSupplyVoltage.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            lblAuxSupplyVoltage.Location = new Point(ValueLookup.ltj(10), 0);
            lblAuxSupplyVoltage.Name = StringLookup.ltg(23402);
            lblAuxSupplyVoltage.Size = new Size(ValueLookup.ltj(145), ValueLookup.ltj(119));
            lblAuxSupplyVoltage.TabIndex = 0;
            lblAuxSupplyVoltage.Text = StringLookup.ltg(23366);
            lblAuxSupplyVoltage.TextAlign = (ContentAlignment)ValueLookup.ltj(5);
            // 
            // cboAuxSupplyVoltage
            // 
            cboAuxSupplyVoltage.Anchor = (AnchorStyles)ValueLookup.ltj(11);
            cboAuxSupplyVoltage.BackColor = Color.White;
            cboAuxSupplyVoltage.DropDownStyle = ComboBoxStyle.DropDownList;
            cboAuxSupplyVoltage.Font = new Font(StringLookup.ltg(23222), ValueLookup.mvf(2));
            cboAuxSupplyVoltage.ForeColor = Color.FromArgb(ValueLookup.ltj(27), ValueLookup.ltj(27), ValueLookup.ltj(27));
            cboAuxSupplyVoltage.FormattingEnabled = true;
            cboAuxSupplyVoltage.Location = new Point(ValueLookup.ltj(35), ValueLookup.ltj(13));
            cboAuxSupplyVoltage.Name = StringLookup.ltg(23230);
            cboAuxSupplyVoltage.Size = new Size(ValueLookup.ltj(129), ValueLookup.ltj(76));
            cboAuxSupplyVoltage.TabIndex = 1;
            cboAuxSupplyVoltage.WidgetStatus = (BorderStatus)ValueLookup.ltj(3);
            cboAuxSupplyVoltage.SelectedIndexChanged += new EventHandler(cboAuxSupplyVoltage_SelectedIndexChanged);
            // 
            // ZentevikAuxPowerSupplyControl
            // 
            AutoScaleDimensions = new SizeF(ValueLookup.mvf(8), ValueLookup.mvf(9));
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(tlpMain);
            Name = StringLookup.ltg(23210);
            Size = new Size(ValueLookup.ltj(146), ValueLookup.ltj(147));
            tlpMain.ResumeLayout(false);
            tlpMain.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
