/*
 * A Windows Forms user control that shows a luminaire selection combo box with a data-failure
 * label beneath it, and exposes the combo's values, border status, status message and selection as
 * properties. Property setters pass the change through Threading.ExecuteAction along with this
 * control, while getters read the combo box directly. Each public member throws
 * ObjectDisposedException once the control is disposed. Selection changes in the combo box are
 * passed on as SelectionChanged only while events are resumed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    [ComVisible(false)]
    public class ZentevikFactoryLinkControl : UserControl
    {
        private readonly ZentevikStatusDecorator _comboBoxLuminaireDataDecorator;

        private bool _configuringAllowed;
        /// <summary>
        /// Starts false, so subscribers get no SelectionChanged until ResumeEvents is called;
        /// SuspendEvents turns forwarding off again without unsubscribing anyone.
        /// </summary>
        private bool _fireEvents;

        private TableLayoutPanel tlpBase;
        private ZentevikComboBoxSelection cboLuminaires;
        private ZentevikLabel lblDataFailure;

        public ZentevikFactoryLinkControl()
        {
            _configuringAllowed = true;

            InitializeComponent();

            // Must come after InitializeComponent, since cboLuminaires is still null before it
            // runs.
            _comboBoxLuminaireDataDecorator = new ZentevikStatusDecorator(cboLuminaires);
        }

        public event EventHandler SelectionChanged;

        public List<string> Luminaires
        {
            get
            {
                CheckIfDisposed();
                return cboLuminaires.Values;
            }
            set
            {
                CheckIfDisposed();
                Threading.ExecuteAction(() => cboLuminaires.Values = value, this);
            }
        }

        public BorderStatus LuminaireStatus
        {
            get
            {
                CheckIfDisposed();
                return cboLuminaires.WidgetStatus;
            }
            set
            {
                CheckIfDisposed();
                Threading.ExecuteAction(() => cboLuminaires.WidgetStatus = value, this);
            }
        }

        public string LuminaireStatusMessage
        {
            get
            {
                CheckIfDisposed();
                return _comboBoxLuminaireDataDecorator.StatusMessage;
            }
            set
            {
                CheckIfDisposed();
                Threading.ExecuteAction(() => _comboBoxLuminaireDataDecorator.StatusMessage = value, this);
            }
        }

        public int SelectedIndex
        {
            get
            {
                CheckIfDisposed();
                return cboLuminaires.SelectedIndex;
            }
            set
            {
                CheckIfDisposed();
                Threading.ExecuteAction(() => cboLuminaires.SelectedIndex = value, this);
            }
        }

        public bool ConfiguringAllowed
        {
            get
            {
                CheckIfDisposed();
                return _configuringAllowed;
            }
            set
            {
                CheckIfDisposed();

                // The panel is updated only when the value actually changes, so setting the same
                // value twice does nothing.
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    Threading.ExecuteAction(() => configuringAllowed_change(), this);
                }
            }
        }

        public void SetDataFailure(bool dataFailure)
        {
            CheckIfDisposed();
            // Unlike the property setters, this sets the label directly rather than through
            // Threading.ExecuteAction.
            lblDataFailure.Visible = dataFailure;
        }

        public void SuspendEvents()
        {
            CheckIfDisposed();
            _fireEvents = false;
        }

        public void ResumeEvents()
        {
            CheckIfDisposed();
            _fireEvents = true;
        }

        protected override void Dispose(bool disposing)
        {
            _comboBoxLuminaireDataDecorator.Dispose();
            base.Dispose(disposing);
        }

        private void CheckIfDisposed()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        private void configuringAllowed_change()
        {
            // Disabling the table panel disables both the combo box and the failure label
            // together.
            tlpBase.Enabled = _configuringAllowed;
        }

        private void onSelectionChanged(object sender, EventArgs e)
        {
            // Passes on the combo box's EventArgs unchanged but names this control as the sender.
            if (_fireEvents && SelectionChanged != null)
                SelectionChanged(this, e);
        }

        private void InitializeComponent()
        {
            tlpBase = new TableLayoutPanel();
            cboLuminaires = new ZentevikComboBoxSelection();
            lblDataFailure = new ZentevikLabel();
            tlpBase.SuspendLayout();
            SuspendLayout();
            // 
            // tlpBase
            // 
            tlpBase.BackColor = Color.White;
            tlpBase.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 400F));
            tlpBase.Controls.Add(cboLuminaires, 0, 1);
            tlpBase.Controls.Add(lblDataFailure, 0, 2);
            tlpBase.Dock = DockStyle.Fill;
            tlpBase.Location = new Point(0, 0);
            tlpBase.Name = "tlpBase";
            tlpBase.RowCount = 3;
            tlpBase.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
            tlpBase.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            tlpBase.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            tlpBase.Size = new Size(400, 76);
            tlpBase.TabIndex = 0;
            // 
            // cboLuminaires
            // 
            cboLuminaires.BackColor = Color.Transparent;
            cboLuminaires.DropDownStyle = ComboBoxStyle.DropDownList;
            cboLuminaires.LabelText = "";
            cboLuminaires.Location = new Point(3, 16);
            cboLuminaires.Margin = new Padding(3, 0, 3, 3);
            cboLuminaires.Name = "cboLuminaires";
            cboLuminaires.SelectedIndex = -1;
            cboLuminaires.SelectedItem = "";
            cboLuminaires.Size = new Size(394, 27);
            cboLuminaires.TabIndex = 0;
            cboLuminaires.SelectionChanged += new EventHandler(onSelectionChanged);
            // 
            // lblDataFailure
            // 
            lblDataFailure.AutoSize = true;
            lblDataFailure.BackColor = Color.FromArgb(224, 224, 224);
            lblDataFailure.Bold = true;
            lblDataFailure.Font = new Font(FontFamily.GenericSansSerif, 8.25F, FontStyle.Bold);
            lblDataFailure.ForeColor = Color.FromArgb(192, 0, 0);
            lblDataFailure.Location = new Point(3, 49);
            lblDataFailure.Name = "lblDataFailure";
            lblDataFailure.Padding = new Padding(3, 0, 5, 0);
            lblDataFailure.Size = new Size(89, 13);
            lblDataFailure.TabIndex = 0;
            lblDataFailure.Text = "";
            lblDataFailure.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ZentevikFactoryLinkControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tlpBase);
            Name = "ZentevikFactoryLinkControl";
            Size = new Size(400, 76);
            tlpBase.ResumeLayout(false);
            tlpBase.PerformLayout();
            ResumeLayout(false);
        }
    }
}
