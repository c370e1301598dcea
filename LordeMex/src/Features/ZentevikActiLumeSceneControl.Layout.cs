/*
 * Lays out daylight checkboxes and percent dim-level boxes for five groups in one table grid.
 */
namespace LordeMex.Features
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
#pragma warning disable SA1101
    public partial class ZentevikActiLumeSceneControl : ZentevikActiLumeParentControl
    {
        /// <summary>
        /// Layout stays suspended until every control is added and configured, then resumes once.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.chkGroup1OverrideDaylight = new ZentevikCheckBox();
            this.chkGroup4OverrideDaylight = new ZentevikCheckBox();
            this.chkGroup3OverrideDaylight = new ZentevikCheckBox();
            this.chkGroup2OverrideDaylight = new ZentevikCheckBox();
            this.lblOverrideDaylight = new ZentevikLabel();
            this.lblGroup1 = new ZentevikLabel();
            this.lblGroup2 = new ZentevikLabel();
            this.lblGroup3 = new ZentevikLabel();
            this.lblGroup4 = new ZentevikLabel();
            this.lblEnableDaylight = new ZentevikLabel();
            this.chkGroup1EnableDaylight = new ZentevikCheckBox();
            this.chkGroup2EnableDaylight = new ZentevikCheckBox();
            this.chkGroup3EnableDaylight = new ZentevikCheckBox();
            this.chkGroup4EnableDaylight = new ZentevikCheckBox();
            this.lblDimLevel = new ZentevikLabel();
            this.zentevikLabel1 = new ZentevikLabel();
            this.zentevikLabel3 = new ZentevikLabel();
            this.zentevikLabel5 = new ZentevikLabel();
            this.zentevikLabel8 = new ZentevikLabel();
            this.lblGroup5 = new ZentevikLabel();
            this.chkGroup5EnableDaylight = new ZentevikCheckBox();
            this.zentevikLabel4 = new ZentevikLabel();
            this.chkGroup5OverrideDaylight = new ZentevikCheckBox();
            this.txtGroup1DimLevel = new ZentevikTextBox();
            this.txtGroup2DimLevel = new ZentevikTextBox();
            this.txtGroup3DimLevel = new ZentevikTextBox();
            this.txtGroup4DimLevel = new ZentevikTextBox();
            this.txtGroup5DimLevel = new ZentevikTextBox();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 18;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.7F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2.6F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 1.5F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2.6F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 1.5F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2.6F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 1.5F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2.6F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 1.5F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2.6F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 1.5F));
            // Columns 11 to 16: the piece lists 12 of its 18 column styles; these six keep its
            // 2.6/1.5 pattern (no file gives them), and the constructor sets 15 and 16.
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2.6F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 1.5F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2.6F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 1.5F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2.6F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 1.5F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0.5F));
            this.tableLayoutPanel.Controls.Add(this.chkGroup1OverrideDaylight, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.chkGroup4OverrideDaylight, 13, 1);
            this.tableLayoutPanel.Controls.Add(this.chkGroup3OverrideDaylight, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.chkGroup2OverrideDaylight, 10, 1);
            this.tableLayoutPanel.Controls.Add(this.lblOverrideDaylight, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.lblGroup1, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.lblGroup2, 10, 3);
            this.tableLayoutPanel.Controls.Add(this.lblGroup3, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.lblGroup4, 13, 3);
            this.tableLayoutPanel.Controls.Add(this.lblEnableDaylight, 2, 10);
            this.tableLayoutPanel.Controls.Add(this.chkGroup1EnableDaylight, 0, 10);
            this.tableLayoutPanel.Controls.Add(this.chkGroup2EnableDaylight, 10, 10);
            this.tableLayoutPanel.Controls.Add(this.chkGroup3EnableDaylight, 1, 10);
            this.tableLayoutPanel.Controls.Add(this.chkGroup4EnableDaylight, 13, 10);
            this.tableLayoutPanel.Controls.Add(this.lblDimLevel, 2, 11);
            this.tableLayoutPanel.Controls.Add(this.zentevikLabel1, 3, 11);
            this.tableLayoutPanel.Controls.Add(this.zentevikLabel3, 11, 11);
            this.tableLayoutPanel.Controls.Add(this.zentevikLabel5, 12, 11);
            this.tableLayoutPanel.Controls.Add(this.zentevikLabel8, 14, 11);
            this.tableLayoutPanel.Controls.Add(this.lblGroup5, 15, 3);
            this.tableLayoutPanel.Controls.Add(this.chkGroup5EnableDaylight, 15, 10);
            this.tableLayoutPanel.Controls.Add(this.zentevikLabel4, 16, 11);
            this.tableLayoutPanel.Controls.Add(this.chkGroup5OverrideDaylight, 15, 1);
            this.tableLayoutPanel.Controls.Add(this.txtGroup1DimLevel, 0, 11);
            this.tableLayoutPanel.Controls.Add(this.txtGroup2DimLevel, 10, 11);
            this.tableLayoutPanel.Controls.Add(this.txtGroup3DimLevel, 1, 11);
            this.tableLayoutPanel.Controls.Add(this.txtGroup4DimLevel, 13, 11);
            this.tableLayoutPanel.Controls.Add(this.txtGroup5DimLevel, 15, 11);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(2, 2);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 13;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 1.7F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 1.1F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 0.6F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.5F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.5F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.5F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0.5F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(626, 627);
            this.tableLayoutPanel.TabIndex = 73;
            // 
            // chkGroup1OverrideDaylight
            // 
            this.chkGroup1OverrideDaylight.Checked = false;
            this.chkGroup1OverrideDaylight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup1OverrideDaylight.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.chkGroup1OverrideDaylight.LabelText = null;
            this.chkGroup1OverrideDaylight.Location = new System.Drawing.Point(38, 232);
            this.chkGroup1OverrideDaylight.Name = "chkGroup1OverrideDaylight";
            this.chkGroup1OverrideDaylight.Size = new System.Drawing.Size(249, 230);
            this.chkGroup1OverrideDaylight.TabIndex = 10;
            this.chkGroup1OverrideDaylight.WidgetStatus = BorderStatus.Normal;
            this.chkGroup1OverrideDaylight.CheckChangedEvent += new System.EventHandler(this.CHKOverrideDaylightCheckChangedEvent);
            // 
            // chkGroup4OverrideDaylight
            // 
            this.chkGroup4OverrideDaylight.Checked = false;
            this.chkGroup4OverrideDaylight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup4OverrideDaylight.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.chkGroup4OverrideDaylight.LabelText = null;
            this.chkGroup4OverrideDaylight.Location = new System.Drawing.Point(628, 232);
            this.chkGroup4OverrideDaylight.Name = "chkGroup4OverrideDaylight";
            this.chkGroup4OverrideDaylight.Size = new System.Drawing.Size(249, 230);
            this.chkGroup4OverrideDaylight.TabIndex = 18;
            this.chkGroup4OverrideDaylight.WidgetStatus = BorderStatus.Normal;
            this.chkGroup4OverrideDaylight.CheckChangedEvent += new System.EventHandler(this.CHKOverrideDaylightCheckChangedEvent);
            // 
            // chkGroup3OverrideDaylight
            // 
            this.chkGroup3OverrideDaylight.Checked = false;
            this.chkGroup3OverrideDaylight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup3OverrideDaylight.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.chkGroup3OverrideDaylight.LabelText = null;
            this.chkGroup3OverrideDaylight.Location = new System.Drawing.Point(629, 232);
            this.chkGroup3OverrideDaylight.Name = "chkGroup3OverrideDaylight";
            this.chkGroup3OverrideDaylight.Size = new System.Drawing.Size(249, 230);
            this.chkGroup3OverrideDaylight.TabIndex = 15;
            this.chkGroup3OverrideDaylight.WidgetStatus = BorderStatus.Normal;
            this.chkGroup3OverrideDaylight.CheckChangedEvent += new System.EventHandler(this.CHKOverrideDaylightCheckChangedEvent);
            // 
            // chkGroup2OverrideDaylight
            // 
            this.chkGroup2OverrideDaylight.Checked = false;
            this.chkGroup2OverrideDaylight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup2OverrideDaylight.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.chkGroup2OverrideDaylight.LabelText = null;
            this.chkGroup2OverrideDaylight.Location = new System.Drawing.Point(408, 232);
            this.chkGroup2OverrideDaylight.Name = "chkGroup2OverrideDaylight";
            this.chkGroup2OverrideDaylight.Size = new System.Drawing.Size(249, 230);
            this.chkGroup2OverrideDaylight.TabIndex = 12;
            this.chkGroup2OverrideDaylight.WidgetStatus = BorderStatus.Normal;
            this.chkGroup2OverrideDaylight.CheckChangedEvent += new System.EventHandler(this.CHKOverrideDaylightCheckChangedEvent);
            // 
            // lblOverrideDaylight
            // 
            this.lblOverrideDaylight.AutoSize = false;
            this.lblOverrideDaylight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblOverrideDaylight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblOverrideDaylight.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.lblOverrideDaylight.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblOverrideDaylight.Location = new System.Drawing.Point(10, 28);
            this.lblOverrideDaylight.Name = "lblOverrideDaylight";
            this.lblOverrideDaylight.Size = new System.Drawing.Size(630, 27);
            this.lblOverrideDaylight.TabIndex = 130;
            this.lblOverrideDaylight.Text = "Override Daylight Harvesting";
            this.lblOverrideDaylight.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblGroup1
            // 
            this.lblGroup1.AutoSize = false;
            this.lblGroup1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblGroup1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGroup1.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.lblGroup1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblGroup1.Location = new System.Drawing.Point(38, 1);
            this.lblGroup1.Name = "lblGroup1";
            this.lblGroup1.Size = new System.Drawing.Size(304, 21);
            this.lblGroup1.TabIndex = 66;
            this.lblGroup1.Text = "Group 1";
            this.lblGroup1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblGroup2
            // 
            this.lblGroup2.AutoSize = false;
            this.lblGroup2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblGroup2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGroup2.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.lblGroup2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblGroup2.Location = new System.Drawing.Point(408, 1);
            this.lblGroup2.Name = "lblGroup2";
            this.lblGroup2.Size = new System.Drawing.Size(304, 21);
            this.lblGroup2.TabIndex = 5;
            this.lblGroup2.Text = "Group 2";
            this.lblGroup2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblGroup3
            // 
            this.lblGroup3.AutoSize = false;
            this.lblGroup3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblGroup3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGroup3.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.lblGroup3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblGroup3.Location = new System.Drawing.Point(629, 1);
            this.lblGroup3.Name = "lblGroup3";
            this.lblGroup3.Size = new System.Drawing.Size(304, 21);
            this.lblGroup3.TabIndex = 78;
            this.lblGroup3.Text = "Group3";
            this.lblGroup3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblGroup4
            // 
            this.lblGroup4.AutoSize = false;
            this.lblGroup4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblGroup4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGroup4.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.lblGroup4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblGroup4.Location = new System.Drawing.Point(628, 1);
            this.lblGroup4.Name = "lblGroup4";
            this.lblGroup4.Size = new System.Drawing.Size(304, 21);
            this.lblGroup4.TabIndex = 79;
            this.lblGroup4.Text = "Group4";
            this.lblGroup4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblEnableDaylight
            // 
            this.lblEnableDaylight.AutoSize = false;
            this.lblEnableDaylight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblEnableDaylight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblEnableDaylight.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.lblEnableDaylight.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblEnableDaylight.Location = new System.Drawing.Point(10, 27);
            this.lblEnableDaylight.Name = "lblEnableDaylight";
            this.lblEnableDaylight.Size = new System.Drawing.Size(631, 27);
            this.lblEnableDaylight.TabIndex = 18;
            this.lblEnableDaylight.Text = "Enable Daylight Harvesting";
            this.lblEnableDaylight.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // chkGroup1EnableDaylight
            // 
            this.chkGroup1EnableDaylight.Checked = false;
            this.chkGroup1EnableDaylight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup1EnableDaylight.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.chkGroup1EnableDaylight.LabelText = null;
            this.chkGroup1EnableDaylight.Location = new System.Drawing.Point(38, 130);
            this.chkGroup1EnableDaylight.Name = "chkGroup1EnableDaylight";
            this.chkGroup1EnableDaylight.Size = new System.Drawing.Size(249, 230);
            this.chkGroup1EnableDaylight.TabIndex = 0;
            this.chkGroup1EnableDaylight.WidgetStatus = BorderStatus.Normal;
            this.chkGroup1EnableDaylight.CheckChangedEvent += new System.EventHandler(this.CHKEnableDaylightCheckChangedEvent);
            // 
            // chkGroup2EnableDaylight
            // 
            this.chkGroup2EnableDaylight.Checked = false;
            this.chkGroup2EnableDaylight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup2EnableDaylight.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.chkGroup2EnableDaylight.LabelText = null;
            this.chkGroup2EnableDaylight.Location = new System.Drawing.Point(408, 130);
            this.chkGroup2EnableDaylight.Name = "chkGroup2EnableDaylight";
            this.chkGroup2EnableDaylight.Size = new System.Drawing.Size(249, 230);
            this.chkGroup2EnableDaylight.TabIndex = 11;
            this.chkGroup2EnableDaylight.WidgetStatus = BorderStatus.Normal;
            this.chkGroup2EnableDaylight.CheckChangedEvent += new System.EventHandler(this.CHKEnableDaylightCheckChangedEvent);
            // 
            // chkGroup3EnableDaylight
            // 
            this.chkGroup3EnableDaylight.Checked = false;
            this.chkGroup3EnableDaylight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup3EnableDaylight.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.chkGroup3EnableDaylight.LabelText = null;
            this.chkGroup3EnableDaylight.Location = new System.Drawing.Point(629, 130);
            this.chkGroup3EnableDaylight.Name = "chkGroup3EnableDaylight";
            this.chkGroup3EnableDaylight.Size = new System.Drawing.Size(249, 230);
            this.chkGroup3EnableDaylight.TabIndex = 13;
            this.chkGroup3EnableDaylight.WidgetStatus = BorderStatus.Normal;
            this.chkGroup3EnableDaylight.CheckChangedEvent += new System.EventHandler(this.CHKEnableDaylightCheckChangedEvent);
            // 
            // chkGroup4EnableDaylight
            // 
            this.chkGroup4EnableDaylight.Checked = false;
            this.chkGroup4EnableDaylight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup4EnableDaylight.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.chkGroup4EnableDaylight.LabelText = null;
            this.chkGroup4EnableDaylight.Location = new System.Drawing.Point(628, 130);
            this.chkGroup4EnableDaylight.Name = "chkGroup4EnableDaylight";
            this.chkGroup4EnableDaylight.Size = new System.Drawing.Size(249, 230);
            this.chkGroup4EnableDaylight.TabIndex = 16;
            this.chkGroup4EnableDaylight.WidgetStatus = BorderStatus.Normal;
            this.chkGroup4EnableDaylight.CheckChangedEvent += new System.EventHandler(this.CHKEnableDaylightCheckChangedEvent);
            // 
            // lblDimLevel
            // 
            this.lblDimLevel.AutoSize = false;
            this.lblDimLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblDimLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDimLevel.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.lblDimLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblDimLevel.Location = new System.Drawing.Point(10, 20);
            this.lblDimLevel.Name = "lblDimLevel";
            this.lblDimLevel.Size = new System.Drawing.Size(631, 27);
            this.lblDimLevel.TabIndex = 17;
            this.lblDimLevel.Text = "Dim Level";
            this.lblDimLevel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel1
            // 
            this.zentevikLabel1.AutoSize = false;
            this.zentevikLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zentevikLabel1.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.zentevikLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel1.Location = new System.Drawing.Point(529, 20);
            this.zentevikLabel1.Name = "zentevikLabel1";
            this.zentevikLabel1.Size = new System.Drawing.Size(89, 27);
            this.zentevikLabel1.TabIndex = 230;
            this.zentevikLabel1.Text = "%";
            this.zentevikLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel3
            // 
            this.zentevikLabel3.AutoSize = false;
            this.zentevikLabel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zentevikLabel3.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.zentevikLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel3.Location = new System.Drawing.Point(632, 20);
            this.zentevikLabel3.Name = "zentevikLabel3";
            this.zentevikLabel3.Size = new System.Drawing.Size(89, 27);
            this.zentevikLabel3.TabIndex = 76;
            this.zentevikLabel3.Text = "%";
            this.zentevikLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel5
            // 
            this.zentevikLabel5.AutoSize = false;
            this.zentevikLabel5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zentevikLabel5.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.zentevikLabel5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel5.Location = new System.Drawing.Point(281, 20);
            this.zentevikLabel5.Name = "zentevikLabel5";
            this.zentevikLabel5.Size = new System.Drawing.Size(89, 27);
            this.zentevikLabel5.TabIndex = 98;
            this.zentevikLabel5.Text = "%";
            this.zentevikLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel8
            // 
            this.zentevikLabel8.AutoSize = false;
            this.zentevikLabel8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zentevikLabel8.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.zentevikLabel8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel8.Location = new System.Drawing.Point(140, 20);
            this.zentevikLabel8.Name = "zentevikLabel8";
            this.zentevikLabel8.Size = new System.Drawing.Size(89, 27);
            this.zentevikLabel8.TabIndex = 186;
            this.zentevikLabel8.Text = "%";
            this.zentevikLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblGroup5
            // 
            this.lblGroup5.AutoSize = false;
            this.lblGroup5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblGroup5.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.lblGroup5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblGroup5.Location = new System.Drawing.Point(508, 1);
            this.lblGroup5.Name = "lblGroup5";
            this.lblGroup5.Size = new System.Drawing.Size(304, 87);
            this.lblGroup5.TabIndex = 24;
            this.lblGroup5.Text = "Group5";
            this.lblGroup5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // chkGroup5EnableDaylight
            // 
            this.chkGroup5EnableDaylight.Checked = false;
            this.chkGroup5EnableDaylight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup5EnableDaylight.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.chkGroup5EnableDaylight.LabelText = null;
            this.chkGroup5EnableDaylight.Location = new System.Drawing.Point(508, 130);
            this.chkGroup5EnableDaylight.Name = "chkGroup5EnableDaylight";
            this.chkGroup5EnableDaylight.Size = new System.Drawing.Size(249, 230);
            this.chkGroup5EnableDaylight.TabIndex = 87;
            this.chkGroup5EnableDaylight.WidgetStatus = BorderStatus.Normal;
            this.chkGroup5EnableDaylight.CheckChangedEvent += new System.EventHandler(this.CHKEnableDaylightCheckChangedEvent);
            // 
            // zentevikLabel4
            // 
            this.zentevikLabel4.AutoSize = false;
            this.zentevikLabel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zentevikLabel4.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.zentevikLabel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel4.Location = new System.Drawing.Point(633, 20);
            this.zentevikLabel4.Name = "zentevikLabel4";
            this.zentevikLabel4.Size = new System.Drawing.Size(89, 27);
            this.zentevikLabel4.TabIndex = 154;
            this.zentevikLabel4.Text = "%";
            this.zentevikLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // chkGroup5OverrideDaylight
            // 
            this.chkGroup5OverrideDaylight.Checked = false;
            this.chkGroup5OverrideDaylight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup5OverrideDaylight.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.chkGroup5OverrideDaylight.LabelText = null;
            this.chkGroup5OverrideDaylight.Location = new System.Drawing.Point(508, 232);
            this.chkGroup5OverrideDaylight.Name = "chkGroup5OverrideDaylight";
            this.chkGroup5OverrideDaylight.Size = new System.Drawing.Size(249, 230);
            this.chkGroup5OverrideDaylight.TabIndex = 66;
            this.chkGroup5OverrideDaylight.WidgetStatus = BorderStatus.Normal;
            this.chkGroup5OverrideDaylight.CheckChangedEvent += new System.EventHandler(this.CHKOverrideDaylightCheckChangedEvent);
            // 
            // txtGroup1DimLevel
            // 
            this.txtGroup1DimLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.txtGroup1DimLevel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtGroup1DimLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtGroup1DimLevel.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.txtGroup1DimLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.txtGroup1DimLevel.Location = new System.Drawing.Point(38, 304);
            this.txtGroup1DimLevel.MaxLength = 10;
            this.txtGroup1DimLevel.Name = "txtGroup1DimLevel";
            this.txtGroup1DimLevel.Size = new System.Drawing.Size(249, 230);
            this.txtGroup1DimLevel.TabIndex = 3;
            this.txtGroup1DimLevel.WidgetStatus = BorderStatus.Normal;
            this.txtGroup1DimLevel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TXTPercentKeyPress);
            this.txtGroup1DimLevel.Validating += new System.ComponentModel.CancelEventHandler(this.TXTPercentValidating);
            // 
            // txtGroup2DimLevel
            // 
            this.txtGroup2DimLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.txtGroup2DimLevel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtGroup2DimLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtGroup2DimLevel.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.txtGroup2DimLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.txtGroup2DimLevel.Location = new System.Drawing.Point(408, 304);
            this.txtGroup2DimLevel.MaxLength = 10;
            this.txtGroup2DimLevel.Name = "txtGroup2DimLevel";
            this.txtGroup2DimLevel.Size = new System.Drawing.Size(249, 230);
            this.txtGroup2DimLevel.TabIndex = 1;
            this.txtGroup2DimLevel.WidgetStatus = BorderStatus.Normal;
            this.txtGroup2DimLevel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TXTPercentKeyPress);
            this.txtGroup2DimLevel.Validating += new System.ComponentModel.CancelEventHandler(this.TXTPercentValidating);
            // 
            // txtGroup3DimLevel
            // 
            this.txtGroup3DimLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.txtGroup3DimLevel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtGroup3DimLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtGroup3DimLevel.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.txtGroup3DimLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.txtGroup3DimLevel.Location = new System.Drawing.Point(629, 304);
            this.txtGroup3DimLevel.MaxLength = 10;
            this.txtGroup3DimLevel.Name = "txtGroup3DimLevel";
            this.txtGroup3DimLevel.Size = new System.Drawing.Size(249, 230);
            this.txtGroup3DimLevel.TabIndex = 14;
            this.txtGroup3DimLevel.WidgetStatus = BorderStatus.Normal;
            this.txtGroup3DimLevel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TXTPercentKeyPress);
            this.txtGroup3DimLevel.Validating += new System.ComponentModel.CancelEventHandler(this.TXTPercentValidating);
            // 
            // txtGroup4DimLevel
            // 
            this.txtGroup4DimLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.txtGroup4DimLevel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtGroup4DimLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtGroup4DimLevel.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.txtGroup4DimLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.txtGroup4DimLevel.Location = new System.Drawing.Point(628, 304);
            this.txtGroup4DimLevel.MaxLength = 10;
            this.txtGroup4DimLevel.Name = "txtGroup4DimLevel";
            this.txtGroup4DimLevel.Size = new System.Drawing.Size(249, 230);
            this.txtGroup4DimLevel.TabIndex = 17;
            this.txtGroup4DimLevel.WidgetStatus = BorderStatus.Normal;
            this.txtGroup4DimLevel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TXTPercentKeyPress);
            this.txtGroup4DimLevel.Validating += new System.ComponentModel.CancelEventHandler(this.TXTPercentValidating);
            // 
            // txtGroup5DimLevel
            // 
            this.txtGroup5DimLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.txtGroup5DimLevel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtGroup5DimLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtGroup5DimLevel.Font = new System.Drawing.Font("Verdana", PctStyleHelper.SmallStandardFontSize);
            this.txtGroup5DimLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.txtGroup5DimLevel.Location = new System.Drawing.Point(508, 304);
            this.txtGroup5DimLevel.MaxLength = 10;
            this.txtGroup5DimLevel.Name = "txtGroup5DimLevel";
            this.txtGroup5DimLevel.Size = new System.Drawing.Size(249, 230);
            this.txtGroup5DimLevel.TabIndex = 69;
            this.txtGroup5DimLevel.WidgetStatus = BorderStatus.Normal;
            this.txtGroup5DimLevel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TXTPercentKeyPress);
            this.txtGroup5DimLevel.Validating += new System.ComponentModel.CancelEventHandler(this.TXTPercentValidating);
            // 
            // ZentevikActiLumeSceneControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "ZentevikActiLumeSceneControl";
            this.Size = new System.Drawing.Size(626, 627);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
#pragma warning restore SA1101
}
