/*
 * Builds the control's table layout of settings fields and wires their change and validation
 * handlers.
 */
using System;
using System.Windows.Forms;
using Utility;
using Languages;
using System.Drawing;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeWiredModeControl : ZentevikActiLumeParentControl
    {

        private void InitializeComponent()
        {

            this.lblGroup5 = new ZentevikLabel();
            this.lblGroup5DaylightOffsetUnit = new ZentevikLabel();
            this.lblGroup5SwitchOnLevelUnit = new ZentevikLabel();
            this.gbGroupBasedLinking = new ZentevikGroupBox();
            this.tlpGroupBasedLinking = new TableLayoutPanel();
            this.cboBaseGroup = new ZentevikComboBox();
            this.cboSecondaryGroup = new ZentevikComboBox();
            this.cboLightStatus = new ZentevikComboBox();
            this.cboGroup4OccupancyMode = new ZentevikComboBox();
            this.cboGroup3OccupancyMode = new ZentevikComboBox();
            this.cboGroup2OccupancyMode = new ZentevikComboBox();
            this.cboGroup1OccupancyMode = new ZentevikComboBox();
            this.cboGroup4DaylightOffset = new ZentevikComboBox();
            this.cboGroup3DaylightOffset = new ZentevikComboBox();
            this.cboGroup2DaylightOffset = new ZentevikComboBox();
            this.tableLayoutPanel = new TableLayoutPanel();
            this.tbDaylightRegulationCutoff = new ZentevikTextBox();
            this.lblRetentionTimeUnit = new ZentevikLabel();
            this.cboRetentionTime = new ZentevikComboBox();
            this.chkGraceFading = new ZentevikCheckBox();
            this.lblGraceTimerUnit = new ZentevikLabel();
            this.cboGraceTimer = new ZentevikComboBox();
            this.lblRetentionTime = new ZentevikLabel();
            this.lblGraceTimer = new ZentevikLabel();
            this.tbGroup5SwitchOnLevel = new ZentevikTextBox();
            this.cboGroup5DaylightOffset = new ZentevikComboBox();
            this.cboGroup5OccupancyMode = new ZentevikComboBox();
            this.chkGroup5DaylightOverride = new ZentevikCheckBox();
            this.chkGroup4DaylightOverride = new ZentevikCheckBox();
            this.chkGroup3DaylightOverride = new ZentevikCheckBox();
            this.chkGroup2DaylightOverride = new ZentevikCheckBox();
            this.chkGroup1DaylightOverride = new ZentevikCheckBox();
            this.tbCalibratedSetpoint = new ZentevikTextBox();
            this.tbDwellTime = new ZentevikTextBox();
            this.chkGroup1DaylightSwitching = new ZentevikCheckBox();
            this.chkGroup1DaylightRegulation = new ZentevikCheckBox();
            this.chkGroup2DaylightSwitching = new ZentevikCheckBox();
            this.chkGroup2DaylightRegulation = new ZentevikCheckBox();
            this.chkGroup3DaylightSwitching = new ZentevikCheckBox();
            this.chkGroup3DaylightRegulation = new ZentevikCheckBox();
            this.chkGroup4DaylightSwitching = new ZentevikCheckBox();
            this.chkGroup4DaylightRegulation = new ZentevikCheckBox();
            this.chkGroup5DaylightSwitching = new ZentevikCheckBox();
            this.chkGroup5DaylightRegulation = new ZentevikCheckBox();
            this.tbGroup1SwitchOnLevel = new ZentevikTextBox();
            this.tbGroup2SwitchOnLevel = new ZentevikTextBox();
            this.tbGroup3SwitchOnLevel = new ZentevikTextBox();
            this.tbGroup4SwitchOnLevel = new ZentevikTextBox();
            this.tbBackgroundLevel = new ZentevikTextBox();
            this.tbHoldTime = new ZentevikTextBox();
            this.tbProlongTime = new ZentevikTextBox();
            this.tbSmartTime = new ZentevikTextBox();
            this.chkProlongTimeInfinite = new ZentevikCheckBox();
            this.gbModeBasedLink = new ZentevikGroupBox();
            this.tableModeBasedLinking = new TableLayoutPanel();
            this.zentevikLabel1 = new ZentevikLabel();
            ZentevikLabel zentevikLabel29 = new ZentevikLabel();
            ZentevikLabel zentevikLabel33 = new ZentevikLabel();
            ZentevikLabel zentevikLabel24 = new ZentevikLabel();
            ZentevikLabel zentevikLabel19 = new ZentevikLabel();
            ZentevikLabel zentevikLabel8 = new ZentevikLabel();
            ZentevikLabel zentevikLabel16 = new ZentevikLabel();
            ZentevikLabel zentevikLabel30 = new ZentevikLabel();
            ZentevikLabel zentevikLabel41 = new ZentevikLabel();
            ZentevikLabel zentevikLabel53 = new ZentevikLabel();
            ZentevikLabel zentevikLabel18 = new ZentevikLabel();
            ZentevikLabel zentevikLabel20 = new ZentevikLabel();
            ZentevikLabel zentevikLabel22 = new ZentevikLabel();
            ZentevikLabel zentevikLabel40 = new ZentevikLabel();
            ZentevikLabel zentevikLabel47 = new ZentevikLabel();
            ZentevikLabel zentevikLabel23 = new ZentevikLabel();
            ZentevikLabel zentevikLabel25 = new ZentevikLabel();
            ZentevikLabel zentevikLabel28 = new ZentevikLabel();
            ZentevikLabel zentevikLabel10 = new ZentevikLabel();
            ZentevikLabel zentevikLabel13 = new ZentevikLabel();
            ZentevikLabel zentevikLabel17 = new ZentevikLabel();
            ZentevikLabel zentevikLabel42 = new ZentevikLabel();
            ZentevikLabel zentevikLabel9 = new ZentevikLabel();
            ZentevikLabel zentevikLabel11 = new ZentevikLabel();
            ZentevikLabel zentevikLabel12 = new ZentevikLabel();
            ZentevikLabel zentevikLabel26 = new ZentevikLabel();
            ZentevikLabel zentevikLabel27 = new ZentevikLabel();
            ZentevikLabel zentevikLabel4 = new ZentevikLabel();
            ZentevikLabel zentevikLabel5 = new ZentevikLabel();
            ZentevikLabel zentevikLabel6 = new ZentevikLabel();
            ZentevikLabel zentevikLabel7 = new ZentevikLabel();
            ZentevikLabel zentevikLabel3 = new ZentevikLabel();
            ZentevikLabel zentevikLabel2 = new ZentevikLabel();
            ZentevikLabel zentevikLabel14 = new ZentevikLabel();
            ZentevikLabel zentevikLabel15 = new ZentevikLabel();

            this.gbGroupBasedLinking.SuspendLayout();
            this.tlpGroupBasedLinking.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.gbModeBasedLink.SuspendLayout();
            this.tableModeBasedLinking.SuspendLayout();
            this.SuspendLayout();

            // 
            // zentevikLabel29
            // 
            zentevikLabel29.AutoSize = false;
            zentevikLabel29.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel29.Dock = DockStyle.Fill;
            zentevikLabel29.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel29.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel29.Location = new System.Drawing.Point(536, 2);
            zentevikLabel29.Name = "zentevikLabel29";
            zentevikLabel29.Size = new System.Drawing.Size(249, 27);
            zentevikLabel29.TabIndex = 304;
            zentevikLabel29.Text = "";
            zentevikLabel29.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel33
            // 
            zentevikLabel33.AutoSize = false;
            zentevikLabel33.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel33.Dock = DockStyle.Fill;
            zentevikLabel33.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel33.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel33.Location = new System.Drawing.Point(536, 30);
            zentevikLabel33.Name = "zentevikLabel33";
            zentevikLabel33.Size = new System.Drawing.Size(249, 27);
            zentevikLabel33.TabIndex = 51;
            zentevikLabel33.Text = "%";
            zentevikLabel33.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel24
            // 
            zentevikLabel24.AutoSize = false;
            zentevikLabel24.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel24.Dock = DockStyle.Fill;
            zentevikLabel24.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel24.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel24.Location = new System.Drawing.Point(420, 538);
            zentevikLabel24.Name = "zentevikLabel24";
            zentevikLabel24.Size = new System.Drawing.Size(7, 27);
            zentevikLabel24.TabIndex = 180;
            zentevikLabel24.Text = "%";
            zentevikLabel24.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel19
            // 
            zentevikLabel19.AutoSize = false;
            zentevikLabel19.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel19.Dock = DockStyle.Fill;
            zentevikLabel19.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel19.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel19.Location = new System.Drawing.Point(539, 538);
            zentevikLabel19.Name = "zentevikLabel19";
            zentevikLabel19.Size = new System.Drawing.Size(7, 27);
            zentevikLabel19.TabIndex = 180;
            zentevikLabel19.Text = "%";
            zentevikLabel19.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel8
            // 
            zentevikLabel8.AutoSize = false;
            zentevikLabel8.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel8.Dock = DockStyle.Fill;
            zentevikLabel8.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel8.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel8.Location = new System.Drawing.Point(10, 30);
            zentevikLabel8.Name = "zentevikLabel8";
            zentevikLabel8.Size = new System.Drawing.Size(234, 27);
            zentevikLabel8.TabIndex = 183;
            zentevikLabel8.Text = "";
            zentevikLabel8.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel16
            // 
            zentevikLabel16.AutoSize = false;
            zentevikLabel16.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel16.Dock = DockStyle.Fill;
            zentevikLabel16.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel16.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel16.Location = new System.Drawing.Point(383, 538);
            zentevikLabel16.Name = "zentevikLabel16";
            zentevikLabel16.Size = new System.Drawing.Size(7, 27);
            zentevikLabel16.TabIndex = 180;
            zentevikLabel16.Text = "%";
            zentevikLabel16.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel30
            // 
            zentevikLabel30.AutoSize = false;
            zentevikLabel30.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel30.Dock = DockStyle.Fill;
            zentevikLabel30.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel30.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel30.Location = new System.Drawing.Point(10, 2);
            zentevikLabel30.Name = "zentevikLabel30";
            zentevikLabel30.Size = new System.Drawing.Size(234, 27);
            zentevikLabel30.TabIndex = 2;
            zentevikLabel30.Text = "";
            zentevikLabel30.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel41
            // 
            zentevikLabel41.AutoSize = false;
            zentevikLabel41.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel41.Dock = DockStyle.Fill;
            zentevikLabel41.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel41.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel41.Location = new System.Drawing.Point(451, 323);
            zentevikLabel41.Name = "zentevikLabel41";
            zentevikLabel41.Size = new System.Drawing.Size(249, 27);
            zentevikLabel41.TabIndex = 16;
            zentevikLabel41.Text = "";
            zentevikLabel41.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel53
            // 
            zentevikLabel53.AutoSize = false;
            zentevikLabel53.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel53.Dock = DockStyle.Fill;
            zentevikLabel53.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel53.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel53.Location = new System.Drawing.Point(536, 323);
            zentevikLabel53.Name = "zentevikLabel53";
            zentevikLabel53.Size = new System.Drawing.Size(249, 27);
            zentevikLabel53.TabIndex = 18;
            zentevikLabel53.Text = "";
            zentevikLabel53.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel18
            // 
            zentevikLabel18.AutoSize = false;
            zentevikLabel18.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel18.Dock = DockStyle.Fill;
            zentevikLabel18.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel18.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel18.Location = new System.Drawing.Point(498, 323);
            zentevikLabel18.Name = "zentevikLabel18";
            zentevikLabel18.Size = new System.Drawing.Size(249, 27);
            zentevikLabel18.TabIndex = 87;
            zentevikLabel18.Text = "";
            zentevikLabel18.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel20
            // 
            zentevikLabel20.AutoSize = false;
            zentevikLabel20.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel20.Dock = DockStyle.Fill;
            zentevikLabel20.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel20.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel20.Location = new System.Drawing.Point(540, 323);
            zentevikLabel20.Name = "zentevikLabel20";
            zentevikLabel20.Size = new System.Drawing.Size(249, 27);
            zentevikLabel20.TabIndex = 69;
            zentevikLabel20.Text = "";
            zentevikLabel20.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel22
            // 
            zentevikLabel22.AutoSize = false;
            zentevikLabel22.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel22.Dock = DockStyle.Fill;
            zentevikLabel22.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel22.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel22.Location = new System.Drawing.Point(10, 538);
            zentevikLabel22.Name = "zentevikLabel22";
            zentevikLabel22.Size = new System.Drawing.Size(234, 27);
            zentevikLabel22.TabIndex = 41;
            zentevikLabel22.Text = "";
            zentevikLabel22.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel40
            // 
            zentevikLabel40.AutoSize = false;
            zentevikLabel40.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel40.Dock = DockStyle.Fill;
            zentevikLabel40.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel40.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel40.Location = new System.Drawing.Point(10, 19);
            zentevikLabel40.Name = "zentevikLabel40";
            zentevikLabel40.Size = new System.Drawing.Size(234, 27);
            zentevikLabel40.TabIndex = 11;
            zentevikLabel40.Text = "";
            zentevikLabel40.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel47
            // 
            zentevikLabel47.AutoSize = false;
            zentevikLabel47.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel47.Dock = DockStyle.Fill;
            zentevikLabel47.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel47.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel47.Location = new System.Drawing.Point(10, 493);
            zentevikLabel47.Name = "zentevikLabel47";
            zentevikLabel47.Size = new System.Drawing.Size(234, 27);
            zentevikLabel47.TabIndex = 73;
            zentevikLabel47.Text = "";
            zentevikLabel47.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel23
            // 
            zentevikLabel23.AutoSize = false;
            zentevikLabel23.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel23.Dock = DockStyle.Fill;
            zentevikLabel23.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel23.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel23.Location = new System.Drawing.Point(10, 529);
            zentevikLabel23.Name = "zentevikLabel23";
            zentevikLabel23.Size = new System.Drawing.Size(234, 27);
            zentevikLabel23.TabIndex = 83;
            zentevikLabel23.Text = "";
            zentevikLabel23.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel25
            // 
            zentevikLabel25.AutoSize = false;
            zentevikLabel25.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel25.Dock = DockStyle.Fill;
            zentevikLabel25.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel25.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel25.Location = new System.Drawing.Point(10, 146);
            zentevikLabel25.Name = "zentevikLabel25";
            zentevikLabel25.Size = new System.Drawing.Size(234, 27);
            zentevikLabel25.TabIndex = 24;
            zentevikLabel25.Text = "";
            zentevikLabel25.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel28
            // 
            zentevikLabel28.AutoSize = false;
            zentevikLabel28.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel28.Dock = DockStyle.Fill;
            zentevikLabel28.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel28.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel28.Location = new System.Drawing.Point(10, 530);
            zentevikLabel28.Name = "zentevikLabel28";
            zentevikLabel28.Size = new System.Drawing.Size(234, 27);
            zentevikLabel28.TabIndex = 185;
            zentevikLabel28.Text = "";
            zentevikLabel28.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel10
            // 
            zentevikLabel10.AutoSize = false;
            zentevikLabel10.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel10.Dock = DockStyle.Fill;
            zentevikLabel10.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel10.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel10.Location = new System.Drawing.Point(10, 155);
            zentevikLabel10.Name = "zentevikLabel10";
            zentevikLabel10.Size = new System.Drawing.Size(234, 27);
            zentevikLabel10.TabIndex = 249;
            zentevikLabel10.Text = "";
            zentevikLabel10.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel13
            // 
            zentevikLabel13.AutoSize = false;
            zentevikLabel13.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel13.Dock = DockStyle.Fill;
            zentevikLabel13.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel13.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel13.Location = new System.Drawing.Point(536, 155);
            zentevikLabel13.Name = "zentevikLabel13";
            zentevikLabel13.Size = new System.Drawing.Size(249, 27);
            zentevikLabel13.TabIndex = 330;
            zentevikLabel13.Text = "s";
            zentevikLabel13.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel17
            // 
            zentevikLabel17.AutoSize = false;
            zentevikLabel17.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel17.Dock = DockStyle.Fill;
            zentevikLabel17.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel17.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel17.Location = new System.Drawing.Point(536, 31);
            zentevikLabel17.Name = "zentevikLabel17";
            zentevikLabel17.Size = new System.Drawing.Size(249, 27);
            zentevikLabel17.TabIndex = 196;
            zentevikLabel17.Text = "";
            zentevikLabel17.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel42
            // 
            zentevikLabel42.AutoSize = false;
            zentevikLabel42.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel42.Dock = DockStyle.Fill;
            zentevikLabel42.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel42.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel42.Location = new System.Drawing.Point(10, 31);
            zentevikLabel42.Name = "zentevikLabel42";
            zentevikLabel42.Size = new System.Drawing.Size(234, 27);
            zentevikLabel42.TabIndex = 210;
            zentevikLabel42.Text = "";
            zentevikLabel42.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel9
            // 
            zentevikLabel9.AutoSize = false;
            zentevikLabel9.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel9.Dock = DockStyle.Fill;
            zentevikLabel9.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel9.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel9.Location = new System.Drawing.Point(10, 221);
            zentevikLabel9.Name = "zentevikLabel9";
            zentevikLabel9.Size = new System.Drawing.Size(234, 27);
            zentevikLabel9.TabIndex = 257;
            zentevikLabel9.Text = "";
            zentevikLabel9.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel11
            // 
            zentevikLabel11.AutoSize = false;
            zentevikLabel11.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel11.Dock = DockStyle.Fill;
            zentevikLabel11.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel11.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel11.Location = new System.Drawing.Point(541, 221);
            zentevikLabel11.Name = "zentevikLabel11";
            zentevikLabel11.Size = new System.Drawing.Size(7, 27);
            zentevikLabel11.TabIndex = 135;
            zentevikLabel11.Text = "%";
            zentevikLabel11.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel12
            // 
            zentevikLabel12.AutoSize = false;
            zentevikLabel12.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel12.Dock = DockStyle.Fill;
            zentevikLabel12.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel12.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel12.Location = new System.Drawing.Point(383, 221);
            zentevikLabel12.Name = "zentevikLabel12";
            zentevikLabel12.Size = new System.Drawing.Size(7, 27);
            zentevikLabel12.TabIndex = 285;
            zentevikLabel12.Text = "%";
            zentevikLabel12.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel26
            // 
            zentevikLabel26.AutoSize = false;
            zentevikLabel26.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel26.Dock = DockStyle.Fill;
            zentevikLabel26.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel26.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel26.Location = new System.Drawing.Point(539, 221);
            zentevikLabel26.Name = "zentevikLabel26";
            zentevikLabel26.Size = new System.Drawing.Size(7, 27);
            zentevikLabel26.TabIndex = 154;
            zentevikLabel26.Text = "%";
            zentevikLabel26.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel27
            // 
            zentevikLabel27.AutoSize = false;
            zentevikLabel27.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel27.Dock = DockStyle.Fill;
            zentevikLabel27.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel27.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel27.Location = new System.Drawing.Point(420, 221);
            zentevikLabel27.Name = "zentevikLabel27";
            zentevikLabel27.Size = new System.Drawing.Size(7, 27);
            zentevikLabel27.TabIndex = 263;
            zentevikLabel27.Text = "%";
            zentevikLabel27.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel4
            // 
            zentevikLabel4.AutoSize = false;
            zentevikLabel4.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel4.Dock = DockStyle.Fill;
            zentevikLabel4.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel4.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel4.Location = new System.Drawing.Point(10, 27);
            zentevikLabel4.Name = "zentevikLabel4";
            zentevikLabel4.Size = new System.Drawing.Size(234, 27);
            zentevikLabel4.TabIndex = 37;
            zentevikLabel4.Text = "";
            zentevikLabel4.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel5
            // 
            zentevikLabel5.AutoSize = false;
            zentevikLabel5.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel5.Dock = DockStyle.Fill;
            zentevikLabel5.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel5.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel5.Location = new System.Drawing.Point(536, 27);
            zentevikLabel5.Name = "zentevikLabel5";
            zentevikLabel5.Size = new System.Drawing.Size(249, 27);
            zentevikLabel5.TabIndex = 375;
            zentevikLabel5.Text = "min";
            zentevikLabel5.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel6
            // 
            zentevikLabel6.AutoSize = false;
            zentevikLabel6.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel6.Dock = DockStyle.Fill;
            zentevikLabel6.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel6.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel6.Location = new System.Drawing.Point(10, 20);
            zentevikLabel6.Name = "zentevikLabel6";
            zentevikLabel6.Size = new System.Drawing.Size(234, 27);
            zentevikLabel6.TabIndex = 374;
            zentevikLabel6.Text = "";
            zentevikLabel6.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel7
            // 
            zentevikLabel7.AutoSize = false;
            zentevikLabel7.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel7.Dock = DockStyle.Fill;
            zentevikLabel7.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel7.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel7.Location = new System.Drawing.Point(536, 20);
            zentevikLabel7.Name = "zentevikLabel7";
            zentevikLabel7.Size = new System.Drawing.Size(249, 27);
            zentevikLabel7.TabIndex = 26;
            zentevikLabel7.Text = "min";
            zentevikLabel7.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel3
            // 
            zentevikLabel3.AutoSize = false;
            zentevikLabel3.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel3.Dock = DockStyle.Fill;
            zentevikLabel3.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel3.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel3.Location = new System.Drawing.Point(10, 2);
            zentevikLabel3.Name = "zentevikLabel3";
            zentevikLabel3.Size = new System.Drawing.Size(99, 27);
            zentevikLabel3.TabIndex = 2;
            zentevikLabel3.Text = "";
            zentevikLabel3.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel2
            // 
            zentevikLabel2.AutoSize = false;
            zentevikLabel2.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel2.Dock = DockStyle.Fill;
            zentevikLabel2.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel2.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel2.Location = new System.Drawing.Point(10, 27);
            zentevikLabel2.Name = "zentevikLabel2";
            zentevikLabel2.Size = new System.Drawing.Size(99, 27);
            zentevikLabel2.TabIndex = 0;
            zentevikLabel2.Text = "";
            zentevikLabel2.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel14
            // 
            zentevikLabel14.AutoSize = false;
            zentevikLabel14.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel14.Dock = DockStyle.Fill;
            zentevikLabel14.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel14.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel14.Location = new System.Drawing.Point(10, 32);
            zentevikLabel14.Name = "zentevikLabel14";
            zentevikLabel14.Size = new System.Drawing.Size(234, 27);
            zentevikLabel14.TabIndex = 346;
            zentevikLabel14.Text = "";
            zentevikLabel14.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel15
            // 
            zentevikLabel15.AutoSize = false;
            zentevikLabel15.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            zentevikLabel15.Dock = DockStyle.Fill;
            zentevikLabel15.Font = new Font("Segoe UI", 9.75F);
            zentevikLabel15.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            zentevikLabel15.Location = new System.Drawing.Point(536, 32);
            zentevikLabel15.Name = "zentevikLabel15";
            zentevikLabel15.Size = new System.Drawing.Size(249, 27);
            zentevikLabel15.TabIndex = 542;
            zentevikLabel15.Text = "%";
            zentevikLabel15.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblGroup5
            // 
            this.lblGroup5.AutoSize = false;
            this.lblGroup5.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblGroup5.Dock = DockStyle.Fill;
            this.lblGroup5.Font = new Font("Segoe UI", 9.75F);
            this.lblGroup5.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblGroup5.Location = new System.Drawing.Point(543, 323);
            this.lblGroup5.Name = "lblGroup5";
            this.lblGroup5.Size = new System.Drawing.Size(249, 27);
            this.lblGroup5.TabIndex = 544;
            this.lblGroup5.Text = "5";
            this.lblGroup5.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblGroup5DaylightOffsetUnit
            // 
            this.lblGroup5DaylightOffsetUnit.AutoSize = false;
            this.lblGroup5DaylightOffsetUnit.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblGroup5DaylightOffsetUnit.Dock = DockStyle.Fill;
            this.lblGroup5DaylightOffsetUnit.Font = new Font("Segoe UI", 9.75F);
            this.lblGroup5DaylightOffsetUnit.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblGroup5DaylightOffsetUnit.Location = new System.Drawing.Point(545, 538);
            this.lblGroup5DaylightOffsetUnit.Name = "lblGroup5DaylightOffsetUnit";
            this.lblGroup5DaylightOffsetUnit.Size = new System.Drawing.Size(196, 27);
            this.lblGroup5DaylightOffsetUnit.TabIndex = 546;
            this.lblGroup5DaylightOffsetUnit.Text = "%";
            this.lblGroup5DaylightOffsetUnit.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblGroup5SwitchOnLevelUnit
            // 
            this.lblGroup5SwitchOnLevelUnit.AutoSize = false;
            this.lblGroup5SwitchOnLevelUnit.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblGroup5SwitchOnLevelUnit.Dock = DockStyle.Fill;
            this.lblGroup5SwitchOnLevelUnit.Font = new Font("Segoe UI", 9.75F);
            this.lblGroup5SwitchOnLevelUnit.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblGroup5SwitchOnLevelUnit.Location = new System.Drawing.Point(545, 221);
            this.lblGroup5SwitchOnLevelUnit.Name = "lblGroup5SwitchOnLevelUnit";
            this.lblGroup5SwitchOnLevelUnit.Size = new System.Drawing.Size(196, 27);
            this.lblGroup5SwitchOnLevelUnit.TabIndex = 547;
            this.lblGroup5SwitchOnLevelUnit.Text = "%";
            this.lblGroup5SwitchOnLevelUnit.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // gbGroupBasedLinking
            // 
            this.tableLayoutPanel.SetColumnSpan(this.gbGroupBasedLinking, 15);
            this.gbGroupBasedLinking.Controls.Add(this.tlpGroupBasedLinking);
            this.gbGroupBasedLinking.Dock = DockStyle.Fill;
            this.gbGroupBasedLinking.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold);
            this.gbGroupBasedLinking.Location = new System.Drawing.Point(10, 548);
            this.gbGroupBasedLinking.Name = "gbGroupBasedLinking";
            this.gbGroupBasedLinking.Size = new System.Drawing.Size(549, 97);
            this.gbGroupBasedLinking.TabIndex = 1;
            this.gbGroupBasedLinking.TabStop = false;
            this.gbGroupBasedLinking.Text = "Mode & Group-Based Linking";
            this.gbGroupBasedLinking.WidgetStatus =  BorderStatus.Changed;
            // 
            // tlpGroupBasedLinking
            // 
            this.tlpGroupBasedLinking.ColumnCount = 10;
            this.tlpGroupBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 162F));
            this.tlpGroupBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 163F));
            this.tlpGroupBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpGroupBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tlpGroupBasedLinking.Controls.Add(zentevikLabel3, 2, 2);
            this.tlpGroupBasedLinking.Controls.Add(zentevikLabel2, 2, 0);
            this.tlpGroupBasedLinking.Controls.Add(this.cboBaseGroup, 0, 2);
            this.tlpGroupBasedLinking.Controls.Add(this.cboSecondaryGroup, 0, 0);
            this.tlpGroupBasedLinking.Dock = DockStyle.Fill;
            this.tlpGroupBasedLinking.Location = new System.Drawing.Point(10, 5);
            this.tlpGroupBasedLinking.Name = "tlpGroupBasedLinking";
            this.tlpGroupBasedLinking.RowCount = 10;
            this.tlpGroupBasedLinking.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tlpGroupBasedLinking.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tlpGroupBasedLinking.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpGroupBasedLinking.Size = new System.Drawing.Size(550, 48);
            this.tlpGroupBasedLinking.TabIndex = 2;
            // 
            // cboBaseGroup
            // 
            this.cboBaseGroup.BackColor = Color.White;
            this.cboBaseGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboBaseGroup.Font = new Font("Segoe UI", 9.75F);
            this.cboBaseGroup.ForeColor = Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboBaseGroup.FormattingEnabled = false;
            this.cboBaseGroup.Location = new System.Drawing.Point(150, 10);
            this.cboBaseGroup.Name = "cboBaseGroup";
            this.cboBaseGroup.Size = new System.Drawing.Size(141, 76);
            this.cboBaseGroup.TabIndex = 185;
            this.cboBaseGroup.WidgetStatus =  BorderStatus.Changed;
            this.cboBaseGroup.SelectedIndexChanged += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // cboSecondaryGroup
            // 
            this.cboSecondaryGroup.BackColor = Color.White;
            this.cboSecondaryGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboSecondaryGroup.Font = new Font("Segoe UI", 9.75F);
            this.cboSecondaryGroup.ForeColor = Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboSecondaryGroup.FormattingEnabled = false;
            this.cboSecondaryGroup.Location = new System.Drawing.Point(150, 130);
            this.cboSecondaryGroup.Name = "cboSecondaryGroup";
            this.cboSecondaryGroup.Size = new System.Drawing.Size(141, 76);
            this.cboSecondaryGroup.TabIndex = 4;
            this.cboSecondaryGroup.WidgetStatus =  BorderStatus.Changed;
            this.cboSecondaryGroup.SelectedIndexChanged += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // cboLightStatus
            // 
            this.cboLightStatus.BackColor = Color.White;
            this.tableLayoutPanel.SetColumnSpan(this.cboLightStatus, 3);
            this.cboLightStatus.Dock = DockStyle.Fill;
            this.cboLightStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboLightStatus.Font = new Font("Segoe UI", 9.75F);
            this.cboLightStatus.ForeColor = Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboLightStatus.FormattingEnabled = false;
            this.cboLightStatus.Location = new System.Drawing.Point(451, 325);
            this.cboLightStatus.Name = "cboLightStatus";
            this.cboLightStatus.Size = new System.Drawing.Size(106, 76);
            this.cboLightStatus.TabIndex = 11;
            this.cboLightStatus.WidgetStatus =  BorderStatus.Changed;
            this.cboLightStatus.SelectedIndexChanged += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // cboGroup4OccupancyMode
            // 
            this.cboGroup4OccupancyMode.BackColor = Color.White;
            this.tableLayoutPanel.SetColumnSpan(this.cboGroup4OccupancyMode, 3);
            this.cboGroup4OccupancyMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboGroup4OccupancyMode.Font = new Font("Segoe UI", 9.75F);
            this.cboGroup4OccupancyMode.ForeColor = Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboGroup4OccupancyMode.FormattingEnabled = false;
            this.cboGroup4OccupancyMode.Location = new System.Drawing.Point(540, 541);
            this.cboGroup4OccupancyMode.Name = "cboGroup4OccupancyMode";
            this.cboGroup4OccupancyMode.Size = new System.Drawing.Size(141, 76);
            this.cboGroup4OccupancyMode.TabIndex = 27;
            this.cboGroup4OccupancyMode.WidgetStatus =  BorderStatus.Changed;
            this.cboGroup4OccupancyMode.SelectedIndexChanged += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // cboGroup3OccupancyMode
            // 
            this.cboGroup3OccupancyMode.BackColor = Color.White;
            this.tableLayoutPanel.SetColumnSpan(this.cboGroup3OccupancyMode, 3);
            this.cboGroup3OccupancyMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboGroup3OccupancyMode.Font = new Font("Segoe UI", 9.75F);
            this.cboGroup3OccupancyMode.ForeColor = Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboGroup3OccupancyMode.FormattingEnabled = false;
            this.cboGroup3OccupancyMode.Location = new System.Drawing.Point(498, 541);
            this.cboGroup3OccupancyMode.Name = "cboGroup3OccupancyMode";
            this.cboGroup3OccupancyMode.Size = new System.Drawing.Size(141, 76);
            this.cboGroup3OccupancyMode.TabIndex = 230;
            this.cboGroup3OccupancyMode.WidgetStatus =  BorderStatus.Changed;
            this.cboGroup3OccupancyMode.SelectedIndexChanged += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // cboGroup2OccupancyMode
            // 
            this.cboGroup2OccupancyMode.BackColor = Color.White;
            this.tableLayoutPanel.SetColumnSpan(this.cboGroup2OccupancyMode, 3);
            this.cboGroup2OccupancyMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboGroup2OccupancyMode.Font = new Font("Segoe UI", 9.75F);
            this.cboGroup2OccupancyMode.ForeColor = Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboGroup2OccupancyMode.FormattingEnabled = false;
            this.cboGroup2OccupancyMode.Location = new System.Drawing.Point(536, 541);
            this.cboGroup2OccupancyMode.Name = "cboGroup2OccupancyMode";
            this.cboGroup2OccupancyMode.Size = new System.Drawing.Size(141, 76);
            this.cboGroup2OccupancyMode.TabIndex = 87;
            this.cboGroup2OccupancyMode.WidgetStatus =  BorderStatus.Changed;
            this.cboGroup2OccupancyMode.SelectedIndexChanged += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // cboGroup1OccupancyMode
            // 
            this.cboGroup1OccupancyMode.BackColor = Color.White;
            this.tableLayoutPanel.SetColumnSpan(this.cboGroup1OccupancyMode, 3);
            this.cboGroup1OccupancyMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboGroup1OccupancyMode.Font = new Font("Segoe UI", 9.75F);
            this.cboGroup1OccupancyMode.ForeColor = Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboGroup1OccupancyMode.FormattingEnabled = false;
            this.cboGroup1OccupancyMode.Location = new System.Drawing.Point(451, 541);
            this.cboGroup1OccupancyMode.Name = "cboGroup1OccupancyMode";
            this.cboGroup1OccupancyMode.Size = new System.Drawing.Size(141, 76);
            this.cboGroup1OccupancyMode.TabIndex = 14;
            this.cboGroup1OccupancyMode.WidgetStatus =  BorderStatus.Changed;
            this.cboGroup1OccupancyMode.SelectedIndexChanged += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // cboGroup4DaylightOffset
            // 
            this.cboGroup4DaylightOffset.BackColor = Color.White;
            this.cboGroup4DaylightOffset.Dock = DockStyle.Fill;
            this.cboGroup4DaylightOffset.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboGroup4DaylightOffset.Font = new Font("Segoe UI", 9.75F);
            this.cboGroup4DaylightOffset.ForeColor = Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboGroup4DaylightOffset.FormattingEnabled = false;
            this.cboGroup4DaylightOffset.Location = new System.Drawing.Point(540, 551);
            this.cboGroup4DaylightOffset.Name = "cboGroup4DaylightOffset";
            this.cboGroup4DaylightOffset.Size = new System.Drawing.Size(249, 76);
            this.cboGroup4DaylightOffset.TabIndex = 83;
            this.cboGroup4DaylightOffset.WidgetStatus =  BorderStatus.Changed;
            this.cboGroup4DaylightOffset.SelectedIndexChanged += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // cboGroup3DaylightOffset
            // 
            this.cboGroup3DaylightOffset.BackColor = Color.White;
            this.cboGroup3DaylightOffset.Dock = DockStyle.Fill;
            this.cboGroup3DaylightOffset.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboGroup3DaylightOffset.Font = new Font("Segoe UI", 9.75F);
            this.cboGroup3DaylightOffset.ForeColor = Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboGroup3DaylightOffset.FormattingEnabled = false;
            this.cboGroup3DaylightOffset.Location = new System.Drawing.Point(498, 551);
            this.cboGroup3DaylightOffset.Name = "cboGroup3DaylightOffset";
            this.cboGroup3DaylightOffset.Size = new System.Drawing.Size(249, 76);
            this.cboGroup3DaylightOffset.TabIndex = 98;
            this.cboGroup3DaylightOffset.WidgetStatus =  BorderStatus.Changed;
            this.cboGroup3DaylightOffset.SelectedIndexChanged += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // cboGroup2DaylightOffset
            // 
            this.cboGroup2DaylightOffset.BackColor = Color.White;
            this.cboGroup2DaylightOffset.Dock = DockStyle.Fill;
            this.cboGroup2DaylightOffset.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboGroup2DaylightOffset.Font = new Font("Segoe UI", 9.75F);
            this.cboGroup2DaylightOffset.ForeColor = Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboGroup2DaylightOffset.FormattingEnabled = false;
            this.cboGroup2DaylightOffset.Location = new System.Drawing.Point(536, 551);
            this.cboGroup2DaylightOffset.Name = "cboGroup2DaylightOffset";
            this.cboGroup2DaylightOffset.Size = new System.Drawing.Size(249, 76);
            this.cboGroup2DaylightOffset.TabIndex = 78;
            this.cboGroup2DaylightOffset.WidgetStatus =  BorderStatus.Changed;
            this.cboGroup2DaylightOffset.SelectedIndexChanged += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 87;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 164F));
		    this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 134F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 134F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 134F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 134F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 165F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableLayoutPanel.Controls.Add(this.tbDaylightRegulationCutoff, 0, 15);
            this.tableLayoutPanel.Controls.Add(zentevikLabel14, 2, 15);
            this.tableLayoutPanel.Controls.Add(zentevikLabel15, 10, 15);
            this.tableLayoutPanel.Controls.Add(this.lblRetentionTimeUnit, 3, 1);
            this.tableLayoutPanel.Controls.Add(this.cboRetentionTime, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.chkGraceFading, 11, 10);
            this.tableLayoutPanel.Controls.Add(this.lblGraceTimerUnit, 10, 10);
            this.tableLayoutPanel.Controls.Add(this.cboGraceTimer, 0, 10);
            this.tableLayoutPanel.Controls.Add(this.lblRetentionTime, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.lblGraceTimer, 2, 10);
            this.tableLayoutPanel.Controls.Add(this.lblGroup5, 15, 16);
            this.tableLayoutPanel.Controls.Add(zentevikLabel41, 0, 16);
            this.tableLayoutPanel.Controls.Add(zentevikLabel53, 10, 16);
            this.tableLayoutPanel.Controls.Add(zentevikLabel18, 1, 16);
            this.tableLayoutPanel.Controls.Add(zentevikLabel20, 13, 16);
            this.tableLayoutPanel.Controls.Add(this.tbGroup5SwitchOnLevel, 15, 5);
            this.tableLayoutPanel.Controls.Add(this.lblGroup5DaylightOffsetUnit, 16, 66);
            this.tableLayoutPanel.Controls.Add(this.cboGroup5DaylightOffset, 15, 66);
            this.tableLayoutPanel.Controls.Add(this.cboGroup5OccupancyMode, 15, 53);
            this.tableLayoutPanel.Controls.Add(this.lblGroup5SwitchOnLevelUnit, 16, 5);
            this.tableLayoutPanel.Controls.Add(this.chkGroup5DaylightOverride, 15, 18);
            this.tableLayoutPanel.Controls.Add(this.chkGroup4DaylightOverride, 13, 18);
            this.tableLayoutPanel.Controls.Add(this.chkGroup3DaylightOverride, 1, 18);
            this.tableLayoutPanel.Controls.Add(this.chkGroup2DaylightOverride, 10, 18);
            this.tableLayoutPanel.Controls.Add(this.chkGroup1DaylightOverride, 0, 18);
            this.tableLayoutPanel.Controls.Add(zentevikLabel23, 2, 18);
            this.tableLayoutPanel.Controls.Add(zentevikLabel40, 2, 11);
            this.tableLayoutPanel.Controls.Add(this.tbCalibratedSetpoint, 0, 14);
            this.tableLayoutPanel.Controls.Add(this.tbDwellTime, 0, 13);
            this.tableLayoutPanel.Controls.Add(zentevikLabel42, 2, 14);
            this.tableLayoutPanel.Controls.Add(zentevikLabel10, 2, 13);
            this.tableLayoutPanel.Controls.Add(zentevikLabel13, 10, 13);
            this.tableLayoutPanel.Controls.Add(zentevikLabel17, 10, 14);
            this.tableLayoutPanel.Controls.Add(this.chkGroup1DaylightSwitching, 0, 87);
            this.tableLayoutPanel.Controls.Add(this.chkGroup1DaylightRegulation, 0, 69);
            this.tableLayoutPanel.Controls.Add(this.chkGroup2DaylightSwitching, 10, 87);
            this.tableLayoutPanel.Controls.Add(this.chkGroup2DaylightRegulation, 10, 69);
            this.tableLayoutPanel.Controls.Add(this.chkGroup3DaylightSwitching, 1, 87);
            this.tableLayoutPanel.Controls.Add(this.chkGroup3DaylightRegulation, 1, 69);
            this.tableLayoutPanel.Controls.Add(this.chkGroup4DaylightSwitching, 13, 87);
            this.tableLayoutPanel.Controls.Add(this.chkGroup4DaylightRegulation, 13, 69);
            this.tableLayoutPanel.Controls.Add(this.chkGroup5DaylightSwitching, 15, 87);
            this.tableLayoutPanel.Controls.Add(this.chkGroup5DaylightRegulation, 15, 69);
            this.tableLayoutPanel.Controls.Add(zentevikLabel28, 2, 69);
            this.tableLayoutPanel.Controls.Add(this.tbGroup1SwitchOnLevel, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.tbGroup2SwitchOnLevel, 10, 5);
            this.tableLayoutPanel.Controls.Add(this.tbGroup3SwitchOnLevel, 1, 5);
            this.tableLayoutPanel.Controls.Add(this.tbGroup4SwitchOnLevel, 13, 5);
            this.tableLayoutPanel.Controls.Add(zentevikLabel30, 2, 2);
            this.tableLayoutPanel.Controls.Add(zentevikLabel29, 10, 2);
            this.tableLayoutPanel.Controls.Add(zentevikLabel27, 14, 5);
            this.tableLayoutPanel.Controls.Add(zentevikLabel26, 12, 5);
            this.tableLayoutPanel.Controls.Add(zentevikLabel12, 11, 5);
            this.tableLayoutPanel.Controls.Add(zentevikLabel11, 3, 5);
            this.tableLayoutPanel.Controls.Add(zentevikLabel9, 2, 5);
            this.tableLayoutPanel.Controls.Add(this.cboLightStatus, 0, 11);
            this.tableLayoutPanel.Controls.Add(zentevikLabel8, 2, 12);
            this.tableLayoutPanel.Controls.Add(zentevikLabel33, 10, 12);
            this.tableLayoutPanel.Controls.Add(zentevikLabel19, 12, 66);
            this.tableLayoutPanel.Controls.Add(zentevikLabel24, 14, 66);
            this.tableLayoutPanel.Controls.Add(zentevikLabel16, 11, 66);
            this.tableLayoutPanel.Controls.Add(zentevikLabel22, 2, 66);
            this.tableLayoutPanel.Controls.Add(this.cboGroup2DaylightOffset, 10, 66);
            this.tableLayoutPanel.Controls.Add(this.cboGroup3DaylightOffset, 1, 66);
            this.tableLayoutPanel.Controls.Add(this.cboGroup4DaylightOffset, 13, 66);
            this.tableLayoutPanel.Controls.Add(zentevikLabel25, 2, 87);
            this.tableLayoutPanel.Controls.Add(this.cboGroup1OccupancyMode, 0, 53);
            this.tableLayoutPanel.Controls.Add(zentevikLabel47, 2, 53);
            this.tableLayoutPanel.Controls.Add(this.cboGroup2OccupancyMode, 10, 53);
            this.tableLayoutPanel.Controls.Add(this.cboGroup3OccupancyMode, 1, 53);
            this.tableLayoutPanel.Controls.Add(this.cboGroup4OccupancyMode, 13, 53);
            this.tableLayoutPanel.Controls.Add(this.tbBackgroundLevel, 0, 12);
            this.tableLayoutPanel.Controls.Add(this.tbHoldTime, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.tbProlongTime, 0, 0);
            this.tableLayoutPanel.Controls.Add(zentevikLabel4, 2, 0);
            this.tableLayoutPanel.Controls.Add(zentevikLabel6, 2, 3);
            this.tableLayoutPanel.Controls.Add(this.tbSmartTime, 0, 3);
            this.tableLayoutPanel.Controls.Add(zentevikLabel5, 10, 0);
            this.tableLayoutPanel.Controls.Add(zentevikLabel7, 10, 3);
            this.tableLayoutPanel.Controls.Add(this.chkProlongTimeInfinite, 11, 0);
            this.tableLayoutPanel.Controls.Add(this.gbGroupBasedLinking, 2, 230);
            this.tableLayoutPanel.Controls.Add(this.gbModeBasedLink, 2, 79);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(10, 5);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 57;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 161F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(552, 553);
            this.tableLayoutPanel.TabIndex = 2;
            // 
            // tbDaylightRegulationCutoff
            // 
            this.tableLayoutPanel.SetColumnSpan(this.tbDaylightRegulationCutoff, 3);
            this.tbDaylightRegulationCutoff.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tbDaylightRegulationCutoff.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDaylightRegulationCutoff.Dock = DockStyle.Fill;
            this.tbDaylightRegulationCutoff.Font = new Font("Segoe UI", 9.75F);
            this.tbDaylightRegulationCutoff.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.tbDaylightRegulationCutoff.Location = new System.Drawing.Point(451, 452);
            this.tbDaylightRegulationCutoff.MaxLength = 3;
            this.tbDaylightRegulationCutoff.Name = "tbDaylightRegulationCutoff";
            this.tbDaylightRegulationCutoff.Size = new System.Drawing.Size(106, 230);
            this.tbDaylightRegulationCutoff.TabIndex = 554;
            this.tbDaylightRegulationCutoff.WidgetStatus =  BorderStatus.Changed;
            this.tbDaylightRegulationCutoff.KeyPress += new KeyPressEventHandler(this.FilterDigitKeyPress);
            this.tbDaylightRegulationCutoff.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateIntegerTextBox);
            this.tbDaylightRegulationCutoff.Validated += new System.EventHandler(this.DaylightRegulationCutoffChanged);
            // 
            // lblRetentionTimeUnit
            // 
            this.lblRetentionTimeUnit.AutoSize = false;
            this.lblRetentionTimeUnit.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblRetentionTimeUnit.Dock = DockStyle.Fill;
            this.lblRetentionTimeUnit.Font = new Font("Segoe UI", 9.75F);
            this.lblRetentionTimeUnit.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblRetentionTimeUnit.Location = new System.Drawing.Point(536, 29);
            this.lblRetentionTimeUnit.Name = "lblRetentionTimeUnit";
            this.lblRetentionTimeUnit.Size = new System.Drawing.Size(249, 27);
            this.lblRetentionTimeUnit.TabIndex = 555;
            this.lblRetentionTimeUnit.Text = "min";
            this.lblRetentionTimeUnit.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // cboRetentionTime
            // 
            this.cboRetentionTime.BackColor = Color.White;
            this.tableLayoutPanel.SetColumnSpan(this.cboRetentionTime, 3);
            this.cboRetentionTime.Dock = DockStyle.Fill;
            this.cboRetentionTime.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboRetentionTime.Font = new Font("Segoe UI", 9.75F);
            this.cboRetentionTime.ForeColor = Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboRetentionTime.FormattingEnabled = false;
            this.cboRetentionTime.Location = new System.Drawing.Point(451, 137);
            this.cboRetentionTime.Name = "cboRetentionTime";
            this.cboRetentionTime.Size = new System.Drawing.Size(106, 76);
            this.cboRetentionTime.TabIndex = 556;
            this.cboRetentionTime.WidgetStatus =  BorderStatus.Changed;
            this.cboRetentionTime.SelectedIndexChanged += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // chkGraceFading
            // 
            this.chkGraceFading.Checked = false;
            this.chkGraceFading.ChildTag = null;
            this.tableLayoutPanel.SetColumnSpan(this.chkGraceFading, 10);
            this.chkGraceFading.Dock = DockStyle.Fill;
            this.chkGraceFading.Font = new Font("Segoe UI", 9.75F);
            this.chkGraceFading.LabelText = "Grace Fading";
            this.chkGraceFading.Location = new System.Drawing.Point(383, 232);
            this.chkGraceFading.Name = "checkBox3";
            this.chkGraceFading.ParentTag = null;
            this.chkGraceFading.Size = new System.Drawing.Size(557, 230);
            this.chkGraceFading.TabIndex = 558;
            this.chkGraceFading.WidgetStatus =  BorderStatus.Changed;
            this.chkGraceFading.CheckChangedEvent += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // lblGraceTimerUnit
            // 
            this.lblGraceTimerUnit.AutoSize = false;
            this.lblGraceTimerUnit.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblGraceTimerUnit.Dock = DockStyle.Fill;
            this.lblGraceTimerUnit.Font = new Font("Segoe UI", 9.75F);
            this.lblGraceTimerUnit.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblGraceTimerUnit.Location = new System.Drawing.Point(536, 28);
            this.lblGraceTimerUnit.Name = "lblGraceTimerUnit";
            this.lblGraceTimerUnit.Size = new System.Drawing.Size(249, 27);
            this.lblGraceTimerUnit.TabIndex = 559;
            this.lblGraceTimerUnit.Text = "s";
            this.lblGraceTimerUnit.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // cboGraceTimer
            // 
            this.cboGraceTimer.BackColor = Color.White;
            this.tableLayoutPanel.SetColumnSpan(this.cboGraceTimer, 3);
            this.cboGraceTimer.Dock = DockStyle.Fill;
            this.cboGraceTimer.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboGraceTimer.Font = new Font("Segoe UI", 9.75F);
            this.cboGraceTimer.ForeColor = Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboGraceTimer.FormattingEnabled = false;
            this.cboGraceTimer.Location = new System.Drawing.Point(451, 232);
            this.cboGraceTimer.Name = "cboGraceTimer";
            this.cboGraceTimer.Size = new System.Drawing.Size(106, 76);
            this.cboGraceTimer.TabIndex = 560;
            this.cboGraceTimer.WidgetStatus =  BorderStatus.Changed;
            this.cboGraceTimer.SelectedIndexChanged += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // lblRetentionTime
            // 
            this.lblRetentionTime.AutoSize = false;
            this.lblRetentionTime.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblRetentionTime.Dock = DockStyle.Fill;
            this.lblRetentionTime.Font = new Font("Segoe UI", 9.75F);
            this.lblRetentionTime.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblRetentionTime.Location = new System.Drawing.Point(10, 29);
            this.lblRetentionTime.Name = "lblRetentionTime";
            this.lblRetentionTime.Size = new System.Drawing.Size(234, 27);
            this.lblRetentionTime.TabIndex = 561;
            this.lblRetentionTime.Text = "Artificial Occupancy Grace Timer";
            this.lblRetentionTime.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblGraceTimer
            // 
            this.lblGraceTimer.AutoSize = false;
            this.lblGraceTimer.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblGraceTimer.Dock = DockStyle.Fill;
            this.lblGraceTimer.Font = new Font("Segoe UI", 9.75F);
            this.lblGraceTimer.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblGraceTimer.Location = new System.Drawing.Point(10, 28);
            this.lblGraceTimer.Name = "lblGraceTimer";
            this.lblGraceTimer.Size = new System.Drawing.Size(234, 27);
            this.lblGraceTimer.TabIndex = 562;
            this.lblGraceTimer.Text = "Grace Timer";
            this.lblGraceTimer.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tbGroup5SwitchOnLevel
            // 
            this.tbGroup5SwitchOnLevel.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tbGroup5SwitchOnLevel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbGroup5SwitchOnLevel.Dock = DockStyle.Fill;
            this.tbGroup5SwitchOnLevel.Font = new Font("Segoe UI", 9.75F);
            this.tbGroup5SwitchOnLevel.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.tbGroup5SwitchOnLevel.Location = new System.Drawing.Point(543, 521);
            this.tbGroup5SwitchOnLevel.MaxLength = 1;
            this.tbGroup5SwitchOnLevel.Name = "tbGroup5SwitchOnLevel";
            this.tbGroup5SwitchOnLevel.Size = new System.Drawing.Size(249, 230);
            this.tbGroup5SwitchOnLevel.TabIndex = 563;
            this.tbGroup5SwitchOnLevel.WidgetStatus =  BorderStatus.Changed;
            this.tbGroup5SwitchOnLevel.KeyPress += new KeyPressEventHandler(this.FilterDigitKeyPress);
            this.tbGroup5SwitchOnLevel.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateIntegerTextBox);
            this.tbGroup5SwitchOnLevel.Validated += new System.EventHandler(this.Group5SwitchOnLevelChanged);
            // 
            // cboGroup5DaylightOffset
            // 
            this.cboGroup5DaylightOffset.BackColor = Color.White;
            this.cboGroup5DaylightOffset.Dock = DockStyle.Fill;
            this.cboGroup5DaylightOffset.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboGroup5DaylightOffset.Font = new Font("Segoe UI", 9.75F);
            this.cboGroup5DaylightOffset.ForeColor = Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboGroup5DaylightOffset.FormattingEnabled = false;
            this.cboGroup5DaylightOffset.Location = new System.Drawing.Point(543, 551);
            this.cboGroup5DaylightOffset.Name = "cboGroup5DaylightOffset";
            this.cboGroup5DaylightOffset.Size = new System.Drawing.Size(249, 76);
            this.cboGroup5DaylightOffset.TabIndex = 564;
            this.cboGroup5DaylightOffset.WidgetStatus =  BorderStatus.Changed;
            this.cboGroup5DaylightOffset.SelectedIndexChanged += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // cboGroup5OccupancyMode
            // 
            this.cboGroup5OccupancyMode.BackColor = Color.White;
            this.tableLayoutPanel.SetColumnSpan(this.cboGroup5OccupancyMode, 3);
            this.cboGroup5OccupancyMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboGroup5OccupancyMode.Font = new Font("Segoe UI", 9.75F);
            this.cboGroup5OccupancyMode.ForeColor = Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboGroup5OccupancyMode.FormattingEnabled = false;
            this.cboGroup5OccupancyMode.Location = new System.Drawing.Point(543, 541);
            this.cboGroup5OccupancyMode.Name = "cboGroup5OccupancyMode";
            this.cboGroup5OccupancyMode.Size = new System.Drawing.Size(141, 76);
            this.cboGroup5OccupancyMode.TabIndex = 565;
            this.cboGroup5OccupancyMode.WidgetStatus =  BorderStatus.Changed;
            this.cboGroup5OccupancyMode.SelectedIndexChanged += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // chkGroup5DaylightOverride
            // 
            this.chkGroup5DaylightOverride.Checked = false;
            this.chkGroup5DaylightOverride.ChildTag = null;
            this.chkGroup5DaylightOverride.Dock = DockStyle.Fill;
            this.chkGroup5DaylightOverride.Font = new Font("Segoe UI", 9.75F);
            this.chkGroup5DaylightOverride.LabelText = null;
            this.chkGroup5DaylightOverride.Location = new System.Drawing.Point(543, 566);
            this.chkGroup5DaylightOverride.Name = "chkGroup5DaylightOverride";
            this.chkGroup5DaylightOverride.ParentTag = null;
            this.chkGroup5DaylightOverride.Size = new System.Drawing.Size(249, 230);
            this.chkGroup5DaylightOverride.TabIndex = 4;
            this.chkGroup5DaylightOverride.WidgetStatus =  BorderStatus.Changed;
            this.chkGroup5DaylightOverride.CheckChangedEvent += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // chkGroup4DaylightOverride
            // 
            this.chkGroup4DaylightOverride.Checked = false;
            this.chkGroup4DaylightOverride.ChildTag = null;
            this.chkGroup4DaylightOverride.Dock = DockStyle.Fill;
            this.chkGroup4DaylightOverride.Font = new Font("Segoe UI", 9.75F);
            this.chkGroup4DaylightOverride.LabelText = null;
            this.chkGroup4DaylightOverride.Location = new System.Drawing.Point(540, 566);
            this.chkGroup4DaylightOverride.Name = "chkGroup4DaylightOverride";
            this.chkGroup4DaylightOverride.ParentTag = null;
            this.chkGroup4DaylightOverride.Size = new System.Drawing.Size(249, 230);
            this.chkGroup4DaylightOverride.TabIndex = 186;
            this.chkGroup4DaylightOverride.WidgetStatus =  BorderStatus.Changed;
            this.chkGroup4DaylightOverride.CheckChangedEvent += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // chkGroup3DaylightOverride
            // 
            this.chkGroup3DaylightOverride.Checked = false;
            this.chkGroup3DaylightOverride.ChildTag = null;
            this.chkGroup3DaylightOverride.Dock = DockStyle.Fill;
            this.chkGroup3DaylightOverride.Font = new Font("Segoe UI", 9.75F);
            this.chkGroup3DaylightOverride.LabelText = null;
            this.chkGroup3DaylightOverride.Location = new System.Drawing.Point(498, 566);
            this.chkGroup3DaylightOverride.Name = "chkGroup3DaylightOverride";
            this.chkGroup3DaylightOverride.ParentTag = null;
            this.chkGroup3DaylightOverride.Size = new System.Drawing.Size(249, 230);
            this.chkGroup3DaylightOverride.TabIndex = 21;
            this.chkGroup3DaylightOverride.WidgetStatus =  BorderStatus.Changed;
            this.chkGroup3DaylightOverride.CheckChangedEvent += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // chkGroup2DaylightOverride
            // 
            this.chkGroup2DaylightOverride.Checked = false;
            this.chkGroup2DaylightOverride.ChildTag = null;
            this.chkGroup2DaylightOverride.Dock = DockStyle.Fill;
            this.chkGroup2DaylightOverride.Font = new Font("Segoe UI", 9.75F);
            this.chkGroup2DaylightOverride.LabelText = null;
            this.chkGroup2DaylightOverride.Location = new System.Drawing.Point(536, 566);
            this.chkGroup2DaylightOverride.Name = "chkGroup2DaylightOverride";
            this.chkGroup2DaylightOverride.ParentTag = null;
            this.chkGroup2DaylightOverride.Size = new System.Drawing.Size(249, 230);            this.chkGroup2DaylightOverride.TabIndex = 69;
            this.chkGroup2DaylightOverride.WidgetStatus =  BorderStatus.Changed;
            this.chkGroup2DaylightOverride.CheckChangedEvent += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // chkGroup1DaylightOverride
            // 
            this.chkGroup1DaylightOverride.Checked = false;
            this.chkGroup1DaylightOverride.ChildTag = null;
            this.chkGroup1DaylightOverride.Dock = DockStyle.Fill;
            this.chkGroup1DaylightOverride.Font = new Font("Segoe UI", 9.75F);
            this.chkGroup1DaylightOverride.LabelText = null;
            this.chkGroup1DaylightOverride.Location = new System.Drawing.Point(451, 566);
            this.chkGroup1DaylightOverride.Name = "chkGroup1DaylightOverride";
            this.chkGroup1DaylightOverride.ParentTag = null;
            this.chkGroup1DaylightOverride.Size = new System.Drawing.Size(249, 230);
            this.chkGroup1DaylightOverride.TabIndex = 15;
            this.chkGroup1DaylightOverride.WidgetStatus =  BorderStatus.Changed;
            this.chkGroup1DaylightOverride.CheckChangedEvent += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // tbCalibratedSetpoint
            // 
            this.tbCalibratedSetpoint.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tbCalibratedSetpoint.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tableLayoutPanel.SetColumnSpan(this.tbCalibratedSetpoint, 3);
            this.tbCalibratedSetpoint.Dock = DockStyle.Fill;
            this.tbCalibratedSetpoint.Font = new Font("Segoe UI", 9.75F);
            this.tbCalibratedSetpoint.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.tbCalibratedSetpoint.Location = new System.Drawing.Point(451, 416);
            this.tbCalibratedSetpoint.MaxLength = 1;
            this.tbCalibratedSetpoint.Name = "tbCalibratedSetpoint";
            this.tbCalibratedSetpoint.Size = new System.Drawing.Size(106, 230);
            this.tbCalibratedSetpoint.TabIndex = 13;
            this.tbCalibratedSetpoint.WidgetStatus =  BorderStatus.Changed;
            this.tbCalibratedSetpoint.KeyPress += new KeyPressEventHandler(this.FilterDigitKeyPress);
            this.tbCalibratedSetpoint.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateIntegerTextBox);
            this.tbCalibratedSetpoint.Validated += new System.EventHandler(this.CalibratedSetpointChanged);
            // 
            // tbDwellTime
            // 
            this.tbDwellTime.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tbDwellTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tableLayoutPanel.SetColumnSpan(this.tbDwellTime, 3);
            this.tbDwellTime.Dock = DockStyle.Fill;
            this.tbDwellTime.Font = new Font("Segoe UI", 9.75F);
            this.tbDwellTime.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.tbDwellTime.Location = new System.Drawing.Point(451, 99);
            this.tbDwellTime.MaxLength = 1;
            this.tbDwellTime.Name = "tbDwellTime";
            this.tbDwellTime.Size = new System.Drawing.Size(106, 230);
            this.tbDwellTime.TabIndex = 12;
            this.tbDwellTime.WidgetStatus =  BorderStatus.Changed;
            this.tbDwellTime.KeyPress += new KeyPressEventHandler(this.FilterDigitKeyPress);
            this.tbDwellTime.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateIntegerTextBox);
            this.tbDwellTime.Validated += new System.EventHandler(this.DwellTimeChanged);
            // 
            // chkGroup1DaylightSwitching
            // 
            this.chkGroup1DaylightSwitching.Checked = false;
            this.chkGroup1DaylightSwitching.ChildTag = null;
            this.chkGroup1DaylightSwitching.Dock = DockStyle.Fill;
            this.chkGroup1DaylightSwitching.Font = new Font("Segoe UI", 9.75F);
            this.chkGroup1DaylightSwitching.LabelText = null;
            this.chkGroup1DaylightSwitching.Location = new System.Drawing.Point(451, 341);
            this.chkGroup1DaylightSwitching.Name = "chkGroup1DaylightSwitching";
            this.chkGroup1DaylightSwitching.ParentTag = null;
            this.chkGroup1DaylightSwitching.Size = new System.Drawing.Size(249, 230);
            this.chkGroup1DaylightSwitching.TabIndex = 16;
            this.chkGroup1DaylightSwitching.WidgetStatus =  BorderStatus.Changed;
            this.chkGroup1DaylightSwitching.CheckChangedEvent += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // chkGroup1DaylightRegulation
            // 
            this.chkGroup1DaylightRegulation.Checked = false;
            this.chkGroup1DaylightRegulation.ChildTag = null;
            this.chkGroup1DaylightRegulation.Dock = DockStyle.Fill;
            this.chkGroup1DaylightRegulation.Font = new Font("Segoe UI", 9.75F);
            this.chkGroup1DaylightRegulation.LabelText = null;
            this.chkGroup1DaylightRegulation.Location = new System.Drawing.Point(451, 305);
            this.chkGroup1DaylightRegulation.Name = "chkGroup1DaylightRegulation";
            this.chkGroup1DaylightRegulation.ParentTag = null;
            this.chkGroup1DaylightRegulation.Size = new System.Drawing.Size(249, 230);
            this.chkGroup1DaylightRegulation.TabIndex = 44;
            this.chkGroup1DaylightRegulation.WidgetStatus =  BorderStatus.Changed;
            this.chkGroup1DaylightRegulation.CheckChangedEvent += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // chkGroup2DaylightSwitching
            // 
            this.chkGroup2DaylightSwitching.Checked = false;
            this.chkGroup2DaylightSwitching.ChildTag = null;
            this.chkGroup2DaylightSwitching.Dock = DockStyle.Fill;
            this.chkGroup2DaylightSwitching.Font = new Font("Segoe UI", 9.75F);
            this.chkGroup2DaylightSwitching.LabelText = null;
            this.chkGroup2DaylightSwitching.Location = new System.Drawing.Point(536, 341);
            this.chkGroup2DaylightSwitching.Name = "chkGroup2DaylightSwitching";
            this.chkGroup2DaylightSwitching.ParentTag = null;
            this.chkGroup2DaylightSwitching.Size = new System.Drawing.Size(249, 230);
            this.chkGroup2DaylightSwitching.TabIndex = 66;
            this.chkGroup2DaylightSwitching.WidgetStatus =  BorderStatus.Changed;
            this.chkGroup2DaylightSwitching.CheckChangedEvent += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // chkGroup2DaylightRegulation
            // 
            this.chkGroup2DaylightRegulation.Checked = false;
            this.chkGroup2DaylightRegulation.ChildTag = null;
            this.chkGroup2DaylightRegulation.Dock = DockStyle.Fill;
            this.chkGroup2DaylightRegulation.Font = new Font("Segoe UI", 9.75F);
            this.chkGroup2DaylightRegulation.LabelText = null;
            this.chkGroup2DaylightRegulation.Location = new System.Drawing.Point(536, 305);
            this.chkGroup2DaylightRegulation.Name = "chkGroup2DaylightRegulation";
            this.chkGroup2DaylightRegulation.ParentTag = null;
            this.chkGroup2DaylightRegulation.Size = new System.Drawing.Size(249, 230);
            this.chkGroup2DaylightRegulation.TabIndex = 5;
            this.chkGroup2DaylightRegulation.WidgetStatus =  BorderStatus.Changed;
            this.chkGroup2DaylightRegulation.CheckChangedEvent += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // chkGroup3DaylightSwitching
            // 
            this.chkGroup3DaylightSwitching.Checked = false;
            this.chkGroup3DaylightSwitching.ChildTag = null;
            this.chkGroup3DaylightSwitching.Dock = DockStyle.Fill;
            this.chkGroup3DaylightSwitching.Font = new Font("Segoe UI", 9.75F);
            this.chkGroup3DaylightSwitching.LabelText = null;
            this.chkGroup3DaylightSwitching.Location = new System.Drawing.Point(498, 341);
            this.chkGroup3DaylightSwitching.Name = "chkGroup3DaylightSwitching";
            this.chkGroup3DaylightSwitching.ParentTag = null;
            this.chkGroup3DaylightSwitching.Size = new System.Drawing.Size(249, 230);
            this.chkGroup3DaylightSwitching.TabIndex = 76;
            this.chkGroup3DaylightSwitching.WidgetStatus =  BorderStatus.Changed;
            this.chkGroup3DaylightSwitching.CheckChangedEvent += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // chkGroup3DaylightRegulation
            // 
            this.chkGroup3DaylightRegulation.Checked = false;
            this.chkGroup3DaylightRegulation.ChildTag = null;
            this.chkGroup3DaylightRegulation.Dock = DockStyle.Fill;
            this.chkGroup3DaylightRegulation.Font = new Font("Segoe UI", 9.75F);
            this.chkGroup3DaylightRegulation.LabelText = null;
            this.chkGroup3DaylightRegulation.Location = new System.Drawing.Point(498, 305);
            this.chkGroup3DaylightRegulation.Name = "chkGroup3DaylightRegulation";
            this.chkGroup3DaylightRegulation.ParentTag = null;
            this.chkGroup3DaylightRegulation.Size = new System.Drawing.Size(249, 230);
            this.chkGroup3DaylightRegulation.TabIndex = 165;
            this.chkGroup3DaylightRegulation.WidgetStatus =  BorderStatus.Changed;
            this.chkGroup3DaylightRegulation.CheckChangedEvent += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // chkGroup4DaylightSwitching
            // 
            this.chkGroup4DaylightSwitching.Checked = false;
            this.chkGroup4DaylightSwitching.ChildTag = null;
            this.chkGroup4DaylightSwitching.Dock = DockStyle.Fill;
            this.chkGroup4DaylightSwitching.Font = new Font("Segoe UI", 9.75F);
            this.chkGroup4DaylightSwitching.LabelText = null;
            this.chkGroup4DaylightSwitching.Location = new System.Drawing.Point(540, 341);
            this.chkGroup4DaylightSwitching.Name = "chkGroup4DaylightSwitching";
            this.chkGroup4DaylightSwitching.ParentTag = null;
            this.chkGroup4DaylightSwitching.Size = new System.Drawing.Size(249, 230);
            this.chkGroup4DaylightSwitching.TabIndex = 73;
            this.chkGroup4DaylightSwitching.WidgetStatus =  BorderStatus.Changed;
            this.chkGroup4DaylightSwitching.CheckChangedEvent += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // chkGroup4DaylightRegulation
            // 
            this.chkGroup4DaylightRegulation.Checked = false;
            this.chkGroup4DaylightRegulation.ChildTag = null;
            this.chkGroup4DaylightRegulation.Dock = DockStyle.Fill;
            this.chkGroup4DaylightRegulation.Font = new Font("Segoe UI", 9.75F);
            this.chkGroup4DaylightRegulation.LabelText = null;
            this.chkGroup4DaylightRegulation.Location = new System.Drawing.Point(540, 305);
            this.chkGroup4DaylightRegulation.Name = "chkGroup4DaylightRegulation";
            this.chkGroup4DaylightRegulation.ParentTag = null;
            this.chkGroup4DaylightRegulation.Size = new System.Drawing.Size(249, 230);
            this.chkGroup4DaylightRegulation.TabIndex = 130;
            this.chkGroup4DaylightRegulation.WidgetStatus =  BorderStatus.Changed;
            this.chkGroup4DaylightRegulation.CheckChangedEvent += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // chkGroup5DaylightSwitching
            // 
            this.chkGroup5DaylightSwitching.Checked = false;
            this.chkGroup5DaylightSwitching.ChildTag = null;
            this.chkGroup5DaylightSwitching.Dock = DockStyle.Fill;
            this.chkGroup5DaylightSwitching.Font = new Font("Segoe UI", 9.75F);
            this.chkGroup5DaylightSwitching.LabelText = null;
            this.chkGroup5DaylightSwitching.Location = new System.Drawing.Point(543, 341);
            this.chkGroup5DaylightSwitching.Name = "chkGroup5DaylightSwitching";
            this.chkGroup5DaylightSwitching.ParentTag = null;
            this.chkGroup5DaylightSwitching.Size = new System.Drawing.Size(249, 230);
            this.chkGroup5DaylightSwitching.TabIndex = 154;
            this.chkGroup5DaylightSwitching.WidgetStatus =  BorderStatus.Changed;
            this.chkGroup5DaylightSwitching.CheckChangedEvent += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // chkGroup5DaylightRegulation
            // 
            this.chkGroup5DaylightRegulation.Checked = false;
            this.chkGroup5DaylightRegulation.ChildTag = null;
            this.chkGroup5DaylightRegulation.Dock = DockStyle.Fill;
            this.chkGroup5DaylightRegulation.Font = new Font("Segoe UI", 9.75F);
            this.chkGroup5DaylightRegulation.LabelText = null;
            this.chkGroup5DaylightRegulation.Location = new System.Drawing.Point(543, 305);
            this.chkGroup5DaylightRegulation.Name = "chkGroup5DaylightRegulation";
            this.chkGroup5DaylightRegulation.ParentTag = null;
            this.chkGroup5DaylightRegulation.Size = new System.Drawing.Size(249, 230);
            this.chkGroup5DaylightRegulation.TabIndex = 184;
            this.chkGroup5DaylightRegulation.WidgetStatus =  BorderStatus.Changed;
            this.chkGroup5DaylightRegulation.CheckChangedEvent += new System.EventHandler(this.OnGenericValueChanged);
            // 
            // tbGroup1SwitchOnLevel
            // 
            this.tbGroup1SwitchOnLevel.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tbGroup1SwitchOnLevel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbGroup1SwitchOnLevel.Dock = DockStyle.Fill;
            this.tbGroup1SwitchOnLevel.Font = new Font("Segoe UI", 9.75F);
            this.tbGroup1SwitchOnLevel.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.tbGroup1SwitchOnLevel.Location = new System.Drawing.Point(451, 521);
            this.tbGroup1SwitchOnLevel.MaxLength = 1;
            this.tbGroup1SwitchOnLevel.Name = "tbGroup1SwitchOnLevel";
            this.tbGroup1SwitchOnLevel.Size = new System.Drawing.Size(249, 230);
            this.tbGroup1SwitchOnLevel.TabIndex = 153;
            this.tbGroup1SwitchOnLevel.WidgetStatus =  BorderStatus.Changed;
            this.tbGroup1SwitchOnLevel.KeyPress += new KeyPressEventHandler(this.FilterDigitKeyPress);
            this.tbGroup1SwitchOnLevel.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateIntegerTextBox);
            this.tbGroup1SwitchOnLevel.Validated += new System.EventHandler(this.Group1SwitchOnLevelChanged);
            // 
            // tbGroup2SwitchOnLevel
            // 
            this.tbGroup2SwitchOnLevel.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tbGroup2SwitchOnLevel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbGroup2SwitchOnLevel.Dock = DockStyle.Fill;
            this.tbGroup2SwitchOnLevel.Font = new Font("Segoe UI", 9.75F);
            this.tbGroup2SwitchOnLevel.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.tbGroup2SwitchOnLevel.Location = new System.Drawing.Point(536, 521);
            this.tbGroup2SwitchOnLevel.MaxLength = 1;
            this.tbGroup2SwitchOnLevel.Name = "tbGroup2SwitchOnLevel";
            this.tbGroup2SwitchOnLevel.Size = new System.Drawing.Size(249, 230);
            this.tbGroup2SwitchOnLevel.TabIndex = 79;
            this.tbGroup2SwitchOnLevel.WidgetStatus =  BorderStatus.Changed;
            this.tbGroup2SwitchOnLevel.KeyPress += new KeyPressEventHandler(this.FilterDigitKeyPress);
            this.tbGroup2SwitchOnLevel.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateIntegerTextBox);
            this.tbGroup2SwitchOnLevel.Validated += new System.EventHandler(this.Group2SwitchOnLevelChanged);
            // 
            // tbGroup3SwitchOnLevel
            // 
            this.tbGroup3SwitchOnLevel.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tbGroup3SwitchOnLevel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbGroup3SwitchOnLevel.Dock = DockStyle.Fill;
            this.tbGroup3SwitchOnLevel.Font = new Font("Segoe UI", 9.75F);
            this.tbGroup3SwitchOnLevel.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.tbGroup3SwitchOnLevel.Location = new System.Drawing.Point(498, 521);
            this.tbGroup3SwitchOnLevel.MaxLength = 1;
            this.tbGroup3SwitchOnLevel.Name = "tbGroup3SwitchOnLevel";
            this.tbGroup3SwitchOnLevel.Size = new System.Drawing.Size(249, 230);            this.tbGroup3SwitchOnLevel.TabIndex = 89;
            this.tbGroup3SwitchOnLevel.WidgetStatus =  BorderStatus.Changed;
            this.tbGroup3SwitchOnLevel.KeyPress += new KeyPressEventHandler(this.FilterDigitKeyPress);
            this.tbGroup3SwitchOnLevel.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateIntegerTextBox);
            this.tbGroup3SwitchOnLevel.Validated += new System.EventHandler(this.Group3SwitchOnLevelChanged);
            // 
            // tbGroup4SwitchOnLevel
            // 
            this.tbGroup4SwitchOnLevel.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tbGroup4SwitchOnLevel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbGroup4SwitchOnLevel.Dock = DockStyle.Fill;
            this.tbGroup4SwitchOnLevel.Font = new Font("Segoe UI", 9.75F);
            this.tbGroup4SwitchOnLevel.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.tbGroup4SwitchOnLevel.Location = new System.Drawing.Point(540, 521);
            this.tbGroup4SwitchOnLevel.MaxLength = 1;
            this.tbGroup4SwitchOnLevel.Name = "tbGroup4SwitchOnLevel";
            this.tbGroup4SwitchOnLevel.Size = new System.Drawing.Size(249, 230);
            this.tbGroup4SwitchOnLevel.TabIndex = 24;
            this.tbGroup4SwitchOnLevel.WidgetStatus =  BorderStatus.Changed;
            this.tbGroup4SwitchOnLevel.KeyPress += new KeyPressEventHandler(this.FilterDigitKeyPress);
            this.tbGroup4SwitchOnLevel.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateIntegerTextBox);
            this.tbGroup4SwitchOnLevel.Validated += new System.EventHandler(this.Group4SwitchOnLevelChanged);
            // 
            // tbBackgroundLevel
            // 
            this.tbBackgroundLevel.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tbBackgroundLevel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tableLayoutPanel.SetColumnSpan(this.tbBackgroundLevel, 3);
            this.tbBackgroundLevel.Dock = DockStyle.Fill;
            this.tbBackgroundLevel.Font = new Font("Segoe UI", 9.75F);
            this.tbBackgroundLevel.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.tbBackgroundLevel.Location = new System.Drawing.Point(451, 35);
            this.tbBackgroundLevel.MaxLength = 1;
            this.tbBackgroundLevel.Name = "tbBackgroundLevel";
            this.tbBackgroundLevel.Size = new System.Drawing.Size(106, 230);
            this.tbBackgroundLevel.TabIndex = 1;
            this.tbBackgroundLevel.WidgetStatus =  BorderStatus.Changed;
            this.tbBackgroundLevel.KeyPress += new KeyPressEventHandler(this.FilterDigitKeyPress);
            this.tbBackgroundLevel.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateIntegerTextBox);
            this.tbBackgroundLevel.Validated += new System.EventHandler(this.BackgroundLevelChanged);
            // 
            // tbHoldTime
            // 
            this.tbHoldTime.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tbHoldTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tableLayoutPanel.SetColumnSpan(this.tbHoldTime, 3);
            this.tbHoldTime.Dock = DockStyle.Fill;
            this.tbHoldTime.Font = new Font("Segoe UI", 9.75F);
            this.tbHoldTime.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.tbHoldTime.Location = new System.Drawing.Point(451, 10);
            this.tbHoldTime.MaxLength = 1;
            this.tbHoldTime.Name = "tbHoldTime";
            this.tbHoldTime.Size = new System.Drawing.Size(106, 230);
            this.tbHoldTime.TabIndex = 2;
            this.tbHoldTime.WidgetStatus =  BorderStatus.Changed;
            this.tbHoldTime.KeyPress += new KeyPressEventHandler(this.FilterDigitKeyPress);
            this.tbHoldTime.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateIntegerTextBox);
            this.tbHoldTime.Validated += new System.EventHandler(this.HoldTimeChanged);
            // 
            // tbProlongTime
            // 
            this.tbProlongTime.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tbProlongTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tableLayoutPanel.SetColumnSpan(this.tbProlongTime, 3);
            this.tbProlongTime.Dock = DockStyle.Fill;
            this.tbProlongTime.Font = new Font("Segoe UI", 9.75F);
            this.tbProlongTime.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.tbProlongTime.Location = new System.Drawing.Point(451, 130);
            this.tbProlongTime.MaxLength = 1;
            this.tbProlongTime.Name = "tbProlongTime";
            this.tbProlongTime.Size = new System.Drawing.Size(106, 230);
            this.tbProlongTime.TabIndex = 0;
            this.tbProlongTime.WidgetStatus =  BorderStatus.Changed;
            this.tbProlongTime.KeyPress += new KeyPressEventHandler(this.FilterDigitKeyPress);
            this.tbProlongTime.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateIntegerTextBox);
            this.tbProlongTime.Validated += new System.EventHandler(this.ProlongTimeChanged);
            // 
            // tbSmartTime
            // 
            this.tbSmartTime.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tbSmartTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tableLayoutPanel.SetColumnSpan(this.tbSmartTime, 3);
            this.tbSmartTime.Dock = DockStyle.Fill;
            this.tbSmartTime.Font = new Font("Segoe UI", 9.75F);
            this.tbSmartTime.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.tbSmartTime.Location = new System.Drawing.Point(451, 304);
            this.tbSmartTime.MaxLength = 1;
            this.tbSmartTime.Name = "tbSmartTime";
            this.tbSmartTime.Size = new System.Drawing.Size(106, 230);
            this.tbSmartTime.TabIndex = 10;
            this.tbSmartTime.WidgetStatus =  BorderStatus.Changed;
            this.tbSmartTime.KeyPress += new KeyPressEventHandler(this.FilterDigitKeyPress);
            this.tbSmartTime.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateIntegerTextBox);
            this.tbSmartTime.Validated += new System.EventHandler(this.SmartTimeChanged);
            // 
            // chkProlongTimeInfinite
            // 
            this.chkProlongTimeInfinite.Checked = false;
            this.chkProlongTimeInfinite.ChildTag = null;
            this.chkProlongTimeInfinite.Dock = DockStyle.Fill;
            this.chkProlongTimeInfinite.Font = new Font("Segoe UI", 9.75F);
            this.chkProlongTimeInfinite.LabelText = "Infinite";
            this.chkProlongTimeInfinite.Location = new System.Drawing.Point(383, 130);
            this.chkProlongTimeInfinite.Name = "chkProlongTimeInfinite";
            this.chkProlongTimeInfinite.ParentTag = null;
            this.chkProlongTimeInfinite.Size = new System.Drawing.Size(7, 230);
            this.chkProlongTimeInfinite.TabIndex = 3;
            this.chkProlongTimeInfinite.WidgetStatus =  BorderStatus.Changed;
            this.chkProlongTimeInfinite.CheckChangedEvent += new System.EventHandler(this.OnProlongTimeInfiniteChanged);
            // 
            // gbModeBasedLink
            // 
            this.tableLayoutPanel.SetColumnSpan(this.gbModeBasedLink, 8);
            this.gbModeBasedLink.Controls.Add(this.tableModeBasedLinking);
            this.gbModeBasedLink.Dock = DockStyle.Fill;
            this.gbModeBasedLink.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold);
            this.gbModeBasedLink.Location = new System.Drawing.Point(10, 567);
            this.gbModeBasedLink.Name = "gbModeBasedLink";
            this.gbModeBasedLink.Size = new System.Drawing.Size(568, 84);
            this.gbModeBasedLink.TabIndex = 569;
            this.gbModeBasedLink.TabStop = false;
            this.gbModeBasedLink.Text = "Mode Based Link";
            this.gbModeBasedLink.WidgetStatus =  BorderStatus.Changed;
            // 
            // tableModeBasedLinking
            // 
            this.tableModeBasedLinking.ColumnCount = 5;
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 166F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 167F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 167F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 167F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 167F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 167F));
            this.tableModeBasedLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableModeBasedLinking.Controls.Add(this.zentevikLabel1, 2, 2);
            this.tableModeBasedLinking.Dock = DockStyle.Fill;
            this.tableModeBasedLinking.Location = new System.Drawing.Point(10, 5);
            this.tableModeBasedLinking.Name = "tableModeBasedLinking";
            this.tableModeBasedLinking.RowCount = 1;
            this.tableModeBasedLinking.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableModeBasedLinking.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableModeBasedLinking.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableModeBasedLinking.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableModeBasedLinking.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));

            this.tableModeBasedLinking.Size = new System.Drawing.Size(558, 322);
            this.tableModeBasedLinking.TabIndex = 2;
            // 
            // zentevikLabel1
            // 
            this.zentevikLabel1.AutoSize = false;
            this.zentevikLabel1.BackColor = Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel1.Dock = DockStyle.Fill;
            this.zentevikLabel1.Font = new Font("Segoe UI", 9.75F);
            this.zentevikLabel1.ForeColor = Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel1.Location = new System.Drawing.Point(10, 2);
            this.zentevikLabel1.Name = "zentevikLabel1";
            this.zentevikLabel1.Size = new System.Drawing.Size(209, 27);
            this.zentevikLabel1.TabIndex = 2;
            this.zentevikLabel1.Text = "Linking Values:";
            this.zentevikLabel1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // ZentevikActiLumeWiredModeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 9F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "ZentevikActiLumeWiredModeControl";
            this.Size = new System.Drawing.Size(552, 553);
            this.gbGroupBasedLinking.ResumeLayout(false);
            this.tlpGroupBasedLinking.ResumeLayout(false);
            this.tlpGroupBasedLinking.PerformLayout();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.gbModeBasedLink.ResumeLayout(false);
            this.tableModeBasedLinking.ResumeLayout(false);
            this.tableModeBasedLinking.PerformLayout();
            this.ResumeLayout(false);

        }
	}
}
