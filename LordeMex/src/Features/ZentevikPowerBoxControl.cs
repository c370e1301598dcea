/*
 * A WinForms user control that shows four caption and value label pairs in a table panel. The
 * constructor builds the labels, then fills the captions from ZentevikPowerBoxStrings. The values
 * stay empty until callers use the four setters. Each setter first throws ObjectDisposedException
 * if the control is disposed, then passes the label update and this control to
 * Threading.ExecuteAction.
 */
namespace LordeMex.Features
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Utility;

    /// <summary>
    /// Powerbox information Design. It is an editor design.
    /// </summary>
    [ComVisible(false)]
    public class ZentevikPowerBoxControl : UserControl
    {
        /// <summary>
        /// Hosts all eight labels: captions go in column 2 and values in column 0, on rows 0, 2, 3
        /// and 10.
        /// </summary>
        private TableLayoutPanel tlpPowerBox;
        private ZentevikLabel lblSerialNumber;
        private ZentevikLabel lbl10Nc;
        private ZentevikLabel lblLlc;
        private ZentevikLabel lblSwVersion;
        /// <summary>
        /// Value labels start with empty text and are filled only through the setters.
        /// </summary>
        private ZentevikLabel lblLlcValue;
        private ZentevikLabel lbl10NcValue;
        private ZentevikLabel lblSerialNumberValue;
        private ZentevikLabel lblSwVersionValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="ZentevikPowerBoxControl"/> class.
        /// </summary>
        public ZentevikPowerBoxControl()
        {
            // This creates the label fields, so the caption assignments below must come after it
            // or they would use null fields.
            InitializeComponent();

            // These replace the placeholder texts such as "lbl10Nc" that InitializeComponent sets.
            lbl10Nc.Text = ZentevikPowerBoxStrings.mco;
            lblSerialNumber.Text = ZentevikPowerBoxStrings.mcq;
            lblLlc.Text = ZentevikPowerBoxStrings.mcp;
            lblSwVersion.Text = ZentevikPowerBoxStrings.mcr;
        }

        /// <summary>
        /// Sets the serial number.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetSerialNumber(string value)
        {
            ExceptionIfDisposed();
            // The value is stored as given, with no null or empty check.
            Threading.ExecuteAction(() => this.lblSerialNumberValue.Text = value, this);
        }

        /// <summary>
        /// Sets the commercial designation10nc.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetCommercialDesignation10Nc(string value)
        {
            ExceptionIfDisposed();
            Threading.ExecuteAction(() => this.lbl10NcValue.Text = value, this);
        }

        /// <summary>
        /// Sets the commercial designation llc.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetCommercialDesignationLlc(string value)
        {
            ExceptionIfDisposed();
            Threading.ExecuteAction(() => this.lblLlcValue.Text = value, this);
        }

        /// <summary>
        /// Sets the standard software version.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetSwVersion(string value)
        {
            ExceptionIfDisposed();
            Threading.ExecuteAction(() => this.lblSwVersionValue.Text = value, this);
        }

        /// <summary>
        /// Exceptions if disposed.
        /// </summary>
        /// <exception cref="System.ObjectDisposedException">Thrown when a Object Disposed error condition occurs.</exception>
        private void ExceptionIfDisposed()
        {
            if (this.IsDisposed)
            {
                // The object name is the runtime type name, so a subclass reports its own name.
                throw new ObjectDisposedException(this.GetType().Name);
            }
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpPowerBox = new TableLayoutPanel();
            this.lblLlcValue = new ZentevikLabel();
            this.lbl10NcValue = new ZentevikLabel();
            this.lblSerialNumber = new ZentevikLabel();
            this.lbl10Nc = new ZentevikLabel();
            this.lblLlc = new ZentevikLabel();
            this.lblSerialNumberValue = new ZentevikLabel();
            this.lblSwVersion = new ZentevikLabel();
            this.lblSwVersionValue = new ZentevikLabel();
            this.tlpPowerBox.SuspendLayout();
            this.SuspendLayout();

            // 
            // tlpPowerBox
            // 
            this.tlpPowerBox.BackColor = Color.White;
            this.tlpPowerBox.ColumnCount = 3;
            this.tlpPowerBox.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 43F));
            this.tlpPowerBox.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tlpPowerBox.Controls.Add(this.lblLlcValue, 0, 3);
            this.tlpPowerBox.Controls.Add(this.lbl10NcValue, 0, 0);
            this.tlpPowerBox.Controls.Add(this.lblSerialNumber, 2, 2);
            this.tlpPowerBox.Controls.Add(this.lbl10Nc, 2, 0);
            this.tlpPowerBox.Controls.Add(this.lblLlc, 2, 3);
            this.tlpPowerBox.Controls.Add(this.lblSwVersion, 2, 10);
            this.tlpPowerBox.Controls.Add(this.lblSerialNumberValue, 0, 2);
            this.tlpPowerBox.Controls.Add(this.lblSwVersionValue, 0, 10);
            this.tlpPowerBox.Dock = DockStyle.Fill;
            this.tlpPowerBox.Location = new Point(2, 2);
            this.tlpPowerBox.Name = "tlpPowerBox";
            this.tlpPowerBox.RowCount = 20;
            this.tlpPowerBox.RowStyles.Add(new RowStyle(SizeType.Percent, 10F));
            this.tlpPowerBox.RowStyles.Add(new RowStyle(SizeType.Percent, 10F));
            this.tlpPowerBox.RowStyles.Add(new RowStyle(SizeType.Percent, 10F));
            this.tlpPowerBox.RowStyles.Add(new RowStyle(SizeType.Percent, 10F));
            this.tlpPowerBox.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            this.tlpPowerBox.RowStyles.Add(new RowStyle(SizeType.Percent, 10F));
            this.tlpPowerBox.Size = new Size(463, 464);
            this.tlpPowerBox.TabIndex = 2;


            // 
            // lblLlcValue
            // 
            this.lblLlcValue.AutoSize = false;
            this.lblLlcValue.BackColor = Color.FromArgb(33, 33, 33);
            this.lblLlcValue.Dock = DockStyle.Fill;
            this.lblLlcValue.Font = new Font("Arial", 9F);
            this.lblLlcValue.ForeColor = Color.FromArgb(28, 28, 28);
            this.lblLlcValue.Location = new Point(58, 23);
            this.lblLlcValue.Name = "lblLlcValue";
            this.lblLlcValue.Size = new Size(201, 21);
            this.lblLlcValue.TabIndex = 15;
            this.lblLlcValue.Text = string.Empty;
            this.lblLlcValue.TextAlign = ContentAlignment.BottomLeft;

            // 
            // lbl10NcValue
            // 
            this.lbl10NcValue.AutoSize = false;
            this.lbl10NcValue.BackColor = Color.FromArgb(33, 33, 33);
            this.lbl10NcValue.Dock = DockStyle.Fill;
            this.lbl10NcValue.Font = new Font("Arial", 9F);
            this.lbl10NcValue.ForeColor = Color.FromArgb(28, 28, 28);
            this.lbl10NcValue.Location = new Point(58, 21);
            this.lbl10NcValue.Name = "lbl10NcValue";
            this.lbl10NcValue.Size = new Size(201, 21);
            this.lbl10NcValue.TabIndex = 14;
            this.lbl10NcValue.Text = string.Empty;
            this.lbl10NcValue.TextAlign = ContentAlignment.BottomLeft;

            // 
            // lblSerialNumber
            // 
            this.lblSerialNumber.AutoSize = false;
            this.lblSerialNumber.BackColor = Color.FromArgb(33, 33, 33);
            this.lblSerialNumber.Dock = DockStyle.Fill;
            this.lblSerialNumber.Font = new Font("Arial", 9F);
            this.lblSerialNumber.ForeColor = Color.FromArgb(28, 28, 28);
            this.lblSerialNumber.Location = new Point(10, 2);
            this.lblSerialNumber.Name = "lblSerialNumber";
            this.lblSerialNumber.Size = new Size(219, 21);
            this.lblSerialNumber.TabIndex = 2;
            this.lblSerialNumber.Text = "lblSerialNumber";
            this.lblSerialNumber.TextAlign = ContentAlignment.BottomLeft;

            // 
            // lbl10Nc
            // 
            this.lbl10Nc.AutoSize = false;
            this.lbl10Nc.BackColor = Color.FromArgb(33, 33, 33);
            this.lbl10Nc.Dock = DockStyle.Fill;
            this.lbl10Nc.Font = new Font("Arial", 9F);
            this.lbl10Nc.ForeColor = Color.FromArgb(28, 28, 28);
            this.lbl10Nc.Location = new Point(10, 21);
            this.lbl10Nc.Name = "lbl10Nc";
            this.lbl10Nc.Size = new Size(219, 21);
            this.lbl10Nc.TabIndex = 0;
            this.lbl10Nc.Text = "lbl10Nc";
            this.lbl10Nc.TextAlign = ContentAlignment.BottomLeft;

            // 
            // lblLlc
            // 
            this.lblLlc.AutoSize = false;
            this.lblLlc.BackColor = Color.FromArgb(33, 33, 33);
            this.lblLlc.Dock = DockStyle.Fill;
            this.lblLlc.Font = new Font("Arial", 9F);
            this.lblLlc.ForeColor = Color.FromArgb(28, 28, 28);
            this.lblLlc.Location = new Point(10, 23);
            this.lblLlc.Name = "lblLlc";
            this.lblLlc.Size = new Size(219, 21);
            this.lblLlc.TabIndex = 3;
            this.lblLlc.Text = "lblLlc";
            this.lblLlc.TextAlign = ContentAlignment.BottomLeft;

            // 
            // lblSerialNumberValue
            // 
            this.lblSerialNumberValue.AutoSize = false;
            this.lblSerialNumberValue.BackColor = Color.FromArgb(33, 33, 33);
            this.lblSerialNumberValue.Dock = DockStyle.Fill;
            this.lblSerialNumberValue.Font = new Font("Arial", 9F);
            this.lblSerialNumberValue.ForeColor = Color.FromArgb(28, 28, 28);
            this.lblSerialNumberValue.Location = new Point(58, 2);
            this.lblSerialNumberValue.Name = "lblSerialNumberValue";
            this.lblSerialNumberValue.Size = new Size(201, 21);
            this.lblSerialNumberValue.TabIndex = 13;
            this.lblSerialNumberValue.Text = string.Empty;
            this.lblSerialNumberValue.TextAlign = ContentAlignment.BottomLeft;

            // 
            // lblSwVersion
            // 
            this.lblSwVersion.AutoSize = false;
            this.lblSwVersion.BackColor = Color.FromArgb(33, 33, 33);
            this.lblSwVersion.Dock = DockStyle.Fill;
            this.lblSwVersion.Font = new Font("Arial", 9F);
            this.lblSwVersion.ForeColor = Color.FromArgb(28, 28, 28);
            this.lblSwVersion.Location = new Point(10, 53);
            this.lblSwVersion.Name = "lblSwVersion";
            this.lblSwVersion.Size = new Size(219, 21);
            this.lblSwVersion.TabIndex = 1;
            this.lblSwVersion.Text = "lblSwVersion";
            this.lblSwVersion.TextAlign = ContentAlignment.BottomLeft;

            // 
            // lblSwVersionValue
            // 
            this.lblSwVersionValue.AutoSize = false;
            this.lblSwVersionValue.BackColor = Color.FromArgb(33, 33, 33);
            this.lblSwVersionValue.Dock = DockStyle.Fill;
            this.lblSwVersionValue.Font = new Font("Arial", 9F);
            this.lblSwVersionValue.ForeColor = Color.FromArgb(28, 28, 28);
            this.lblSwVersionValue.Location = new Point(58, 53);
            this.lblSwVersionValue.Name = "lblSwVersionValue";
            this.lblSwVersionValue.Size = new Size(201, 21);
            this.lblSwVersionValue.TabIndex = 16;
            this.lblSwVersionValue.Text = string.Empty;
            this.lblSwVersionValue.TextAlign = ContentAlignment.BottomLeft;

            // 
            // ZentevikPowerBoxControl
            // 
            this.AutoScaleDimensions = new SizeF(7F, 8F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tlpPowerBox);
            this.Name = "ZentevikPowerBoxControl";
            this.Size = new Size(463, 464);
            this.tlpPowerBox.ResumeLayout(false);
            this.tlpPowerBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
