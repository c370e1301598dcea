using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// Zentevik Dynadimmer Dual Channel Control
    /// </summary>
    public partial class ZentevikDynadimmerDualChannelControl : UserControl, IDynadimmerDualChannelCommon
    {
        /// <summary>
        /// Initializes the class.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tlpOverrideNote = new System.Windows.Forms.TableLayoutPanel();
            this.lblOverrideNote = new LordeMex.ZentevikLabel();
            this.pictureBoxOverrideNote = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.locationGroupBox = new LordeMex.ZentevikGroupBox();
            this.tplLocationGroupBox = new System.Windows.Forms.TableLayoutPanel();
            this.zentevikLabel1 = new LordeMex.ZentevikLabel();
            this.zentevikNumericUpDown1 = new LordeMex.ZentevikNumericUpDown();
            this.btnCustomCalculation = new LordeMex.ZentevikButton();
            this.chkEnabled = new LordeMex.ZentevikCheckBox();
            this.chkOverride = new LordeMex.ZentevikCheckBox();
            this.chkTimeBased = new LordeMex.ZentevikCheckBox();
            this.zentevikGroupBox1Channel1 = new LordeMex.ZentevikGroupBox();
            this.tplChannel1Schedule1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnNewScheduleChannel1 = new LordeMex.ZentevikButton();
            this.btnDeleteSceneChannel1 = new LordeMex.ZentevikButton();
            this.btnAddSceneChannel1 = new LordeMex.ZentevikButton();
            this.zentevikDataGridView1Channel1 = new ZentevikDataGridView();
            this.zentevikGroupBox2Channel2 = new LordeMex.ZentevikGroupBox();
            this.tplChannel2Schedule2 = new System.Windows.Forms.TableLayoutPanel();
            this.btnNewScheduleChannel2 = new LordeMex.ZentevikButton();
            this.btnDeleteSceneChannel2 = new LordeMex.ZentevikButton();
            this.btnAddSceneChannel2 = new LordeMex.ZentevikButton();
            this.zentevikDataGridView2Channel2 = new ZentevikDataGridView();
            this.tlpOverrideNote.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOverrideNote)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.locationGroupBox.SuspendLayout();
            this.tplLocationGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zentevikNumericUpDown1)).BeginInit();
            this.zentevikGroupBox1Channel1.SuspendLayout();
            this.tplChannel1Schedule1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zentevikDataGridView1Channel1)).BeginInit();
            this.zentevikGroupBox2Channel2.SuspendLayout();
            this.tplChannel2Schedule2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zentevikDataGridView2Channel2)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpOverrideNote
            // 
            this.tlpOverrideNote.ColumnCount = 3;
            this.tlpOverrideNote.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 12.23244F));
            this.tlpOverrideNote.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.910714F));
            this.tlpOverrideNote.Controls.Add(this.pictureBoxOverrideNote, 1, 0);
            this.tlpOverrideNote.Controls.Add(this.lblOverrideNote, 2, 0);
            this.tlpOverrideNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpOverrideNote.Location = new System.Drawing.Point(10, 98);
            this.tlpOverrideNote.Name = "tlpOverrideNote";
            this.tlpOverrideNote.RowCount = 1;
            this.tlpOverrideNote.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpOverrideNote.Size = new System.Drawing.Size(240, 12);
            this.tlpOverrideNote.TabIndex = 125;
            // 
            // lblOverrideNote
            // 
            this.lblOverrideNote.AutoSize = true;
            this.lblOverrideNote.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblOverrideNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblOverrideNote.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.lblOverrideNote.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblOverrideNote.Location = new System.Drawing.Point(98, 2);
            this.lblOverrideNote.Name = "lblOverrideNote";
            this.lblOverrideNote.Size = new System.Drawing.Size(241, 12);
            this.lblOverrideNote.TabIndex = 0;
            this.lblOverrideNote.Text = "Note: Override of the following";
            this.lblOverrideNote.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblOverrideNote.Visible = false;
            // 
            // pictureBoxOverrideNote
            // 
            this.pictureBoxOverrideNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxOverrideNote.Image = global::LordeMex.Properties.Resources.ZentevikCharts_myActiveButton;
            this.pictureBoxOverrideNote.Location = new System.Drawing.Point(10, 10);
            this.pictureBoxOverrideNote.Name = "pictureBoxOverrideNote";
            this.pictureBoxOverrideNote.Size = new System.Drawing.Size(69, 0);
            this.pictureBoxOverrideNote.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxOverrideNote.TabIndex = 2;
            this.pictureBoxOverrideNote.TabStop = false;
            this.pictureBoxOverrideNote.Visible = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.09402F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 82.9059F));
            this.tableLayoutPanel1.Controls.Add(this.chkEnabled, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.chkOverride, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.tlpOverrideNote, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.chkTimeBased, 1, 10);
            this.tableLayoutPanel1.Controls.Add(this.locationGroupBox, 1, 11);
            this.tableLayoutPanel1.Controls.Add(this.zentevikGroupBox1Channel1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.zentevikGroupBox2Channel2, 1, 12);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(2, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 14;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 0F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 0F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 3F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 64F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 2F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(242, 243);
            this.tableLayoutPanel1.TabIndex = 11;
            // 
            // locationGroupBox
            // 
            this.locationGroupBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.locationGroupBox.Controls.Add(this.tplLocationGroupBox);
            this.locationGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.locationGroupBox.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular);
            this.locationGroupBox.Location = new System.Drawing.Point(10, 108);
            this.locationGroupBox.Name = "locationGroupBox";
            this.locationGroupBox.Size = new System.Drawing.Size(240, 244);
            this.locationGroupBox.TabIndex = 23;
            this.locationGroupBox.TabStop = false;
            this.locationGroupBox.Text = "Location";
            this.locationGroupBox.WidgetStatus = LordeMex.BorderStatus.Disabled;
            // 
            // tplLocationGroupBox
            // 
            this.tplLocationGroupBox.BackColor = System.Drawing.Color.Transparent;
            this.tplLocationGroupBox.ColumnCount = 10;
            this.tplLocationGroupBox.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 67F));
            this.tplLocationGroupBox.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tplLocationGroupBox.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 68F));
            this.tplLocationGroupBox.Controls.Add(this.zentevikLabel1, 2, 2);
            this.tplLocationGroupBox.Controls.Add(this.zentevikNumericUpDown1, 0, 2);
            this.tplLocationGroupBox.Controls.Add(this.btnCustomCalculation, 3, 2);
            this.tplLocationGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tplLocationGroupBox.Location = new System.Drawing.Point(10, 5);
            this.tplLocationGroupBox.Name = "tplLocationGroupBox";
            this.tplLocationGroupBox.RowCount = 0;
            this.tplLocationGroupBox.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tplLocationGroupBox.Size = new System.Drawing.Size(245, 130);
            this.tplLocationGroupBox.TabIndex = 2;
            // 
            // zentevikLabel1
            // 
            this.zentevikLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.zentevikLabel1.AutoSize = true;
            this.zentevikLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel1.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.zentevikLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel1.Location = new System.Drawing.Point(11, 13);
            this.zentevikLabel1.Name = "zentevikLabel1";
            this.zentevikLabel1.Size = new System.Drawing.Size(48, 87);
            this.zentevikLabel1.TabIndex = 11;
            this.zentevikLabel1.Text = "V\r\ne\r\nr\r\nt\r\ni\r\nc\r\na\r\nl";
            this.zentevikLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // zentevikNumericUpDown1
            // 
            this.zentevikNumericUpDown1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.zentevikNumericUpDown1.BackColor = System.Drawing.Color.White;
            this.zentevikNumericUpDown1.Location = new System.Drawing.Point(246, 11);
            this.zentevikNumericUpDown1.Name = "zentevikNumericUpDown1";
            this.zentevikNumericUpDown1.Size = new System.Drawing.Size(22, 21);
            this.zentevikNumericUpDown1.TabIndex = 1;
            this.zentevikNumericUpDown1.WidgetStatus = LordeMex.BorderStatus.Disabled;
            this.zentevikNumericUpDown1.Validating += new System.ComponentModel.CancelEventHandler(this.zentevikNumericUpDown1_Validating);
            // 
            // btnCustomCalculation
            // 
            this.btnCustomCalculation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCustomCalculation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(88)))), ((int)(((byte)(33)))));
            this.btnCustomCalculation.BorderColor = System.Drawing.Color.Transparent;
            this.btnCustomCalculation.FocusRectangleEnabled = false;
            this.btnCustomCalculation.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.btnCustomCalculation.ForeColor = System.Drawing.Color.White;
            this.btnCustomCalculation.ImageBorderColor = System.Drawing.Color.Transparent;
            this.btnCustomCalculation.ImageBorderEnabled = true;
            this.btnCustomCalculation.ImageDropShadow = true;
            this.btnCustomCalculation.ImageFocused = null;
            this.btnCustomCalculation.ImageInactive = null;
            this.btnCustomCalculation.ImageMouseOver = null;
            this.btnCustomCalculation.ImageNormal = global::LordeMex.Properties.Resources.MultipleScenes_48x48x32;
            this.btnCustomCalculation.ImagePressed = null;
            this.btnCustomCalculation.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnCustomCalculation.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnCustomCalculation.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnCustomCalculation.Location = new System.Drawing.Point(42, 1);
            this.btnCustomCalculation.Margin = new System.Windows.Forms.Padding(3);
            this.btnCustomCalculation.Name = "btnCustomCalculation";
            this.btnCustomCalculation.OffsetPressedContent = false;
            this.btnCustomCalculation.Pressed = true;
            this.btnCustomCalculation.Size = new System.Drawing.Size(4, 78);
            this.btnCustomCalculation.StretchImage = true;
            this.btnCustomCalculation.TabIndex = 10;
            this.btnCustomCalculation.TextDropShadow = true;
            this.btnCustomCalculation.UseVisualStyleBackColor = false;
            this.btnCustomCalculation.Click += new System.EventHandler(this.btnCustomCalculation_Click);
            // 
            // chkEnabled
            // 
            this.chkEnabled.AutoSize = false;
            this.chkEnabled.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.chkEnabled.Checked = true;
            this.chkEnabled.ChildTag = null;
            this.chkEnabled.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkEnabled.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.chkEnabled.LabelText = "Enabled";
            this.chkEnabled.Location = new System.Drawing.Point(10, 10);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.ParentTag = null;
            this.chkEnabled.Size = new System.Drawing.Size(240, 11);
            this.chkEnabled.TabIndex = 0;
            this.chkEnabled.WidgetStatus = LordeMex.BorderStatus.Disabled;
            this.chkEnabled.CheckChangedEvent += new System.EventHandler(this.chkEnabled_CheckChangedEvent);
            // 
            // chkOverride
            // 
            this.chkOverride.Checked = true;
            this.chkOverride.ChildTag = null;
            this.chkOverride.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkOverride.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.chkOverride.LabelText = "Override";
            this.chkOverride.Location = new System.Drawing.Point(10, 87);
            this.chkOverride.Name = "chkOverride";
            this.chkOverride.ParentTag = null;
            this.chkOverride.Size = new System.Drawing.Size(240, 11);
            this.chkOverride.TabIndex = 94;
            this.chkOverride.WidgetStatus = LordeMex.BorderStatus.Disabled;
            this.chkOverride.CheckChangedEvent += new System.EventHandler(this.chkOverride_CheckChangedEvent);
            // 
            // chkTimeBased
            // 
            this.chkTimeBased.AutoSize = false;
            this.chkTimeBased.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.chkTimeBased.Checked = true;
            this.chkTimeBased.ChildTag = null;
            this.chkTimeBased.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkTimeBased.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.chkTimeBased.LabelText = "Time Based";
            this.chkTimeBased.Location = new System.Drawing.Point(10, 119);
            this.chkTimeBased.Name = "chkTimeBased";
            this.chkTimeBased.ParentTag = null;
            this.chkTimeBased.Size = new System.Drawing.Size(240, 87);
            this.chkTimeBased.TabIndex = 126;
            this.chkTimeBased.WidgetStatus = LordeMex.BorderStatus.Disabled;
            this.chkTimeBased.CheckChangedEvent += new System.EventHandler(this.ZentevikCheckBoxTimeBased_CheckChangedEvent);
            // 
            // zentevikGroupBox1Channel1
            // 
            this.zentevikGroupBox1Channel1.Controls.Add(this.tplChannel1Schedule1);
            this.zentevikGroupBox1Channel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zentevikGroupBox1Channel1.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular);
            this.zentevikGroupBox1Channel1.Location = new System.Drawing.Point(10, 161);
            this.zentevikGroupBox1Channel1.Name = "zentevikGroupBox1Channel1";
            this.zentevikGroupBox1Channel1.Size = new System.Drawing.Size(240, 134);
            this.zentevikGroupBox1Channel1.TabIndex = 3;
            this.zentevikGroupBox1Channel1.TabStop = false;
            this.zentevikGroupBox1Channel1.Text = "Channel 1 Schedule";
            this.zentevikGroupBox1Channel1.WidgetStatus = LordeMex.BorderStatus.Disabled;
            // 
            // tplChannel1Schedule1
            // 
            this.tplChannel1Schedule1.BackColor = System.Drawing.Color.Transparent;
            this.tplChannel1Schedule1.ColumnCount = 11;
            this.tplChannel1Schedule1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tplChannel1Schedule1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tplChannel1Schedule1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tplChannel1Schedule1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tplChannel1Schedule1.Controls.Add(this.btnNewScheduleChannel1, 2, 0);
            this.tplChannel1Schedule1.Controls.Add(this.btnDeleteSceneChannel1, 2, 0);
            this.tplChannel1Schedule1.Controls.Add(this.btnAddSceneChannel1, 2, 0);
            this.tplChannel1Schedule1.Controls.Add(this.zentevikDataGridView1Channel1, 2, 1);
            this.tplChannel1Schedule1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tplChannel1Schedule1.Location = new System.Drawing.Point(10, 5);
            this.tplChannel1Schedule1.Name = "tplChannel1Schedule1";
            this.tplChannel1Schedule1.RowCount = 3;
            this.tplChannel1Schedule1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tplChannel1Schedule1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 69F));
            this.tplChannel1Schedule1.Size = new System.Drawing.Size(247, 248);
            this.tplChannel1Schedule1.TabIndex = 0;
            // 
            // btnNewScheduleChannel1
            // 
            this.btnNewScheduleChannel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(88)))), ((int)(((byte)(33)))));
            this.btnNewScheduleChannel1.BorderColor = System.Drawing.Color.Transparent;
            this.btnNewScheduleChannel1.FocusRectangleEnabled = false;
            this.btnNewScheduleChannel1.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.btnNewScheduleChannel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(108)))), ((int)(((byte)(109)))));
            this.btnNewScheduleChannel1.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.btnNewScheduleChannel1.ImageBorderEnabled = true;
            this.btnNewScheduleChannel1.ImageDropShadow = true;
            this.btnNewScheduleChannel1.ImageFocused = null;
            this.btnNewScheduleChannel1.ImageInactive = null;
            this.btnNewScheduleChannel1.ImageMouseOver = null;
            this.btnNewScheduleChannel1.ImageNormal = global::LordeMex.Properties.Resources.calendar_new1;
            this.btnNewScheduleChannel1.ImagePressed = null;
            this.btnNewScheduleChannel1.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnNewScheduleChannel1.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnNewScheduleChannel1.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnNewScheduleChannel1.Location = new System.Drawing.Point(249, 10);
            this.btnNewScheduleChannel1.Name = "btnNewScheduleChannel1";
            this.btnNewScheduleChannel1.OffsetPressedContent = false;
            this.btnNewScheduleChannel1.Pressed = true;
            this.btnNewScheduleChannel1.Size = new System.Drawing.Size(4, 89);
            this.btnNewScheduleChannel1.StretchImage = true;
            this.btnNewScheduleChannel1.TabIndex = 10;
            this.btnNewScheduleChannel1.TextDropShadow = true;
            this.btnNewScheduleChannel1.UseVisualStyleBackColor = false;
            this.btnNewScheduleChannel1.Click += new System.EventHandler(this.btnNewScheduleChannel1_Click);
            // 
            // btnDeleteSceneChannel1
            // 
            this.btnDeleteSceneChannel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(88)))), ((int)(((byte)(33)))));
            this.btnDeleteSceneChannel1.BorderColor = System.Drawing.Color.Transparent;
            this.btnDeleteSceneChannel1.FocusRectangleEnabled = false;
            this.btnDeleteSceneChannel1.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.btnDeleteSceneChannel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(108)))), ((int)(((byte)(109)))));
            this.btnDeleteSceneChannel1.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.btnDeleteSceneChannel1.ImageBorderEnabled = false;
            this.btnDeleteSceneChannel1.ImageDropShadow = false;
            this.btnDeleteSceneChannel1.ImageFocused = null;
            this.btnDeleteSceneChannel1.ImageInactive = null;
            this.btnDeleteSceneChannel1.ImageMouseOver = null;
            this.btnDeleteSceneChannel1.ImageNormal = null;
            this.btnDeleteSceneChannel1.ImagePressed = null;
            this.btnDeleteSceneChannel1.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnDeleteSceneChannel1.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnDeleteSceneChannel1.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnDeleteSceneChannel1.Location = new System.Drawing.Point(86, 10);
            this.btnDeleteSceneChannel1.Name = "btnDeleteSceneChannel1";
            this.btnDeleteSceneChannel1.OffsetPressedContent = false;
            this.btnDeleteSceneChannel1.Pressed = true;
            this.btnDeleteSceneChannel1.Size = new System.Drawing.Size(4, 89);
            this.btnDeleteSceneChannel1.StretchImage = true;
            this.btnDeleteSceneChannel1.TabIndex = 3;
            this.btnDeleteSceneChannel1.Text = "Delete";
            this.btnDeleteSceneChannel1.TextDropShadow = true;
            this.btnDeleteSceneChannel1.UseVisualStyleBackColor = false;
            this.btnDeleteSceneChannel1.Click += new System.EventHandler(this.btnDeleteSceneChannel1_Click);
            // 
            // btnAddSceneChannel1
            // 
            this.btnAddSceneChannel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(88)))), ((int)(((byte)(33)))));
            this.btnAddSceneChannel1.BorderColor = System.Drawing.Color.Transparent;
            this.btnAddSceneChannel1.FocusRectangleEnabled = false;
            this.btnAddSceneChannel1.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.btnAddSceneChannel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(108)))), ((int)(((byte)(109)))));
            this.btnAddSceneChannel1.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.btnAddSceneChannel1.ImageBorderEnabled = false;
            this.btnAddSceneChannel1.ImageDropShadow = false;
            this.btnAddSceneChannel1.ImageFocused = null;
            this.btnAddSceneChannel1.ImageInactive = null;
            this.btnAddSceneChannel1.ImageMouseOver = null;
            this.btnAddSceneChannel1.ImageNormal = null;
            this.btnAddSceneChannel1.ImagePressed = null;
            this.btnAddSceneChannel1.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnAddSceneChannel1.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnAddSceneChannel1.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnAddSceneChannel1.Location = new System.Drawing.Point(10, 10);
            this.btnAddSceneChannel1.Name = "btnAddSceneChannel1";
            this.btnAddSceneChannel1.OffsetPressedContent = false;
            this.btnAddSceneChannel1.Pressed = true;
            this.btnAddSceneChannel1.Size = new System.Drawing.Size(4, 89);
            this.btnAddSceneChannel1.StretchImage = true;
            this.btnAddSceneChannel1.TabIndex = 0;
            this.btnAddSceneChannel1.Text = "Add";
            this.btnAddSceneChannel1.TextDropShadow = true;
            this.btnAddSceneChannel1.UseVisualStyleBackColor = false;
            this.btnAddSceneChannel1.Click += new System.EventHandler(this.btnAddSceneChannel1_Click);
            // 
            // zentevikDataGridView1Channel1
            // 
            this.zentevikDataGridView1Channel1.AllowUserToAddRows = false;
            this.zentevikDataGridView1Channel1.AllowUserToDeleteRows = false;
            this.zentevikDataGridView1Channel1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.zentevikDataGridView1Channel1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.zentevikDataGridView1Channel1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.zentevikDataGridView1Channel1.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(29)))), ((int)(((byte)(29)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(33)))), ((int)(((byte)(2)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.zentevikDataGridView1Channel1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.zentevikDataGridView1Channel1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.zentevikDataGridView1Channel1.ColumnHeadersVisible = false;
            this.tplChannel1Schedule1.SetColumnSpan(this.zentevikDataGridView1Channel1, 11);
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(31)))), ((int)(((byte)(31)))));
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular);
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(33)))), ((int)(((byte)(2)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.zentevikDataGridView1Channel1.DefaultCellStyle = dataGridViewCellStyle3;
            this.zentevikDataGridView1Channel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zentevikDataGridView1Channel1.EnableHeadersVisualStyles = false;
            this.zentevikDataGridView1Channel1.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(19)))), ((int)(((byte)(19)))));
            this.zentevikDataGridView1Channel1.Location = new System.Drawing.Point(10, 184);
            this.zentevikDataGridView1Channel1.MultiSelect = false;
            this.zentevikDataGridView1Channel1.Name = "zentevikDataGridView1Channel1";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(29)))), ((int)(((byte)(29)))));
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular);
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(33)))), ((int)(((byte)(2)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.zentevikDataGridView1Channel1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.zentevikDataGridView1Channel1.RowHeadersVisible = false;
            this.zentevikDataGridView1Channel1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.zentevikDataGridView1Channel1.RowTemplate.Height = 89;
            this.zentevikDataGridView1Channel1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.zentevikDataGridView1Channel1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.zentevikDataGridView1Channel1.Size = new System.Drawing.Size(148, 28);
            this.zentevikDataGridView1Channel1.TabIndex = 2;
            this.zentevikDataGridView1Channel1.WidgetStatus = LordeMex.BorderStatus.Disabled;
            this.zentevikDataGridView1Channel1.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.ZentevikDataGridView1Channel1_CellValidating);
            this.zentevikDataGridView1Channel1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.ZentevikDataGridView1Channel1_CellValueChanged);
            this.zentevikDataGridView1Channel1.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.ZentevikDataGridView1Channel1_EditingControlShowing);
            this.zentevikDataGridView1Channel1.SelectionChanged += new System.EventHandler(this.ZentevikDataGridView1Channel1_SelectionChanged);
            // 
            // zentevikGroupBox2Channel2
            // 
            this.zentevikGroupBox2Channel2.Controls.Add(this.tplChannel2Schedule2);
            this.zentevikGroupBox2Channel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zentevikGroupBox2Channel2.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular);
            this.zentevikGroupBox2Channel2.Location = new System.Drawing.Point(10, 250);
            this.zentevikGroupBox2Channel2.Name = "zentevikGroupBox2Channel2";
            this.zentevikGroupBox2Channel2.Size = new System.Drawing.Size(240, 251);
            this.zentevikGroupBox2Channel2.TabIndex = 10;
            this.zentevikGroupBox2Channel2.TabStop = false;
            this.zentevikGroupBox2Channel2.Text = "Channel 2 Schedule";
            this.zentevikGroupBox2Channel2.WidgetStatus = LordeMex.BorderStatus.Disabled;
            // 
            // tplChannel2Schedule2
            // 
            this.tplChannel2Schedule2.BackColor = System.Drawing.Color.Transparent;
            this.tplChannel2Schedule2.ColumnCount = 11;
            this.tplChannel2Schedule2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tplChannel2Schedule2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tplChannel2Schedule2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tplChannel2Schedule2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tplChannel2Schedule2.Controls.Add(this.btnNewScheduleChannel2, 2, 0);
            this.tplChannel2Schedule2.Controls.Add(this.btnDeleteSceneChannel2, 1, 0);
            this.tplChannel2Schedule2.Controls.Add(this.btnAddSceneChannel2, 0, 0);
            this.tplChannel2Schedule2.Controls.Add(this.zentevikDataGridView2Channel2, 2, 1);
            this.tplChannel2Schedule2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tplChannel2Schedule2.Location = new System.Drawing.Point(10, 5);
            this.tplChannel2Schedule2.Name = "tplChannel2Schedule2";
            this.tplChannel2Schedule2.RowCount = 3;
            this.tplChannel2Schedule2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tplChannel2Schedule2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 69F));
            this.tplChannel2Schedule2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tplChannel2Schedule2.Size = new System.Drawing.Size(247, 252);
            this.tplChannel2Schedule2.TabIndex = 3;
            // 
            // btnNewScheduleChannel2
            // 
            this.btnNewScheduleChannel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(88)))), ((int)(((byte)(33)))));
            this.btnNewScheduleChannel2.BorderColor = System.Drawing.Color.Transparent;
            this.btnNewScheduleChannel2.FocusRectangleEnabled = false;
            this.btnNewScheduleChannel2.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.btnNewScheduleChannel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(108)))), ((int)(((byte)(109)))));
            this.btnNewScheduleChannel2.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.btnNewScheduleChannel2.ImageBorderEnabled = true;
            this.btnNewScheduleChannel2.ImageDropShadow = true;
            this.btnNewScheduleChannel2.ImageFocused = null;
            this.btnNewScheduleChannel2.ImageInactive = null;
            this.btnNewScheduleChannel2.ImageMouseOver = null;
            this.btnNewScheduleChannel2.ImageNormal = global::LordeMex.Properties.Resources.calendar_new1;
            this.btnNewScheduleChannel2.ImagePressed = null;
            this.btnNewScheduleChannel2.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnNewScheduleChannel2.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnNewScheduleChannel2.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnNewScheduleChannel2.Location = new System.Drawing.Point(249, 10);
            this.btnNewScheduleChannel2.Name = "btnNewScheduleChannel2";
            this.btnNewScheduleChannel2.OffsetPressedContent = false;
            this.btnNewScheduleChannel2.Pressed = true;
            this.btnNewScheduleChannel2.Size = new System.Drawing.Size(4, 89);
            this.btnNewScheduleChannel2.StretchImage = true;
            this.btnNewScheduleChannel2.TabIndex = 10;
            this.btnNewScheduleChannel2.TextDropShadow = true;
            this.btnNewScheduleChannel2.UseVisualStyleBackColor = false;
            this.btnNewScheduleChannel2.Click += new System.EventHandler(this.btnNewScheduleChannel2_Click);
            // 
            // btnDeleteSceneChannel2
            // 
            this.btnDeleteSceneChannel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(88)))), ((int)(((byte)(33)))));
            this.btnDeleteSceneChannel2.BorderColor = System.Drawing.Color.Transparent;
            this.btnDeleteSceneChannel2.FocusRectangleEnabled = false;
            this.btnDeleteSceneChannel2.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.btnDeleteSceneChannel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(108)))), ((int)(((byte)(109)))));
            this.btnDeleteSceneChannel2.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.btnDeleteSceneChannel2.ImageBorderEnabled = false;
            this.btnDeleteSceneChannel2.ImageDropShadow = false;
            this.btnDeleteSceneChannel2.ImageFocused = null;
            this.btnDeleteSceneChannel2.ImageInactive = null;
            this.btnDeleteSceneChannel2.ImageMouseOver = null;
            this.btnDeleteSceneChannel2.ImageNormal = null;
            this.btnDeleteSceneChannel2.ImagePressed = null;
            this.btnDeleteSceneChannel2.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnDeleteSceneChannel2.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnDeleteSceneChannel2.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnDeleteSceneChannel2.Location = new System.Drawing.Point(86, 10);
            this.btnDeleteSceneChannel2.Name = "btnDeleteSceneChannel2";
            this.btnDeleteSceneChannel2.OffsetPressedContent = false;
            this.btnDeleteSceneChannel2.Pressed = true;
            this.btnDeleteSceneChannel2.Size = new System.Drawing.Size(4, 89);
            this.btnDeleteSceneChannel2.StretchImage = true;
            this.btnDeleteSceneChannel2.TabIndex = 3;
            this.btnDeleteSceneChannel2.Text = "Delete";
            this.btnDeleteSceneChannel2.TextDropShadow = true;
            this.btnDeleteSceneChannel2.UseVisualStyleBackColor = false;
            this.btnDeleteSceneChannel2.Click += new System.EventHandler(this.btnDeleteSceneChannel2_Click);
            // 
            // btnAddSceneChannel2
            // 
            this.btnAddSceneChannel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(88)))), ((int)(((byte)(33)))));
            this.btnAddSceneChannel2.BorderColor = System.Drawing.Color.Transparent;
            this.btnAddSceneChannel2.FocusRectangleEnabled = false;
            this.btnAddSceneChannel2.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.btnAddSceneChannel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(108)))), ((int)(((byte)(109)))));
            this.btnAddSceneChannel2.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.btnAddSceneChannel2.ImageBorderEnabled = false;
            this.btnAddSceneChannel2.ImageDropShadow = false;
            this.btnAddSceneChannel2.ImageFocused = null;
            this.btnAddSceneChannel2.ImageInactive = null;
            this.btnAddSceneChannel2.ImageMouseOver = null;
            this.btnAddSceneChannel2.ImageNormal = null;
            this.btnAddSceneChannel2.ImagePressed = null;
            this.btnAddSceneChannel2.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnAddSceneChannel2.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnAddSceneChannel2.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnAddSceneChannel2.Location = new System.Drawing.Point(10, 10);
            this.btnAddSceneChannel2.Name = "btnAddSceneChannel2";
            this.btnAddSceneChannel2.OffsetPressedContent = false;
            this.btnAddSceneChannel2.Pressed = true;
            this.btnAddSceneChannel2.Size = new System.Drawing.Size(4, 89);
            this.btnAddSceneChannel2.StretchImage = true;
            this.btnAddSceneChannel2.TabIndex = 0;
            this.btnAddSceneChannel2.Text = "Add";
            this.btnAddSceneChannel2.TextDropShadow = true;
            this.btnAddSceneChannel2.UseVisualStyleBackColor = false;
            this.btnAddSceneChannel2.Click += new System.EventHandler(this.btnAddSceneChannel2_Click);
            // 
            // zentevikDataGridView2Channel2
            // 
            this.zentevikDataGridView2Channel2.AllowUserToAddRows = false;
            this.zentevikDataGridView2Channel2.AllowUserToDeleteRows = false;
            this.zentevikDataGridView2Channel2.AllowUserToResizeRows = false;
            this.zentevikDataGridView2Channel2.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.zentevikDataGridView2Channel2.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(29)))), ((int)(((byte)(29)))));
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular);
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(33)))), ((int)(((byte)(2)))));
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.zentevikDataGridView2Channel2.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.zentevikDataGridView2Channel2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.zentevikDataGridView2Channel2.ColumnHeadersVisible = false;
            this.tplChannel2Schedule2.SetColumnSpan(this.zentevikDataGridView2Channel2, 11);
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(31)))), ((int)(((byte)(31)))));
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular);
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(33)))), ((int)(((byte)(2)))));
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.zentevikDataGridView2Channel2.DefaultCellStyle = dataGridViewCellStyle6;
            this.zentevikDataGridView2Channel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zentevikDataGridView2Channel2.EnableHeadersVisualStyles = false;
            this.zentevikDataGridView2Channel2.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(19)))), ((int)(((byte)(19)))));
            this.zentevikDataGridView2Channel2.Location = new System.Drawing.Point(10, 184);
            this.zentevikDataGridView2Channel2.MultiSelect = false;
            this.zentevikDataGridView2Channel2.Name = "zentevikDataGridView2Channel2";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(29)))), ((int)(((byte)(29)))));
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular);
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(33)))), ((int)(((byte)(2)))));
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.zentevikDataGridView2Channel2.RowHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.zentevikDataGridView2Channel2.RowHeadersVisible = false;
            this.zentevikDataGridView2Channel2.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.zentevikDataGridView2Channel2.RowTemplate.Height = 89;
            this.zentevikDataGridView2Channel2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.zentevikDataGridView2Channel2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.zentevikDataGridView2Channel2.Size = new System.Drawing.Size(148, 28);
            this.zentevikDataGridView2Channel2.TabIndex = 2;
            this.zentevikDataGridView2Channel2.WidgetStatus = LordeMex.BorderStatus.Disabled;
            this.zentevikDataGridView2Channel2.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.ZentevikDataGridView2Channel2_CellValidating);
            this.zentevikDataGridView2Channel2.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.ZentevikDataGridView2Channel2_CellValueChanged);
            this.zentevikDataGridView2Channel2.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.ZentevikDataGridView2Channel2_EditingControlShowing);
            this.zentevikDataGridView2Channel2.SelectionChanged += new System.EventHandler(this.ZentevikDataGridView2Channel2_SelectionChanged);
            // 
            // ZentevikDynadimmerChannelControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ZentevikDynadimmerChannelControl";
            this.Size = new System.Drawing.Size(242, 243);
            this.Load += new System.EventHandler(this.ZentevikDynadimmerChannelControl_Load);
            this.tlpOverrideNote.ResumeLayout(false);
            this.tlpOverrideNote.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOverrideNote)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.locationGroupBox.ResumeLayout(false);
            this.tplLocationGroupBox.ResumeLayout(false);
            this.tplLocationGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zentevikNumericUpDown1)).EndInit();
            this.zentevikGroupBox1Channel1.ResumeLayout(false);
            this.tplChannel1Schedule1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.zentevikDataGridView1Channel1)).EndInit();
            this.zentevikGroupBox2Channel2.ResumeLayout(false);
            this.tplChannel2Schedule2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.zentevikDataGridView2Channel2)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
