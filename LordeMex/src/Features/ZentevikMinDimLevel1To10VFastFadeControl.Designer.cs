using System.Drawing;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikMinDimLevel1To10VFastFadeControl : UserControl
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            grbDimToOff = new ZentevikGroupBox();
            tlpDimToOff = new TableLayoutPanel();
            lblFadeOffTimeUnit = new ZentevikLabel();
            enabledDimToOffCheckBox = new ZentevikCheckBox();
            enabled05DimToOffCheckBox = new ZentevikCheckBox();
            enabled10DimToOffCheckBox = new ZentevikCheckBox();
            enabledFastFadeCheckBox = new ZentevikCheckBox();
            lblFadeOnTimeUnit = new ZentevikLabel();
            lblFadeOnTime = new ZentevikLabel();
            cboFadeOffTime = new ZentevikComboBox();
            lblFadeOffTime = new ZentevikLabel();
            cboFadeOnTime = new ZentevikComboBox();
            chkMinCurrentLevel = new ZentevikCheckBox();
            slCurrentLevel2 = new ZentevikSlider();
            lblMinCurrentLevel = new ZentevikLabel();
            zentevikNote = new ZentevikLabel();
            slLightLevel = new ZentevikSlider();
            enabledCheckBox = new ZentevikCheckBox();
            lblEnabled = new ZentevikLabel();
            cboCurveSelection = new ZentevikComboBox();
            lblMinimumDimLevel = new ZentevikLabel();
            lblCurveSelection = new ZentevikLabel();
            chkMinDimLevel = new ZentevikCheckBox();
            tableLayoutPanel1.SuspendLayout();
            grbDimToOff.SuspendLayout();
            tlpDimToOff.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            tableLayoutPanel1.ColumnCount = 11;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize, 94F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize, 95F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize, 96F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 5F));
            tableLayoutPanel1.Controls.Add(grbDimToOff, 0, 11);
            tableLayoutPanel1.Controls.Add(chkMinCurrentLevel, 2, 3);
            tableLayoutPanel1.Controls.Add(slCurrentLevel2, 3, 3);
            tableLayoutPanel1.Controls.Add(lblMinCurrentLevel, 0, 3);
            tableLayoutPanel1.Controls.Add(zentevikNote, 2, 1);
            tableLayoutPanel1.Controls.Add(slLightLevel, 3, 0);
            tableLayoutPanel1.Controls.Add(enabledCheckBox, 2, 2);
            tableLayoutPanel1.Controls.Add(lblEnabled, 0, 2);
            tableLayoutPanel1.Controls.Add(cboCurveSelection, 3, 10);
            tableLayoutPanel1.Controls.Add(lblMinimumDimLevel, 0, 0);
            tableLayoutPanel1.Controls.Add(lblCurveSelection, 0, 10);
            tableLayoutPanel1.Controls.Add(chkMinDimLevel, 2, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(2, 2);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 12;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize, 59F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize, 40F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize, 40F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize, 97F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize, 98F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 5F));
            tableLayoutPanel1.Size = new System.Drawing.Size(114, 141);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // grbDimToOff
            // 
            grbDimToOff.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.SetColumnSpan(grbDimToOff, 10);
            grbDimToOff.Controls.Add(tlpDimToOff);
            grbDimToOff.FlatStyle = FlatStyle.System;
            grbDimToOff.Location = new System.Drawing.Point(89, 340);
            grbDimToOff.Name = "grbDimToOff";
            grbDimToOff.Size = new System.Drawing.Size(258, 341);
            grbDimToOff.TabIndex = 18;
            grbDimToOff.TabStop = false;
            grbDimToOff.Font = new System.Drawing.Font("Filson Pro", 18F, FontStyle.Regular);
            grbDimToOff.WidgetStatus = BorderStatus.LOST_FOCUS;
            // 
            // tlpDimToOff
            // 
            tlpDimToOff.ColumnCount = 10;
            tlpDimToOff.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize, 99F));
            tlpDimToOff.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize, 100F));
            tlpDimToOff.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize, 39F));
            tlpDimToOff.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize, 101F));
            tlpDimToOff.Controls.Add(lblFadeOffTimeUnit, 3, 1);
            tlpDimToOff.Controls.Add(enabledDimToOffCheckBox, 2, 2);
            tlpDimToOff.Controls.Add(enabled05DimToOffCheckBox, 2, 0);
            tlpDimToOff.Controls.Add(enabled10DimToOffCheckBox, 2, 3);
            tlpDimToOff.Controls.Add(enabledFastFadeCheckBox, 2, 10);
            tlpDimToOff.Controls.Add(lblFadeOnTimeUnit, 3, 11);
            tlpDimToOff.Controls.Add(lblFadeOnTime, 2, 11);
            tlpDimToOff.Controls.Add(cboFadeOffTime, 0, 1);
            tlpDimToOff.Controls.Add(lblFadeOffTime, 2, 1);
            tlpDimToOff.Controls.Add(cboFadeOnTime, 0, 11);
            tlpDimToOff.Dock = DockStyle.Fill;
            tlpDimToOff.Location = new System.Drawing.Point(10, 5);
            tlpDimToOff.Name = "tlpDimToOff";
            tlpDimToOff.RowCount = 13;
            tlpDimToOff.RowStyles.Add(new RowStyle(SizeType.AutoSize, 23F));
            tlpDimToOff.RowStyles.Add(new RowStyle(SizeType.AutoSize, 102F));
            tlpDimToOff.RowStyles.Add(new RowStyle());
            tlpDimToOff.RowStyles.Add(new RowStyle(SizeType.AutoSize, 79F));
            tlpDimToOff.RowStyles.Add(new RowStyle(SizeType.AutoSize, 23F));
            tlpDimToOff.RowStyles.Add(new RowStyle(SizeType.AutoSize, 103F));
            tlpDimToOff.RowStyles.Add(new RowStyle(SizeType.AutoSize, 90F));
            tlpDimToOff.Size = new System.Drawing.Size(342, 343);
            tlpDimToOff.TabIndex = 2;
            // 
            // lblFadeOffTimeUnit
            // 
            lblFadeOffTimeUnit.AutoSize = true;
            lblFadeOffTimeUnit.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblFadeOffTimeUnit.Dock = DockStyle.Fill;
            lblFadeOffTimeUnit.Font = new System.Drawing.Font("Filson Pro", 18F, FontStyle.Regular);
            lblFadeOffTimeUnit.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblFadeOffTimeUnit.Location = new System.Drawing.Point(344, 162);
            lblFadeOffTimeUnit.Name = "lblFadeOffTimeUnit";
            lblFadeOffTimeUnit.Size = new System.Drawing.Size(51, 4);
            lblFadeOffTimeUnit.TabIndex = 17;
            lblFadeOffTimeUnit.Text = "s";
            lblFadeOffTimeUnit.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // enabledDimToOffCheckBox
            // 
            enabledDimToOffCheckBox.Checked = true;
            enabledDimToOffCheckBox.ChildTag = null;
            enabledDimToOffCheckBox.Dock = DockStyle.Fill;
            enabledDimToOffCheckBox.Font = new System.Drawing.Font("Filson Pro", 18F, FontStyle.Regular);
            enabledDimToOffCheckBox.LabelText = "3.0V";
            enabledDimToOffCheckBox.Location = new System.Drawing.Point(10, 10);
            enabledDimToOffCheckBox.Name = "enabledDimToOffCheckBox";
            enabledDimToOffCheckBox.ParentTag = null;
            enabledDimToOffCheckBox.Size = new System.Drawing.Size(299, 83);
            enabledDimToOffCheckBox.TabIndex = 15;
            enabledDimToOffCheckBox.WidgetStatus = BorderStatus.LOST_FOCUS;
            enabledDimToOffCheckBox.CheckChangedEvent += EnabledDimToOffCheckBox_CheckChangedEvent;
            // 
            // enabled05DimToOffCheckBox
            // 
            enabled05DimToOffCheckBox.Checked = false;
            enabled05DimToOffCheckBox.ChildTag = null;
            tlpDimToOff.SetColumnSpan(enabled05DimToOffCheckBox, 3);
            enabled05DimToOffCheckBox.Font = new System.Drawing.Font("Filson Pro", 18F, FontStyle.Regular);
            enabled05DimToOffCheckBox.LabelText = "2.5V";
            enabled05DimToOffCheckBox.Location = new System.Drawing.Point(167, 125);
            enabled05DimToOffCheckBox.Margin = new Padding(167, 10, 10, 10);
            enabled05DimToOffCheckBox.Name = "enabled05DimToOffCheckBox";
            enabled05DimToOffCheckBox.ParentTag = null;
            enabled05DimToOffCheckBox.Size = new System.Drawing.Size(42, 204);
            enabled05DimToOffCheckBox.TabIndex = 16;
            enabled05DimToOffCheckBox.WidgetStatus = BorderStatus.LOST_FOCUS;
            enabled05DimToOffCheckBox.CheckChangedEvent += Enabled05DimToOffCheckBox_CheckChangedEvent;
            // 
            // enabled10DimToOffCheckBox
            // 
            enabled10DimToOffCheckBox.Checked = false;
            enabled10DimToOffCheckBox.ChildTag = null;
            tlpDimToOff.SetColumnSpan(enabled10DimToOffCheckBox, 3);
            enabled10DimToOffCheckBox.Dock = DockStyle.Fill;
            enabled10DimToOffCheckBox.Font = new System.Drawing.Font("Filson Pro", 18F, FontStyle.Regular);
            enabled10DimToOffCheckBox.LabelText = "1.0V";
            enabled10DimToOffCheckBox.Location = new System.Drawing.Point(167, 308);
            enabled10DimToOffCheckBox.Margin = new Padding(167, 10, 10, 10);
            enabled10DimToOffCheckBox.Name = "enabled10DimToOffCheckBox";
            enabled10DimToOffCheckBox.ParentTag = null;
            enabled10DimToOffCheckBox.Size = new System.Drawing.Size(46, 204);
            enabled10DimToOffCheckBox.TabIndex = 17;
            enabled10DimToOffCheckBox.WidgetStatus = BorderStatus.LOST_FOCUS;
            enabled10DimToOffCheckBox.CheckChangedEvent += Enabled10DimToOffCheckBox_CheckChangedEvent;
            // 
            // enabledFastFadeCheckBox
            // 
            enabledFastFadeCheckBox.Checked = false;
            enabledFastFadeCheckBox.ChildTag = null;
            enabledFastFadeCheckBox.Dock = DockStyle.Fill;
            enabledFastFadeCheckBox.Font = new System.Drawing.Font("Filson Pro", 18F, FontStyle.Regular);
            enabledFastFadeCheckBox.LabelText = "Fast Fade 200 ms";
            enabledFastFadeCheckBox.Location = new System.Drawing.Point(10, 37);
            enabledFastFadeCheckBox.Name = "enabledFastFadeCheckBox";
            enabledFastFadeCheckBox.ParentTag = null;
            enabledFastFadeCheckBox.Size = new System.Drawing.Size(299, 87);
            enabledFastFadeCheckBox.TabIndex = 18;
            enabledFastFadeCheckBox.WidgetStatus = BorderStatus.LOST_FOCUS;
            enabledFastFadeCheckBox.CheckChangedEvent += FastFadeCheckBox_CheckChangedEvent;
            // 
            // lblFadeOnTimeUnit
            // 
            lblFadeOnTimeUnit.AutoSize = true;
            lblFadeOnTimeUnit.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblFadeOnTimeUnit.Dock = DockStyle.Fill;
            lblFadeOnTimeUnit.Font = new System.Drawing.Font("Filson Pro", 18F, FontStyle.Regular);
            lblFadeOnTimeUnit.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblFadeOnTimeUnit.Location = new System.Drawing.Point(344, 103);
            lblFadeOnTimeUnit.Name = "lblFadeOnTimeUnit";
            lblFadeOnTimeUnit.Size = new System.Drawing.Size(51, 119);
            lblFadeOnTimeUnit.TabIndex = 87;
            lblFadeOnTimeUnit.Text = "s";
            lblFadeOnTimeUnit.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblFadeOnTime
            // 
            lblFadeOnTime.AutoSize = true;
            lblFadeOnTime.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblFadeOnTime.Dock = DockStyle.Fill;
            lblFadeOnTime.Font = new System.Drawing.Font("Filson Pro", 18F, FontStyle.Regular);
            lblFadeOnTime.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblFadeOnTime.Location = new System.Drawing.Point(10, 103);
            lblFadeOnTime.Name = "lblFadeOnTime";
            lblFadeOnTime.Size = new System.Drawing.Size(299, 119);
            lblFadeOnTime.TabIndex = 69;
            lblFadeOnTime.Text = "Fade On Time";
            lblFadeOnTime.TextAlign = ContentAlignment.BottomLeft;
            // 
            // cboFadeOffTime
            // 
            cboFadeOffTime.BackColor = System.Drawing.Color.White;
            cboFadeOffTime.Dock = DockStyle.Fill;
            cboFadeOffTime.DropDownStyle = ComboBoxStyle.DropDownList;
            cboFadeOffTime.Font = new System.Drawing.Font("Filson Pro", 18F, FontStyle.Regular);
            cboFadeOffTime.ForeColor = System.Drawing.Color.FromArgb(27, 27, 27);
            cboFadeOffTime.FormattingEnabled = true;
            cboFadeOffTime.Location = new System.Drawing.Point(137, 149);
            cboFadeOffTime.Margin = new Padding(10, 16, 10, 10);
            cboFadeOffTime.Name = "cboFadeOffTime";
            cboFadeOffTime.Size = new System.Drawing.Size(345, 76);
            cboFadeOffTime.TabIndex = 66;
            cboFadeOffTime.WidgetStatus = BorderStatus.LOST_FOCUS;
            // 
            // lblFadeOffTime
            // 
            lblFadeOffTime.AutoSize = true;
            lblFadeOffTime.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblFadeOffTime.Dock = DockStyle.Fill;
            lblFadeOffTime.Font = new System.Drawing.Font("Filson Pro", 18F, FontStyle.Regular);
            lblFadeOffTime.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblFadeOffTime.Location = new System.Drawing.Point(10, 162);
            lblFadeOffTime.Name = "lblFadeOffTime";
            lblFadeOffTime.Size = new System.Drawing.Size(299, 4);
            lblFadeOffTime.TabIndex = 5;
            lblFadeOffTime.Text = "Fade Off Time";
            lblFadeOffTime.TextAlign = ContentAlignment.BottomLeft;
            // 
            // cboFadeOnTime
            // 
            cboFadeOnTime.BackColor = System.Drawing.Color.White;
            cboFadeOnTime.Dock = DockStyle.Fill;
            cboFadeOnTime.DropDownStyle = ComboBoxStyle.DropDownList;
            cboFadeOnTime.Font = new System.Drawing.Font("Filson Pro", 18F, FontStyle.Regular);
            cboFadeOnTime.ForeColor = System.Drawing.Color.FromArgb(27, 27, 27);
            cboFadeOnTime.FormattingEnabled = true;
            cboFadeOnTime.Location = new System.Drawing.Point(137, 138);
            cboFadeOnTime.Margin = new Padding(10, 16, 10, 10);
            cboFadeOnTime.Name = "cboFadeOnTime";
            cboFadeOnTime.Size = new System.Drawing.Size(345, 76);
            cboFadeOnTime.TabIndex = 78;
            cboFadeOnTime.WidgetStatus = BorderStatus.LOST_FOCUS;
            // 
            // chkMinCurrentLevel
            // 
            chkMinCurrentLevel.Checked = false;
            chkMinCurrentLevel.ChildTag = null;
            chkMinCurrentLevel.Dock = DockStyle.Fill;
            chkMinCurrentLevel.Font = new System.Drawing.Font("Filson Pro", 18F, FontStyle.Regular);
            chkMinCurrentLevel.LabelText = "";
            chkMinCurrentLevel.Location = new System.Drawing.Point(10, 25);
            chkMinCurrentLevel.Name = "chkMinCurrentLevel";
            chkMinCurrentLevel.ParentTag = null;
            chkMinCurrentLevel.Size = new System.Drawing.Size(69, 91);
            chkMinCurrentLevel.TabIndex = 76;
            chkMinCurrentLevel.WidgetStatus = BorderStatus.LOST_FOCUS;
            chkMinCurrentLevel.CheckChangedEvent += MinCurrentLevelCheckBox_CheckChangedEvent;
            chkMinCurrentLevel.Click += chkMinCurrentLevel_Click;
            // 
            // slCurrentLevel2
            // 
            slCurrentLevel2.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            tableLayoutPanel1.SetColumnSpan(slCurrentLevel2, 3);
            slCurrentLevel2.Dock = DockStyle.Fill;
            slCurrentLevel2.Location = new System.Drawing.Point(346, 300);
            slCurrentLevel2.Margin = new Padding(11);
            slCurrentLevel2.Name = "slCurrentLevel2";
            slCurrentLevel2.Size = new System.Drawing.Size(347, 164);
            slCurrentLevel2.TabIndex = 298;
            slCurrentLevel2.Unit = "%";
            slCurrentLevel2.WidgetStatus = BorderStatus.LOST_FOCUS;
            slCurrentLevel2.ValueChangedEvent += SlCurrentLevel2ValueChangedEvent;
            // 
            // lblMinCurrentLevel
            // 
            lblMinCurrentLevel.AutoSize = true;
            lblMinCurrentLevel.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblMinCurrentLevel.Dock = DockStyle.Fill;
            lblMinCurrentLevel.Font = new System.Drawing.Font("Filson Pro", 18F, FontStyle.Regular);
            lblMinCurrentLevel.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblMinCurrentLevel.Location = new System.Drawing.Point(89, 112);
            lblMinCurrentLevel.Name = "lblMinCurrentLevel";
            lblMinCurrentLevel.Size = new System.Drawing.Size(205, 93);
            lblMinCurrentLevel.TabIndex = 79;
            lblMinCurrentLevel.Text = "Current";
            lblMinCurrentLevel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikNote
            // 
            zentevikNote.AutoSize = true;
            zentevikNote.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            tableLayoutPanel1.SetColumnSpan(zentevikNote, 11);
            zentevikNote.Font = new System.Drawing.Font("Filson Pro", 18F, FontStyle.Regular);
            zentevikNote.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            zentevikNote.Location = new System.Drawing.Point(10, 348);
            zentevikNote.Margin = new Padding(10, 16, 10, 2);
            zentevikNote.Name = "zentevikNote";
            zentevikNote.Size = new System.Drawing.Size(349, 87);
            zentevikNote.TabIndex = 78;
            zentevikNote.Text = "The Min Dim Level is applicable if the slider value is 100%";
            zentevikNote.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // slLightLevel
            // 
            slLightLevel.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            tableLayoutPanel1.SetColumnSpan(slLightLevel, 3);
            slLightLevel.Dock = DockStyle.Fill;
            slLightLevel.Location = new System.Drawing.Point(346, 83);
            slLightLevel.Margin = new Padding(11);
            slLightLevel.Name = "slLightLevel";
            slLightLevel.Size = new System.Drawing.Size(347, 164);
            slLightLevel.TabIndex = 2;
            slLightLevel.Unit = "%";
            slLightLevel.WidgetStatus = BorderStatus.LOST_FOCUS;
            slLightLevel.ValueChangedEvent += SlLightLevelValueChangedEvent;
            // 
            // enabledCheckBox
            // 
            enabledCheckBox.Checked = true;
            enabledCheckBox.ChildTag = null;
            enabledCheckBox.Font = new System.Drawing.Font("Filson Pro", 18F, FontStyle.Regular);
            enabledCheckBox.LabelText = "Enabled";
            enabledCheckBox.Location = new System.Drawing.Point(10, 10);
            enabledCheckBox.Name = "enabledCheckBox";
            enabledCheckBox.ParentTag = null;
            enabledCheckBox.Size = new System.Drawing.Size(69, 298);
            enabledCheckBox.TabIndex = 0;
            enabledCheckBox.WidgetStatus = BorderStatus.LOST_FOCUS;
            enabledCheckBox.CheckChangedEvent += EnabledCheckBox_CheckChangedEvent;
            // 
            // lblEnabled
            // 
            lblEnabled.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblEnabled.Font = new System.Drawing.Font("Filson Pro", 18F, FontStyle.Regular);
            lblEnabled.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblEnabled.Location = new System.Drawing.Point(89, 2);
            lblEnabled.Name = "lblEnabled";
            lblEnabled.Size = new System.Drawing.Size(205, 98);
            lblEnabled.TabIndex = 204;
            lblEnabled.Text = "Enabled";
            lblEnabled.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // cboCurveSelection
            // 
            cboCurveSelection.BackColor = System.Drawing.Color.White;
            cboCurveSelection.Dock = DockStyle.Fill;
            cboCurveSelection.DropDownStyle = ComboBoxStyle.DropDownList;
            cboCurveSelection.Font = new System.Drawing.Font("Filson Pro", 18F, FontStyle.Regular);
            cboCurveSelection.ForeColor = System.Drawing.Color.FromArgb(27, 27, 27);
            cboCurveSelection.FormattingEnabled = true;
            cboCurveSelection.Location = new System.Drawing.Point(129, 299);
            cboCurveSelection.Margin = new Padding(10, 16, 10, 10);
            cboCurveSelection.Name = "cboCurveSelection";
            cboCurveSelection.Size = new System.Drawing.Size(101, 76);
            cboCurveSelection.TabIndex = 10;
            cboCurveSelection.WidgetStatus = BorderStatus.LOST_FOCUS;
            // 
            // lblMinimumDimLevel
            // 
            lblMinimumDimLevel.AutoSize = true;
            lblMinimumDimLevel.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblMinimumDimLevel.Dock = DockStyle.Fill;
            lblMinimumDimLevel.Font = new System.Drawing.Font("Filson Pro", 18F, FontStyle.Regular);
            lblMinimumDimLevel.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblMinimumDimLevel.Location = new System.Drawing.Point(89, 27);
            lblMinimumDimLevel.Name = "lblMinimumDimLevel";
            lblMinimumDimLevel.Size = new System.Drawing.Size(205, 93);
            lblMinimumDimLevel.TabIndex = 11;
            lblMinimumDimLevel.Text = "Min. Dim Level";
            lblMinimumDimLevel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblCurveSelection
            // 
            lblCurveSelection.AutoSize = true;
            lblCurveSelection.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblCurveSelection.Dock = DockStyle.Fill;
            lblCurveSelection.Font = new System.Drawing.Font("Filson Pro", 18F, FontStyle.Regular);
            lblCurveSelection.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblCurveSelection.Location = new System.Drawing.Point(89, 260);
            lblCurveSelection.Name = "lblCurveSelection";
            lblCurveSelection.Size = new System.Drawing.Size(205, 63);
            lblCurveSelection.TabIndex = 3;
            lblCurveSelection.Text = "Curve Selection";
            lblCurveSelection.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // chkMinDimLevel
            // 
            chkMinDimLevel.Checked = false;
            chkMinDimLevel.ChildTag = null;
            chkMinDimLevel.Dock = DockStyle.Fill;
            chkMinDimLevel.Font = new System.Drawing.Font("Filson Pro", 18F, FontStyle.Regular);
            chkMinDimLevel.LabelText = "";
            chkMinDimLevel.Location = new System.Drawing.Point(10, 130);
            chkMinDimLevel.Name = "chkMinDimLevel";
            chkMinDimLevel.ParentTag = null;
            chkMinDimLevel.Size = new System.Drawing.Size(69, 91);
            chkMinDimLevel.TabIndex = 21;
            chkMinDimLevel.WidgetStatus = BorderStatus.LOST_FOCUS;
            chkMinDimLevel.CheckChangedEvent += MinDimLevelCheckBox_CheckChangedEvent;
            chkMinDimLevel.Click += chkMinDimLevel_Click;
            // 
            // ZentevikMinDimLevel1To10VFastFadeControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 9F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(tableLayoutPanel1);
            Name = "ZentevikMinDimLevel1To10VFastFadeControl";
            Size = new System.Drawing.Size(114, 141);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            grbDimToOff.ResumeLayout(false);
            tlpDimToOff.ResumeLayout(false);
            tlpDimToOff.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
