/*
 * Builds the control's nested layout panels, checkboxes, scene grid, buttons and brightness field,
 * and wires their events.
 */
namespace LordeMex.Features
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class ZentevikTwDynadimmerTableControl : UserControl, IDynadimmerCommon
    {
        /// <summary>
        /// Every container stays suspended until all its children are added and styled, and only
        /// then resumes layout.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle;
            DataGridViewCellStyle dataGridViewCellStyle2;
            DataGridViewCellStyle dataGridViewCellStyle3;
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ZentevikTwDynadimmerTableControl));

            tableLayoutPanelOne = new TableLayoutPanel();
            chkTimeBased = new ZentevikCheckBox();
            chkEnabled = new ZentevikCheckBox();
            locationGroupBox = new ZentevikGroupBox();
            tableLayoutPanelFive = new TableLayoutPanel();
            zentevikLabel1 = new ZentevikLabel();
            zentevikNumericUpDown1 = new ZentevikNumericUpDown();
            btnCustomCalculation = new ZentevikButton();
            scheduleGroupBox = new ZentevikGroupBox();
            tableLayoutPanelTwo = new TableLayoutPanel();
            btnAddScene = new ZentevikButton();
            btnDeleteScene = new ZentevikButton();
            btnNewSchedule = new ZentevikButton();
            zentevikDataGridView1 = new ZentevikDataGridView();
            chkOverride = new ZentevikCheckBox();
            tlpOverrideNote = new TableLayoutPanel();
            pictureBoxOverrideNote = new PictureBox();
            lblOverrideNote = new ZentevikLabel();
            tableLayoutPanelOne.SuspendLayout();
            locationGroupBox.SuspendLayout();
            tableLayoutPanelFive.SuspendLayout();
            ((ISupportInitialize)(zentevikNumericUpDown1)).BeginInit();
            scheduleGroupBox.SuspendLayout();
            tableLayoutPanelTwo.SuspendLayout();
            ((ISupportInitialize)(zentevikDataGridView1)).BeginInit();
            tlpOverrideNote.SuspendLayout();
            ((ISupportInitialize)(pictureBoxOverrideNote)).BeginInit();
            SuspendLayout();
            // 
            // tableLayoutPanelOne
            // 
            tableLayoutPanelOne.AutoScroll = false;
            tableLayoutPanelOne.BackColor = Color.Transparent;
            tableLayoutPanelOne.ColumnCount = 1;
            tableLayoutPanelOne.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
            tableLayoutPanelOne.Controls.Add(chkEnabled, 0, 0);
            tableLayoutPanelOne.Controls.Add(chkTimeBased, 0, 2);
            tableLayoutPanelOne.Controls.Add(scheduleGroupBox, 0, 1);
            tableLayoutPanelOne.Controls.Add(locationGroupBox, 0, 3);
            tableLayoutPanelOne.Controls.Add(chkOverride, 0, 4);
            tableLayoutPanelOne.Controls.Add(tlpOverrideNote, 0, 5);
            tableLayoutPanelOne.Dock = DockStyle.Fill;
            tableLayoutPanelOne.Location = new Point(0, 0);
            tableLayoutPanelOne.Name = "tableLayoutPanelOne";
            tableLayoutPanelOne.RowCount = 6;
            tableLayoutPanelOne.RowStyles.Add(new RowStyle(SizeType.Percent, 23F));
            tableLayoutPanelOne.RowStyles.Add(new RowStyle(SizeType.Percent, 23F));
            tableLayoutPanelOne.RowStyles.Add(new RowStyle(SizeType.Percent, 31F));
            tableLayoutPanelOne.RowStyles.Add(new RowStyle(SizeType.Percent, 23F));
            tableLayoutPanelOne.RowStyles.Add(new RowStyle(SizeType.Percent, 96F));
            tableLayoutPanelOne.RowStyles.Add(new RowStyle(SizeType.Percent, 194F));
            tableLayoutPanelOne.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            tableLayoutPanelOne.RowStyles.Add(new RowStyle(SizeType.Percent, 60F));
            tableLayoutPanelOne.Size = new Size(667, 668);
            tableLayoutPanelOne.TabIndex = 73;
            // 
            // chkOverride
            // 
            chkOverride.Checked = false;
            chkOverride.ChildTag = null;
            chkOverride.Dock = DockStyle.Fill;
            chkOverride.Font = new Font("Arial", 8.25F);
            chkOverride.LabelText = "DEC override";
            chkOverride.Location = new Point(10, 125);
            chkOverride.Name = "chkOverride";
            chkOverride.ParentTag = null;
            chkOverride.Size = new Size(669, 83);
            chkOverride.TabIndex = 91;
            chkOverride.WidgetStatus = BorderStatus.Default;
            chkOverride.CheckChangedEvent += new EventHandler(this.chkOverride_CheckChangedEvent);
            // 
            // tlpOverrideNote
            // 
            tlpOverrideNote.ColumnCount = 3;
            tlpOverrideNote.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6F));
            tlpOverrideNote.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
            tlpOverrideNote.Controls.Add(lblOverrideNote, 0, 2);
            tlpOverrideNote.Controls.Add(pictureBoxOverrideNote, 2, 2);
            tlpOverrideNote.Dock = DockStyle.Fill;
            tlpOverrideNote.Location = new Point(10, 269);
            tlpOverrideNote.Name = "tlpOverrideNote";
            tlpOverrideNote.RowCount = 3;
            tlpOverrideNote.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            tlpOverrideNote.Size = new Size(669, 62);
            tlpOverrideNote.TabIndex = 94;
            // 
            // pictureBoxOverrideNote
            // 
            pictureBoxOverrideNote.Dock = DockStyle.Right;
            pictureBoxOverrideNote.Image = (Image)resources.GetObject("pictureBoxOverrideNote.Image");
            pictureBoxOverrideNote.Location = new Point(10, 10);
            pictureBoxOverrideNote.Name = "pictureBoxOverrideNote";
            pictureBoxOverrideNote.Size = new Size(69, 125);
            pictureBoxOverrideNote.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBoxOverrideNote.TabIndex = 2;
            pictureBoxOverrideNote.TabStop = false;
            pictureBoxOverrideNote.Visible = false;
            // 
            // lblOverrideNote
            // 
            lblOverrideNote.AutoSize = true;
            lblOverrideNote.BackColor = Color.FromArgb(33, 33, 33);
            lblOverrideNote.Dock = DockStyle.Fill;
            lblOverrideNote.Font = new Font("Arial", 8.25F);
            lblOverrideNote.ForeColor = Color.FromArgb(28, 28, 28);
            lblOverrideNote.Location = new Point(98, 2);
            lblOverrideNote.Name = "lblOverrideNote";
            lblOverrideNote.Size = new Size(671, 62);
            lblOverrideNote.TabIndex = 0;
            lblOverrideNote.Text = "Please note that when  DEC overwrite switching is overwritten by your current  selection of Control devices, the next definition for the selected area will be valid.\r\n\r\n";
            lblOverrideNote.TextAlign = ContentAlignment.MiddleCenter;
            lblOverrideNote.Visible = true;
            // 
            // scheduleGroupBox
            // 
            scheduleGroupBox.BackColor = Color.FromArgb(33, 33, 33);
            scheduleGroupBox.Controls.Add(tableLayoutPanelTwo);
            scheduleGroupBox.Dock = DockStyle.Fill;
            scheduleGroupBox.Font = new Font("Arial", 8.25F, FontStyle.Bold);
            scheduleGroupBox.Location = new Point(10, 513);
            scheduleGroupBox.Name = "scheduleGroupBox";
            tableLayoutPanelOne.SetRowSpan(scheduleGroupBox, 10);
            scheduleGroupBox.Size = new Size(669, 150);
            scheduleGroupBox.TabIndex = 119;
            scheduleGroupBox.TabStop = false;
            scheduleGroupBox.Text = "Scene";
            scheduleGroupBox.WidgetStatus = BorderStatus.Default;
            // 
            // tableLayoutPanelTwo
            // 
            tableLayoutPanelTwo.AutoScroll = false;
            tableLayoutPanelTwo.VerticalScroll.Enabled = false;
            tableLayoutPanelTwo.VerticalScroll.Visible = false;
            tableLayoutPanelTwo.BackColor = Color.Transparent;
            tableLayoutPanelTwo.ColumnCount = 10;
            tableLayoutPanelTwo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33F));
            tableLayoutPanelTwo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 68F));
            tableLayoutPanelTwo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 199F));
            tableLayoutPanelTwo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 16F));
            tableLayoutPanelTwo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70F));
            tableLayoutPanelTwo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 118F));
            tableLayoutPanelTwo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 63F));
            tableLayoutPanelTwo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 134F));
            tableLayoutPanelTwo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 200F));
            tableLayoutPanelTwo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 107F));
            tableLayoutPanelTwo.Controls.Add(zentevikDataGridView1, 2, 0);
            tableLayoutPanelTwo.Controls.Add(btnDeleteScene, 0, 2);
            tableLayoutPanelTwo.Controls.Add(btnAddScene, 2, 2);
            tableLayoutPanelTwo.Controls.Add(btnNewSchedule, 3, 2);
            tableLayoutPanelTwo.Dock = DockStyle.Fill;
            tableLayoutPanelTwo.Location = new Point(10, 5);
            tableLayoutPanelTwo.Name = "tableLayoutPanelTwo";
            tableLayoutPanelTwo.RowCount = 3;
            tableLayoutPanelTwo.RowStyles.Add(new RowStyle(SizeType.Percent, 15F));
            tableLayoutPanelTwo.RowStyles.Add(new RowStyle(SizeType.Percent, 201F));
            tableLayoutPanelTwo.RowStyles.Add(new RowStyle(SizeType.Percent, 6F));
            tableLayoutPanelTwo.Size = new Size(670, 603);
            tableLayoutPanelTwo.TabIndex = 2;
            // 
            // zentevikDataGridView1
            // 
            zentevikDataGridView1.AllowUserToAddRows = false;
            zentevikDataGridView1.AllowUserToDeleteRows = false;
            zentevikDataGridView1.AllowUserToResizeRows = false;
            zentevikDataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            zentevikDataGridView1.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle = new DataGridViewCellStyle();
            dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle.BackColor = Color.FromArgb(29, 29, 29);
            dataGridViewCellStyle.Font = new Font("Arial", 8.25F);
            dataGridViewCellStyle.ForeColor = Color.FromArgb(33, 33, 33);
            dataGridViewCellStyle.SelectionBackColor = Color.FromArgb(34, 33, 2);
            dataGridViewCellStyle.SelectionForeColor = Color.FromArgb(27, 27, 27);
            dataGridViewCellStyle.WrapMode = DataGridViewTriState.False;
            zentevikDataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
            zentevikDataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            zentevikDataGridView1.ColumnHeadersVisible = false;
            tableLayoutPanelTwo.SetColumnSpan(zentevikDataGridView1, 16);
            dataGridViewCellStyle2 = new DataGridViewCellStyle();
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = Color.FromArgb(31, 31, 31);
            dataGridViewCellStyle2.Font = new Font("Arial", 8.25F);
            dataGridViewCellStyle2.ForeColor = Color.FromArgb(28, 28, 28);
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(34, 33, 2);
            dataGridViewCellStyle2.SelectionForeColor = Color.FromArgb(27, 27, 27);
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            zentevikDataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
            zentevikDataGridView1.GridColor = Color.FromArgb(19, 19, 19);
            zentevikDataGridView1.Location = new Point(10, 154);
            zentevikDataGridView1.MultiSelect = false;
            zentevikDataGridView1.Name = "zentevikDataGridView1";
            dataGridViewCellStyle3 = new DataGridViewCellStyle();
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = Color.FromArgb(29, 29, 29);
            dataGridViewCellStyle3.Font = new Font("Arial", 8.25F);
            dataGridViewCellStyle3.ForeColor = Color.FromArgb(33, 33, 33);
            dataGridViewCellStyle3.SelectionBackColor = Color.FromArgb(34, 33, 2);
            dataGridViewCellStyle3.SelectionForeColor = Color.FromArgb(27, 27, 27);
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
            zentevikDataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            zentevikDataGridView1.RowHeadersVisible = false;
            zentevikDataGridView1.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.EnableResizing;
            zentevikDataGridView1.RowTemplate.Height = 130;
            zentevikDataGridView1.ScrollBars = ScrollBars.None;
            zentevikDataGridView1.SelectionMode = DataGridViewSelectionMode.CellSelect;
            zentevikDataGridView1.Size = new Size(225, 190);
            zentevikDataGridView1.TabIndex = 83;
            zentevikDataGridView1.WidgetStatus = BorderStatus.Default;
            zentevikDataGridView1.CellValidating += new DataGridViewCellValidatingEventHandler(zentevikDataGridView1_CellValidating);
            zentevikDataGridView1.CellValueChanged += new DataGridViewCellEventHandler(FormatEditedCell);
            zentevikDataGridView1.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(zentevikDataGridView1_EditingControlShowing);
            zentevikDataGridView1.SelectionChanged += new EventHandler(zentevikDataGridView1_SelectionChanged);

            // 
            // btnDeleteScene
            // 
            btnDeleteScene.BackColor = Color.FromArgb(55, 88, 33);
            btnDeleteScene.BorderColor = Color.Transparent;
            btnDeleteScene.FocusRectangleEnabled = false;
            btnDeleteScene.Font = new Font("Arial", 8.25F);
            btnDeleteScene.ForeColor = Color.FromArgb(4, 108, 109);
            btnDeleteScene.ImageBorderColor = Color.DarkBlue;
            btnDeleteScene.ImageBorderEnabled = false;
            btnDeleteScene.ImageDropShadow = false;
            btnDeleteScene.ImageFocused = null;
            btnDeleteScene.ImageInactive = null;
            btnDeleteScene.ImageMouseOver = null;
            btnDeleteScene.ImageNormal = null;
            btnDeleteScene.ImagePressed = null;
            btnDeleteScene.InnerBorderColor = Color.LightGray;
            btnDeleteScene.InnerBorderColor_Focus = Color.LightBlue;
            btnDeleteScene.InnerBorderColor_MouseOver = Color.Gold;
            btnDeleteScene.Location = new Point(86, 10);
            btnDeleteScene.Name = "btnDeleteScene";
            btnDeleteScene.OffsetPressedContent = false;
            btnDeleteScene.Pressed = true;
            btnDeleteScene.Size = new Size(24, 89);
            btnDeleteScene.StretchImage = true;
            btnDeleteScene.TabIndex = 0;
            btnDeleteScene.Text = "-";
            btnDeleteScene.TextDropShadow = true;
            btnDeleteScene.UseVisualStyleBackColor = false;
            btnDeleteScene.Click += new EventHandler(btnDeleteScene_Click);
            // 
            // btnAddScene
            // 
            btnAddScene.BackColor = Color.FromArgb(55, 88, 33);
            btnAddScene.BorderColor = Color.Transparent;
            btnAddScene.FocusRectangleEnabled = false;
            btnAddScene.Font = new Font("Arial", 8.25F);
            btnAddScene.ForeColor = Color.FromArgb(4, 108, 109);
            btnAddScene.ImageBorderColor = Color.DarkBlue;
            btnAddScene.ImageBorderEnabled = false;
            btnAddScene.ImageDropShadow = false;
            btnAddScene.ImageFocused = null;
            btnAddScene.ImageInactive = null;
            btnAddScene.ImageMouseOver = null;
            btnAddScene.ImageNormal = null;
            btnAddScene.ImagePressed = null;
            btnAddScene.InnerBorderColor = Color.LightGray;
            btnAddScene.InnerBorderColor_Focus = Color.LightBlue;
            btnAddScene.InnerBorderColor_MouseOver = Color.Gold;
            btnAddScene.Location = new Point(10, 10);
            btnAddScene.Name = "btnAddScene";
            btnAddScene.OffsetPressedContent = false;
            btnAddScene.Pressed = true;
            btnAddScene.Size = new Size(4, 89);
            btnAddScene.StretchImage = true;
            btnAddScene.TabIndex = 2;
            btnAddScene.Text = "+";
            btnAddScene.TextDropShadow = true;
            btnAddScene.UseVisualStyleBackColor = false;
            btnAddScene.Click += new EventHandler(btnAddScene_Click);
            // 
            // btnNewSchedule
            // 
            btnNewSchedule.BackColor = Color.FromArgb(55, 88, 33);
            btnNewSchedule.BorderColor = Color.Transparent;
            btnNewSchedule.FocusRectangleEnabled = false;
            btnNewSchedule.Font = new Font("Arial", 8.25F);
            btnNewSchedule.ForeColor = Color.FromArgb(4, 108, 109);
            btnNewSchedule.ImageBorderColor = Color.DarkBlue;
            btnNewSchedule.ImageBorderEnabled = true;
            btnNewSchedule.ImageDropShadow = true;
            btnNewSchedule.ImageFocused = null;
            btnNewSchedule.ImageInactive = null;
            btnNewSchedule.ImageMouseOver = null;
            btnNewSchedule.ImageNormal = (Image)resources.GetObject("zentevikButton3.ImageNormal");
            btnNewSchedule.ImagePressed = null;
            btnNewSchedule.InnerBorderColor = Color.LightGray;
            btnNewSchedule.InnerBorderColor_Focus = Color.LightBlue;
            btnNewSchedule.InnerBorderColor_MouseOver = Color.Gold;
            btnNewSchedule.Location = new Point(237, 10);
            btnNewSchedule.Name = "btnNewSchedule";
            btnNewSchedule.OffsetPressedContent = false;
            btnNewSchedule.Pressed = true;
            btnNewSchedule.Size = new Size(4, 89);
            btnNewSchedule.StretchImage = true;
            btnNewSchedule.TabIndex = 3;
            btnNewSchedule.TextDropShadow = true;
            btnNewSchedule.UseVisualStyleBackColor = false;
            btnNewSchedule.Click += new EventHandler(btnNewSchedule_Click);
            
            // 
            // zentevikNumericUpDown1
            // 
            zentevikNumericUpDown1.Anchor = AnchorStyles.None;
            zentevikNumericUpDown1.BackColor = Color.White;
            zentevikNumericUpDown1.Location = new Point(246, 1);
            zentevikNumericUpDown1.Name = "zentevikNumericUpDown1";
            zentevikNumericUpDown1.Size = new Size(22, 21);
            zentevikNumericUpDown1.TabIndex = 1;
            zentevikNumericUpDown1.WidgetStatus = BorderStatus.Default;
            zentevikNumericUpDown1.ValueChanged += new EventHandler(this.zentevikNumericUpDown1_ValueChanged);
            zentevikNumericUpDown1.Validating += new CancelEventHandler(this.zentevikNumericUpDown1_Validating);
            
            // 
            // btnCustomCalculation
            // 
            btnCustomCalculation.Anchor = AnchorStyles.None;
            btnCustomCalculation.BackColor = Color.FromArgb(55, 88, 33);
            btnCustomCalculation.BorderColor = Color.Transparent;
            btnCustomCalculation.FocusRectangleEnabled = false;
            btnCustomCalculation.Font = new Font("Arial", 8.25F);
            btnCustomCalculation.ForeColor = Color.White;
            btnCustomCalculation.ImageBorderColor = Color.Transparent;
            btnCustomCalculation.ImageBorderEnabled = true;
            btnCustomCalculation.ImageDropShadow = true;
            btnCustomCalculation.ImageFocused = null;
            btnCustomCalculation.ImageInactive = null;
            btnCustomCalculation.ImageMouseOver = null;
            btnCustomCalculation.ImageNormal = (Image)resources.GetObject("zentevikButton2.ImageNormal");
            btnCustomCalculation.ImagePressed = null;
            btnCustomCalculation.InnerBorderColor = Color.LightGray;
            btnCustomCalculation.InnerBorderColor_Focus = Color.LightBlue;
            btnCustomCalculation.InnerBorderColor_MouseOver = Color.Gold;
            btnCustomCalculation.Location = new Point(42, 10);
            btnCustomCalculation.Margin = new Padding(3);
            btnCustomCalculation.Name = "btnCustomCalculation";
            btnCustomCalculation.OffsetPressedContent = false;
            btnCustomCalculation.Pressed = true;
            btnCustomCalculation.Size = new Size(4, 89);
            btnCustomCalculation.StretchImage = true;
            btnCustomCalculation.TabIndex = 10;
            btnCustomCalculation.TextDropShadow = true;
            btnCustomCalculation.UseVisualStyleBackColor = false;
            btnCustomCalculation.Click += new EventHandler(InitMidnightLineGroup);
            // 
            // locationGroupBox
            // 
            locationGroupBox.BackColor = Color.FromArgb(33, 33, 33);
            locationGroupBox.Controls.Add(tableLayoutPanelFive);
            locationGroupBox.Dock = DockStyle.Fill;
            locationGroupBox.Font = new Font("Arial", 8.25F, FontStyle.Bold);
            locationGroupBox.Location = new Point(10, 433);
            locationGroupBox.Name = "locationGroupBox";
            locationGroupBox.Size = new Size(669, 20);
            locationGroupBox.TabIndex = 184;
            locationGroupBox.TabStop = false;
            locationGroupBox.Text = "Location";
            locationGroupBox.WidgetStatus = BorderStatus.Default;
            // 
            // tableLayoutPanelFive
            // 
            tableLayoutPanelFive.BackColor = Color.Transparent;
            tableLayoutPanelFive.ColumnCount = 10;
            tableLayoutPanelFive.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 67F));
            tableLayoutPanelFive.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
            tableLayoutPanelFive.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 68F));
            this.tableLayoutPanelFive.Controls.Add(this.zentevikLabel1, 2, 2);
            tableLayoutPanelFive.Controls.Add(zentevikNumericUpDown1, 0, 2);
            tableLayoutPanelFive.Controls.Add(btnCustomCalculation, 3, 2);
            tableLayoutPanelFive.Dock = DockStyle.Fill;
            tableLayoutPanelFive.Location = new Point(10, 5);
            tableLayoutPanelFive.Name = "tableLayoutPanelFive";
            tableLayoutPanelFive.RowCount = 3;
            tableLayoutPanelFive.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
            tableLayoutPanelFive.Size = new Size(245, 185);
            tableLayoutPanelFive.TabIndex = 2;
            // 
            // zentevikLabel1
            // 
            zentevikLabel1.Anchor = AnchorStyles.None;
            zentevikLabel1.AutoSize = false;
            zentevikLabel1.BackColor = Color.FromArgb(33, 33, 33);
            zentevikLabel1.Font = new Font("Arial", 8.25F);
            zentevikLabel1.ForeColor = Color.FromArgb(28, 28, 28);
            zentevikLabel1.Location = new Point(11, 15);
            zentevikLabel1.Name = "zentevikLabel1";
            zentevikLabel1.Size = new Size(48, 87);
            zentevikLabel1.TabIndex = 11;
            zentevikLabel1.Text = "Brightness";
            zentevikLabel1.TextAlign = ContentAlignment.MiddleLeft;
            
            // 
            // chkTimeBased
            // 
            chkTimeBased.AutoSize = false;
            chkTimeBased.BackColor = Color.FromArgb(33, 33, 33);
            chkTimeBased.Checked = true;
            chkTimeBased.ChildTag = null;
            chkTimeBased.Dock = DockStyle.Fill;
            chkTimeBased.Font = new Font("Arial", 8.25F);
            chkTimeBased.LabelText = "Time based selection";
            chkTimeBased.Location = new Point(10, 84);
            chkTimeBased.Name = "chkTimeBased";
            chkTimeBased.ParentTag = null;
            chkTimeBased.Size = new Size(669, 83);
            chkTimeBased.TabIndex = 0;
            chkTimeBased.WidgetStatus = BorderStatus.Default;
            chkTimeBased.CheckChangedEvent += new EventHandler(this.chkTimeBased_CheckChangedEvent);

            //
            // chkEnabled
            // 
            chkEnabled.AutoSize = false;
            chkEnabled.BackColor = Color.FromArgb(33, 33, 33);
            chkEnabled.Checked = true;
            chkEnabled.ChildTag = null;
            chkEnabled.Dock = DockStyle.Fill;
            chkEnabled.Font = new Font("Arial", 8.25F);
            chkEnabled.LabelText = "Enabled";
            chkEnabled.Location = new Point(10, 10);
            chkEnabled.Name = "chkEnabled";
            chkEnabled.ParentTag = null;
            chkEnabled.Size = new Size(669, 83);
            chkEnabled.TabIndex = 2;
            chkEnabled.WidgetStatus = BorderStatus.Default;
            chkEnabled.CheckChangedEvent += new EventHandler(this.chkEnabled_CheckChangedEvent);
            // 
            // ZentevikTwDynadimmerTableControl
            // 
            AutoScaleDimensions = new SizeF(8F, 9F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = false;
            BackColor = Color.Transparent;
            Controls.Add(tableLayoutPanelOne);
            Name = "ZentevikTwDynadimmerTableControl";
            Size = new Size(667, 668);
            this.Load += new EventHandler(this.ZentevikTwDynadimmerTableControl_Load);
            tableLayoutPanelOne.ResumeLayout(false);
            tableLayoutPanelOne.PerformLayout();
            locationGroupBox.ResumeLayout(false);
            tableLayoutPanelFive.ResumeLayout(false);
            tableLayoutPanelFive.PerformLayout();
            ((ISupportInitialize)zentevikNumericUpDown1).EndInit();
            scheduleGroupBox.ResumeLayout(false);
            tableLayoutPanelTwo.ResumeLayout(false);
            ((ISupportInitialize)zentevikDataGridView1).EndInit();
            tlpOverrideNote.ResumeLayout(false);
            tlpOverrideNote.PerformLayout();
            ((ISupportInitialize)pictureBoxOverrideNote).EndInit();
            ResumeLayout(false);

        }
    }
}
