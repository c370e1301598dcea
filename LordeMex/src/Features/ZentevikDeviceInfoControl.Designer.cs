namespace LordeMex.Features
{
    using System.Windows.Forms;

    using Utility;

    /// <summary>
    /// User control for displaying the device information.
    /// </summary>
    public partial class ZentevikDeviceInfoControl : UserControl
    {
        private TableLayoutPanel tableLayoutPanel1;
        private ZentevikLabel lblDeviceModel;
        private ZentevikTextBox txtDeviceModel;
        private ZentevikLabel lblDeviceLabel;
        private ZentevikTextBox txtDeviceLabel;
        private ZentevikLabel lblOrderCode;
        private ZentevikTextBox txtOrderCode;
        private ZentevikLabel lblLedRefBinCode;
        private ZentevikTextBox txtLedRefBinCode;
        private ZentevikLabel lblColorCode;
        private ZentevikTextBox txtColorCode;
        private ZentevikLabel lblLedBinCode;
        private ZentevikTextBox txtLedBinCode;

        /// <summary>
        /// Releases the status decorators and the resources used by the control.
        /// </summary>
        /// <param name="disposing">true to release managed resources as well.</param>
        protected override void Dispose(bool disposing)
        {
            _txtDeviceModelDecorator.Dispose();
            _txtDeviceLabelDecorator.Dispose();
            _txtOrderCodeDecorator.Dispose();
            _txtLedRefBinCodeDecorator.Dispose();
            _txtColorCodeDecorator.Dispose();
            _txtLedBinCodeDecorator.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes all the differenct elements of editable table.
        /// </summary>
        private void OnlineReviewUCComponents()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            txtLedBinCode = new ZentevikTextBox();
            lblColorCode = new ZentevikLabel();
            txtColorCode = new ZentevikTextBox();
            lblDeviceModel = new ZentevikLabel();
            txtDeviceModel = new ZentevikTextBox();
            lblDeviceLabel = new ZentevikLabel();
            txtDeviceLabel = new ZentevikTextBox();
            lblOrderCode = new ZentevikLabel();
            txtOrderCode = new ZentevikTextBox();
            lblLedRefBinCode = new ZentevikLabel();
            txtLedRefBinCode = new ZentevikTextBox();
            lblLedBinCode = new ZentevikLabel();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // tableLayoutPanel1
            tableLayoutPanel1.ColumnCount = 10;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 153F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 155F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15F));
            tableLayoutPanel1.RowCount = 14;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 91F));
            tableLayoutPanel1.Controls.Add(txtDeviceModel, 0, 0);
            tableLayoutPanel1.Controls.Add(txtLedRefBinCode, 0, 11);
            tableLayoutPanel1.Controls.Add(lblLedBinCode, 2, 12);
            tableLayoutPanel1.Controls.Add(lblLedRefBinCode, 2, 11);
            tableLayoutPanel1.Controls.Add(txtLedBinCode, 0, 12);
            tableLayoutPanel1.Controls.Add(lblDeviceLabel, 2, 3);
            tableLayoutPanel1.Controls.Add(lblOrderCode, 2, 10);
            tableLayoutPanel1.Controls.Add(lblColorCode, 2, 1);
            tableLayoutPanel1.Controls.Add(txtColorCode, 0, 1);
            tableLayoutPanel1.Controls.Add(lblDeviceModel, 2, 0);
            tableLayoutPanel1.Controls.Add(txtOrderCode, 0, 10);
            tableLayoutPanel1.Controls.Add(txtDeviceLabel, 0, 3);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(2, 2);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.Size = new System.Drawing.Size(328, 468);
            tableLayoutPanel1.TabIndex = 0;
            // txtLedBinCode
            txtLedBinCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            txtLedBinCode.BorderStyle = BorderStyle.None;
            txtLedBinCode.Dock = DockStyle.Fill;
            txtLedBinCode.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            txtLedBinCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(2)))), ((int)(((byte)(2)))));
            txtLedBinCode.Location = new System.Drawing.Point(99, 290);
            txtLedBinCode.Name = "txtLedBinCode";
            txtLedBinCode.Size = new System.Drawing.Size(295, 76);
            txtLedBinCode.TabIndex = 1;
            txtLedBinCode.WidgetStatus = BorderStatus.Normal;
            txtLedBinCode.Validating += txtLedBinCode_Validating;
            // lblColorCode
            lblColorCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblColorCode.Dock = DockStyle.Fill;
            lblColorCode.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            lblColorCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblColorCode.Location = new System.Drawing.Point(10, 137);
            lblColorCode.Margin = new Padding(10);
            lblColorCode.Name = "lblColorCode";
            lblColorCode.Size = new System.Drawing.Size(274, 76);
            lblColorCode.TabIndex = 12;
            lblColorCode.Text = "STRING_OLFT_COLOR_UNIT_CODE";
            lblColorCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // txtColorCode
            txtColorCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            txtColorCode.BorderStyle = BorderStyle.None;
            txtColorCode.Dock = DockStyle.Fill;
            txtColorCode.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            txtColorCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(2)))), ((int)(((byte)(2)))));
            txtColorCode.Location = new System.Drawing.Point(99, 137);
            txtColorCode.Name = "txtColorCode";
            txtColorCode.Size = new System.Drawing.Size(295, 76);
            txtColorCode.TabIndex = 11;
            txtColorCode.WidgetStatus = BorderStatus.Normal;
            txtColorCode.Validating += txtColorCode_Validating;
            // lblDeviceModel
            lblDeviceModel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblDeviceModel.Dock = DockStyle.Fill;
            lblDeviceModel.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            lblDeviceModel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblDeviceModel.Location = new System.Drawing.Point(10, 21);
            lblDeviceModel.Margin = new Padding(10);
            lblDeviceModel.Name = "lblDeviceModel";
            lblDeviceModel.Size = new System.Drawing.Size(274, 76);
            lblDeviceModel.TabIndex = 2;
            lblDeviceModel.Text = "STRING_OLFT_DEVICE_MODEL";
            lblDeviceModel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // txtDeviceModel
            txtDeviceModel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            txtDeviceModel.BorderStyle = BorderStyle.None;
            txtDeviceModel.Dock = DockStyle.Fill;
            txtDeviceModel.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            txtDeviceModel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(2)))), ((int)(((byte)(2)))));
            txtDeviceModel.Location = new System.Drawing.Point(99, 21);
            txtDeviceModel.Name = "txtDeviceModel";
            txtDeviceModel.Size = new System.Drawing.Size(295, 76);
            txtDeviceModel.TabIndex = 0;
            txtDeviceModel.WidgetStatus = BorderStatus.Normal;
            txtDeviceModel.Validating += txtDeviceModel_Validating;
            // lblDeviceLabel
            lblDeviceLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblDeviceLabel.Dock = DockStyle.Fill;
            lblDeviceLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            lblDeviceLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblDeviceLabel.Location = new System.Drawing.Point(10, 244);
            lblDeviceLabel.Margin = new Padding(10);
            lblDeviceLabel.Name = "lblDeviceLabel";
            lblDeviceLabel.Size = new System.Drawing.Size(274, 76);
            lblDeviceLabel.TabIndex = 2;
            lblDeviceLabel.Text = "STRING_OLFT_UNIT_LABEL";
            lblDeviceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // txtDeviceLabel
            txtDeviceLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            txtDeviceLabel.BorderStyle = BorderStyle.None;
            txtDeviceLabel.Dock = DockStyle.Fill;
            txtDeviceLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            txtDeviceLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(2)))), ((int)(((byte)(2)))));
            txtDeviceLabel.Location = new System.Drawing.Point(99, 244);
            txtDeviceLabel.Name = "txtDeviceLabel";
            txtDeviceLabel.Size = new System.Drawing.Size(295, 76);
            txtDeviceLabel.TabIndex = 0;
            txtDeviceLabel.WidgetStatus = BorderStatus.Normal;
            txtDeviceLabel.Validating += txtDeviceLabel_Validating;
            // lblOrderCode
            lblOrderCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblOrderCode.Dock = DockStyle.Fill;
            lblOrderCode.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            lblOrderCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblOrderCode.Location = new System.Drawing.Point(10, 97);
            lblOrderCode.Margin = new Padding(10);
            lblOrderCode.Name = "lblOrderCode";
            lblOrderCode.Size = new System.Drawing.Size(274, 76);
            lblOrderCode.TabIndex = 3;
            lblOrderCode.Text = "STRING_OLFT_LUMINAIRE_ORDER_CODE";
            lblOrderCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // txtOrderCode
            txtOrderCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            txtOrderCode.BorderStyle = BorderStyle.None;
            txtOrderCode.Dock = DockStyle.Fill;
            txtOrderCode.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            txtOrderCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(2)))), ((int)(((byte)(2)))));
            txtOrderCode.Location = new System.Drawing.Point(99, 97);
            txtOrderCode.Name = "txtOrderCode";
            txtOrderCode.Size = new System.Drawing.Size(295, 76);
            txtOrderCode.TabIndex = 3;
            txtOrderCode.WidgetStatus = BorderStatus.Normal;
            txtOrderCode.Validating += txtOrderCode_Validating;
            // lblLedRefBinCode
            lblLedRefBinCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblLedRefBinCode.Dock = DockStyle.Fill;
            lblLedRefBinCode.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            lblLedRefBinCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblLedRefBinCode.Location = new System.Drawing.Point(10, 39);
            lblLedRefBinCode.Margin = new Padding(10);
            lblLedRefBinCode.Name = "lblLedRefBinCode";
            lblLedRefBinCode.Size = new System.Drawing.Size(274, 76);
            lblLedRefBinCode.TabIndex = 3;
            lblLedRefBinCode.Text = "STRING_OLFT_REFERENCE_BIN_CODE";
            lblLedRefBinCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // txtLedRefBinCode
            txtLedRefBinCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            txtLedRefBinCode.BorderStyle = BorderStyle.None;
            txtLedRefBinCode.Dock = DockStyle.Fill;
            txtLedRefBinCode.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            txtLedRefBinCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(2)))), ((int)(((byte)(2)))));
            txtLedRefBinCode.Location = new System.Drawing.Point(99, 39);
            txtLedRefBinCode.Name = "txtLedRefBinCode";
            txtLedRefBinCode.Size = new System.Drawing.Size(295, 76);
            txtLedRefBinCode.TabIndex = 10;
            txtLedRefBinCode.WidgetStatus = BorderStatus.Normal;
            txtLedRefBinCode.Validating += txtLedRefBinCode_Validating;
            // lblLedBinCode
            lblLedBinCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblLedBinCode.Dock = DockStyle.Fill;
            lblLedBinCode.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            lblLedBinCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblLedBinCode.Location = new System.Drawing.Point(10, 290);
            lblLedBinCode.Margin = new Padding(10);
            lblLedBinCode.Name = "lblLedBinCode";
            lblLedBinCode.Size = new System.Drawing.Size(274, 76);
            lblLedBinCode.TabIndex = 11;
            lblLedBinCode.Text = "STRING_OLFT_LED_BIN_CODE";
            lblLedBinCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // ZentevikDeviceInfoControl
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 9F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(tableLayoutPanel1);
            Name = "ZentevikDeviceInfoControl";
            Size = new System.Drawing.Size(328, 468);
            tableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
