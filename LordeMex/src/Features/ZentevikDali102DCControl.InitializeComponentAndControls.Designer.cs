namespace LordeMex.Features
{
    public partial class ZentevikDali102DCControl : System.Windows.Forms.UserControl
    {
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.slMaxLevel = new ZentevikDali102Slider();
            this.slMinLevel = new ZentevikDali102Slider();
            this.slSystemFailureLevel = new ZentevikDali102Slider();
            this.lblPowerOnLevel = new ZentevikLabel();
            this.lblMinLevel = new ZentevikLabel();
            this.lblSystemFailureLevel = new ZentevikLabel();
            this.lblMaxLevel = new ZentevikLabel();
            this.slPowerOnLevel = new ZentevikDali102Slider();
            this.chkPowerOnLevel = new ZentevikCheckBox();
            this.chkSystemFailureLevel = new ZentevikCheckBox();
            this.cboFadeRate = new ZentevikComboBox();
            this.lblFadeTime = new ZentevikLabel();
            this.cboFadeTime = new ZentevikComboBox();
            this.lblOperatingMode = new ZentevikLabel();
            this.nudOperatingMode = new ZentevikNumericUpDown();
            this.nudShortAddress = new ZentevikNumericUpDown();
            this.grpGearGroups = new ZentevikGroupBox();
            this.tlpScenes = new System.Windows.Forms.TableLayoutPanel();
            this.chkGroup7 = new ZentevikCheckBox();
            this.chkGroup3 = new ZentevikCheckBox();
            this.chkGroup0 = new ZentevikCheckBox();
            this.chkGroup4 = new ZentevikCheckBox();
            this.chkGroup8 = new ZentevikCheckBox();
            this.chkGroup1 = new ZentevikCheckBox();
            this.chkGroup12 = new ZentevikCheckBox();
            this.chkGroup5 = new ZentevikCheckBox();
            this.chkGroup9 = new ZentevikCheckBox();
            this.chkGroup13 = new ZentevikCheckBox();
            this.chkGroup2 = new ZentevikCheckBox();
            this.chkGroup6 = new ZentevikCheckBox();
            this.chkGroup10 = new ZentevikCheckBox();
            this.chkGroup14 = new ZentevikCheckBox();
            this.chkGroup15 = new ZentevikCheckBox();
            this.chkGroup11 = new ZentevikCheckBox();
            this.grpScenes = new ZentevikGroupBox();
            this.tlpGroups = new System.Windows.Forms.TableLayoutPanel();
            this.nudScene0 = new ZentevikNumericUpDown();
            this.nudScene1 = new ZentevikNumericUpDown();
            this.nudScene2 = new ZentevikNumericUpDown();
            this.nudScene4 = new ZentevikNumericUpDown();
            this.nudScene5 = new ZentevikNumericUpDown();
            this.nudScene6 = new ZentevikNumericUpDown();
            this.nudScene7 = new ZentevikNumericUpDown();
            this.nudScene8 = new ZentevikNumericUpDown();
            this.nudScene9 = new ZentevikNumericUpDown();
            this.nudScene10 = new ZentevikNumericUpDown();
            this.nudScene11 = new ZentevikNumericUpDown();
            this.nudScene12 = new ZentevikNumericUpDown();
            this.nudScene13 = new ZentevikNumericUpDown();
            this.nudScene14 = new ZentevikNumericUpDown();
            this.nudScene15 = new ZentevikNumericUpDown();
            this.nudScene3 = new ZentevikNumericUpDown();
            this.cboExtendedFadeTimeMultiplier = new ZentevikComboBox();
            this.cboExtendedFadeTimeBase = new ZentevikComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.slMaxLevel2 = new ZentevikDali102Slider();
            this.slMinLevel2 = new ZentevikDali102Slider();
            this.slSystemFailureLevel2 = new ZentevikDali102Slider();
            this.lblPowerOnLevel2 = new ZentevikLabel();
            this.lblMinLevel2 = new ZentevikLabel();
            this.lblSystemFailureLevel2 = new ZentevikLabel();
            this.lblMaxLevel2 = new ZentevikLabel();
            this.slPowerOnSlider2 = new ZentevikDali102Slider();
            this.chkPowerOnLevel2 = new ZentevikCheckBox();
            this.chkSystemFailureLevel2 = new ZentevikCheckBox();
            this.cboFadeRate2 = new ZentevikComboBox();
            this.lblFadeTime2 = new ZentevikLabel();
            this.cboFadeTime2 = new ZentevikComboBox();
            this.lblOperatingMode2 = new ZentevikLabel();
            this.nudOperatingMode2 = new ZentevikNumericUpDown();
            this.nudShortAddress2 = new ZentevikNumericUpDown();
            this.grpGroups2 = new ZentevikGroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.chkGroup7_2 = new ZentevikCheckBox();
            this.chkGroup3_2 = new ZentevikCheckBox();
            this.chkGroup0_2 = new ZentevikCheckBox();
            this.chkGroup4_2 = new ZentevikCheckBox();
            this.chkGroup8_2 = new ZentevikCheckBox();
            this.chkGroup1_2 = new ZentevikCheckBox();
            this.chkGroup12_2 = new ZentevikCheckBox();
            this.chkGroup5_2 = new ZentevikCheckBox();
            this.chkGroup9_2 = new ZentevikCheckBox();
            this.chkGroup13_2 = new ZentevikCheckBox();
            this.chkGroup2_2 = new ZentevikCheckBox();
            this.chkGroup6_2 = new ZentevikCheckBox();
            this.chkGroup10_2 = new ZentevikCheckBox();
            this.chkGroup14_2 = new ZentevikCheckBox();
            this.chkGroup15_2 = new ZentevikCheckBox();
            this.chkGroup11_2 = new ZentevikCheckBox();
            this.grpScenes2 = new ZentevikGroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.nudScene0_2 = new ZentevikNumericUpDown();
            this.nudScene1_2 = new ZentevikNumericUpDown();
            this.nudScene2_2 = new ZentevikNumericUpDown();
            this.nudScene4_2 = new ZentevikNumericUpDown();
            this.nudScene5_2 = new ZentevikNumericUpDown();
            this.nudScene6_2 = new ZentevikNumericUpDown();
            this.nudScene7_2 = new ZentevikNumericUpDown();
            this.nudScene8_2 = new ZentevikNumericUpDown();
            this.nudScene9_2 = new ZentevikNumericUpDown();
            this.nudScene10_2 = new ZentevikNumericUpDown();
            this.nudScene11_2 = new ZentevikNumericUpDown();
            this.nudScene12_2 = new ZentevikNumericUpDown();
            this.nudScene13_2 = new ZentevikNumericUpDown();
            this.nudScene14_2 = new ZentevikNumericUpDown();
            this.nudScene15_2 = new ZentevikNumericUpDown();
            this.nudScene3_2 = new ZentevikNumericUpDown();
            this.cboExtendedFadeTimeMultiplier2 = new ZentevikComboBox();
            this.cboExtendedFadeTimeBase2 = new ZentevikComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblNote1 = new ZentevikLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblNote2 = new ZentevikLabel();
            ZentevikLabel lblFadeRate2 = new ZentevikLabel();
            ZentevikLabel lblShortAddress2 = new ZentevikLabel();
            ZentevikLabel lblOperatingModeHint2 = new ZentevikLabel();
            ZentevikLabel lblScene15_2 = new ZentevikLabel();
            ZentevikLabel lblScene11_2 = new ZentevikLabel();
            ZentevikLabel lblScene7_2 = new ZentevikLabel();
            ZentevikLabel lblScene3_2 = new ZentevikLabel();
            ZentevikLabel lblScene14_2 = new ZentevikLabel();
            ZentevikLabel lblScene10_2 = new ZentevikLabel();
            ZentevikLabel lblScene6_2 = new ZentevikLabel();
            ZentevikLabel lblScene2_2 = new ZentevikLabel();
            ZentevikLabel lblScene13_2 = new ZentevikLabel();
            ZentevikLabel lblScene9_2 = new ZentevikLabel();
            ZentevikLabel lblScene5_2 = new ZentevikLabel();
            ZentevikLabel lblScene1_2 = new ZentevikLabel();
            ZentevikLabel lblScene12_2 = new ZentevikLabel();
            ZentevikLabel lblScene8_2 = new ZentevikLabel();
            ZentevikLabel lblScene4_2 = new ZentevikLabel();
            ZentevikLabel lblScene0_2 = new ZentevikLabel();
            ZentevikLabel lblExtendedFadeTimeMultiplier2 = new ZentevikLabel();
            ZentevikLabel lblExtendedFadeTimeBase2 = new ZentevikLabel();
            ZentevikLabel lblShortAddressHint2 = new ZentevikLabel();
            ZentevikLabel lblFadeRate = new ZentevikLabel();
            ZentevikLabel lblShortAddress = new ZentevikLabel();
            ZentevikLabel lblOperatingModeHint = new ZentevikLabel();
            ZentevikLabel lblScene15 = new ZentevikLabel();
            ZentevikLabel lblScene11 = new ZentevikLabel();
            ZentevikLabel lblScene7 = new ZentevikLabel();
            ZentevikLabel lblScene3 = new ZentevikLabel();
            ZentevikLabel lblScene14 = new ZentevikLabel();
            ZentevikLabel lblScene10 = new ZentevikLabel();
            ZentevikLabel lblScene6 = new ZentevikLabel();
            ZentevikLabel lblScene2 = new ZentevikLabel();
            ZentevikLabel lblScene13 = new ZentevikLabel();
            ZentevikLabel lblScene9 = new ZentevikLabel();
            ZentevikLabel lblScene5 = new ZentevikLabel();
            ZentevikLabel lblScene1 = new ZentevikLabel();
            ZentevikLabel lblScene12 = new ZentevikLabel();
            ZentevikLabel lblScene8 = new ZentevikLabel();
            ZentevikLabel lblScene4 = new ZentevikLabel();
            ZentevikLabel lblScene0 = new ZentevikLabel();
            ZentevikLabel lblExtendedFadeTimeMultiplier = new ZentevikLabel();
            ZentevikLabel lblExtendedFadeTimeBase = new ZentevikLabel();
            ZentevikLabel lblShortAddressHint = new ZentevikLabel();
            this.groupBox1.SuspendLayout();
            this.tlpMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudOperatingMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudShortAddress)).BeginInit();
            this.grpGearGroups.SuspendLayout();
            this.tlpScenes.SuspendLayout();
            this.grpScenes.SuspendLayout();
            this.tlpGroups.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene3)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudOperatingMode2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudShortAddress2)).BeginInit();
            this.grpGroups2.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.grpScenes2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene0_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene1_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene2_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene4_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene5_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene6_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene7_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene8_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene9_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene10_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene11_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene12_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene13_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene14_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene15_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene3_2)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblFadeRate2
            // 
            lblFadeRate2.AutoSize = true;
            lblFadeRate2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblFadeRate2.Dock = System.Windows.Forms.DockStyle.Fill;
            lblFadeRate2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblFadeRate2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblFadeRate2.Location = new System.Drawing.Point(10, 170);
            lblFadeRate2.Name = "lblFadeRate2";
            lblFadeRate2.Size = new System.Drawing.Size(171, 73);
            lblFadeRate2.TabIndex = 2;
            lblFadeRate2.Text = "Fade Rate";
            lblFadeRate2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblShortAddress2
            // 
            lblShortAddress2.AutoSize = true;
            lblShortAddress2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblShortAddress2.Dock = System.Windows.Forms.DockStyle.Fill;
            lblShortAddress2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblShortAddress2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblShortAddress2.Location = new System.Drawing.Point(10, 172);
            lblShortAddress2.Name = "lblShortAddress2";
            lblShortAddress2.Size = new System.Drawing.Size(171, 73);
            lblShortAddress2.TabIndex = 78;
            lblShortAddress2.Text = "Short Address";
            lblShortAddress2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblOperatingModeHint2
            // 
            lblOperatingModeHint2.AutoSize = true;
            lblOperatingModeHint2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblOperatingModeHint2.Dock = System.Windows.Forms.DockStyle.Fill;
            lblOperatingModeHint2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblOperatingModeHint2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblOperatingModeHint2.Location = new System.Drawing.Point(173, 174);
            lblOperatingModeHint2.Name = "lblOperatingModeHint2";
            lblOperatingModeHint2.Size = new System.Drawing.Size(175, 73);
            lblOperatingModeHint2.TabIndex = 98;
            lblOperatingModeHint2.Text = "(0 - 255)";
            lblOperatingModeHint2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene15_2
            // 
            lblScene15_2.AutoSize = true;
            lblScene15_2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene15_2.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene15_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene15_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene15_2.Location = new System.Drawing.Point(176, 177);
            lblScene15_2.Name = "lblScene15_2";
            lblScene15_2.Size = new System.Drawing.Size(178, 73);
            lblScene15_2.TabIndex = 125;
            lblScene15_2.Text = "Scene 15";
            lblScene15_2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene11_2
            // 
            lblScene11_2.AutoSize = true;
            lblScene11_2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene11_2.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene11_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene11_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene11_2.Location = new System.Drawing.Point(179, 177);
            lblScene11_2.Name = "lblScene11_2";
            lblScene11_2.Size = new System.Drawing.Size(180, 73);
            lblScene11_2.TabIndex = 94;
            lblScene11_2.Text = "Scene 11";
            lblScene11_2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene7_2
            // 
            lblScene7_2.AutoSize = true;
            lblScene7_2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene7_2.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene7_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene7_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene7_2.Location = new System.Drawing.Point(181, 177);
            lblScene7_2.Name = "lblScene7_2";
            lblScene7_2.Size = new System.Drawing.Size(182, 73);
            lblScene7_2.TabIndex = 91;
            lblScene7_2.Text = "Scene 7";
            lblScene7_2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene3_2
            // 
            lblScene3_2.AutoSize = true;
            lblScene3_2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene3_2.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene3_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene3_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene3_2.Location = new System.Drawing.Point(10, 177);
            lblScene3_2.Name = "lblScene3_2";
            lblScene3_2.Size = new System.Drawing.Size(183, 73);
            lblScene3_2.TabIndex = 119;
            lblScene3_2.Text = "Scene 3";
            lblScene3_2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene14_2
            // 
            lblScene14_2.AutoSize = true;
            lblScene14_2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene14_2.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene14_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene14_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene14_2.Location = new System.Drawing.Point(176, 108);
            lblScene14_2.Name = "lblScene14_2";
            lblScene14_2.Size = new System.Drawing.Size(178, 73);
            lblScene14_2.TabIndex = 184;
            lblScene14_2.Text = "Scene 14";
            lblScene14_2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene10_2
            // 
            lblScene10_2.AutoSize = true;
            lblScene10_2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene10_2.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene10_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene10_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene10_2.Location = new System.Drawing.Point(179, 108);
            lblScene10_2.Name = "lblScene10_2";
            lblScene10_2.Size = new System.Drawing.Size(180, 73);
            lblScene10_2.TabIndex = 154;
            lblScene10_2.Text = "Scene 10";
            lblScene10_2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene6_2
            // 
            lblScene6_2.AutoSize = true;
            lblScene6_2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene6_2.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene6_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene6_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene6_2.Location = new System.Drawing.Point(181, 108);
            lblScene6_2.Name = "lblScene6_2";
            lblScene6_2.Size = new System.Drawing.Size(182, 73);
            lblScene6_2.TabIndex = 4;
            lblScene6_2.Text = "Scene 6";
            lblScene6_2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene2_2
            // 
            lblScene2_2.AutoSize = true;
            lblScene2_2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene2_2.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene2_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene2_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene2_2.Location = new System.Drawing.Point(10, 108);
            lblScene2_2.Name = "lblScene2_2";
            lblScene2_2.Size = new System.Drawing.Size(183, 73);
            lblScene2_2.TabIndex = 185;
            lblScene2_2.Text = "Scene 2";
            lblScene2_2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene13_2
            // 
            lblScene13_2.AutoSize = true;
            lblScene13_2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene13_2.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene13_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene13_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene13_2.Location = new System.Drawing.Point(176, 73);
            lblScene13_2.Name = "lblScene13_2";
            lblScene13_2.Size = new System.Drawing.Size(178, 73);
            lblScene13_2.TabIndex = 24;
            lblScene13_2.Text = "Scene 13";
            lblScene13_2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene9_2
            // 
            lblScene9_2.AutoSize = true;
            lblScene9_2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene9_2.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene9_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene9_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene9_2.Location = new System.Drawing.Point(179, 73);
            lblScene9_2.Name = "lblScene9_2";
            lblScene9_2.Size = new System.Drawing.Size(180, 73);
            lblScene9_2.TabIndex = 83;
            lblScene9_2.Text = "Scene 9";
            lblScene9_2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene5_2
            // 
            lblScene5_2.AutoSize = true;
            lblScene5_2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene5_2.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene5_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene5_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene5_2.Location = new System.Drawing.Point(181, 73);
            lblScene5_2.Name = "lblScene5_2";
            lblScene5_2.Size = new System.Drawing.Size(182, 73);
            lblScene5_2.TabIndex = 130;
            lblScene5_2.Text = "Scene 5";
            lblScene5_2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene1_2
            // 
            lblScene1_2.AutoSize = true;
            lblScene1_2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene1_2.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene1_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene1_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene1_2.Location = new System.Drawing.Point(10, 73);
            lblScene1_2.Name = "lblScene1_2";
            lblScene1_2.Size = new System.Drawing.Size(183, 73);
            lblScene1_2.TabIndex = 73;
            lblScene1_2.Text = "Scene 1";
            lblScene1_2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene12_2
            // 
            lblScene12_2.AutoSize = true;
            lblScene12_2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene12_2.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene12_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene12_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene12_2.Location = new System.Drawing.Point(176, 2);
            lblScene12_2.Name = "lblScene12_2";
            lblScene12_2.Size = new System.Drawing.Size(178, 73);
            lblScene12_2.TabIndex = 186;
            lblScene12_2.Text = "Scene 12";
            lblScene12_2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene8_2
            // 
            lblScene8_2.AutoSize = true;
            lblScene8_2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene8_2.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene8_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene8_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene8_2.Location = new System.Drawing.Point(179, 2);
            lblScene8_2.Name = "lblScene8_2";
            lblScene8_2.Size = new System.Drawing.Size(180, 73);
            lblScene8_2.TabIndex = 27;
            lblScene8_2.Text = "Scene 8";
            lblScene8_2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene4_2
            // 
            lblScene4_2.AutoSize = true;
            lblScene4_2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene4_2.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene4_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene4_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene4_2.Location = new System.Drawing.Point(181, 2);
            lblScene4_2.Name = "lblScene4_2";
            lblScene4_2.Size = new System.Drawing.Size(182, 73);
            lblScene4_2.TabIndex = 89;
            lblScene4_2.Text = "Scene 4";
            lblScene4_2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene0_2
            // 
            lblScene0_2.AutoSize = true;
            lblScene0_2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene0_2.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene0_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene0_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene0_2.Location = new System.Drawing.Point(10, 2);
            lblScene0_2.Name = "lblScene0_2";
            lblScene0_2.Size = new System.Drawing.Size(183, 73);
            lblScene0_2.TabIndex = 2;
            lblScene0_2.Text = "Scene 0";
            lblScene0_2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblExtendedFadeTimeMultiplier2
            // 
            lblExtendedFadeTimeMultiplier2.AutoSize = true;
            lblExtendedFadeTimeMultiplier2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblExtendedFadeTimeMultiplier2.Dock = System.Windows.Forms.DockStyle.Fill;
            lblExtendedFadeTimeMultiplier2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblExtendedFadeTimeMultiplier2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblExtendedFadeTimeMultiplier2.Location = new System.Drawing.Point(10, 187);
            lblExtendedFadeTimeMultiplier2.Name = "lblExtendedFadeTimeMultiplier2";
            lblExtendedFadeTimeMultiplier2.Size = new System.Drawing.Size(171, 73);
            lblExtendedFadeTimeMultiplier2.TabIndex = 17;
            lblExtendedFadeTimeMultiplier2.Text = "Extended Fade Time Multiplier";
            lblExtendedFadeTimeMultiplier2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblExtendedFadeTimeBase2
            // 
            lblExtendedFadeTimeBase2.AutoSize = true;
            lblExtendedFadeTimeBase2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblExtendedFadeTimeBase2.Dock = System.Windows.Forms.DockStyle.Fill;
            lblExtendedFadeTimeBase2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblExtendedFadeTimeBase2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblExtendedFadeTimeBase2.Location = new System.Drawing.Point(10, 188);
            lblExtendedFadeTimeBase2.Name = "lblExtendedFadeTimeBase2";
            lblExtendedFadeTimeBase2.Size = new System.Drawing.Size(171, 73);
            lblExtendedFadeTimeBase2.TabIndex = 66;
            lblExtendedFadeTimeBase2.Text = "Extended Fade Time Base";
            lblExtendedFadeTimeBase2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblShortAddressHint2
            // 
            lblShortAddressHint2.AutoSize = true;
            lblShortAddressHint2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblShortAddressHint2.Dock = System.Windows.Forms.DockStyle.Fill;
            lblShortAddressHint2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblShortAddressHint2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblShortAddressHint2.Location = new System.Drawing.Point(173, 172);
            lblShortAddressHint2.Name = "lblShortAddressHint2";
            lblShortAddressHint2.Size = new System.Drawing.Size(175, 73);
            lblShortAddressHint2.TabIndex = 104;
            lblShortAddressHint2.Text = "(0 - 63)";
            lblShortAddressHint2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblFadeRate
            // 
            lblFadeRate.AutoSize = true;
            lblFadeRate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblFadeRate.Dock = System.Windows.Forms.DockStyle.Fill;
            lblFadeRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblFadeRate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblFadeRate.Location = new System.Drawing.Point(10, 170);
            lblFadeRate.Name = "lblFadeRate";
            lblFadeRate.Size = new System.Drawing.Size(171, 73);
            lblFadeRate.TabIndex = 2;
            lblFadeRate.Text = "Fade Rate";
            lblFadeRate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblShortAddress
            // 
            lblShortAddress.AutoSize = true;
            lblShortAddress.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblShortAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            lblShortAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblShortAddress.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblShortAddress.Location = new System.Drawing.Point(10, 172);
            lblShortAddress.Name = "lblShortAddress";
            lblShortAddress.Size = new System.Drawing.Size(171, 73);
            lblShortAddress.TabIndex = 78;
            lblShortAddress.Text = "Short Address";
            lblShortAddress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblOperatingModeHint
            // 
            lblOperatingModeHint.AutoSize = true;
            lblOperatingModeHint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblOperatingModeHint.Dock = System.Windows.Forms.DockStyle.Fill;
            lblOperatingModeHint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblOperatingModeHint.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblOperatingModeHint.Location = new System.Drawing.Point(173, 174);
            lblOperatingModeHint.Name = "lblOperatingModeHint";
            lblOperatingModeHint.Size = new System.Drawing.Size(175, 73);
            lblOperatingModeHint.TabIndex = 98;
            lblOperatingModeHint.Text = "(0 - 255)";
            lblOperatingModeHint.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene15
            // 
            lblScene15.AutoSize = true;
            lblScene15.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene15.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene15.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene15.Location = new System.Drawing.Point(189, 177);
            lblScene15.Name = "lblScene15";
            lblScene15.Size = new System.Drawing.Size(53, 73);
            lblScene15.TabIndex = 125;
            lblScene15.Text = "Scene 15";
            lblScene15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene11
            // 
            lblScene11.AutoSize = true;
            lblScene11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene11.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene11.Location = new System.Drawing.Point(188, 177);
            lblScene11.Name = "lblScene11";
            lblScene11.Size = new System.Drawing.Size(53, 73);
            lblScene11.TabIndex = 94;
            lblScene11.Text = "Scene 11";
            lblScene11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene7
            // 
            lblScene7.AutoSize = true;
            lblScene7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene7.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene7.Location = new System.Drawing.Point(190, 177);
            lblScene7.Name = "lblScene7";
            lblScene7.Size = new System.Drawing.Size(48, 73);
            lblScene7.TabIndex = 91;
            lblScene7.Text = "Scene 7";
            lblScene7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene3
            // 
            lblScene3.AutoSize = true;
            lblScene3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene3.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene3.Location = new System.Drawing.Point(10, 177);
            lblScene3.Name = "lblScene3";
            lblScene3.Size = new System.Drawing.Size(53, 73);
            lblScene3.TabIndex = 119;
            lblScene3.Text = "Scene 3";
            lblScene3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene14
            // 
            lblScene14.AutoSize = true;
            lblScene14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene14.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene14.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene14.Location = new System.Drawing.Point(189, 108);
            lblScene14.Name = "lblScene14";
            lblScene14.Size = new System.Drawing.Size(53, 73);
            lblScene14.TabIndex = 184;
            lblScene14.Text = "Scene 14";
            lblScene14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene10
            // 
            lblScene10.AutoSize = true;
            lblScene10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene10.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene10.Location = new System.Drawing.Point(188, 108);
            lblScene10.Name = "lblScene10";
            lblScene10.Size = new System.Drawing.Size(53, 73);
            lblScene10.TabIndex = 154;
            lblScene10.Text = "Scene 10";
            lblScene10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene6
            // 
            lblScene6.AutoSize = true;
            lblScene6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene6.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene6.Location = new System.Drawing.Point(190, 108);
            lblScene6.Name = "lblScene6";
            lblScene6.Size = new System.Drawing.Size(48, 73);
            lblScene6.TabIndex = 4;
            lblScene6.Text = "Scene 6";
            lblScene6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene2
            // 
            lblScene2.AutoSize = true;
            lblScene2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene2.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene2.Location = new System.Drawing.Point(10, 108);
            lblScene2.Name = "lblScene2";
            lblScene2.Size = new System.Drawing.Size(53, 73);
            lblScene2.TabIndex = 185;
            lblScene2.Text = "Scene 2";
            lblScene2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene13
            // 
            lblScene13.AutoSize = true;
            lblScene13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene13.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene13.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene13.Location = new System.Drawing.Point(189, 73);
            lblScene13.Name = "lblScene13";
            lblScene13.Size = new System.Drawing.Size(53, 73);
            lblScene13.TabIndex = 24;
            lblScene13.Text = "Scene 13";
            lblScene13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene9
            // 
            lblScene9.AutoSize = true;
            lblScene9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene9.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene9.Location = new System.Drawing.Point(188, 73);
            lblScene9.Name = "lblScene9";
            lblScene9.Size = new System.Drawing.Size(53, 73);
            lblScene9.TabIndex = 83;
            lblScene9.Text = "Scene 9";
            lblScene9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene5
            // 
            lblScene5.AutoSize = true;
            lblScene5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene5.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene5.Location = new System.Drawing.Point(190, 73);
            lblScene5.Name = "lblScene5";
            lblScene5.Size = new System.Drawing.Size(48, 73);
            lblScene5.TabIndex = 130;
            lblScene5.Text = "Scene 5";
            lblScene5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene1
            // 
            lblScene1.AutoSize = true;
            lblScene1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene1.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene1.Location = new System.Drawing.Point(10, 73);
            lblScene1.Name = "lblScene1";
            lblScene1.Size = new System.Drawing.Size(53, 73);
            lblScene1.TabIndex = 73;
            lblScene1.Text = "Scene 1";
            lblScene1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene12
            // 
            lblScene12.AutoSize = true;
            lblScene12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene12.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene12.Location = new System.Drawing.Point(189, 2);
            lblScene12.Name = "lblScene12";
            lblScene12.Size = new System.Drawing.Size(53, 73);
            lblScene12.TabIndex = 186;
            lblScene12.Text = "Scene 12";
            lblScene12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene8
            // 
            lblScene8.AutoSize = true;
            lblScene8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene8.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene8.Location = new System.Drawing.Point(188, 2);
            lblScene8.Name = "lblScene8";
            lblScene8.Size = new System.Drawing.Size(53, 73);
            lblScene8.TabIndex = 27;
            lblScene8.Text = "Scene 8";
            lblScene8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene4
            // 
            lblScene4.AutoSize = true;
            lblScene4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene4.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene4.Location = new System.Drawing.Point(190, 2);
            lblScene4.Name = "lblScene4";
            lblScene4.Size = new System.Drawing.Size(48, 73);
            lblScene4.TabIndex = 89;
            lblScene4.Text = "Scene 4";
            lblScene4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblScene0
            // 
            lblScene0.AutoSize = true;
            lblScene0.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblScene0.Dock = System.Windows.Forms.DockStyle.Fill;
            lblScene0.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblScene0.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblScene0.Location = new System.Drawing.Point(10, 2);
            lblScene0.Name = "lblScene0";
            lblScene0.Size = new System.Drawing.Size(53, 73);
            lblScene0.TabIndex = 2;
            lblScene0.Text = "Scene 0";
            lblScene0.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblExtendedFadeTimeMultiplier
            // 
            lblExtendedFadeTimeMultiplier.AutoSize = true;
            lblExtendedFadeTimeMultiplier.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblExtendedFadeTimeMultiplier.Dock = System.Windows.Forms.DockStyle.Fill;
            lblExtendedFadeTimeMultiplier.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblExtendedFadeTimeMultiplier.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblExtendedFadeTimeMultiplier.Location = new System.Drawing.Point(10, 187);
            lblExtendedFadeTimeMultiplier.Name = "lblExtendedFadeTimeMultiplier";
            lblExtendedFadeTimeMultiplier.Size = new System.Drawing.Size(171, 73);
            lblExtendedFadeTimeMultiplier.TabIndex = 17;
            lblExtendedFadeTimeMultiplier.Text = "Extended Fade Time Multiplier";
            lblExtendedFadeTimeMultiplier.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblExtendedFadeTimeBase
            // 
            lblExtendedFadeTimeBase.AutoSize = true;
            lblExtendedFadeTimeBase.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblExtendedFadeTimeBase.Dock = System.Windows.Forms.DockStyle.Fill;
            lblExtendedFadeTimeBase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblExtendedFadeTimeBase.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblExtendedFadeTimeBase.Location = new System.Drawing.Point(10, 188);
            lblExtendedFadeTimeBase.Name = "lblExtendedFadeTimeBase";
            lblExtendedFadeTimeBase.Size = new System.Drawing.Size(171, 73);
            lblExtendedFadeTimeBase.TabIndex = 66;
            lblExtendedFadeTimeBase.Text = "Extended Fade Time Base";
            lblExtendedFadeTimeBase.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblShortAddressHint
            // 
            lblShortAddressHint.AutoSize = true;
            lblShortAddressHint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            lblShortAddressHint.Dock = System.Windows.Forms.DockStyle.Fill;
            lblShortAddressHint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lblShortAddressHint.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            lblShortAddressHint.Location = new System.Drawing.Point(173, 172);
            lblShortAddressHint.Name = "lblShortAddressHint";
            lblShortAddressHint.Size = new System.Drawing.Size(175, 73);
            lblShortAddressHint.TabIndex = 104;
            lblShortAddressHint.Text = "(0 - 63)";
            lblShortAddressHint.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tlpMain);
            this.groupBox1.Location = new System.Drawing.Point(10, 184);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(191, 192);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Lamp";
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 12;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 41F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.tlpMain.Controls.Add(this.slMaxLevel, 0, 10);
            this.tlpMain.Controls.Add(this.slMinLevel, 0, 3);
            this.tlpMain.Controls.Add(this.slSystemFailureLevel, 0, 0);
            this.tlpMain.Controls.Add(this.lblPowerOnLevel, 2, 2);
            this.tlpMain.Controls.Add(this.lblMinLevel, 2, 3);
            this.tlpMain.Controls.Add(this.lblSystemFailureLevel, 2, 0);
            this.tlpMain.Controls.Add(this.lblMaxLevel, 2, 10);
            this.tlpMain.Controls.Add(this.slPowerOnLevel, 0, 2);
            this.tlpMain.Controls.Add(this.chkPowerOnLevel, 10, 2);
            this.tlpMain.Controls.Add(this.chkSystemFailureLevel, 10, 0);
            this.tlpMain.Controls.Add(lblFadeRate, 2, 1);
            this.tlpMain.Controls.Add(this.cboFadeRate, 0, 1);
            this.tlpMain.Controls.Add(this.lblFadeTime, 2, 12);
            this.tlpMain.Controls.Add(this.cboFadeTime, 0, 12);
            this.tlpMain.Controls.Add(this.lblOperatingMode, 2, 16);
            this.tlpMain.Controls.Add(this.nudOperatingMode, 0, 16);
            this.tlpMain.Controls.Add(lblShortAddress, 2, 17);
            this.tlpMain.Controls.Add(this.nudShortAddress, 0, 17);
            this.tlpMain.Controls.Add(lblOperatingModeHint, 3, 16);
            this.tlpMain.Controls.Add(this.grpGearGroups, 2, 69);
            this.tlpMain.Controls.Add(this.grpScenes, 2, 87);
            this.tlpMain.Controls.Add(lblExtendedFadeTimeMultiplier, 2, 14);
            this.tlpMain.Controls.Add(lblExtendedFadeTimeBase, 2, 13);
            this.tlpMain.Controls.Add(this.cboExtendedFadeTimeMultiplier, 0, 14);
            this.tlpMain.Controls.Add(this.cboExtendedFadeTimeBase, 0, 13);
            this.tlpMain.Controls.Add(lblShortAddressHint, 3, 17);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(10, 5);
            this.tlpMain.Margin = new System.Windows.Forms.Padding(2);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 66;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 41F));
            this.tlpMain.Size = new System.Drawing.Size(193, 194);
            this.tlpMain.TabIndex = 0;
            // 
            // slMaxLevel
            // 
            this.slMaxLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tlpMain.SetColumnSpan(this.slMaxLevel, 11);
            this.slMaxLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.slMaxLevel.Location = new System.Drawing.Point(169, 84);
            this.slMaxLevel.Name = "slMaxLevel";
            this.slMaxLevel.Size = new System.Drawing.Size(195, 184);
            this.slMaxLevel.TabIndex = 1;
            this.slMaxLevel.Unit = "%";
            this.slMaxLevel.WidgetStatus = BorderStatus.None;
            this.slMaxLevel.ValueChangedEvent += new System.EventHandler(this.OnSourceChanged7);
            // 
            // slMinLevel
            // 
            this.slMinLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tlpMain.SetColumnSpan(this.slMinLevel, 11);
            this.slMinLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.slMinLevel.Location = new System.Drawing.Point(169, 196);
            this.slMinLevel.Name = "slMinLevel";
            this.slMinLevel.Size = new System.Drawing.Size(195, 184);
            this.slMinLevel.TabIndex = 11;
            this.slMinLevel.Unit = "%";
            this.slMinLevel.WidgetStatus = BorderStatus.None;
            this.slMinLevel.ValueChangedEvent += new System.EventHandler(this.OnSourceChanged5);
            // 
            // slSystemFailureLevel
            // 
            this.slSystemFailureLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tlpMain.SetColumnSpan(this.slSystemFailureLevel, 11);
            this.slSystemFailureLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.slSystemFailureLevel.Location = new System.Drawing.Point(169, 197);
            this.slSystemFailureLevel.Name = "slSystemFailureLevel";
            this.slSystemFailureLevel.Size = new System.Drawing.Size(195, 184);
            this.slSystemFailureLevel.TabIndex = 3;
            this.slSystemFailureLevel.Unit = "%";
            this.slSystemFailureLevel.WidgetStatus = BorderStatus.None;
            this.slSystemFailureLevel.ValueChangedEvent += new System.EventHandler(this.OnSourceChanged3);
            // 
            // lblPowerOnLevel
            // 
            this.lblPowerOnLevel.AutoSize = true;
            this.lblPowerOnLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblPowerOnLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPowerOnLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lblPowerOnLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblPowerOnLevel.Location = new System.Drawing.Point(10, 2);
            this.lblPowerOnLevel.Name = "lblPowerOnLevel";
            this.lblPowerOnLevel.Size = new System.Drawing.Size(171, 23);
            this.lblPowerOnLevel.TabIndex = 2;
            this.lblPowerOnLevel.Text = "Power On Level";
            this.lblPowerOnLevel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMinLevel
            // 
            this.lblMinLevel.AutoSize = true;
            this.lblMinLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblMinLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMinLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lblMinLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblMinLevel.Location = new System.Drawing.Point(10, 22);
            this.lblMinLevel.Name = "lblMinLevel";
            this.lblMinLevel.Size = new System.Drawing.Size(171, 23);
            this.lblMinLevel.TabIndex = 3;
            this.lblMinLevel.Text = "Minimum Level";
            this.lblMinLevel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSystemFailureLevel
            // 
            this.lblSystemFailureLevel.AutoSize = true;
            this.lblSystemFailureLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblSystemFailureLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSystemFailureLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lblSystemFailureLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblSystemFailureLevel.Location = new System.Drawing.Point(10, 23);
            this.lblSystemFailureLevel.Name = "lblSystemFailureLevel";
            this.lblSystemFailureLevel.Size = new System.Drawing.Size(171, 23);
            this.lblSystemFailureLevel.TabIndex = 0;
            this.lblSystemFailureLevel.Text = "System Failure Level";
            this.lblSystemFailureLevel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMaxLevel
            // 
            this.lblMaxLevel.AutoSize = true;
            this.lblMaxLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblMaxLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMaxLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lblMaxLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblMaxLevel.Location = new System.Drawing.Point(10, 138);
            this.lblMaxLevel.Name = "lblMaxLevel";
            this.lblMaxLevel.Size = new System.Drawing.Size(171, 23);
            this.lblMaxLevel.TabIndex = 10;
            this.lblMaxLevel.Text = "Maximum Level";
            this.lblMaxLevel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // slPowerOnLevel
            // 
            this.slPowerOnLevel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.slPowerOnLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tlpMain.SetColumnSpan(this.slPowerOnLevel, 11);
            this.slPowerOnLevel.Location = new System.Drawing.Point(169, 10);
            this.slPowerOnLevel.Name = "slPowerOnLevel";
            this.slPowerOnLevel.Size = new System.Drawing.Size(195, 184);
            this.slPowerOnLevel.TabIndex = 2;
            this.slPowerOnLevel.Unit = "%";
            this.slPowerOnLevel.WidgetStatus = BorderStatus.None;
            this.slPowerOnLevel.ValueChangedEvent += new System.EventHandler(this.OnSourceChanged1);
            // 
            // chkPowerOnLevel
            // 
            this.chkPowerOnLevel.Checked = false;
            this.chkPowerOnLevel.ChildTag = null;
            this.chkPowerOnLevel.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkPowerOnLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkPowerOnLevel.LabelText = "OFF\r\n";
            this.chkPowerOnLevel.Location = new System.Drawing.Point(142, 10);
            this.chkPowerOnLevel.Name = "chkPowerOnLevel";
            this.chkPowerOnLevel.ParentTag = null;
            this.chkPowerOnLevel.Size = new System.Drawing.Size(137, 184);
            this.chkPowerOnLevel.TabIndex = 0;
            this.chkPowerOnLevel.WidgetStatus = BorderStatus.None;
            this.chkPowerOnLevel.CheckChangedEvent += new System.EventHandler(this.chkPowerOnLevel_CheckedChanged);
            // 
            // chkSystemFailureLevel
            // 
            this.chkSystemFailureLevel.Checked = false;
            this.chkSystemFailureLevel.ChildTag = null;
            this.chkSystemFailureLevel.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkSystemFailureLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkSystemFailureLevel.LabelText = "OFF\r\n";
            this.chkSystemFailureLevel.Location = new System.Drawing.Point(142, 197);
            this.chkSystemFailureLevel.Name = "chkSystemFailureLevel";
            this.chkSystemFailureLevel.ParentTag = null;
            this.chkSystemFailureLevel.Size = new System.Drawing.Size(137, 184);
            this.chkSystemFailureLevel.TabIndex = 10;
            this.chkSystemFailureLevel.WidgetStatus = BorderStatus.None;
            this.chkSystemFailureLevel.CheckChangedEvent += new System.EventHandler(this.chkSystemFailureLevel_CheckedChanged);
            // 
            // cboFadeRate
            // 
            this.cboFadeRate.BackColor = System.Drawing.Color.White;
            this.cboFadeRate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboFadeRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFadeRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.cboFadeRate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboFadeRate.FormattingEnabled = true;
            this.cboFadeRate.Location = new System.Drawing.Point(169, 198);
            this.cboFadeRate.Name = "cboFadeRate";
            this.cboFadeRate.Size = new System.Drawing.Size(125, 76);
            this.cboFadeRate.TabIndex = 12;
            this.cboFadeRate.WidgetStatus = BorderStatus.None;
            this.cboFadeRate.SelectedIndexChanged += new System.EventHandler(this.OnSourceChanged13);
            // 
            // lblFadeTime
            // 
            this.lblFadeTime.AutoSize = true;
            this.lblFadeTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblFadeTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFadeTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lblFadeTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblFadeTime.Location = new System.Drawing.Point(10, 199);
            this.lblFadeTime.Name = "lblFadeTime";
            this.lblFadeTime.Size = new System.Drawing.Size(171, 73);
            this.lblFadeTime.TabIndex = 14;
            this.lblFadeTime.Text = "Fade Time";
            this.lblFadeTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cboFadeTime
            // 
            this.cboFadeTime.BackColor = System.Drawing.Color.White;
            this.cboFadeTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboFadeTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFadeTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.cboFadeTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboFadeTime.FormattingEnabled = true;
            this.cboFadeTime.Location = new System.Drawing.Point(169, 31);
            this.cboFadeTime.Name = "cboFadeTime";
            this.cboFadeTime.Size = new System.Drawing.Size(125, 76);
            this.cboFadeTime.TabIndex = 13;
            this.cboFadeTime.WidgetStatus = BorderStatus.None;
            this.cboFadeTime.SelectedIndexChanged += new System.EventHandler(this.OnSourceChanged9);
            // 
            // lblOperatingMode
            // 
            this.lblOperatingMode.AutoSize = true;
            this.lblOperatingMode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblOperatingMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblOperatingMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lblOperatingMode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblOperatingMode.Location = new System.Drawing.Point(10, 174);
            this.lblOperatingMode.Name = "lblOperatingMode";
            this.lblOperatingMode.Size = new System.Drawing.Size(171, 73);
            this.lblOperatingMode.TabIndex = 18;
            this.lblOperatingMode.Text = "Operating Mode";
            this.lblOperatingMode.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // nudOperatingMode
            // 
            this.nudOperatingMode.BackColor = System.Drawing.Color.White;
            this.nudOperatingMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudOperatingMode.Location = new System.Drawing.Point(169, 200);
            this.nudOperatingMode.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudOperatingMode.Name = "nudOperatingMode";
            this.nudOperatingMode.Size = new System.Drawing.Size(125, 21);
            this.nudOperatingMode.TabIndex = 16;
            this.nudOperatingMode.WidgetStatus = BorderStatus.None;
            this.nudOperatingMode.ValueChanged += new System.EventHandler(this.ClampOperatingModeAndNotify);
            this.nudOperatingMode.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudShortAddress
            // 
            this.nudShortAddress.BackColor = System.Drawing.Color.White;
            this.nudShortAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudShortAddress.Location = new System.Drawing.Point(169, 201);
            this.nudShortAddress.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudShortAddress.Name = "nudShortAddress";
            this.nudShortAddress.Size = new System.Drawing.Size(125, 21);
            this.nudShortAddress.TabIndex = 17;
            this.nudShortAddress.WidgetStatus = BorderStatus.None;
            this.nudShortAddress.ValueChanged += new System.EventHandler(this.nudShortAddress_ValueChanged);
            this.nudShortAddress.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // grpGearGroups
            // 
            this.tlpMain.SetColumnSpan(this.grpGearGroups, 10);
            this.grpGearGroups.Controls.Add(this.tlpScenes);
            this.grpGearGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpGearGroups.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpGearGroups.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.grpGearGroups.Location = new System.Drawing.Point(10, 202);
            this.grpGearGroups.Name = "grpGearGroups";
            this.grpGearGroups.Size = new System.Drawing.Size(203, 171);
            this.grpGearGroups.TabIndex = 62;
            this.grpGearGroups.TabStop = false;
            this.grpGearGroups.Text = "Gear Groups";
            this.grpGearGroups.WidgetStatus = BorderStatus.None;
            // 
            // tlpScenes
            // 
            this.tlpScenes.ColumnCount = 11;
            this.tlpScenes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tlpScenes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tlpScenes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tlpScenes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tlpScenes.Controls.Add(this.chkGroup7, 2, 10);
            this.tlpScenes.Controls.Add(this.chkGroup3, 2, 10);
            this.tlpScenes.Controls.Add(this.chkGroup0, 2, 2);
            this.tlpScenes.Controls.Add(this.chkGroup4, 0, 2);
            this.tlpScenes.Controls.Add(this.chkGroup8, 3, 2);
            this.tlpScenes.Controls.Add(this.chkGroup1, 2, 0);
            this.tlpScenes.Controls.Add(this.chkGroup12, 10, 2);
            this.tlpScenes.Controls.Add(this.chkGroup5, 0, 0);
            this.tlpScenes.Controls.Add(this.chkGroup9, 3, 0);
            this.tlpScenes.Controls.Add(this.chkGroup13, 10, 0);
            this.tlpScenes.Controls.Add(this.chkGroup2, 2, 3);
            this.tlpScenes.Controls.Add(this.chkGroup6, 0, 3);
            this.tlpScenes.Controls.Add(this.chkGroup10, 3, 3);
            this.tlpScenes.Controls.Add(this.chkGroup14, 10, 3);
            this.tlpScenes.Controls.Add(this.chkGroup15, 10, 10);
            this.tlpScenes.Controls.Add(this.chkGroup11, 3, 10);
            this.tlpScenes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpScenes.Location = new System.Drawing.Point(10, 5);
            this.tlpScenes.Name = "tlpScenes";
            this.tlpScenes.RowCount = 11;
            this.tlpScenes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tlpScenes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tlpScenes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tlpScenes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tlpScenes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tlpScenes.Size = new System.Drawing.Size(204, 26);
            this.tlpScenes.TabIndex = 2;
            // 
            // chkGroup7
            // 
            this.chkGroup7.Checked = false;
            this.chkGroup7.ChildTag = null;
            this.chkGroup7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup7.LabelText = "Group 7";
            this.chkGroup7.Location = new System.Drawing.Point(205, 28);
            this.chkGroup7.Name = "chkGroup7";
            this.chkGroup7.ParentTag = null;
            this.chkGroup7.Size = new System.Drawing.Size(206, 76);
            this.chkGroup7.TabIndex = 13;
            this.chkGroup7.WidgetStatus = BorderStatus.None;
            this.chkGroup7.CheckChangedEvent += new System.EventHandler(this.chkGroups_CheckChangedEvent);
            // 
            // chkGroup3
            // 
            this.chkGroup3.Checked = false;
            this.chkGroup3.ChildTag = null;
            this.chkGroup3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup3.LabelText = "Group 3";
            this.chkGroup3.Location = new System.Drawing.Point(10, 28);
            this.chkGroup3.Name = "chkGroup3";
            this.chkGroup3.ParentTag = null;
            this.chkGroup3.Size = new System.Drawing.Size(206, 76);
            this.chkGroup3.TabIndex = 10;
            this.chkGroup3.WidgetStatus = BorderStatus.None;
            this.chkGroup3.CheckChangedEvent += new System.EventHandler(this.chkGroups_CheckChangedEvent);
            // 
            // chkGroup0
            // 
            this.chkGroup0.Checked = false;
            this.chkGroup0.ChildTag = null;
            this.chkGroup0.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup0.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup0.LabelText = "Group 0";
            this.chkGroup0.Location = new System.Drawing.Point(10, 10);
            this.chkGroup0.Name = "chkGroup0";
            this.chkGroup0.ParentTag = null;
            this.chkGroup0.Size = new System.Drawing.Size(206, 79);
            this.chkGroup0.TabIndex = 2;
            this.chkGroup0.WidgetStatus = BorderStatus.None;
            this.chkGroup0.CheckChangedEvent += new System.EventHandler(this.chkGroups_CheckChangedEvent);
            // 
            // chkGroup4
            // 
            this.chkGroup4.Checked = false;
            this.chkGroup4.ChildTag = null;
            this.chkGroup4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup4.LabelText = "Group 4";
            this.chkGroup4.Location = new System.Drawing.Point(205, 10);
            this.chkGroup4.Name = "chkGroup4";
            this.chkGroup4.ParentTag = null;
            this.chkGroup4.Size = new System.Drawing.Size(206, 79);
            this.chkGroup4.TabIndex = 11;
            this.chkGroup4.WidgetStatus = BorderStatus.None;
            this.chkGroup4.CheckChangedEvent += new System.EventHandler(this.chkGroups_CheckChangedEvent);
            // 
            // chkGroup8
            // 
            this.chkGroup8.Checked = false;
            this.chkGroup8.ChildTag = null;
            this.chkGroup8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup8.LabelText = "Group 8";
            this.chkGroup8.Location = new System.Drawing.Point(162, 10);
            this.chkGroup8.Name = "chkGroup8";
            this.chkGroup8.ParentTag = null;
            this.chkGroup8.Size = new System.Drawing.Size(206, 79);
            this.chkGroup8.TabIndex = 14;
            this.chkGroup8.WidgetStatus = BorderStatus.None;
            this.chkGroup8.CheckChangedEvent += new System.EventHandler(this.chkGroups_CheckChangedEvent);
            // 
            // chkGroup1
            // 
            this.chkGroup1.Checked = false;
            this.chkGroup1.ChildTag = null;
            this.chkGroup1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup1.LabelText = "Group 1";
            this.chkGroup1.Location = new System.Drawing.Point(10, 73);
            this.chkGroup1.Name = "chkGroup1";
            this.chkGroup1.ParentTag = null;
            this.chkGroup1.Size = new System.Drawing.Size(206, 79);
            this.chkGroup1.TabIndex = 0;
            this.chkGroup1.WidgetStatus = BorderStatus.None;
            this.chkGroup1.CheckChangedEvent += new System.EventHandler(this.chkGroups_CheckChangedEvent);
            // 
            // chkGroup12
            // 
            this.chkGroup12.Checked = false;
            this.chkGroup12.ChildTag = null;
            this.chkGroup12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup12.LabelText = "Group 12";
            this.chkGroup12.Location = new System.Drawing.Point(207, 10);
            this.chkGroup12.Name = "chkGroup12";
            this.chkGroup12.ParentTag = null;
            this.chkGroup12.Size = new System.Drawing.Size(206, 79);
            this.chkGroup12.TabIndex = 18;
            this.chkGroup12.WidgetStatus = BorderStatus.None;
            this.chkGroup12.CheckChangedEvent += new System.EventHandler(this.chkGroups_CheckChangedEvent);
            // 
            // chkGroup5
            // 
            this.chkGroup5.Checked = false;
            this.chkGroup5.ChildTag = null;
            this.chkGroup5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup5.LabelText = "Group 5";
            this.chkGroup5.Location = new System.Drawing.Point(205, 73);
            this.chkGroup5.Name = "chkGroup5";
            this.chkGroup5.ParentTag = null;
            this.chkGroup5.Size = new System.Drawing.Size(206, 79);
            this.chkGroup5.TabIndex = 1;
            this.chkGroup5.WidgetStatus = BorderStatus.None;
            this.chkGroup5.CheckChangedEvent += new System.EventHandler(this.chkGroups_CheckChangedEvent);
            // 
            // chkGroup9
            // 
            this.chkGroup9.Checked = false;
            this.chkGroup9.ChildTag = null;
            this.chkGroup9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup9.LabelText = "Group 9";
            this.chkGroup9.Location = new System.Drawing.Point(162, 73);
            this.chkGroup9.Name = "chkGroup9";
            this.chkGroup9.ParentTag = null;
            this.chkGroup9.Size = new System.Drawing.Size(206, 79);
            this.chkGroup9.TabIndex = 15;
            this.chkGroup9.WidgetStatus = BorderStatus.None;
            this.chkGroup9.CheckChangedEvent += new System.EventHandler(this.chkGroups_CheckChangedEvent);
            // 
            // chkGroup13
            // 
            this.chkGroup13.Checked = false;
            this.chkGroup13.ChildTag = null;
            this.chkGroup13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup13.LabelText = "Group 13";
            this.chkGroup13.Location = new System.Drawing.Point(207, 73);
            this.chkGroup13.Name = "chkGroup13";
            this.chkGroup13.ParentTag = null;
            this.chkGroup13.Size = new System.Drawing.Size(206, 79);
            this.chkGroup13.TabIndex = 87;
            this.chkGroup13.WidgetStatus = BorderStatus.None;
            this.chkGroup13.CheckChangedEvent += new System.EventHandler(this.chkGroups_CheckChangedEvent);
            // 
            // chkGroup2
            // 
            this.chkGroup2.Checked = false;
            this.chkGroup2.ChildTag = null;
            this.chkGroup2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup2.LabelText = "Group 2";
            this.chkGroup2.Location = new System.Drawing.Point(10, 40);
            this.chkGroup2.Name = "chkGroup2";
            this.chkGroup2.ParentTag = null;
            this.chkGroup2.Size = new System.Drawing.Size(206, 79);
            this.chkGroup2.TabIndex = 3;
            this.chkGroup2.WidgetStatus = BorderStatus.None;
            this.chkGroup2.CheckChangedEvent += new System.EventHandler(this.chkGroups_CheckChangedEvent);
            // 
            // chkGroup6
            // 
            this.chkGroup6.Checked = false;
            this.chkGroup6.ChildTag = null;
            this.chkGroup6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup6.LabelText = "Group 6";
            this.chkGroup6.Location = new System.Drawing.Point(205, 40);
            this.chkGroup6.Name = "chkGroup6";
            this.chkGroup6.ParentTag = null;
            this.chkGroup6.Size = new System.Drawing.Size(206, 79);
            this.chkGroup6.TabIndex = 12;
            this.chkGroup6.WidgetStatus = BorderStatus.None;
            this.chkGroup6.CheckChangedEvent += new System.EventHandler(this.chkGroups_CheckChangedEvent);
            // 
            // chkGroup10
            // 
            this.chkGroup10.Checked = false;
            this.chkGroup10.ChildTag = null;
            this.chkGroup10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup10.LabelText = "Group 10";
            this.chkGroup10.Location = new System.Drawing.Point(162, 40);
            this.chkGroup10.Name = "chkGroup10";
            this.chkGroup10.ParentTag = null;
            this.chkGroup10.Size = new System.Drawing.Size(206, 79);
            this.chkGroup10.TabIndex = 16;
            this.chkGroup10.WidgetStatus = BorderStatus.None;
            this.chkGroup10.CheckChangedEvent += new System.EventHandler(this.chkGroups_CheckChangedEvent);
            // 
            // chkGroup14
            // 
            this.chkGroup14.Checked = false;
            this.chkGroup14.ChildTag = null;
            this.chkGroup14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup14.LabelText = "Group 14";
            this.chkGroup14.Location = new System.Drawing.Point(207, 40);
            this.chkGroup14.Name = "chkGroup14";
            this.chkGroup14.ParentTag = null;
            this.chkGroup14.Size = new System.Drawing.Size(206, 79);
            this.chkGroup14.TabIndex = 69;
            this.chkGroup14.WidgetStatus = BorderStatus.None;
            this.chkGroup14.CheckChangedEvent += new System.EventHandler(this.chkGroups_CheckChangedEvent);
            // 
            // chkGroup15
            // 
            this.chkGroup15.Checked = false;
            this.chkGroup15.ChildTag = null;
            this.chkGroup15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup15.LabelText = "Group 15";
            this.chkGroup15.Location = new System.Drawing.Point(207, 28);
            this.chkGroup15.Name = "chkGroup15";
            this.chkGroup15.ParentTag = null;
            this.chkGroup15.Size = new System.Drawing.Size(206, 76);
            this.chkGroup15.TabIndex = 66;
            this.chkGroup15.WidgetStatus = BorderStatus.None;
            this.chkGroup15.CheckChangedEvent += new System.EventHandler(this.chkGroups_CheckChangedEvent);
            // 
            // chkGroup11
            // 
            this.chkGroup11.Checked = false;
            this.chkGroup11.ChildTag = null;
            this.chkGroup11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup11.LabelText = "Group 11";
            this.chkGroup11.Location = new System.Drawing.Point(162, 28);
            this.chkGroup11.Name = "chkGroup11";
            this.chkGroup11.ParentTag = null;
            this.chkGroup11.Size = new System.Drawing.Size(206, 76);
            this.chkGroup11.TabIndex = 17;
            this.chkGroup11.WidgetStatus = BorderStatus.None;
            this.chkGroup11.CheckChangedEvent += new System.EventHandler(this.chkGroups_CheckChangedEvent);
            // 
            // grpScenes
            // 
            this.tlpMain.SetColumnSpan(this.grpScenes, 10);
            this.grpScenes.Controls.Add(this.tlpGroups);
            this.grpScenes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpScenes.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpScenes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.grpScenes.Location = new System.Drawing.Point(10, 208);
            this.grpScenes.Name = "grpScenes";
            this.grpScenes.Size = new System.Drawing.Size(203, 29);
            this.grpScenes.TabIndex = 76;
            this.grpScenes.TabStop = false;
            this.grpScenes.Text = "Default Scenes";
            this.grpScenes.WidgetStatus = BorderStatus.None;
            // 
            // tlpGroups
            // 
            this.tlpGroups.ColumnCount = 14;
            this.tlpGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 46F));
            this.tlpGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 47F));
            this.tlpGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 48F));
            this.tlpGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 47F));
            this.tlpGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 46F));
            this.tlpGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49F));
            this.tlpGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 46F));
            this.tlpGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpGroups.Controls.Add(lblScene15, 12, 10);
            this.tlpGroups.Controls.Add(lblScene11, 11, 10);
            this.tlpGroups.Controls.Add(lblScene7, 3, 10);
            this.tlpGroups.Controls.Add(lblScene3, 2, 10);
            this.tlpGroups.Controls.Add(lblScene14, 12, 3);
            this.tlpGroups.Controls.Add(lblScene10, 11, 3);
            this.tlpGroups.Controls.Add(lblScene6, 3, 3);
            this.tlpGroups.Controls.Add(lblScene2, 2, 3);
            this.tlpGroups.Controls.Add(lblScene13, 12, 0);
            this.tlpGroups.Controls.Add(lblScene9, 11, 0);
            this.tlpGroups.Controls.Add(lblScene5, 3, 0);
            this.tlpGroups.Controls.Add(lblScene1, 2, 0);
            this.tlpGroups.Controls.Add(lblScene12, 12, 2);
            this.tlpGroups.Controls.Add(lblScene8, 11, 2);
            this.tlpGroups.Controls.Add(lblScene4, 3, 2);
            this.tlpGroups.Controls.Add(lblScene0, 2, 2);
            this.tlpGroups.Controls.Add(this.nudScene0, 0, 2);
            this.tlpGroups.Controls.Add(this.nudScene1, 0, 0);
            this.tlpGroups.Controls.Add(this.nudScene2, 0, 3);
            this.tlpGroups.Controls.Add(this.nudScene4, 10, 2);
            this.tlpGroups.Controls.Add(this.nudScene5, 10, 0);
            this.tlpGroups.Controls.Add(this.nudScene6, 10, 3);
            this.tlpGroups.Controls.Add(this.nudScene7, 10, 10);
            this.tlpGroups.Controls.Add(this.nudScene8, 1, 2);
            this.tlpGroups.Controls.Add(this.nudScene9, 1, 0);
            this.tlpGroups.Controls.Add(this.nudScene10, 1, 3);
            this.tlpGroups.Controls.Add(this.nudScene11, 1, 10);
            this.tlpGroups.Controls.Add(this.nudScene12, 13, 2);
            this.tlpGroups.Controls.Add(this.nudScene13, 13, 0);
            this.tlpGroups.Controls.Add(this.nudScene14, 13, 3);
            this.tlpGroups.Controls.Add(this.nudScene15, 13, 10);
            this.tlpGroups.Controls.Add(this.nudScene3, 0, 10);
            this.tlpGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpGroups.Location = new System.Drawing.Point(10, 5);
            this.tlpGroups.Name = "tlpGroups";
            this.tlpGroups.RowCount = 11;
            this.tlpGroups.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpGroups.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpGroups.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpGroups.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpGroups.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tlpGroups.Size = new System.Drawing.Size(204, 206);
            this.tlpGroups.TabIndex = 2;
            // 
            // nudScene0
            // 
            this.nudScene0.BackColor = System.Drawing.Color.White;
            this.nudScene0.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene0.Location = new System.Drawing.Point(43, 10);
            this.nudScene0.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene0.Name = "nudScene0";
            this.nudScene0.Size = new System.Drawing.Size(86, 21);
            this.nudScene0.TabIndex = 0;
            this.nudScene0.WidgetStatus = BorderStatus.None;
            this.nudScene0.ValueChanged += new System.EventHandler(this.nudScenes_ValueChanged);
            this.nudScene0.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene1
            // 
            this.nudScene1.BackColor = System.Drawing.Color.White;
            this.nudScene1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene1.Location = new System.Drawing.Point(43, 24);
            this.nudScene1.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene1.Name = "nudScene1";
            this.nudScene1.Size = new System.Drawing.Size(86, 21);
            this.nudScene1.TabIndex = 3;
            this.nudScene1.WidgetStatus = BorderStatus.None;
            this.nudScene1.ValueChanged += new System.EventHandler(this.nudScenes_ValueChanged);
            this.nudScene1.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene2
            // 
            this.nudScene2.BackColor = System.Drawing.Color.White;
            this.nudScene2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene2.Location = new System.Drawing.Point(43, 182);
            this.nudScene2.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene2.Name = "nudScene2";
            this.nudScene2.Size = new System.Drawing.Size(86, 21);
            this.nudScene2.TabIndex = 10;
            this.nudScene2.WidgetStatus = BorderStatus.None;
            this.nudScene2.ValueChanged += new System.EventHandler(this.nudScenes_ValueChanged);
            this.nudScene2.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene4
            // 
            this.nudScene4.BackColor = System.Drawing.Color.White;
            this.nudScene4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene4.Location = new System.Drawing.Point(209, 10);
            this.nudScene4.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene4.Name = "nudScene4";
            this.nudScene4.Size = new System.Drawing.Size(86, 21);
            this.nudScene4.TabIndex = 1;
            this.nudScene4.WidgetStatus = BorderStatus.None;
            this.nudScene4.ValueChanged += new System.EventHandler(this.nudScenes_ValueChanged);
            this.nudScene4.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene5
            // 
            this.nudScene5.BackColor = System.Drawing.Color.White;
            this.nudScene5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene5.Location = new System.Drawing.Point(209, 24);
            this.nudScene5.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene5.Name = "nudScene5";
            this.nudScene5.Size = new System.Drawing.Size(86, 21);
            this.nudScene5.TabIndex = 12;
            this.nudScene5.WidgetStatus = BorderStatus.None;
            this.nudScene5.ValueChanged += new System.EventHandler(this.nudScenes_ValueChanged);
            this.nudScene5.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene6
            // 
            this.nudScene6.BackColor = System.Drawing.Color.White;
            this.nudScene6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene6.Location = new System.Drawing.Point(209, 182);
            this.nudScene6.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene6.Name = "nudScene6";
            this.nudScene6.Size = new System.Drawing.Size(86, 21);
            this.nudScene6.TabIndex = 13;
            this.nudScene6.WidgetStatus = BorderStatus.None;
            this.nudScene6.ValueChanged += new System.EventHandler(this.nudScenes_ValueChanged);
            this.nudScene6.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene7
            // 
            this.nudScene7.BackColor = System.Drawing.Color.White;
            this.nudScene7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene7.Location = new System.Drawing.Point(209, 210);
            this.nudScene7.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene7.Name = "nudScene7";
            this.nudScene7.Size = new System.Drawing.Size(86, 21);
            this.nudScene7.TabIndex = 14;
            this.nudScene7.WidgetStatus = BorderStatus.None;
            this.nudScene7.ValueChanged += new System.EventHandler(this.nudScenes_ValueChanged);
            this.nudScene7.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene8
            // 
            this.nudScene8.BackColor = System.Drawing.Color.White;
            this.nudScene8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene8.Location = new System.Drawing.Point(211, 10);
            this.nudScene8.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene8.Name = "nudScene8";
            this.nudScene8.Size = new System.Drawing.Size(23, 21);
            this.nudScene8.TabIndex = 15;
            this.nudScene8.WidgetStatus = BorderStatus.None;
            this.nudScene8.ValueChanged += new System.EventHandler(this.nudScenes_ValueChanged);
            this.nudScene8.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene9
            // 
            this.nudScene9.BackColor = System.Drawing.Color.White;
            this.nudScene9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene9.Location = new System.Drawing.Point(211, 24);
            this.nudScene9.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene9.Name = "nudScene9";
            this.nudScene9.Size = new System.Drawing.Size(23, 21);
            this.nudScene9.TabIndex = 16;
            this.nudScene9.WidgetStatus = BorderStatus.None;
            this.nudScene9.ValueChanged += new System.EventHandler(this.nudScenes_ValueChanged);
            this.nudScene9.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene10
            // 
            this.nudScene10.BackColor = System.Drawing.Color.White;
            this.nudScene10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene10.Location = new System.Drawing.Point(211, 182);
            this.nudScene10.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene10.Name = "nudScene10";
            this.nudScene10.Size = new System.Drawing.Size(23, 21);
            this.nudScene10.TabIndex = 17;
            this.nudScene10.WidgetStatus = BorderStatus.None;
            this.nudScene10.ValueChanged += new System.EventHandler(this.nudScenes_ValueChanged);
            this.nudScene10.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene11
            // 
            this.nudScene11.BackColor = System.Drawing.Color.White;
            this.nudScene11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene11.Location = new System.Drawing.Point(211, 210);
            this.nudScene11.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene11.Name = "nudScene11";
            this.nudScene11.Size = new System.Drawing.Size(23, 21);
            this.nudScene11.TabIndex = 18;
            this.nudScene11.WidgetStatus = BorderStatus.None;
            this.nudScene11.ValueChanged += new System.EventHandler(this.nudScenes_ValueChanged);
            this.nudScene11.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene12
            // 
            this.nudScene12.BackColor = System.Drawing.Color.White;
            this.nudScene12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene12.Location = new System.Drawing.Point(212, 10);
            this.nudScene12.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene12.Name = "nudScene12";
            this.nudScene12.Size = new System.Drawing.Size(197, 21);
            this.nudScene12.TabIndex = 87;
            this.nudScene12.WidgetStatus = BorderStatus.None;
            this.nudScene12.ValueChanged += new System.EventHandler(this.nudScenes_ValueChanged);
            this.nudScene12.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene13
            // 
            this.nudScene13.BackColor = System.Drawing.Color.White;
            this.nudScene13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene13.Location = new System.Drawing.Point(212, 24);
            this.nudScene13.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene13.Name = "nudScene13";
            this.nudScene13.Size = new System.Drawing.Size(197, 21);
            this.nudScene13.TabIndex = 69;
            this.nudScene13.WidgetStatus = BorderStatus.None;
            this.nudScene13.ValueChanged += new System.EventHandler(this.nudScenes_ValueChanged);
            this.nudScene13.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene14
            // 
            this.nudScene14.BackColor = System.Drawing.Color.White;
            this.nudScene14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene14.Location = new System.Drawing.Point(212, 182);
            this.nudScene14.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene14.Name = "nudScene14";
            this.nudScene14.Size = new System.Drawing.Size(197, 21);
            this.nudScene14.TabIndex = 66;
            this.nudScene14.WidgetStatus = BorderStatus.None;
            this.nudScene14.ValueChanged += new System.EventHandler(this.nudScenes_ValueChanged);
            this.nudScene14.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene15
            // 
            this.nudScene15.BackColor = System.Drawing.Color.White;
            this.nudScene15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene15.Location = new System.Drawing.Point(212, 210);
            this.nudScene15.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene15.Name = "nudScene15";
            this.nudScene15.Size = new System.Drawing.Size(197, 21);
            this.nudScene15.TabIndex = 5;
            this.nudScene15.WidgetStatus = BorderStatus.None;
            this.nudScene15.ValueChanged += new System.EventHandler(this.nudScenes_ValueChanged);
            this.nudScene15.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene3
            // 
            this.nudScene3.BackColor = System.Drawing.Color.White;
            this.nudScene3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene3.Location = new System.Drawing.Point(43, 210);
            this.nudScene3.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene3.Name = "nudScene3";
            this.nudScene3.Size = new System.Drawing.Size(86, 21);
            this.nudScene3.TabIndex = 11;
            this.nudScene3.WidgetStatus = BorderStatus.None;
            this.nudScene3.ValueChanged += new System.EventHandler(this.nudScenes_ValueChanged);
            this.nudScene3.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // cboExtendedFadeTimeMultiplier
            // 
            this.cboExtendedFadeTimeMultiplier.BackColor = System.Drawing.Color.White;
            this.cboExtendedFadeTimeMultiplier.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboExtendedFadeTimeMultiplier.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboExtendedFadeTimeMultiplier.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.cboExtendedFadeTimeMultiplier.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboExtendedFadeTimeMultiplier.FormattingEnabled = true;
            this.cboExtendedFadeTimeMultiplier.Location = new System.Drawing.Point(169, 44);
            this.cboExtendedFadeTimeMultiplier.Name = "cboExtendedFadeTimeMultiplier";
            this.cboExtendedFadeTimeMultiplier.Size = new System.Drawing.Size(125, 76);
            this.cboExtendedFadeTimeMultiplier.TabIndex = 15;
            this.cboExtendedFadeTimeMultiplier.WidgetStatus = BorderStatus.None;
            this.cboExtendedFadeTimeMultiplier.SelectedIndexChanged += new System.EventHandler(this.OnSourceChanged15);
            // 
            // cboExtendedFadeTimeBase
            // 
            this.cboExtendedFadeTimeBase.BackColor = System.Drawing.Color.White;
            this.cboExtendedFadeTimeBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboExtendedFadeTimeBase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboExtendedFadeTimeBase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.cboExtendedFadeTimeBase.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboExtendedFadeTimeBase.FormattingEnabled = true;
            this.cboExtendedFadeTimeBase.Location = new System.Drawing.Point(169, 162);
            this.cboExtendedFadeTimeBase.Name = "cboExtendedFadeTimeBase";
            this.cboExtendedFadeTimeBase.Size = new System.Drawing.Size(125, 76);
            this.cboExtendedFadeTimeBase.TabIndex = 14;
            this.cboExtendedFadeTimeBase.WidgetStatus = BorderStatus.None;
            this.cboExtendedFadeTimeBase.SelectedIndexChanged += new System.EventHandler(this.OnSourceChanged11);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tableLayoutPanel1);
            this.groupBox2.Location = new System.Drawing.Point(0, 126);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(213, 214);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Photocell";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 12;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 41F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.tableLayoutPanel1.Controls.Add(this.slMaxLevel2, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.slMinLevel2, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.slSystemFailureLevel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblPowerOnLevel2, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblMinLevel2, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblSystemFailureLevel2, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblMaxLevel2, 2, 10);
            this.tableLayoutPanel1.Controls.Add(this.slPowerOnSlider2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.chkPowerOnLevel2, 10, 2);
            this.tableLayoutPanel1.Controls.Add(this.chkSystemFailureLevel2, 10, 0);
            this.tableLayoutPanel1.Controls.Add(lblFadeRate2, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.cboFadeRate2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblFadeTime2, 2, 12);
            this.tableLayoutPanel1.Controls.Add(this.cboFadeTime2, 0, 12);
            this.tableLayoutPanel1.Controls.Add(this.lblOperatingMode2, 2, 16);
            this.tableLayoutPanel1.Controls.Add(this.nudOperatingMode2, 0, 16);
            this.tableLayoutPanel1.Controls.Add(lblShortAddress2, 2, 17);
            this.tableLayoutPanel1.Controls.Add(this.nudShortAddress2, 0, 17);
            this.tableLayoutPanel1.Controls.Add(lblOperatingModeHint2, 3, 16);
            this.tableLayoutPanel1.Controls.Add(this.grpGroups2, 2, 69);
            this.tableLayoutPanel1.Controls.Add(this.grpScenes2, 2, 87);
            this.tableLayoutPanel1.Controls.Add(lblExtendedFadeTimeMultiplier2, 2, 14);
            this.tableLayoutPanel1.Controls.Add(lblExtendedFadeTimeBase2, 2, 13);
            this.tableLayoutPanel1.Controls.Add(this.cboExtendedFadeTimeMultiplier2, 0, 14);
            this.tableLayoutPanel1.Controls.Add(this.cboExtendedFadeTimeBase2, 0, 13);
            this.tableLayoutPanel1.Controls.Add(lblShortAddressHint2, 3, 17);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 5);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 66;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 41F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(215, 216);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // slMaxLevel2
            // 
            this.slMaxLevel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.slMaxLevel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tableLayoutPanel1.SetColumnSpan(this.slMaxLevel2, 11);
            this.slMaxLevel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.slMaxLevel2.Location = new System.Drawing.Point(169, 84);
            this.slMaxLevel2.Name = "slMaxLevel2";
            this.slMaxLevel2.Size = new System.Drawing.Size(217, 184);
            this.slMaxLevel2.TabIndex = 1;
            this.slMaxLevel2.Unit = "%";
            this.slMaxLevel2.WidgetStatus = BorderStatus.None;
            this.slMaxLevel2.ValueChangedEvent += new System.EventHandler(this.OnSourceChanged8);
            // 
            // slMinLevel2
            // 
            this.slMinLevel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.slMinLevel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tableLayoutPanel1.SetColumnSpan(this.slMinLevel2, 11);
            this.slMinLevel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.slMinLevel2.Location = new System.Drawing.Point(169, 196);
            this.slMinLevel2.Name = "slMinLevel2";
            this.slMinLevel2.Size = new System.Drawing.Size(217, 184);
            this.slMinLevel2.TabIndex = 11;
            this.slMinLevel2.Unit = "%";
            this.slMinLevel2.WidgetStatus = BorderStatus.None;
            this.slMinLevel2.ValueChangedEvent += new System.EventHandler(this.OnSourceChanged6);
            // 
            // slSystemFailureLevel2
            // 
            this.slSystemFailureLevel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.slSystemFailureLevel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tableLayoutPanel1.SetColumnSpan(this.slSystemFailureLevel2, 11);
            this.slSystemFailureLevel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.slSystemFailureLevel2.Location = new System.Drawing.Point(169, 197);
            this.slSystemFailureLevel2.Name = "slSystemFailureLevel2";
            this.slSystemFailureLevel2.Size = new System.Drawing.Size(217, 184);
            this.slSystemFailureLevel2.TabIndex = 3;
            this.slSystemFailureLevel2.Unit = "%";
            this.slSystemFailureLevel2.WidgetStatus = BorderStatus.None;
            this.slSystemFailureLevel2.ValueChangedEvent += new System.EventHandler(this.OnSourceChanged4);
            // 
            // lblPowerOnLevel2
            // 
            this.lblPowerOnLevel2.AutoSize = true;
            this.lblPowerOnLevel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblPowerOnLevel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPowerOnLevel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lblPowerOnLevel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblPowerOnLevel2.Location = new System.Drawing.Point(10, 2);
            this.lblPowerOnLevel2.Name = "lblPowerOnLevel2";
            this.lblPowerOnLevel2.Size = new System.Drawing.Size(171, 23);
            this.lblPowerOnLevel2.TabIndex = 2;
            this.lblPowerOnLevel2.Text = "Power On Level";
            this.lblPowerOnLevel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMinLevel2
            // 
            this.lblMinLevel2.AutoSize = true;
            this.lblMinLevel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblMinLevel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMinLevel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lblMinLevel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblMinLevel2.Location = new System.Drawing.Point(10, 22);
            this.lblMinLevel2.Name = "lblMinLevel2";
            this.lblMinLevel2.Size = new System.Drawing.Size(171, 23);
            this.lblMinLevel2.TabIndex = 3;
            this.lblMinLevel2.Text = "Minimum Level";
            this.lblMinLevel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSystemFailureLevel2
            // 
            this.lblSystemFailureLevel2.AutoSize = true;
            this.lblSystemFailureLevel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblSystemFailureLevel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSystemFailureLevel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lblSystemFailureLevel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblSystemFailureLevel2.Location = new System.Drawing.Point(10, 23);
            this.lblSystemFailureLevel2.Name = "lblSystemFailureLevel2";
            this.lblSystemFailureLevel2.Size = new System.Drawing.Size(171, 23);
            this.lblSystemFailureLevel2.TabIndex = 0;
            this.lblSystemFailureLevel2.Text = "System Failure Level";
            this.lblSystemFailureLevel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMaxLevel2
            // 
            this.lblMaxLevel2.AutoSize = true;
            this.lblMaxLevel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblMaxLevel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMaxLevel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lblMaxLevel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblMaxLevel2.Location = new System.Drawing.Point(10, 138);
            this.lblMaxLevel2.Name = "lblMaxLevel2";
            this.lblMaxLevel2.Size = new System.Drawing.Size(171, 23);
            this.lblMaxLevel2.TabIndex = 10;
            this.lblMaxLevel2.Text = "Maximum Level";
            this.lblMaxLevel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // slPowerOnSlider2
            // 
            this.slPowerOnSlider2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.slPowerOnSlider2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tableLayoutPanel1.SetColumnSpan(this.slPowerOnSlider2, 11);
            this.slPowerOnSlider2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.slPowerOnSlider2.Location = new System.Drawing.Point(169, 10);
            this.slPowerOnSlider2.Name = "slPowerOnSlider2";
            this.slPowerOnSlider2.Size = new System.Drawing.Size(217, 184);
            this.slPowerOnSlider2.TabIndex = 2;
            this.slPowerOnSlider2.Unit = "%";
            this.slPowerOnSlider2.WidgetStatus = BorderStatus.None;
            this.slPowerOnSlider2.ValueChangedEvent += new System.EventHandler(this.OnSourceChanged2);
            // 
            // chkPowerOnLevel2
            // 
            this.chkPowerOnLevel2.Checked = false;
            this.chkPowerOnLevel2.ChildTag = null;
            this.chkPowerOnLevel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkPowerOnLevel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkPowerOnLevel2.LabelText = "OFF\r\n";
            this.chkPowerOnLevel2.Location = new System.Drawing.Point(218, 10);
            this.chkPowerOnLevel2.Name = "chkPowerOnLevel2";
            this.chkPowerOnLevel2.ParentTag = null;
            this.chkPowerOnLevel2.Size = new System.Drawing.Size(219, 184);
            this.chkPowerOnLevel2.TabIndex = 0;
            this.chkPowerOnLevel2.WidgetStatus = BorderStatus.None;
            this.chkPowerOnLevel2.CheckChangedEvent += new System.EventHandler(this.chkPowerOnLevel2_CheckedChanged);
            // 
            // chkSystemFailureLevel2
            // 
            this.chkSystemFailureLevel2.Checked = false;
            this.chkSystemFailureLevel2.ChildTag = null;
            this.chkSystemFailureLevel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkSystemFailureLevel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkSystemFailureLevel2.LabelText = "OFF\r\n";
            this.chkSystemFailureLevel2.Location = new System.Drawing.Point(218, 197);
            this.chkSystemFailureLevel2.Name = "chkSystemFailureLevel2";
            this.chkSystemFailureLevel2.ParentTag = null;
            this.chkSystemFailureLevel2.Size = new System.Drawing.Size(219, 184);
            this.chkSystemFailureLevel2.TabIndex = 10;
            this.chkSystemFailureLevel2.WidgetStatus = BorderStatus.None;
            this.chkSystemFailureLevel2.CheckChangedEvent += new System.EventHandler(this.chkSystemFailureLevel2_CheckedChanged);
            // 
            // cboFadeRate2
            // 
            this.cboFadeRate2.BackColor = System.Drawing.Color.White;
            this.cboFadeRate2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboFadeRate2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFadeRate2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.cboFadeRate2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboFadeRate2.FormattingEnabled = true;
            this.cboFadeRate2.Location = new System.Drawing.Point(169, 198);
            this.cboFadeRate2.Name = "cboFadeRate2";
            this.cboFadeRate2.Size = new System.Drawing.Size(125, 76);
            this.cboFadeRate2.TabIndex = 12;
            this.cboFadeRate2.WidgetStatus = BorderStatus.None;
            this.cboFadeRate2.SelectedIndexChanged += new System.EventHandler(this.OnSourceChanged14);
            // 
            // lblFadeTime2
            // 
            this.lblFadeTime2.AutoSize = true;
            this.lblFadeTime2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblFadeTime2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFadeTime2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lblFadeTime2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblFadeTime2.Location = new System.Drawing.Point(10, 199);
            this.lblFadeTime2.Name = "lblFadeTime2";
            this.lblFadeTime2.Size = new System.Drawing.Size(171, 73);
            this.lblFadeTime2.TabIndex = 14;
            this.lblFadeTime2.Text = "Fade Time";
            this.lblFadeTime2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cboFadeTime2
            // 
            this.cboFadeTime2.BackColor = System.Drawing.Color.White;
            this.cboFadeTime2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboFadeTime2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFadeTime2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.cboFadeTime2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboFadeTime2.FormattingEnabled = true;
            this.cboFadeTime2.Location = new System.Drawing.Point(169, 31);
            this.cboFadeTime2.Name = "cboFadeTime2";
            this.cboFadeTime2.Size = new System.Drawing.Size(125, 76);
            this.cboFadeTime2.TabIndex = 13;
            this.cboFadeTime2.WidgetStatus = BorderStatus.None;
            this.cboFadeTime2.SelectedIndexChanged += new System.EventHandler(this.OnSourceChanged10);
            // 
            // lblOperatingMode2
            // 
            this.lblOperatingMode2.AutoSize = true;
            this.lblOperatingMode2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblOperatingMode2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblOperatingMode2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lblOperatingMode2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblOperatingMode2.Location = new System.Drawing.Point(10, 174);
            this.lblOperatingMode2.Name = "lblOperatingMode2";
            this.lblOperatingMode2.Size = new System.Drawing.Size(171, 73);
            this.lblOperatingMode2.TabIndex = 18;
            this.lblOperatingMode2.Text = "Operating Mode";
            this.lblOperatingMode2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // nudOperatingMode2
            // 
            this.nudOperatingMode2.BackColor = System.Drawing.Color.White;
            this.nudOperatingMode2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudOperatingMode2.Location = new System.Drawing.Point(169, 200);
            this.nudOperatingMode2.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudOperatingMode2.Name = "nudOperatingMode2";
            this.nudOperatingMode2.Size = new System.Drawing.Size(125, 21);
            this.nudOperatingMode2.TabIndex = 16;
            this.nudOperatingMode2.WidgetStatus = BorderStatus.None;
            this.nudOperatingMode2.ValueChanged += new System.EventHandler(this.nudOperatingMode2_ValueChanged);
            this.nudOperatingMode2.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudShortAddress2
            // 
            this.nudShortAddress2.BackColor = System.Drawing.Color.White;
            this.nudShortAddress2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudShortAddress2.Location = new System.Drawing.Point(169, 201);
            this.nudShortAddress2.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudShortAddress2.Name = "nudShortAddress2";
            this.nudShortAddress2.Size = new System.Drawing.Size(125, 21);
            this.nudShortAddress2.TabIndex = 17;
            this.nudShortAddress2.WidgetStatus = BorderStatus.None;
            this.nudShortAddress2.ValueChanged += new System.EventHandler(this.nudShortAddress2_ValueChanged);
            this.nudShortAddress2.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // grpGroups2
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.grpGroups2, 10);
            this.grpGroups2.Controls.Add(this.tableLayoutPanel2);
            this.grpGroups2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpGroups2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpGroups2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.grpGroups2.Location = new System.Drawing.Point(10, 202);
            this.grpGroups2.Name = "grpGroups2";
            this.grpGroups2.Size = new System.Drawing.Size(203, 171);
            this.grpGroups2.TabIndex = 62;
            this.grpGroups2.TabStop = false;
            this.grpGroups2.Text = "Gear Groups";
            this.grpGroups2.WidgetStatus = BorderStatus.None;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 11;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel2.Controls.Add(this.chkGroup7_2, 2, 10);
            this.tableLayoutPanel2.Controls.Add(this.chkGroup3_2, 2, 10);
            this.tableLayoutPanel2.Controls.Add(this.chkGroup0_2, 2, 2);
            this.tableLayoutPanel2.Controls.Add(this.chkGroup4_2, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.chkGroup8_2, 3, 2);
            this.tableLayoutPanel2.Controls.Add(this.chkGroup1_2, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.chkGroup12_2, 10, 2);
            this.tableLayoutPanel2.Controls.Add(this.chkGroup5_2, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.chkGroup9_2, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.chkGroup13_2, 10, 0);
            this.tableLayoutPanel2.Controls.Add(this.chkGroup2_2, 2, 3);
            this.tableLayoutPanel2.Controls.Add(this.chkGroup6_2, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.chkGroup10_2, 3, 3);
            this.tableLayoutPanel2.Controls.Add(this.chkGroup14_2, 10, 3);
            this.tableLayoutPanel2.Controls.Add(this.chkGroup15_2, 10, 10);
            this.tableLayoutPanel2.Controls.Add(this.chkGroup11_2, 3, 10);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(10, 5);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 11;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(204, 26);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // chkGroup7_2
            // 
            this.chkGroup7_2.Checked = false;
            this.chkGroup7_2.ChildTag = null;
            this.chkGroup7_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup7_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup7_2.LabelText = "Group 7";
            this.chkGroup7_2.Location = new System.Drawing.Point(205, 28);
            this.chkGroup7_2.Name = "chkGroup7_2";
            this.chkGroup7_2.ParentTag = null;
            this.chkGroup7_2.Size = new System.Drawing.Size(206, 76);
            this.chkGroup7_2.TabIndex = 13;
            this.chkGroup7_2.WidgetStatus = BorderStatus.None;
            this.chkGroup7_2.CheckChangedEvent += new System.EventHandler(this.chkGroups2_CheckChangedEvent);
            // 
            // chkGroup3_2
            // 
            this.chkGroup3_2.Checked = false;
            this.chkGroup3_2.ChildTag = null;
            this.chkGroup3_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup3_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup3_2.LabelText = "Group 3";
            this.chkGroup3_2.Location = new System.Drawing.Point(10, 28);
            this.chkGroup3_2.Name = "chkGroup3_2";
            this.chkGroup3_2.ParentTag = null;
            this.chkGroup3_2.Size = new System.Drawing.Size(206, 76);
            this.chkGroup3_2.TabIndex = 10;
            this.chkGroup3_2.WidgetStatus = BorderStatus.None;
            this.chkGroup3_2.CheckChangedEvent += new System.EventHandler(this.chkGroups2_CheckChangedEvent);
            // 
            // chkGroup0_2
            // 
            this.chkGroup0_2.Checked = false;
            this.chkGroup0_2.ChildTag = null;
            this.chkGroup0_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup0_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup0_2.LabelText = "Group 0";
            this.chkGroup0_2.Location = new System.Drawing.Point(10, 10);
            this.chkGroup0_2.Name = "chkGroup0_2";
            this.chkGroup0_2.ParentTag = null;
            this.chkGroup0_2.Size = new System.Drawing.Size(206, 79);
            this.chkGroup0_2.TabIndex = 2;
            this.chkGroup0_2.WidgetStatus = BorderStatus.None;
            this.chkGroup0_2.CheckChangedEvent += new System.EventHandler(this.chkGroups2_CheckChangedEvent);
            // 
            // chkGroup4_2
            // 
            this.chkGroup4_2.Checked = false;
            this.chkGroup4_2.ChildTag = null;
            this.chkGroup4_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup4_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup4_2.LabelText = "Group 4";
            this.chkGroup4_2.Location = new System.Drawing.Point(205, 10);
            this.chkGroup4_2.Name = "chkGroup4_2";
            this.chkGroup4_2.ParentTag = null;
            this.chkGroup4_2.Size = new System.Drawing.Size(206, 79);
            this.chkGroup4_2.TabIndex = 11;
            this.chkGroup4_2.WidgetStatus = BorderStatus.None;
            this.chkGroup4_2.CheckChangedEvent += new System.EventHandler(this.chkGroups2_CheckChangedEvent);
            // 
            // chkGroup8_2
            // 
            this.chkGroup8_2.Checked = false;
            this.chkGroup8_2.ChildTag = null;
            this.chkGroup8_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup8_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup8_2.LabelText = "Group 8";
            this.chkGroup8_2.Location = new System.Drawing.Point(162, 10);
            this.chkGroup8_2.Name = "chkGroup8_2";
            this.chkGroup8_2.ParentTag = null;
            this.chkGroup8_2.Size = new System.Drawing.Size(206, 79);
            this.chkGroup8_2.TabIndex = 14;
            this.chkGroup8_2.WidgetStatus = BorderStatus.None;
            this.chkGroup8_2.CheckChangedEvent += new System.EventHandler(this.chkGroups2_CheckChangedEvent);
            // 
            // chkGroup1_2
            // 
            this.chkGroup1_2.Checked = false;
            this.chkGroup1_2.ChildTag = null;
            this.chkGroup1_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup1_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup1_2.LabelText = "Group 1";
            this.chkGroup1_2.Location = new System.Drawing.Point(10, 73);
            this.chkGroup1_2.Name = "chkGroup1_2";
            this.chkGroup1_2.ParentTag = null;
            this.chkGroup1_2.Size = new System.Drawing.Size(206, 79);
            this.chkGroup1_2.TabIndex = 0;
            this.chkGroup1_2.WidgetStatus = BorderStatus.None;
            this.chkGroup1_2.CheckChangedEvent += new System.EventHandler(this.chkGroups2_CheckChangedEvent);
            // 
            // chkGroup12_2
            // 
            this.chkGroup12_2.Checked = false;
            this.chkGroup12_2.ChildTag = null;
            this.chkGroup12_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup12_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup12_2.LabelText = "Group 12";
            this.chkGroup12_2.Location = new System.Drawing.Point(207, 10);
            this.chkGroup12_2.Name = "chkGroup12_2";
            this.chkGroup12_2.ParentTag = null;
            this.chkGroup12_2.Size = new System.Drawing.Size(206, 79);
            this.chkGroup12_2.TabIndex = 18;
            this.chkGroup12_2.WidgetStatus = BorderStatus.None;
            this.chkGroup12_2.CheckChangedEvent += new System.EventHandler(this.chkGroups2_CheckChangedEvent);
            // 
            // chkGroup5_2
            // 
            this.chkGroup5_2.Checked = false;
            this.chkGroup5_2.ChildTag = null;
            this.chkGroup5_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup5_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup5_2.LabelText = "Group 5";
            this.chkGroup5_2.Location = new System.Drawing.Point(205, 73);
            this.chkGroup5_2.Name = "chkGroup5_2";
            this.chkGroup5_2.ParentTag = null;
            this.chkGroup5_2.Size = new System.Drawing.Size(206, 79);
            this.chkGroup5_2.TabIndex = 1;
            this.chkGroup5_2.WidgetStatus = BorderStatus.None;
            this.chkGroup5_2.CheckChangedEvent += new System.EventHandler(this.chkGroups2_CheckChangedEvent);
            // 
            // chkGroup9_2
            // 
            this.chkGroup9_2.Checked = false;
            this.chkGroup9_2.ChildTag = null;
            this.chkGroup9_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup9_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup9_2.LabelText = "Group 9";
            this.chkGroup9_2.Location = new System.Drawing.Point(162, 73);
            this.chkGroup9_2.Name = "chkGroup9_2";
            this.chkGroup9_2.ParentTag = null;
            this.chkGroup9_2.Size = new System.Drawing.Size(206, 79);
            this.chkGroup9_2.TabIndex = 15;
            this.chkGroup9_2.WidgetStatus = BorderStatus.None;
            this.chkGroup9_2.CheckChangedEvent += new System.EventHandler(this.chkGroups2_CheckChangedEvent);
            // 
            // chkGroup13_2
            // 
            this.chkGroup13_2.Checked = false;
            this.chkGroup13_2.ChildTag = null;
            this.chkGroup13_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup13_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup13_2.LabelText = "Group 13";
            this.chkGroup13_2.Location = new System.Drawing.Point(207, 73);
            this.chkGroup13_2.Name = "chkGroup13_2";
            this.chkGroup13_2.ParentTag = null;
            this.chkGroup13_2.Size = new System.Drawing.Size(206, 79);
            this.chkGroup13_2.TabIndex = 87;
            this.chkGroup13_2.WidgetStatus = BorderStatus.None;
            this.chkGroup13_2.CheckChangedEvent += new System.EventHandler(this.chkGroups2_CheckChangedEvent);
            // 
            // chkGroup2_2
            // 
            this.chkGroup2_2.Checked = false;
            this.chkGroup2_2.ChildTag = null;
            this.chkGroup2_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup2_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup2_2.LabelText = "Group 2";
            this.chkGroup2_2.Location = new System.Drawing.Point(10, 40);
            this.chkGroup2_2.Name = "chkGroup2_2";
            this.chkGroup2_2.ParentTag = null;
            this.chkGroup2_2.Size = new System.Drawing.Size(206, 79);
            this.chkGroup2_2.TabIndex = 3;
            this.chkGroup2_2.WidgetStatus = BorderStatus.None;
            this.chkGroup2_2.CheckChangedEvent += new System.EventHandler(this.chkGroups2_CheckChangedEvent);
            // 
            // chkGroup6_2
            // 
            this.chkGroup6_2.Checked = false;
            this.chkGroup6_2.ChildTag = null;
            this.chkGroup6_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup6_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup6_2.LabelText = "Group 6";
            this.chkGroup6_2.Location = new System.Drawing.Point(205, 40);
            this.chkGroup6_2.Name = "chkGroup6_2";
            this.chkGroup6_2.ParentTag = null;
            this.chkGroup6_2.Size = new System.Drawing.Size(206, 79);
            this.chkGroup6_2.TabIndex = 12;
            this.chkGroup6_2.WidgetStatus = BorderStatus.None;
            this.chkGroup6_2.CheckChangedEvent += new System.EventHandler(this.chkGroups2_CheckChangedEvent);
            // 
            // chkGroup10_2
            // 
            this.chkGroup10_2.Checked = false;
            this.chkGroup10_2.ChildTag = null;
            this.chkGroup10_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup10_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup10_2.LabelText = "Group 10";
            this.chkGroup10_2.Location = new System.Drawing.Point(162, 40);
            this.chkGroup10_2.Name = "chkGroup10_2";
            this.chkGroup10_2.ParentTag = null;
            this.chkGroup10_2.Size = new System.Drawing.Size(206, 79);
            this.chkGroup10_2.TabIndex = 16;
            this.chkGroup10_2.WidgetStatus = BorderStatus.None;
            this.chkGroup10_2.CheckChangedEvent += new System.EventHandler(this.chkGroups2_CheckChangedEvent);
            // 
            // chkGroup14_2
            // 
            this.chkGroup14_2.Checked = false;
            this.chkGroup14_2.ChildTag = null;
            this.chkGroup14_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup14_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup14_2.LabelText = "Group 14";
            this.chkGroup14_2.Location = new System.Drawing.Point(207, 40);
            this.chkGroup14_2.Name = "chkGroup14_2";
            this.chkGroup14_2.ParentTag = null;
            this.chkGroup14_2.Size = new System.Drawing.Size(206, 79);
            this.chkGroup14_2.TabIndex = 69;
            this.chkGroup14_2.WidgetStatus = BorderStatus.None;
            this.chkGroup14_2.CheckChangedEvent += new System.EventHandler(this.chkGroups2_CheckChangedEvent);
            // 
            // chkGroup15_2
            // 
            this.chkGroup15_2.Checked = false;
            this.chkGroup15_2.ChildTag = null;
            this.chkGroup15_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup15_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup15_2.LabelText = "Group 15";
            this.chkGroup15_2.Location = new System.Drawing.Point(207, 28);
            this.chkGroup15_2.Name = "chkGroup15_2";
            this.chkGroup15_2.ParentTag = null;
            this.chkGroup15_2.Size = new System.Drawing.Size(206, 76);
            this.chkGroup15_2.TabIndex = 66;
            this.chkGroup15_2.WidgetStatus = BorderStatus.None;
            this.chkGroup15_2.CheckChangedEvent += new System.EventHandler(this.chkGroups2_CheckChangedEvent);
            // 
            // chkGroup11_2
            // 
            this.chkGroup11_2.Checked = false;
            this.chkGroup11_2.ChildTag = null;
            this.chkGroup11_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkGroup11_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.chkGroup11_2.LabelText = "Group 11";
            this.chkGroup11_2.Location = new System.Drawing.Point(162, 28);
            this.chkGroup11_2.Name = "chkGroup11_2";
            this.chkGroup11_2.ParentTag = null;
            this.chkGroup11_2.Size = new System.Drawing.Size(206, 76);
            this.chkGroup11_2.TabIndex = 17;
            this.chkGroup11_2.WidgetStatus = BorderStatus.None;
            this.chkGroup11_2.CheckChangedEvent += new System.EventHandler(this.chkGroups2_CheckChangedEvent);
            // 
            // grpScenes2
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.grpScenes2, 10);
            this.grpScenes2.Controls.Add(this.tableLayoutPanel3);
            this.grpScenes2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpScenes2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpScenes2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.grpScenes2.Location = new System.Drawing.Point(10, 208);
            this.grpScenes2.Name = "grpScenes2";
            this.grpScenes2.Size = new System.Drawing.Size(203, 29);
            this.grpScenes2.TabIndex = 76;
            this.grpScenes2.TabStop = false;
            this.grpScenes2.Text = "Default Scenes";
            this.grpScenes2.WidgetStatus = BorderStatus.None;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 14;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 51F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 52F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 53F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 54F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 54F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 56F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 52F));
            this.tableLayoutPanel3.Controls.Add(lblScene15_2, 12, 10);
            this.tableLayoutPanel3.Controls.Add(lblScene11_2, 11, 10);
            this.tableLayoutPanel3.Controls.Add(lblScene7_2, 3, 10);
            this.tableLayoutPanel3.Controls.Add(lblScene3_2, 2, 10);
            this.tableLayoutPanel3.Controls.Add(lblScene14_2, 12, 3);
            this.tableLayoutPanel3.Controls.Add(lblScene10_2, 11, 3);
            this.tableLayoutPanel3.Controls.Add(lblScene6_2, 3, 3);
            this.tableLayoutPanel3.Controls.Add(lblScene2_2, 2, 3);
            this.tableLayoutPanel3.Controls.Add(lblScene13_2, 12, 0);
            this.tableLayoutPanel3.Controls.Add(lblScene9_2, 11, 0);
            this.tableLayoutPanel3.Controls.Add(lblScene5_2, 3, 0);
            this.tableLayoutPanel3.Controls.Add(lblScene1_2, 2, 0);
            this.tableLayoutPanel3.Controls.Add(lblScene12_2, 12, 2);
            this.tableLayoutPanel3.Controls.Add(lblScene8_2, 11, 2);
            this.tableLayoutPanel3.Controls.Add(lblScene4_2, 3, 2);
            this.tableLayoutPanel3.Controls.Add(lblScene0_2, 2, 2);
            this.tableLayoutPanel3.Controls.Add(this.nudScene0_2, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.nudScene1_2, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.nudScene2_2, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.nudScene4_2, 10, 2);
            this.tableLayoutPanel3.Controls.Add(this.nudScene5_2, 10, 0);
            this.tableLayoutPanel3.Controls.Add(this.nudScene6_2, 10, 3);
            this.tableLayoutPanel3.Controls.Add(this.nudScene7_2, 10, 10);
            this.tableLayoutPanel3.Controls.Add(this.nudScene8_2, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.nudScene9_2, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.nudScene10_2, 1, 3);
            this.tableLayoutPanel3.Controls.Add(this.nudScene11_2, 1, 10);
            this.tableLayoutPanel3.Controls.Add(this.nudScene12_2, 13, 2);
            this.tableLayoutPanel3.Controls.Add(this.nudScene13_2, 13, 0);
            this.tableLayoutPanel3.Controls.Add(this.nudScene14_2, 13, 3);
            this.tableLayoutPanel3.Controls.Add(this.nudScene15_2, 13, 10);
            this.tableLayoutPanel3.Controls.Add(this.nudScene3_2, 0, 10);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(10, 5);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 11;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(204, 206);
            this.tableLayoutPanel3.TabIndex = 2;
            // 
            // nudScene0_2
            // 
            this.nudScene0_2.BackColor = System.Drawing.Color.White;
            this.nudScene0_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene0_2.Location = new System.Drawing.Point(220, 10);
            this.nudScene0_2.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene0_2.Name = "nudScene0_2";
            this.nudScene0_2.Size = new System.Drawing.Size(126, 21);
            this.nudScene0_2.TabIndex = 0;
            this.nudScene0_2.WidgetStatus = BorderStatus.None;
            this.nudScene0_2.ValueChanged += new System.EventHandler(this.nudScenes2_ValueChanged);
            this.nudScene0_2.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene1_2
            // 
            this.nudScene1_2.BackColor = System.Drawing.Color.White;
            this.nudScene1_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene1_2.Location = new System.Drawing.Point(220, 24);
            this.nudScene1_2.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene1_2.Name = "nudScene1_2";
            this.nudScene1_2.Size = new System.Drawing.Size(126, 21);
            this.nudScene1_2.TabIndex = 3;
            this.nudScene1_2.WidgetStatus = BorderStatus.None;
            this.nudScene1_2.ValueChanged += new System.EventHandler(this.nudScenes2_ValueChanged);
            this.nudScene1_2.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene2_2
            // 
            this.nudScene2_2.BackColor = System.Drawing.Color.White;
            this.nudScene2_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene2_2.Location = new System.Drawing.Point(220, 182);
            this.nudScene2_2.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene2_2.Name = "nudScene2_2";
            this.nudScene2_2.Size = new System.Drawing.Size(126, 21);
            this.nudScene2_2.TabIndex = 10;
            this.nudScene2_2.WidgetStatus = BorderStatus.None;
            this.nudScene2_2.ValueChanged += new System.EventHandler(this.nudScenes2_ValueChanged);
            this.nudScene2_2.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene4_2
            // 
            this.nudScene4_2.BackColor = System.Drawing.Color.White;
            this.nudScene4_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene4_2.Location = new System.Drawing.Point(54, 10);
            this.nudScene4_2.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene4_2.Name = "nudScene4_2";
            this.nudScene4_2.Size = new System.Drawing.Size(23, 21);
            this.nudScene4_2.TabIndex = 1;
            this.nudScene4_2.WidgetStatus = BorderStatus.None;
            this.nudScene4_2.ValueChanged += new System.EventHandler(this.nudScenes2_ValueChanged);
            this.nudScene4_2.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene5_2
            // 
            this.nudScene5_2.BackColor = System.Drawing.Color.White;
            this.nudScene5_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene5_2.Location = new System.Drawing.Point(54, 24);
            this.nudScene5_2.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene5_2.Name = "nudScene5_2";
            this.nudScene5_2.Size = new System.Drawing.Size(23, 21);
            this.nudScene5_2.TabIndex = 12;
            this.nudScene5_2.WidgetStatus = BorderStatus.None;
            this.nudScene5_2.ValueChanged += new System.EventHandler(this.nudScenes2_ValueChanged);
            this.nudScene5_2.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene6_2
            // 
            this.nudScene6_2.BackColor = System.Drawing.Color.White;
            this.nudScene6_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene6_2.Location = new System.Drawing.Point(54, 182);
            this.nudScene6_2.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene6_2.Name = "nudScene6_2";
            this.nudScene6_2.Size = new System.Drawing.Size(23, 21);
            this.nudScene6_2.TabIndex = 13;
            this.nudScene6_2.WidgetStatus = BorderStatus.None;
            this.nudScene6_2.ValueChanged += new System.EventHandler(this.nudScenes2_ValueChanged);
            this.nudScene6_2.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene7_2
            // 
            this.nudScene7_2.BackColor = System.Drawing.Color.White;
            this.nudScene7_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene7_2.Location = new System.Drawing.Point(54, 210);
            this.nudScene7_2.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene7_2.Name = "nudScene7_2";
            this.nudScene7_2.Size = new System.Drawing.Size(23, 21);
            this.nudScene7_2.TabIndex = 14;
            this.nudScene7_2.WidgetStatus = BorderStatus.None;
            this.nudScene7_2.ValueChanged += new System.EventHandler(this.nudScenes2_ValueChanged);
            this.nudScene7_2.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene8_2
            // 
            this.nudScene8_2.BackColor = System.Drawing.Color.White;
            this.nudScene8_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene8_2.Location = new System.Drawing.Point(175, 10);
            this.nudScene8_2.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene8_2.Name = "nudScene8_2";
            this.nudScene8_2.Size = new System.Drawing.Size(23, 21);
            this.nudScene8_2.TabIndex = 15;
            this.nudScene8_2.WidgetStatus = BorderStatus.None;
            this.nudScene8_2.ValueChanged += new System.EventHandler(this.nudScenes2_ValueChanged);
            this.nudScene8_2.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene9_2
            // 
            this.nudScene9_2.BackColor = System.Drawing.Color.White;
            this.nudScene9_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene9_2.Location = new System.Drawing.Point(175, 24);
            this.nudScene9_2.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene9_2.Name = "nudScene9_2";
            this.nudScene9_2.Size = new System.Drawing.Size(23, 21);
            this.nudScene9_2.TabIndex = 16;
            this.nudScene9_2.WidgetStatus = BorderStatus.None;
            this.nudScene9_2.ValueChanged += new System.EventHandler(this.nudScenes2_ValueChanged);
            this.nudScene9_2.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene10_2
            // 
            this.nudScene10_2.BackColor = System.Drawing.Color.White;
            this.nudScene10_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene10_2.Location = new System.Drawing.Point(175, 182);
            this.nudScene10_2.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene10_2.Name = "nudScene10_2";
            this.nudScene10_2.Size = new System.Drawing.Size(23, 21);
            this.nudScene10_2.TabIndex = 17;
            this.nudScene10_2.WidgetStatus = BorderStatus.None;
            this.nudScene10_2.ValueChanged += new System.EventHandler(this.nudScenes2_ValueChanged);
            this.nudScene10_2.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene11_2
            // 
            this.nudScene11_2.BackColor = System.Drawing.Color.White;
            this.nudScene11_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene11_2.Location = new System.Drawing.Point(175, 210);
            this.nudScene11_2.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene11_2.Name = "nudScene11_2";
            this.nudScene11_2.Size = new System.Drawing.Size(23, 21);
            this.nudScene11_2.TabIndex = 18;
            this.nudScene11_2.WidgetStatus = BorderStatus.None;
            this.nudScene11_2.ValueChanged += new System.EventHandler(this.nudScenes2_ValueChanged);
            this.nudScene11_2.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene12_2
            // 
            this.nudScene12_2.BackColor = System.Drawing.Color.White;
            this.nudScene12_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene12_2.Location = new System.Drawing.Point(221, 10);
            this.nudScene12_2.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene12_2.Name = "nudScene12_2";
            this.nudScene12_2.Size = new System.Drawing.Size(104, 21);
            this.nudScene12_2.TabIndex = 87;
            this.nudScene12_2.WidgetStatus = BorderStatus.None;
            this.nudScene12_2.ValueChanged += new System.EventHandler(this.nudScenes2_ValueChanged);
            this.nudScene12_2.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene13_2
            // 
            this.nudScene13_2.BackColor = System.Drawing.Color.White;
            this.nudScene13_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene13_2.Location = new System.Drawing.Point(221, 24);
            this.nudScene13_2.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene13_2.Name = "nudScene13_2";
            this.nudScene13_2.Size = new System.Drawing.Size(104, 21);
            this.nudScene13_2.TabIndex = 69;
            this.nudScene13_2.WidgetStatus = BorderStatus.None;
            this.nudScene13_2.ValueChanged += new System.EventHandler(this.nudScenes2_ValueChanged);
            this.nudScene13_2.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene14_2
            // 
            this.nudScene14_2.BackColor = System.Drawing.Color.White;
            this.nudScene14_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene14_2.Location = new System.Drawing.Point(221, 182);
            this.nudScene14_2.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene14_2.Name = "nudScene14_2";
            this.nudScene14_2.Size = new System.Drawing.Size(104, 21);
            this.nudScene14_2.TabIndex = 66;
            this.nudScene14_2.WidgetStatus = BorderStatus.None;
            this.nudScene14_2.ValueChanged += new System.EventHandler(this.nudScenes2_ValueChanged);
            this.nudScene14_2.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene15_2
            // 
            this.nudScene15_2.BackColor = System.Drawing.Color.White;
            this.nudScene15_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene15_2.Location = new System.Drawing.Point(221, 210);
            this.nudScene15_2.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene15_2.Name = "nudScene15_2";
            this.nudScene15_2.Size = new System.Drawing.Size(104, 21);
            this.nudScene15_2.TabIndex = 5;
            this.nudScene15_2.WidgetStatus = BorderStatus.None;
            this.nudScene15_2.ValueChanged += new System.EventHandler(this.nudScenes2_ValueChanged);
            this.nudScene15_2.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // nudScene3_2
            // 
            this.nudScene3_2.BackColor = System.Drawing.Color.White;
            this.nudScene3_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudScene3_2.Location = new System.Drawing.Point(220, 210);
            this.nudScene3_2.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.nudScene3_2.Name = "nudScene3_2";
            this.nudScene3_2.Size = new System.Drawing.Size(126, 21);
            this.nudScene3_2.TabIndex = 11;
            this.nudScene3_2.WidgetStatus = BorderStatus.None;
            this.nudScene3_2.ValueChanged += new System.EventHandler(this.nudScenes2_ValueChanged);
            this.nudScene3_2.Validating += new System.ComponentModel.CancelEventHandler(this.nud_Validating);
            // 
            // cboExtendedFadeTimeMultiplier2
            // 
            this.cboExtendedFadeTimeMultiplier2.BackColor = System.Drawing.Color.White;
            this.cboExtendedFadeTimeMultiplier2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboExtendedFadeTimeMultiplier2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboExtendedFadeTimeMultiplier2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.cboExtendedFadeTimeMultiplier2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboExtendedFadeTimeMultiplier2.FormattingEnabled = true;
            this.cboExtendedFadeTimeMultiplier2.Location = new System.Drawing.Point(169, 44);
            this.cboExtendedFadeTimeMultiplier2.Name = "cboExtendedFadeTimeMultiplier2";
            this.cboExtendedFadeTimeMultiplier2.Size = new System.Drawing.Size(125, 76);
            this.cboExtendedFadeTimeMultiplier2.TabIndex = 15;
            this.cboExtendedFadeTimeMultiplier2.WidgetStatus = BorderStatus.None;
            this.cboExtendedFadeTimeMultiplier2.SelectedIndexChanged += new System.EventHandler(this.OnSourceChanged16);
            // 
            // cboExtendedFadeTimeBase2
            // 
            this.cboExtendedFadeTimeBase2.BackColor = System.Drawing.Color.White;
            this.cboExtendedFadeTimeBase2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboExtendedFadeTimeBase2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboExtendedFadeTimeBase2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.cboExtendedFadeTimeBase2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboExtendedFadeTimeBase2.FormattingEnabled = true;
            this.cboExtendedFadeTimeBase2.Location = new System.Drawing.Point(169, 162);
            this.cboExtendedFadeTimeBase2.Name = "cboExtendedFadeTimeBase2";
            this.cboExtendedFadeTimeBase2.Size = new System.Drawing.Size(125, 76);
            this.cboExtendedFadeTimeBase2.TabIndex = 14;
            this.cboExtendedFadeTimeBase2.WidgetStatus = BorderStatus.None;
            this.cboExtendedFadeTimeBase2.SelectedIndexChanged += new System.EventHandler(this.OnSourceChanged12);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.lblNote1);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Location = new System.Drawing.Point(10, 10);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(192, 222);
            this.panel1.TabIndex = 3;
            // 
            // lblNote1
            // 
            this.lblNote1.AutoSize = true;
            this.lblNote1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblNote1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lblNote1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblNote1.Location = new System.Drawing.Point(15, 11);
            this.lblNote1.Name = "lblNote1";
            this.lblNote1.Size = new System.Drawing.Size(223, 87);
            this.lblNote1.TabIndex = 0;
            this.lblNote1.Text = "Note: Only set the scenes that the device supports.";
            this.lblNote1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.lblNote2);
            this.panel2.Controls.Add(this.groupBox2);
            this.panel2.Location = new System.Drawing.Point(12, 224);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(192, 225);
            this.panel2.TabIndex = 10;
            // 
            // lblNote2
            // 
            this.lblNote2.AutoSize = true;
            this.lblNote2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblNote2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lblNote2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblNote2.Location = new System.Drawing.Point(13, 18);
            this.lblNote2.Name = "lblNote2";
            this.lblNote2.Size = new System.Drawing.Size(223, 87);
            this.lblNote2.TabIndex = 3;
            this.lblNote2.Text = "Note: Only set the scenes that the device supports.";
            this.lblNote2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DALI_102_DAControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "DALI_102_DAControl";
            this.Size = new System.Drawing.Size(226, 227);
            this.groupBox1.ResumeLayout(false);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudOperatingMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudShortAddress)).EndInit();
            this.grpGearGroups.ResumeLayout(false);
            this.tlpScenes.ResumeLayout(false);
            this.grpScenes.ResumeLayout(false);
            this.tlpGroups.ResumeLayout(false);
            this.tlpGroups.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene3)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudOperatingMode2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudShortAddress2)).EndInit();
            this.grpGroups2.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.grpScenes2.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene0_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene1_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene2_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene4_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene5_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene6_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene7_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene8_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene9_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene10_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene11_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene12_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene13_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene14_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene15_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScene3_2)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private ZentevikDali102Slider slMaxLevel;
        private ZentevikDali102Slider slMinLevel;
        private ZentevikDali102Slider slSystemFailureLevel;
        private ZentevikLabel lblPowerOnLevel;
        private ZentevikLabel lblMinLevel;
        private ZentevikLabel lblSystemFailureLevel;
        private ZentevikLabel lblMaxLevel;
        private ZentevikDali102Slider slPowerOnLevel;
        private ZentevikCheckBox chkPowerOnLevel;
        private ZentevikCheckBox chkSystemFailureLevel;
        private ZentevikComboBox cboFadeRate;
        private ZentevikLabel lblFadeTime;
        private ZentevikComboBox cboFadeTime;
        private ZentevikLabel lblOperatingMode;
        private ZentevikNumericUpDown nudOperatingMode;
        private ZentevikNumericUpDown nudShortAddress;
        private ZentevikGroupBox grpGearGroups;
        private System.Windows.Forms.TableLayoutPanel tlpScenes;
        private ZentevikCheckBox chkGroup7;
        private ZentevikCheckBox chkGroup3;
        private ZentevikCheckBox chkGroup0;
        private ZentevikCheckBox chkGroup4;
        private ZentevikCheckBox chkGroup8;
        private ZentevikCheckBox chkGroup1;
        private ZentevikCheckBox chkGroup12;
        private ZentevikCheckBox chkGroup5;
        private ZentevikCheckBox chkGroup9;
        private ZentevikCheckBox chkGroup13;
        private ZentevikCheckBox chkGroup2;
        private ZentevikCheckBox chkGroup6;
        private ZentevikCheckBox chkGroup10;
        private ZentevikCheckBox chkGroup14;
        private ZentevikCheckBox chkGroup15;
        private ZentevikCheckBox chkGroup11;
        private ZentevikGroupBox grpScenes;
        private System.Windows.Forms.TableLayoutPanel tlpGroups;
        private ZentevikNumericUpDown nudScene0;
        private ZentevikNumericUpDown nudScene1;
        private ZentevikNumericUpDown nudScene2;
        private ZentevikNumericUpDown nudScene4;
        private ZentevikNumericUpDown nudScene5;
        private ZentevikNumericUpDown nudScene6;
        private ZentevikNumericUpDown nudScene7;
        private ZentevikNumericUpDown nudScene8;
        private ZentevikNumericUpDown nudScene9;
        private ZentevikNumericUpDown nudScene10;
        private ZentevikNumericUpDown nudScene11;
        private ZentevikNumericUpDown nudScene12;
        private ZentevikNumericUpDown nudScene13;
        private ZentevikNumericUpDown nudScene14;
        private ZentevikNumericUpDown nudScene15;
        private ZentevikNumericUpDown nudScene3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ZentevikDali102Slider slMaxLevel2;
        private ZentevikDali102Slider slMinLevel2;
        private ZentevikDali102Slider slSystemFailureLevel2;
        private ZentevikLabel lblPowerOnLevel2;
        private ZentevikLabel lblMinLevel2;
        private ZentevikLabel lblSystemFailureLevel2;
        private ZentevikLabel lblMaxLevel2;
        private ZentevikDali102Slider slPowerOnSlider2;
        private ZentevikCheckBox chkPowerOnLevel2;
        private ZentevikCheckBox chkSystemFailureLevel2;
        private ZentevikComboBox cboFadeRate2;
        private ZentevikLabel lblFadeTime2;
        private ZentevikComboBox cboFadeTime2;
        private ZentevikLabel lblOperatingMode2;
        private ZentevikNumericUpDown nudOperatingMode2;
        private ZentevikNumericUpDown nudShortAddress2;
        private ZentevikGroupBox grpGroups2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private ZentevikCheckBox chkGroup7_2;
        private ZentevikCheckBox chkGroup3_2;
        private ZentevikCheckBox chkGroup0_2;
        private ZentevikCheckBox chkGroup4_2;
        private ZentevikCheckBox chkGroup8_2;
        private ZentevikCheckBox chkGroup1_2;
        private ZentevikCheckBox chkGroup12_2;
        private ZentevikCheckBox chkGroup5_2;
        private ZentevikCheckBox chkGroup9_2;
        private ZentevikCheckBox chkGroup13_2;
        private ZentevikCheckBox chkGroup2_2;
        private ZentevikCheckBox chkGroup6_2;
        private ZentevikCheckBox chkGroup10_2;
        private ZentevikCheckBox chkGroup14_2;
        private ZentevikCheckBox chkGroup15_2;
        private ZentevikCheckBox chkGroup11_2;
        private ZentevikGroupBox grpScenes2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private ZentevikNumericUpDown nudScene0_2;
        private ZentevikNumericUpDown nudScene1_2;
        private ZentevikNumericUpDown nudScene2_2;
        private ZentevikNumericUpDown nudScene4_2;
        private ZentevikNumericUpDown nudScene5_2;
        private ZentevikNumericUpDown nudScene6_2;
        private ZentevikNumericUpDown nudScene7_2;
        private ZentevikNumericUpDown nudScene8_2;
        private ZentevikNumericUpDown nudScene9_2;
        private ZentevikNumericUpDown nudScene10_2;
        private ZentevikNumericUpDown nudScene11_2;
        private ZentevikNumericUpDown nudScene12_2;
        private ZentevikNumericUpDown nudScene13_2;
        private ZentevikNumericUpDown nudScene14_2;
        private ZentevikNumericUpDown nudScene15_2;
        private ZentevikNumericUpDown nudScene3_2;
        private ZentevikComboBox cboExtendedFadeTimeMultiplier;
        private ZentevikComboBox cboExtendedFadeTimeBase;
        private ZentevikComboBox cboExtendedFadeTimeMultiplier2;
        private ZentevikComboBox cboExtendedFadeTimeBase2;
        private ZentevikLabel lblNote1;
        private ZentevikLabel lblNote2;
    }
}
