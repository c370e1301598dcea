/*
 * A settings panel with one checkbox and two labels in a table. FeatureEnabled reads and sets the
 * checkbox, and FeatureEnabledChanged is raised whenever the checkbox reports a change.
 * EnablingAllowed decides whether the user can toggle the checkbox. Every public accessor first
 * throws ObjectDisposedException if the control is disposed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Utility;
namespace LordeMex.Features
{
    using System.Runtime.InteropServices;
    [ComVisible(false)]
    public class ZentevikDtlLockControl : UserControl
    {
        private bool _enablingAllowed;
        private ZentevikCheckBox enableCheckBoxDtlLock;
        private ZentevikLabel noteLabel;
        private ZentevikLabel warningLabel;
        private TableLayoutPanel tableLayoutPanel1DtlLock;

        public ZentevikDtlLockControl()
        {
            InitializeComponent();
            // The checkbox starts unchecked, and _enablingAllowed starts false with a refresh,
            // so it stays disabled until EnablingAllowed changes.
            enableCheckBoxDtlLock.Checked = false;
            RefreshDisplay();
        }
        public event EventHandler FeatureEnabledChanged;
        public bool FeatureEnabled
        {
            get
            {
                CheckDispose();
                return enableCheckBoxDtlLock.Checked;
            }
            set
            {
                CheckDispose();
                Threading.ExecuteAction(() => enableCheckBoxDtlLock.Checked = value, this);
            }
        }

        public bool EnablingAllowed
        {
            get
            {
                CheckDispose();
                return _enablingAllowed;
            }
            set
            {
                CheckDispose();
                // Only a real change triggers a refresh, so setting the same value again does
                // nothing.
                if (_enablingAllowed != value)
                {
                    _enablingAllowed = value;
                    Threading.ExecuteAction(RefreshDisplay, this);
                }
            }
        }

        /// <summary>
        /// Raises the required events on 
        /// toggling of the checkbox
        /// </summary>
        private void OnFeatureEnabledChanged()
        {
            // With no subscribers the null-conditional call does nothing.
            FeatureEnabledChanged?.Invoke(this, new EventArgs()); 
        }

        private void CheckDispose()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }
        private void RefreshDisplay()
        {
            // Only Enabled follows the flag, and Checked is left alone, so a checked box stays
            // checked but locked when enabling is withdrawn.
            enableCheckBoxDtlLock.Enabled = _enablingAllowed;
        }
        private void CheckBox_CheckChangedEvent(object sender, EventArgs e)
        {
            OnFeatureEnabledChanged();
        }

        /// <summary>
        /// The checkbox sits in row 0 and the labels in rows 2 and 4, each label spanning both
        /// columns. The fixed row heights 50+100+60+10+70+20 add up to the control's 310-pixel
        /// height.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ZentevikDtlLockControl));
            this.enableCheckBoxDtlLock = new ZentevikCheckBox();
            this.noteLabel = new ZentevikLabel();
            this.warningLabel = new ZentevikLabel();
            this.tableLayoutPanel1DtlLock = new TableLayoutPanel();
            this.tableLayoutPanel1DtlLock.SuspendLayout();
            this.SuspendLayout();
            // 
            // enableCheckBoxDtlLock
            // 
            this.enableCheckBoxDtlLock.Checked = false;
            this.enableCheckBoxDtlLock.ChildTag = null;
            this.enableCheckBoxDtlLock.Dock = DockStyle.Fill;
            this.enableCheckBoxDtlLock.Font = new Font("", 12F);
            this.enableCheckBoxDtlLock.LabelText = "";
            this.enableCheckBoxDtlLock.Location = new Point(3, 3);
            this.enableCheckBoxDtlLock.Name = "enableCheckBoxDtlLock";
            this.enableCheckBoxDtlLock.ParentTag = null;
            this.enableCheckBoxDtlLock.Size = new Size(94, 44);
            this.enableCheckBoxDtlLock.TabIndex = 16;
            this.enableCheckBoxDtlLock.WidgetStatus = BorderStatus.Normal;
            this.enableCheckBoxDtlLock.CheckChangedEvent += new EventHandler(this.CheckBox_CheckChangedEvent);
            // 
            // noteLabel
            // 
            this.noteLabel.AutoSize = true;
            this.noteLabel.BackColor = Color.FromArgb(240, 240, 240);
            this.tableLayoutPanel1DtlLock.SetColumnSpan(this.noteLabel, 2);
            this.noteLabel.Dock = DockStyle.Fill;
            this.noteLabel.Font = new Font("", 12F);
            this.noteLabel.ForeColor = Color.FromArgb(51, 51, 51);
            this.noteLabel.Location = new Point(3, 153);
            this.noteLabel.Name = "noteLabel";
            this.noteLabel.Size = new Size(394, 54);
            this.noteLabel.TabIndex = 6;
            this.noteLabel.Text = "";
            this.noteLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // warningLabel
            // 
            this.warningLabel.AutoSize = true;
            this.warningLabel.BackColor = Color.FromArgb(240, 240, 240);
            this.tableLayoutPanel1DtlLock.SetColumnSpan(this.warningLabel, 2);
            this.warningLabel.Dock = DockStyle.Fill;
            this.warningLabel.Font = new Font("", 12F);
            this.warningLabel.ForeColor = Color.FromArgb(51, 51, 51);
            this.warningLabel.Location = new Point(3, 223);
            this.warningLabel.Name = "warningLabel";
            this.warningLabel.Size = new Size(394, 64);
            this.warningLabel.TabIndex = 6;
            this.warningLabel.Text = resources.GetString("warningLabel.Text");
            this.warningLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel1DtlLock
            // 
            this.tableLayoutPanel1DtlLock.ColumnCount = 2;
            this.tableLayoutPanel1DtlLock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            this.tableLayoutPanel1DtlLock.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1DtlLock.Controls.Add(this.enableCheckBoxDtlLock, 0, 0);
            this.tableLayoutPanel1DtlLock.Controls.Add(this.noteLabel, 0, 2);
            this.tableLayoutPanel1DtlLock.Controls.Add(this.warningLabel, 0, 4);
            this.tableLayoutPanel1DtlLock.Dock = DockStyle.Fill;
            this.tableLayoutPanel1DtlLock.Location = new Point(0, 0);
            this.tableLayoutPanel1DtlLock.Name = "tableLayoutPanel1DtlLock";
            this.tableLayoutPanel1DtlLock.RowCount = 6;
            this.tableLayoutPanel1DtlLock.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            this.tableLayoutPanel1DtlLock.RowStyles.Add(new RowStyle(SizeType.Absolute, 100F));
            this.tableLayoutPanel1DtlLock.RowStyles.Add(new RowStyle(SizeType.Absolute, 60F));
            this.tableLayoutPanel1DtlLock.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanel1DtlLock.RowStyles.Add(new RowStyle(SizeType.Absolute, 70F));
            this.tableLayoutPanel1DtlLock.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1DtlLock.Size = new Size(400, 310);
            this.tableLayoutPanel1DtlLock.TabIndex = 3;
            // 
            // ZentevikDtlLockControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.tableLayoutPanel1DtlLock);
            this.Name = "ZentevikDtlLockControl";
            this.Size = new Size(400, 310);
            this.tableLayoutPanel1DtlLock.ResumeLayout(false);
            this.tableLayoutPanel1DtlLock.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
