using System;
using System.Drawing;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ZentevikComBoxReadOnlyControl : UserControl
    {
        private TableLayoutPanel tlpPowerBox;
        private ZentevikLabel lblCtcId;
        private ZentevikLabel lbl10Nc;
        private ZentevikLabel lblLlc;
        private ZentevikLabel lblSwVersion;
        private ZentevikLabel lblLlcValue;
        private ZentevikLabel lbl10NcValue;
        private ZentevikLabel lblCtcIdValue;
        private ZentevikLabel lblSwVersionValue;
        private ZentevikLabel lblModemHwSwVersionValue;
        private ZentevikLabel lblModemHwSwVersion;

        public ZentevikComBoxReadOnlyControl()
        {
            InitializeComponent();
            lblCtcId.Text = ZentevikComBoxReadOnlyStrings.lblCtcIdIdCardDialog;
            lbl10Nc.Text = ZentevikComBoxReadOnlyStrings.lbl10NcIdCardDialog;
            lblLlc.Text = ZentevikComBoxReadOnlyStrings.lblLLCIdCardDialog;
            lblSwVersion.Text = ZentevikComBoxReadOnlyStrings.lblSwVersionIdCardDialog;
            lblModemHwSwVersion.Text = ZentevikComBoxReadOnlyStrings.lblModemHwSwVersionIdCardDialog;
        }

        /// <summary>
        /// Sets the lblCtcIdValue.Text for this control instance
        /// </summary>
        /// <param name="value">The lblCtcIdValue.Text</param>
        public void SetCtcId(string value)
        {
            this.ThrowExceptionIfDisposed();

            Threading.ExecuteAction(() => lblCtcIdValue.Text = value, this);
        }

        /// <summary>
        /// Sets the lbl10NcValue.Text for this control instance
        /// </summary>
        /// <param name="value">The lbl10NcValue.Text</param>
        public void SetCommercialDesignation10Nc(string value)
        {
            this.ThrowExceptionIfDisposed();

            Threading.ExecuteAction(() => lbl10NcValue.Text = value, this);
        }

        /// <summary>
        /// Sets the lblLlcValue.Text for this control instance
        /// </summary>
        /// <param name="value">The lblLlcValue.Text</param>
        public void SetCommercialDesignationLlc(string value)
        {
            this.ThrowExceptionIfDisposed();

            Threading.ExecuteAction(() => lblLlcValue.Text = value, this);
        }

        /// <summary>
        /// Sets the lblSwVersionValue.Text for this control instance
        /// </summary>
        /// <param name="value">The lblSwVersionValue.Text</param>
        public void SetSwVersion(string value)
        {
            this.ThrowExceptionIfDisposed();

            Threading.ExecuteAction(() => lblSwVersionValue.Text = value, this);
        }

        /// <summary>
        /// Sets the lblModemHwSwVersionValue.Text for this control instance
        /// </summary>
        /// <param name="value">The lblModemHwSwVersionValue.Text</param>
        public void SetModemHwSwVersion(string value)
        {
            this.ThrowExceptionIfDisposed();

            Threading.ExecuteAction(() => lblModemHwSwVersionValue.Text = value, this);
        }

        private void ThrowExceptionIfDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        private void InitializeComponent()
        {
            this.tlpPowerBox = new TableLayoutPanel();
            this.lblCtcIdValue = new ZentevikLabel();
            this.lbl10NcValue = new ZentevikLabel();
            this.lblLlcValue = new ZentevikLabel();
            this.lblCtcId = new ZentevikLabel();
            this.lbl10Nc = new ZentevikLabel();
            this.lblLlc = new ZentevikLabel();
            this.lblSwVersion = new ZentevikLabel();
            this.lblSwVersionValue = new ZentevikLabel();
            this.lblModemHwSwVersion = new ZentevikLabel();
            this.lblModemHwSwVersionValue = new ZentevikLabel();
            this.tlpPowerBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpPowerBox
            // 
            this.tlpPowerBox.BackColor = System.Drawing.Color.White;
            this.tlpPowerBox.ColumnCount = 3;
            this.tlpPowerBox.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpPowerBox.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tlpPowerBox.Controls.Add(this.lbl10Nc, 2, 0);
            this.tlpPowerBox.Controls.Add(this.lblLlc, 2, 3);
            this.tlpPowerBox.Controls.Add(this.lbl10NcValue, 0, 0);
            this.tlpPowerBox.Controls.Add(this.lblLlcValue, 0, 3);
            this.tlpPowerBox.Controls.Add(this.lblCtcId, 2, 2);
            this.tlpPowerBox.Controls.Add(this.lblModemHwSwVersionValue, 0, 11);
            this.tlpPowerBox.Controls.Add(this.lblModemHwSwVersion, 2, 11);
            this.tlpPowerBox.Controls.Add(this.lblSwVersionValue, 0, 10);
            this.tlpPowerBox.Controls.Add(this.lblSwVersion, 2, 10);
            this.tlpPowerBox.Controls.Add(this.lblCtcIdValue, 0, 2);
            this.tlpPowerBox.Dock = DockStyle.Fill;
            this.tlpPowerBox.Location = new System.Drawing.Point(2, 2);
            this.tlpPowerBox.Name = "tlpPowerBox";
            this.tlpPowerBox.RowCount = 12;
            this.tlpPowerBox.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tlpPowerBox.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tlpPowerBox.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tlpPowerBox.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tlpPowerBox.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tlpPowerBox.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpPowerBox.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tlpPowerBox.Size = new System.Drawing.Size(463, 464);
            this.tlpPowerBox.TabIndex = 2;
            // 
            // lblCtcIdValue
            // 
            this.lblCtcIdValue.AutoSize = false;
            this.lblCtcIdValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblCtcIdValue.Dock = DockStyle.Fill;
            this.lblCtcIdValue.Font = new Font("Verdana", 9F);
            this.lblCtcIdValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblCtcIdValue.Location = new System.Drawing.Point(47, 2);
            this.lblCtcIdValue.Name = "lblCtcIdValue";
            this.lblCtcIdValue.Size = new System.Drawing.Size(465, 21);
            this.lblCtcIdValue.TabIndex = 13;
            this.lblCtcIdValue.Text = "labelBaseClassDesigner8";
            this.lblCtcIdValue.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lbl10NcValue
            // 
            this.lbl10NcValue.AutoSize = false;
            this.lbl10NcValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lbl10NcValue.Dock = DockStyle.Fill;
            this.lbl10NcValue.Font = new Font("Verdana", 9F);
            this.lbl10NcValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lbl10NcValue.Location = new System.Drawing.Point(47, 21);
            this.lbl10NcValue.Name = "lbl10NcValue";
            this.lbl10NcValue.Size = new System.Drawing.Size(465, 21);
            this.lbl10NcValue.TabIndex = 14;
            this.lbl10NcValue.Text = "labelBaseClassDesigner8";
            this.lbl10NcValue.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblLlcValue
            // 
            this.lblLlcValue.AutoSize = false;
            this.lblLlcValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblLlcValue.Dock = DockStyle.Fill;
            this.lblLlcValue.Font = new Font("Verdana", 9F);
            this.lblLlcValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblLlcValue.Location = new System.Drawing.Point(47, 23);
            this.lblLlcValue.Name = "lblLlcValue";
            this.lblLlcValue.Size = new System.Drawing.Size(465, 21);
            this.lblLlcValue.TabIndex = 15;
            this.lblLlcValue.Text = "labelBaseClassDesigner8";
            this.lblLlcValue.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblCtcId
            // 
            this.lblCtcId.AutoSize = false;
            this.lblCtcId.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblCtcId.Dock = DockStyle.Fill;
            this.lblCtcId.Font = new Font("Verdana", 9F);
            this.lblCtcId.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblCtcId.Location = new System.Drawing.Point(10, 2);
            this.lblCtcId.Name = "lblCtcId";
            this.lblCtcId.Size = new System.Drawing.Size(58, 21);
            this.lblCtcId.TabIndex = 2;
            this.lblCtcId.Text = "lblCtcId";
            this.lblCtcId.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lbl10Nc
            // 
            this.lbl10Nc.AutoSize = false;
            this.lbl10Nc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lbl10Nc.Dock = DockStyle.Fill;
            this.lbl10Nc.Font = new Font("Verdana", 9F);
            this.lbl10Nc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lbl10Nc.Location = new System.Drawing.Point(10, 21);
            this.lbl10Nc.Name = "lbl10Nc";
            this.lbl10Nc.Size = new System.Drawing.Size(58, 21);
            this.lbl10Nc.TabIndex = 0;
            this.lbl10Nc.Text = "lbl10Nc";
            this.lbl10Nc.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblLlc
            // 
            this.lblLlc.AutoSize = false;
            this.lblLlc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblLlc.Dock = DockStyle.Fill;
            this.lblLlc.Font = new Font("Verdana", 9F);
            this.lblLlc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblLlc.Location = new System.Drawing.Point(10, 23);
            this.lblLlc.Name = "lblLlc";
            this.lblLlc.Size = new System.Drawing.Size(58, 21);
            this.lblLlc.TabIndex = 3;
            this.lblLlc.Text = "lblLlc";
            this.lblLlc.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblSwVersion
            // 
            this.lblSwVersion.AutoSize = false;
            this.lblSwVersion.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblSwVersion.Dock = DockStyle.Fill;
            this.lblSwVersion.Font = new Font("Verdana", 9F);
            this.lblSwVersion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblSwVersion.Location = new System.Drawing.Point(10, 422);
            this.lblSwVersion.Name = "lblSwVersion";
            this.lblSwVersion.Size = new System.Drawing.Size(58, 21);
            this.lblSwVersion.TabIndex = 1;
            this.lblSwVersion.Text = "lblSwVersion";
            this.lblSwVersion.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblSwVersionValue
            // 
            this.lblSwVersionValue.AutoSize = false;
            this.lblSwVersionValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblSwVersionValue.Dock = DockStyle.Fill;
            this.lblSwVersionValue.Font = new Font("Verdana", 9F);
            this.lblSwVersionValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblSwVersionValue.Location = new System.Drawing.Point(47, 422);
            this.lblSwVersionValue.Name = "lblSwVersionValue";
            this.lblSwVersionValue.Size = new System.Drawing.Size(465, 21);
            this.lblSwVersionValue.TabIndex = 16;
            this.lblSwVersionValue.Text = "labelBaseClassDesigner8";
            this.lblSwVersionValue.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblModemHwSwVersion
            // 
            this.lblModemHwSwVersion.AutoSize = false;
            this.lblModemHwSwVersion.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblModemHwSwVersion.Dock = DockStyle.Fill;
            this.lblModemHwSwVersion.Font = new Font("Verdana", 9F);
            this.lblModemHwSwVersion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblModemHwSwVersion.Location = new System.Drawing.Point(10, 442);
            this.lblModemHwSwVersion.Name = "lblModemHwSwVersion";
            this.lblModemHwSwVersion.Size = new System.Drawing.Size(58, 21);
            this.lblModemHwSwVersion.TabIndex = 17;
            this.lblModemHwSwVersion.Text = "lblModemHwSwVersion";
            this.lblModemHwSwVersion.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblModemHwSwVersionValue
            // 
            this.lblModemHwSwVersionValue.AutoSize = false;
            this.lblModemHwSwVersionValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblModemHwSwVersionValue.Dock = DockStyle.Fill;
            this.lblModemHwSwVersionValue.Font = new Font("Verdana", 9F);
            this.lblModemHwSwVersionValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblModemHwSwVersionValue.Location = new System.Drawing.Point(47, 442);
            this.lblModemHwSwVersionValue.Name = "lblModemHwSwVersionValue";
            this.lblModemHwSwVersionValue.Size = new System.Drawing.Size(465, 21);
            this.lblModemHwSwVersionValue.TabIndex = 18;
            this.lblModemHwSwVersionValue.Text = "labelBaseClassDesigner8";
            this.lblModemHwSwVersionValue.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ZentevikComBoxReadOnlyControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tlpPowerBox);
            this.Name = "ZentevikComBoxReadOnlyControl";
            this.Size = new System.Drawing.Size(463, 464);
            this.tlpPowerBox.ResumeLayout(false);
            this.tlpPowerBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
