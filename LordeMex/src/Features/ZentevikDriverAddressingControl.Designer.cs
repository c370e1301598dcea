using System;
using System.Drawing;
using System.Windows.Forms;

namespace LordeMex.Features
{
    partial class ZentevikDriverAddressingControl
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.cboPersonality = new ZentevikComboBox();
            this.zentevikLabel1 = new ZentevikLabel();
            this.zentevikGroupBox1 = new ZentevikGroupBox();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.zentevikLabel2 = new ZentevikLabel();
            this.zentevikLabel3 = new ZentevikLabel();
            this.cbGroupAddress = new ZentevikComboBox();
            this.cbGroupSize = new ZentevikComboBox();
            this.chkEnabledGrouping = new ZentevikCheckBox();
            this.tbDMXAddressValue = new ZentevikTextBox();
            this.lbPersonality = new ZentevikLabel();
            this.tableLayoutPanel1.SuspendLayout();
            this.zentevikGroupBox1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 169F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.cboPersonality, 1, 10);
            this.tableLayoutPanel1.Controls.Add(this.zentevikLabel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.zentevikGroupBox1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tbDMXAddressValue, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbPersonality, 0, 10);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(2, 2);
            this.tableLayoutPanel1.Margin = new Padding(14, 13, 14, 13);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 170F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 170F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 5F));
            this.tableLayoutPanel1.Size = new Size(577, 202);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // cboPersonality
            // 
            this.cboPersonality.BackColor = Color.White;
            this.cboPersonality.Dock = DockStyle.Fill;
            this.cboPersonality.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboPersonality.Font = new Font("Verdana", 15.75F);
            this.cboPersonality.ForeColor = Color.FromArgb(27, 27, 27);
            this.cboPersonality.FormattingEnabled = true;
            this.cboPersonality.Location = new Point(284, 148);
            this.cboPersonality.Margin = new Padding(14, 13, 165, 13);
            this.cboPersonality.Name = "cboPersonality";
            this.cboPersonality.Size = new Size(578, 126);
            this.cboPersonality.TabIndex = 11;
            this.cboPersonality.WidgetStatus = BorderStatus.Enabled;
            this.cboPersonality.SelectedValueChanged += new EventHandler(CboPersonality_SelectedValueChanged);
            // 
            // zentevikLabel1
            // 
            this.zentevikLabel1.AutoSize = true;
            this.zentevikLabel1.BackColor = Color.FromArgb(33, 33, 33);
            this.zentevikLabel1.Dock = DockStyle.Fill;
            this.zentevikLabel1.Font = new Font("Verdana", 15.75F);
            this.zentevikLabel1.ForeColor = Color.FromArgb(28, 28, 28);
            this.zentevikLabel1.Location = new Point(14, 89);
            this.zentevikLabel1.Margin = new Padding(14, 2, 14, 2);
            this.zentevikLabel1.Name = "zentevikLabel1";
            this.zentevikLabel1.Size = new Size(579, 318);
            this.zentevikLabel1.TabIndex = 0;
            this.zentevikLabel1.Text = "Address";
            this.zentevikLabel1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // zentevikGroupBox1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.zentevikGroupBox1, 2);
            this.zentevikGroupBox1.Controls.Add(this.tableLayoutPanel2);
            this.zentevikGroupBox1.Dock = DockStyle.Top;
            this.zentevikGroupBox1.FlatStyle = FlatStyle.Flat;
            this.zentevikGroupBox1.Font = new Font("Verdana", 15.75F, FontStyle.Bold);
            this.zentevikGroupBox1.Location = new Point(14, 325);
            this.zentevikGroupBox1.Margin = new Padding(14, 13, 14, 13);
            this.zentevikGroupBox1.Name = "zentevikGroupBox1";
            this.zentevikGroupBox1.Padding = new Padding(14, 13, 14, 13);
            this.zentevikGroupBox1.Size = new Size(580, 295);
            this.zentevikGroupBox1.TabIndex = 1;
            this.zentevikGroupBox1.TabStop = false;
            this.zentevikGroupBox1.WidgetStatus = BorderStatus.Enabled;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 171F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 5F));
            this.tableLayoutPanel2.Controls.Add(this.zentevikLabel2, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.zentevikLabel3, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.cbGroupAddress, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.cbGroupSize, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.chkEnabledGrouping, 0, 0);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(14, 23);
            this.tableLayoutPanel2.Margin = new Padding(14, 13, 14, 13);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 170F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 170F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 170F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 5F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 6F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 6F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 6F));
            this.tableLayoutPanel2.Size = new Size(556, 179);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // zentevikLabel2
            // 
            this.zentevikLabel2.AutoSize = true;
            this.zentevikLabel2.BackColor = Color.FromArgb(33, 33, 33);
            this.zentevikLabel2.Dock = DockStyle.Fill;
            this.zentevikLabel2.Font = new Font("Verdana", 15.75F);
            this.zentevikLabel2.ForeColor = Color.FromArgb(28, 28, 28);
            this.zentevikLabel2.Location = new Point(14, 318);
            this.zentevikLabel2.Margin = new Padding(14, 2, 14, 2);
            this.zentevikLabel2.Name = "zentevikLabel2";
            this.zentevikLabel2.Size = new Size(509, 318);
            this.zentevikLabel2.TabIndex = 0;
            this.zentevikLabel2.Text = "Group Size:";
            this.zentevikLabel2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // zentevikLabel3
            // 
            this.zentevikLabel3.AutoSize = true;
            this.zentevikLabel3.BackColor = Color.FromArgb(33, 33, 33);
            this.zentevikLabel3.Dock = DockStyle.Fill;
            this.zentevikLabel3.Font = new Font("Verdana", 15.75F);
            this.zentevikLabel3.ForeColor = Color.FromArgb(28, 28, 28);
            this.zentevikLabel3.Location = new Point(14, 145);
            this.zentevikLabel3.Margin = new Padding(14, 2, 14, 2);
            this.zentevikLabel3.Name = "zentevikLabel3";
            this.zentevikLabel3.Size = new Size(509, 318);
            this.zentevikLabel3.TabIndex = 1;
            this.zentevikLabel3.Text = "Group Address:";
            this.zentevikLabel3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbGroupAddress
            // 
            this.cbGroupAddress.BackColor = Color.White;
            this.cbGroupAddress.Dock = DockStyle.Fill;
            this.cbGroupAddress.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbGroupAddress.Font = new Font("Verdana", 15.75F);
            this.cbGroupAddress.ForeColor = Color.FromArgb(27, 27, 27);
            this.cbGroupAddress.FormattingEnabled = true;
            this.cbGroupAddress.Location = new Point(341, 42);
            this.cbGroupAddress.Margin = new Padding(14, 13, 14, 13);
            this.cbGroupAddress.Name = "cbGroupAddress";
            this.cbGroupAddress.Size = new Size(581, 126);
            this.cbGroupAddress.TabIndex = 10;
            this.cbGroupAddress.WidgetStatus = BorderStatus.Enabled;
            this.cbGroupAddress.SelectedValueChanged += new EventHandler(CbGroupAddress_SelectedValueChanged);
            // 
            // cbGroupSize
            // 
            this.cbGroupSize.BackColor = Color.White;
            this.cbGroupSize.Dock = DockStyle.Fill;
            this.cbGroupSize.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbGroupSize.Font = new Font("Verdana", 15.75F);
            this.cbGroupSize.ForeColor = Color.FromArgb(27, 27, 27);
            this.cbGroupSize.FormattingEnabled = true;
            this.cbGroupSize.Location = new Point(341, 249);
            this.cbGroupSize.Margin = new Padding(14, 13, 14, 13);
            this.cbGroupSize.Name = "cbGroupSize";
            this.cbGroupSize.Size = new Size(581, 126);
            this.cbGroupSize.TabIndex = 2;
            this.cbGroupSize.WidgetStatus = BorderStatus.Enabled;
            this.cbGroupSize.SelectedValueChanged += new EventHandler(CbGroupSize_SelectedValueChanged);
            // 
            // chkEnabledGrouping
            // 
            this.chkEnabledGrouping.Checked = true;
            this.chkEnabledGrouping.ChildTag = null;
            this.chkEnabledGrouping.Dock = DockStyle.Fill;
            this.chkEnabledGrouping.Font = new Font("Verdana", 15.75F);
            this.chkEnabledGrouping.LabelText = "Grouping Enabled";
            this.chkEnabledGrouping.Location = new Point(14, 13);
            this.chkEnabledGrouping.Margin = new Padding(14, 13, 14, 13);
            this.chkEnabledGrouping.Name = "chkEnabledGrouping";
            this.chkEnabledGrouping.ParentTag = null;
            this.chkEnabledGrouping.Size = new Size(509, 180);
            this.chkEnabledGrouping.TabIndex = 11;
            this.chkEnabledGrouping.WidgetStatus = BorderStatus.Enabled;
            this.chkEnabledGrouping.CheckChangedEvent += new EventHandler(ChkEnabledGrouping_CheckedChanged);
            // 
            // tbDMXAddressValue
            // 
            this.tbDMXAddressValue.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.tbDMXAddressValue.BackColor = Color.FromArgb(33, 33, 33);
            this.tbDMXAddressValue.BorderStyle = BorderStyle.FixedSingle;
            this.tbDMXAddressValue.Font = new Font("Verdana", 15.75F);
            this.tbDMXAddressValue.ForeColor = Color.FromArgb(0, 0, 0);
            this.tbDMXAddressValue.Location = new Point(284, 94);
            this.tbDMXAddressValue.Margin = new Padding(14, 13, 14, 13);
            this.tbDMXAddressValue.Name = "tbDMXAddressValue";
            this.tbDMXAddressValue.Size = new Size(219, 104);
            this.tbDMXAddressValue.TabIndex = 2;
            this.tbDMXAddressValue.Tag = "";
            this.tbDMXAddressValue.Text = "512";
            this.tbDMXAddressValue.WidgetStatus = BorderStatus.Enabled;
            this.tbDMXAddressValue.Leave += new EventHandler(TbDMXAddressValue_Leave);
            this.tbDMXAddressValue.Validating += new System.ComponentModel.CancelEventHandler(TbDMXAddressValue_Validating);
            // 
            // lbPersonality
            // 
            this.lbPersonality.AutoSize = true;
            this.lbPersonality.BackColor = Color.FromArgb(33, 33, 33);
            this.lbPersonality.Dock = DockStyle.Fill;
            this.lbPersonality.Font = new Font("Verdana", 15.75F);
            this.lbPersonality.ForeColor = Color.FromArgb(28, 28, 28);
            this.lbPersonality.Location = new Point(14, 582);
            this.lbPersonality.Margin = new Padding(14, 2, 14, 2);
            this.lbPersonality.Name = "lbPersonality";
            this.lbPersonality.Size = new Size(579, 318);
            this.lbPersonality.TabIndex = 10;
            this.lbPersonality.Text = "Personality";
            this.lbPersonality.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ZentevikDriverAddressingControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new Padding(14, 13, 14, 13);
            this.Name = "ZentevikDriverAddressingControl";
            this.Size = new Size(577, 202);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.zentevikGroupBox1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private TableLayoutPanel tableLayoutPanel1;
        private ZentevikLabel zentevikLabel1;
        private ZentevikGroupBox zentevikGroupBox1;
        private TableLayoutPanel tableLayoutPanel2;
        private ZentevikLabel zentevikLabel2;
        private ZentevikLabel zentevikLabel3;
        private ZentevikComboBox cbGroupAddress;
        private ZentevikComboBox cbGroupSize;
        private ZentevikCheckBox chkEnabledGrouping;
        private ZentevikTextBox tbDMXAddressValue;
        private readonly ZentevikStatusDecorator _valueDecorator;
        private ZentevikLabel lbPersonality;
        private ZentevikComboBox cboPersonality;
        private bool _fireEvents;
        private bool _configuringAllowed;
    }
}
