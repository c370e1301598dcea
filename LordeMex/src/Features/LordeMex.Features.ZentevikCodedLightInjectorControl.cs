/*
 * Builds the control's layout of hex byte boxes, checkboxes, sliders and radio buttons, wiring
 * each to its change handler.
 */
using System.Windows.Forms;

namespace LordeMex.Features {
    public partial class ZentevikCodedLightInjectorControl : System.Windows.Forms.UserControl {
        /// <summary>
        /// Layout is suspended during setup and resumed at the end, so it is computed once.
        /// </summary>
        private void InitializeComponent() {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tlpAbsRel = new System.Windows.Forms.TableLayoutPanel();
            this.tlpCodedLightData = new System.Windows.Forms.TableLayoutPanel();
            this.tbCodedLightDataByte4 = new ZentevikTextBox();
            this.tbCodedLightDataByte3 = new ZentevikTextBox();
            this.tbCodedLightDataByte2 = new ZentevikTextBox();
            this.tbCodedLightDataByte1 = new ZentevikTextBox();
            this.lblCodedLightDataByte2 = new ZentevikLabel();
            this.lblCodedLightDataByte1 = new ZentevikLabel();
            this.lblCodedLightDataByte0 = new ZentevikLabel();
            this.lblCodedLightDataByte3 = new ZentevikLabel();
            this.lblCodedLightDataByte4 = new ZentevikLabel();
            this.tbCodedLightDataByte0 = new ZentevikTextBox();
            this.chkEnable = new ZentevikCheckBox();
            this.chkUseRData = new ZentevikCheckBox();
            this.chkUseCrc = new ZentevikCheckBox();
            this.zentevikLabel1 = new ZentevikLabel();
            this.zentevikLabel3 = new ZentevikLabel();
            this.zentevikLabel4 = new ZentevikLabel();
            this.zentevikLabel5 = new ZentevikLabel();
            this.zentevikLabel6 = new ZentevikLabel();
            this.zentevikLabel7 = new ZentevikLabel();
            this.zentevikLabel8 = new ZentevikLabel();
            this.tbCrcPreloadValue = new ZentevikTextBox();
            this.cbDataLength = new ZentevikComboBox();
            this.imiSlider = new ZentevikSlider();
            this.ipiSlider = new ZentevikSlider();
            this.symbolRateSlider = new ZentevikSlider();
            this.modDepthSlider = new ZentevikSlider();
            this.rbRelative = new ZentevikRadioButton();
            this.rbAbsolute = new ZentevikRadioButton();
            this.lblAbsRel = new ZentevikLabel();
            this.tableLayoutPanel1.SuspendLayout();
            this.tlpAbsRel.SuspendLayout();
            this.tlpCodedLightData.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize, 35F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tableLayoutPanel1.Controls.Add(this.chkEnable, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.chkUseRData, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.chkUseCrc, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.zentevikLabel1, 2, 10);
            this.tableLayoutPanel1.Controls.Add(this.zentevikLabel3, 2, 11);
            this.tableLayoutPanel1.Controls.Add(this.zentevikLabel4, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.zentevikLabel5, 2, 12);
            this.tableLayoutPanel1.Controls.Add(this.zentevikLabel6, 2, 13);
            this.tableLayoutPanel1.Controls.Add(this.zentevikLabel7, 2, 14);
            this.tableLayoutPanel1.Controls.Add(this.zentevikLabel8, 2, 15);
            this.tableLayoutPanel1.Controls.Add(this.tlpAbsRel, 0, 16);
            this.tableLayoutPanel1.Controls.Add(this.tbCrcPreloadValue, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.tlpCodedLightData, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.cbDataLength, 0, 11);
            this.tableLayoutPanel1.Controls.Add(this.imiSlider, 0, 12);
            this.tableLayoutPanel1.Controls.Add(this.ipiSlider, 0, 13);
            this.tableLayoutPanel1.Controls.Add(this.symbolRateSlider, 0, 14);
            this.tableLayoutPanel1.Controls.Add(this.modDepthSlider, 0, 15);
            this.tableLayoutPanel1.Controls.Add(this.lblAbsRel, 2, 16);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(2, 2);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 18;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize, 45F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize, 45F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize, 45F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize, 45F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize, 15F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize, 45F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize, 134F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize, 6F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize, 6F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(343, 217);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // tlpAbsRel
            // 
            this.tlpAbsRel.ColumnCount = 0;
            this.tlpAbsRel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31F));
            this.tlpAbsRel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31F));
            this.tlpAbsRel.Controls.Add(this.rbRelative, 2, 0);
            this.tlpAbsRel.Controls.Add(this.rbAbsolute, 2, 2);
            this.tlpAbsRel.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpAbsRel.Location = new System.Drawing.Point(35, 446);
            this.tlpAbsRel.Name = "tlpAbsRel";
            this.tlpAbsRel.RowCount = 3;
            this.tlpAbsRel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 31F));
            this.tlpAbsRel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 31F));
            this.tlpAbsRel.Size = new System.Drawing.Size(117, 7);
            this.tlpAbsRel.TabIndex = 21;
            // 
            // tlpCodedLightData
            // 
            this.tlpCodedLightData.ColumnCount = 17;
            this.tlpCodedLightData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize, 15F));
            this.tlpCodedLightData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize, 15F));
            this.tlpCodedLightData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize, 15F));
            this.tlpCodedLightData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize, 15F));
            this.tlpCodedLightData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize, 15F));
            this.tlpCodedLightData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize, 15F));
            this.tlpCodedLightData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize, 15F));
            this.tlpCodedLightData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize, 15F));
            this.tlpCodedLightData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize, 15F));
            this.tlpCodedLightData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize, 15F));
            this.tlpCodedLightData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpCodedLightData.Controls.Add(this.tbCodedLightDataByte0, 0, 2);
            this.tlpCodedLightData.Controls.Add(this.lblCodedLightDataByte2, 11, 2);
            this.tlpCodedLightData.Controls.Add(this.lblCodedLightDataByte1, 3, 2);
            this.tlpCodedLightData.Controls.Add(this.lblCodedLightDataByte0, 2, 2);
            this.tlpCodedLightData.Controls.Add(this.lblCodedLightDataByte3, 12, 2);
            this.tlpCodedLightData.Controls.Add(this.lblCodedLightDataByte4, 14, 2);
            this.tlpCodedLightData.Controls.Add(this.tbCodedLightDataByte1, 10, 2);
            this.tlpCodedLightData.Controls.Add(this.tbCodedLightDataByte2, 1, 2);
            this.tlpCodedLightData.Controls.Add(this.tbCodedLightDataByte4, 15, 2);
            this.tlpCodedLightData.Controls.Add(this.tbCodedLightDataByte3, 13, 2);
            this.tlpCodedLightData.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpCodedLightData.Location = new System.Drawing.Point(42, 134);
            this.tlpCodedLightData.Margin = new System.Windows.Forms.Padding(0);
            this.tlpCodedLightData.Name = "tlpCodedLightData";
            this.tlpCodedLightData.RowCount = 0;
            this.tlpCodedLightData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tlpCodedLightData.Size = new System.Drawing.Size(413, 98);
            this.tlpCodedLightData.TabIndex = 165;
            // 
            // tbCodedLightDataByte4
            // 
            this.tbCodedLightDataByte4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tbCodedLightDataByte4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbCodedLightDataByte4.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbCodedLightDataByte4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tbCodedLightDataByte4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(2)))), ((int)(((byte)(2)))));
            this.tbCodedLightDataByte4.Location = new System.Drawing.Point(102, 10);
            this.tbCodedLightDataByte4.Margin = new System.Windows.Forms.Padding(2, 10, 10, 10);
            this.tbCodedLightDataByte4.MaxLength = 3;
            this.tbCodedLightDataByte4.Name = "tbCodedLightDataByte4";
            this.tbCodedLightDataByte4.Size = new System.Drawing.Size(73, 78);
            this.tbCodedLightDataByte4.TabIndex = 15;
            this.tbCodedLightDataByte4.Text = "";
            this.tbCodedLightDataByte4.WidgetStatus = BorderStatus.Normal;
            this.tbCodedLightDataByte4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnHexKeyPressHandler);
            this.tbCodedLightDataByte4.Validating += new System.ComponentModel.CancelEventHandler(this.byteTextValidatingHandler);
            // 
            // tbCodedLightDataByte3
            // 
            this.tbCodedLightDataByte3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tbCodedLightDataByte3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbCodedLightDataByte3.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbCodedLightDataByte3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tbCodedLightDataByte3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(2)))), ((int)(((byte)(2)))));
            this.tbCodedLightDataByte3.Location = new System.Drawing.Point(457, 10);
            this.tbCodedLightDataByte3.Margin = new System.Windows.Forms.Padding(2, 10, 10, 10);
            this.tbCodedLightDataByte3.MaxLength = 3;
            this.tbCodedLightDataByte3.Name = "tbCodedLightDataByte3";
            this.tbCodedLightDataByte3.Size = new System.Drawing.Size(73, 78);
            this.tbCodedLightDataByte3.TabIndex = 14;
            this.tbCodedLightDataByte3.Text = "";
            this.tbCodedLightDataByte3.WidgetStatus = BorderStatus.Normal;
            this.tbCodedLightDataByte3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnHexKeyPressHandler);
            this.tbCodedLightDataByte3.Validating += new System.ComponentModel.CancelEventHandler(this.byteTextValidatingHandler);
            // 
            // tbCodedLightDataByte2
            // 
            this.tbCodedLightDataByte2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tbCodedLightDataByte2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbCodedLightDataByte2.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbCodedLightDataByte2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tbCodedLightDataByte2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(2)))), ((int)(((byte)(2)))));
            this.tbCodedLightDataByte2.Location = new System.Drawing.Point(30, 10);
            this.tbCodedLightDataByte2.Margin = new System.Windows.Forms.Padding(2, 10, 10, 10);
            this.tbCodedLightDataByte2.MaxLength = 3;
            this.tbCodedLightDataByte2.Name = "tbCodedLightDataByte2";
            this.tbCodedLightDataByte2.Size = new System.Drawing.Size(73, 78);
            this.tbCodedLightDataByte2.TabIndex = 13;
            this.tbCodedLightDataByte2.Text = "";
            this.tbCodedLightDataByte2.WidgetStatus = BorderStatus.Normal;
            this.tbCodedLightDataByte2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnHexKeyPressHandler);
            this.tbCodedLightDataByte2.Validating += new System.ComponentModel.CancelEventHandler(this.byteTextValidatingHandler);
            // 
            // tbCodedLightDataByte1
            // 
            this.tbCodedLightDataByte1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tbCodedLightDataByte1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbCodedLightDataByte1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbCodedLightDataByte1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tbCodedLightDataByte1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(2)))), ((int)(((byte)(2)))));
            this.tbCodedLightDataByte1.Location = new System.Drawing.Point(135, 10);
            this.tbCodedLightDataByte1.Margin = new System.Windows.Forms.Padding(2, 10, 10, 10);
            this.tbCodedLightDataByte1.MaxLength = 3;
            this.tbCodedLightDataByte1.Name = "tbCodedLightDataByte1";
            this.tbCodedLightDataByte1.Size = new System.Drawing.Size(73, 78);
            this.tbCodedLightDataByte1.TabIndex = 12;
            this.tbCodedLightDataByte1.Text = "";
            this.tbCodedLightDataByte1.WidgetStatus = BorderStatus.Normal;
            this.tbCodedLightDataByte1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnHexKeyPressHandler);
            this.tbCodedLightDataByte1.Validating += new System.ComponentModel.CancelEventHandler(this.byteTextValidatingHandler);
            // 
            // lblCodedLightDataByte2
            // 
            this.lblCodedLightDataByte2.AutoSize = false;
            this.lblCodedLightDataByte2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblCodedLightDataByte2.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCodedLightDataByte2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblCodedLightDataByte2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblCodedLightDataByte2.Location = new System.Drawing.Point(84, 2);
            this.lblCodedLightDataByte2.Margin = new System.Windows.Forms.Padding(10, 2, 2, 2);
            this.lblCodedLightDataByte2.Name = "lblCodedLightDataByte2";
            this.lblCodedLightDataByte2.Size = new System.Drawing.Size(73, 98);
            this.lblCodedLightDataByte2.TabIndex = 11;
            this.lblCodedLightDataByte2.Text = "Data Byte";
            this.lblCodedLightDataByte2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCodedLightDataByte1
            // 
            this.lblCodedLightDataByte1.AutoSize = false;
            this.lblCodedLightDataByte1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblCodedLightDataByte1.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCodedLightDataByte1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblCodedLightDataByte1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblCodedLightDataByte1.Location = new System.Drawing.Point(157, 2);
            this.lblCodedLightDataByte1.Margin = new System.Windows.Forms.Padding(10, 2, 2, 2);
            this.lblCodedLightDataByte1.Name = "lblCodedLightDataByte1";
            this.lblCodedLightDataByte1.Size = new System.Drawing.Size(73, 98);
            this.lblCodedLightDataByte1.TabIndex = 3;
            this.lblCodedLightDataByte1.Text = "Data Byte";
            this.lblCodedLightDataByte1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCodedLightDataByte0
            // 
            this.lblCodedLightDataByte0.AutoSize = false;
            this.lblCodedLightDataByte0.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblCodedLightDataByte0.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCodedLightDataByte0.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblCodedLightDataByte0.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblCodedLightDataByte0.Location = new System.Drawing.Point(10, 2);
            this.lblCodedLightDataByte0.Margin = new System.Windows.Forms.Padding(10, 2, 2, 2);
            this.lblCodedLightDataByte0.Name = "lblCodedLightDataByte0";
            this.lblCodedLightDataByte0.Size = new System.Drawing.Size(73, 98);
            this.lblCodedLightDataByte0.TabIndex = 2;
            this.lblCodedLightDataByte0.Text = "Data Byte";
            this.lblCodedLightDataByte0.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCodedLightDataByte3
            // 
            this.lblCodedLightDataByte3.AutoSize = false;
            this.lblCodedLightDataByte3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblCodedLightDataByte3.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCodedLightDataByte3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblCodedLightDataByte3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblCodedLightDataByte3.Location = new System.Drawing.Point(458, 2);
            this.lblCodedLightDataByte3.Margin = new System.Windows.Forms.Padding(10, 2, 2, 2);
            this.lblCodedLightDataByte3.Name = "lblCodedLightDataByte3";
            this.lblCodedLightDataByte3.Size = new System.Drawing.Size(73, 98);
            this.lblCodedLightDataByte3.TabIndex = 0;
            this.lblCodedLightDataByte3.Text = "Data Byte";
            this.lblCodedLightDataByte3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCodedLightDataByte4
            // 
            this.lblCodedLightDataByte4.AutoSize = false;
            this.lblCodedLightDataByte4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblCodedLightDataByte4.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCodedLightDataByte4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblCodedLightDataByte4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblCodedLightDataByte4.Location = new System.Drawing.Point(164, 2);
            this.lblCodedLightDataByte4.Margin = new System.Windows.Forms.Padding(10, 2, 2, 2);
            this.lblCodedLightDataByte4.Name = "lblCodedLightDataByte4";
            this.lblCodedLightDataByte4.Size = new System.Drawing.Size(73, 98);
            this.lblCodedLightDataByte4.TabIndex = 10;
            this.lblCodedLightDataByte4.Text = "Data Byte";
            this.lblCodedLightDataByte4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tbCodedLightDataByte0
            // 
            this.tbCodedLightDataByte0.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tbCodedLightDataByte0.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbCodedLightDataByte0.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbCodedLightDataByte0.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tbCodedLightDataByte0.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(2)))), ((int)(((byte)(2)))));
            this.tbCodedLightDataByte0.Location = new System.Drawing.Point(24, 10);
            this.tbCodedLightDataByte0.Margin = new System.Windows.Forms.Padding(2, 10, 10, 10);
            this.tbCodedLightDataByte0.MaxLength = 3;
            this.tbCodedLightDataByte0.Name = "tbCodedLightDataByte0";
            this.tbCodedLightDataByte0.Size = new System.Drawing.Size(73, 78);
            this.tbCodedLightDataByte0.TabIndex = 1;
            this.tbCodedLightDataByte0.Text = "";
            this.tbCodedLightDataByte0.WidgetStatus = BorderStatus.Normal;
            this.tbCodedLightDataByte0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnHexKeyPressHandler);
            this.tbCodedLightDataByte0.Validating += new System.ComponentModel.CancelEventHandler(this.byteTextValidatingHandler);
            // 
            // chkEnable
            // 
            this.chkEnable.Checked = false;
            this.chkEnable.ChildTag = null;
            this.chkEnable.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkEnable.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.chkEnable.LabelText = "";
            this.chkEnable.Location = new System.Drawing.Point(10, 10);
            this.chkEnable.Name = "chkEnable";
            this.chkEnable.ParentTag = null;
            this.chkEnable.Size = new System.Drawing.Size(145, 230);
            this.chkEnable.TabIndex = 2;
            this.chkEnable.Tag = "";
            this.chkEnable.WidgetStatus = BorderStatus.Normal;
            this.chkEnable.CheckChangedEvent += new System.EventHandler(this.OnEnableChanged);
            // 
            // chkUseRData
            // 
            this.chkUseRData.Checked = true;
            this.chkUseRData.ChildTag = null;
            this.chkUseRData.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkUseRData.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.chkUseRData.LabelText = "Use R-data";
            this.chkUseRData.Location = new System.Drawing.Point(10, 304);
            this.chkUseRData.Name = "chkUseRData";
            this.chkUseRData.ParentTag = null;
            this.chkUseRData.Size = new System.Drawing.Size(145, 230);
            this.chkUseRData.TabIndex = 3;
            this.chkUseRData.WidgetStatus = BorderStatus.Normal;
            this.chkUseRData.CheckChangedEvent += new System.EventHandler(this.UseRDataHandler);
            // 
            // chkUseCrc
            // 
            this.chkUseCrc.Checked = true;
            this.chkUseCrc.ChildTag = null;
            this.chkUseCrc.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkUseCrc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.chkUseCrc.LabelText = "Use CRC";
            this.chkUseCrc.Location = new System.Drawing.Point(10, 130);
            this.chkUseCrc.Name = "chkUseCrc";
            this.chkUseCrc.ParentTag = null;
            this.chkUseCrc.Size = new System.Drawing.Size(145, 230);
            this.chkUseCrc.TabIndex = 0;
            this.chkUseCrc.WidgetStatus = BorderStatus.Normal;
            this.chkUseCrc.CheckChangedEvent += new System.EventHandler(this.UseCrcHandler);
            // 
            // zentevikLabel1
            // 
            this.zentevikLabel1.AutoSize = false;
            this.zentevikLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.zentevikLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.zentevikLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel1.Location = new System.Drawing.Point(10, 232);
            this.zentevikLabel1.Margin = new System.Windows.Forms.Padding(10);
            this.zentevikLabel1.Name = "zentevikLabel1";
            this.zentevikLabel1.Size = new System.Drawing.Size(145, 230);
            this.zentevikLabel1.TabIndex = 10;
            this.zentevikLabel1.Text = "CRC PreLoad Value (hex)";
            this.zentevikLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zentevikLabel3
            // 
            this.zentevikLabel3.AutoSize = false;
            this.zentevikLabel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.zentevikLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.zentevikLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel3.Location = new System.Drawing.Point(10, 325);
            this.zentevikLabel3.Margin = new System.Windows.Forms.Padding(10);
            this.zentevikLabel3.Name = "zentevikLabel3";
            this.zentevikLabel3.Size = new System.Drawing.Size(145, 89);
            this.zentevikLabel3.TabIndex = 1;
            this.zentevikLabel3.Text = "Data Length";
            this.zentevikLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zentevikLabel4
            // 
            this.zentevikLabel4.AutoSize = false;
            this.zentevikLabel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.zentevikLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.zentevikLabel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel4.Location = new System.Drawing.Point(10, 80);
            this.zentevikLabel4.Margin = new System.Windows.Forms.Padding(10);
            this.zentevikLabel4.Name = "zentevikLabel4";
            this.zentevikLabel4.Size = new System.Drawing.Size(145, 230);
            this.zentevikLabel4.TabIndex = 12;
            this.zentevikLabel4.Text = "Custom Coded Light Data";
            this.zentevikLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zentevikLabel5
            // 
            this.zentevikLabel5.AutoSize = false;
            this.zentevikLabel5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.zentevikLabel5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.zentevikLabel5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel5.Location = new System.Drawing.Point(10, 433);
            this.zentevikLabel5.Margin = new System.Windows.Forms.Padding(10);
            this.zentevikLabel5.Name = "zentevikLabel5";
            this.zentevikLabel5.Size = new System.Drawing.Size(145, 83);
            this.zentevikLabel5.TabIndex = 13;
            this.zentevikLabel5.Text = "Modulation Depth";
            this.zentevikLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zentevikLabel6
            // 
            this.zentevikLabel6.AutoSize = false;
            this.zentevikLabel6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.zentevikLabel6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.zentevikLabel6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel6.Location = new System.Drawing.Point(10, 451);
            this.zentevikLabel6.Margin = new System.Windows.Forms.Padding(10);
            this.zentevikLabel6.Name = "zentevikLabel6";
            this.zentevikLabel6.Size = new System.Drawing.Size(145, 83);
            this.zentevikLabel6.TabIndex = 14;
            this.zentevikLabel6.Text = "IMI";
            this.zentevikLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zentevikLabel7
            // 
            this.zentevikLabel7.AutoSize = false;
            this.zentevikLabel7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.zentevikLabel7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.zentevikLabel7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel7.Location = new System.Drawing.Point(10, 452);
            this.zentevikLabel7.Margin = new System.Windows.Forms.Padding(10);
            this.zentevikLabel7.Name = "zentevikLabel7";
            this.zentevikLabel7.Size = new System.Drawing.Size(145, 83);
            this.zentevikLabel7.TabIndex = 15;
            this.zentevikLabel7.Text = "IPI";
            this.zentevikLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zentevikLabel8
            // 
            this.zentevikLabel8.AutoSize = false;
            this.zentevikLabel8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel8.Dock = System.Windows.Forms.DockStyle.Top;
            this.zentevikLabel8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.zentevikLabel8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel8.Location = new System.Drawing.Point(10, 435);
            this.zentevikLabel8.Margin = new System.Windows.Forms.Padding(10);
            this.zentevikLabel8.Name = "zentevikLabel8";
            this.zentevikLabel8.Size = new System.Drawing.Size(145, 83);
            this.zentevikLabel8.TabIndex = 16;
            this.zentevikLabel8.Text = "Symbol Rate";
            this.zentevikLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbCrcPreloadValue
            // 
            this.tbCrcPreloadValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tbCrcPreloadValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbCrcPreloadValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tbCrcPreloadValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(2)))), ((int)(((byte)(2)))));
            this.tbCrcPreloadValue.Location = new System.Drawing.Point(35, 232);
            this.tbCrcPreloadValue.MaxLength = 10;
            this.tbCrcPreloadValue.Name = "tbCrcPreloadValue";
            this.tbCrcPreloadValue.Size = new System.Drawing.Size(183, 230);
            this.tbCrcPreloadValue.TabIndex = 17;
            this.tbCrcPreloadValue.Text = "00000000";
            this.tbCrcPreloadValue.WidgetStatus = BorderStatus.Normal;
            this.tbCrcPreloadValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HexadecimalValueValidatingHandler);
            this.tbCrcPreloadValue.Validating += new System.ComponentModel.CancelEventHandler(this.crcPreLoadValueHandler);
            // 
            // cbDataLength
            // 
            this.cbDataLength.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cbDataLength.BackColor = System.Drawing.Color.White;
            this.cbDataLength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDataLength.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cbDataLength.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cbDataLength.FormattingEnabled = false;
            this.cbDataLength.Location = new System.Drawing.Point(35, 325);
            this.cbDataLength.Name = "cbDataLength";
            this.cbDataLength.Size = new System.Drawing.Size(312, 76);
            this.cbDataLength.TabIndex = 69;
            this.cbDataLength.WidgetStatus = BorderStatus.Normal;
            this.cbDataLength.SelectedIndexChanged += new System.EventHandler(this.datalengthChangedHandler);
            // 
            // imiSlider
            // 
            this.imiSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.imiSlider.Dock = System.Windows.Forms.DockStyle.Top;
            this.imiSlider.InnerMaxValue = 33;
            this.imiSlider.Location = new System.Drawing.Point(35, 433);
            this.imiSlider.Maximum = 33;
            this.imiSlider.Name = "imiSlider";
            this.imiSlider.Size = new System.Drawing.Size(117, 83);
            this.imiSlider.TabIndex = 5;
            this.imiSlider.Unit = "";
            this.imiSlider.Value = 11;
            this.imiSlider.WidgetStatus = BorderStatus.Normal;
            this.imiSlider.ValueChangedEvent += new System.EventHandler(this.imiChangedHandler);
            // 
            // ipiSlider
            // 
            this.ipiSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.ipiSlider.Dock = System.Windows.Forms.DockStyle.Top;
            this.ipiSlider.InnerMaxValue = 33;
            this.ipiSlider.Location = new System.Drawing.Point(35, 451);
            this.ipiSlider.Maximum = 33;
            this.ipiSlider.Name = "ipiSlider";
            this.ipiSlider.Size = new System.Drawing.Size(117, 83);
            this.ipiSlider.TabIndex = 78;
            this.ipiSlider.Unit = "";
            this.ipiSlider.Value = 11;
            this.ipiSlider.WidgetStatus = BorderStatus.Normal;
            this.ipiSlider.ValueChangedEvent += new System.EventHandler(this.ipiChangedHandler);
            // 
            // symbolRateSlider
            // 
            this.symbolRateSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.symbolRateSlider.Dock = System.Windows.Forms.DockStyle.Top;
            this.symbolRateSlider.InnerMaxValue = 453;
            this.symbolRateSlider.InnerMinValue = 454;
            this.symbolRateSlider.Location = new System.Drawing.Point(35, 452);
            this.symbolRateSlider.Maximum = 453;
            this.symbolRateSlider.Minimum = 454;
            this.symbolRateSlider.Name = "symbolRateSlider";
            this.symbolRateSlider.Size = new System.Drawing.Size(117, 83);
            this.symbolRateSlider.TabIndex = 79;
            this.symbolRateSlider.Unit = "kS/s";
            this.symbolRateSlider.Value = 139;
            this.symbolRateSlider.WidgetStatus = BorderStatus.Normal;
            this.symbolRateSlider.ValueChangedEvent += new System.EventHandler(this.symbolRateChangedHandler);
            // 
            // modDepthSlider
            // 
            this.modDepthSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.modDepthSlider.Dock = System.Windows.Forms.DockStyle.Top;
            this.modDepthSlider.InnerMaxValue = 24;
            this.modDepthSlider.InnerMinValue = 16;
            this.modDepthSlider.Location = new System.Drawing.Point(35, 435);
            this.modDepthSlider.Maximum = 24;
            this.modDepthSlider.Minimum = 16;
            this.modDepthSlider.Name = "modDepthSlider";
            this.modDepthSlider.Size = new System.Drawing.Size(117, 83);
            this.modDepthSlider.TabIndex = 230;
            this.modDepthSlider.Unit = "*1/10%";
            this.modDepthSlider.Value = 16;
            this.modDepthSlider.WidgetStatus = BorderStatus.Normal;
            this.modDepthSlider.ValueChangedEvent += new System.EventHandler(this.modDepthChangedHandler);
            // 
            // rbRelative
            // 
            this.rbRelative.Checked = true;
            this.rbRelative.ChildTag = null;
            this.rbRelative.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbRelative.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.rbRelative.LabelText = "Relative";
            this.rbRelative.Location = new System.Drawing.Point(10, 119);
            this.rbRelative.Name = "rbRelative";
            this.rbRelative.ParentTag = null;
            this.rbRelative.Size = new System.Drawing.Size(455, 186);
            this.rbRelative.TabIndex = 87;
            this.rbRelative.WidgetStatus = BorderStatus.Normal;
            this.rbRelative.CheckChangedEvent += new System.EventHandler(this.relAbsChangedHandler);
            // 
            // rbAbsolute
            // 
            this.rbAbsolute.Checked = false;
            this.rbAbsolute.ChildTag = null;
            this.rbAbsolute.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbAbsolute.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.rbAbsolute.LabelText = "Absolute";
            this.rbAbsolute.Location = new System.Drawing.Point(10, 10);
            this.rbAbsolute.Name = "rbAbsolute";
            this.rbAbsolute.ParentTag = null;
            this.rbAbsolute.Size = new System.Drawing.Size(455, 186);
            this.rbAbsolute.TabIndex = 18;
            this.rbAbsolute.WidgetStatus = BorderStatus.Normal;
            this.rbAbsolute.CheckChangedEvent += new System.EventHandler(this.relAbsChangedHandler);
            // 
            // lblAbsRel
            // 
            this.lblAbsRel.AutoSize = false;
            this.lblAbsRel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblAbsRel.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblAbsRel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblAbsRel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblAbsRel.Location = new System.Drawing.Point(10, 456);
            this.lblAbsRel.Name = "lblAbsRel";
            this.lblAbsRel.Size = new System.Drawing.Size(145, 25);
            this.lblAbsRel.TabIndex = 76;
            this.lblAbsRel.Text = "Absolute/Relative";
            this.lblAbsRel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ZentevikCodedLightInjectorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 9F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ZentevikCodedLightInjectorControl";
            this.Size = new System.Drawing.Size(343, 217);
            this.tableLayoutPanel1.ResumeLayout(true);
            this.tableLayoutPanel1.PerformLayout();
            this.tlpAbsRel.ResumeLayout(true);
            this.tlpCodedLightData.ResumeLayout(true);
            this.tlpCodedLightData.PerformLayout();
            this.ResumeLayout(true);
        }
    }
}
