namespace LordeMex.Features
{
    partial class ZentevikDali207MC4CControl
    {
        #region Component Designer generated code

        /// <summary>
        /// Lays out the four channel groups, each with a fast fade time and a dimming curve combo
        /// box. The third channel uses the MC2 combo boxes, as in ZentevikDali207MCControl.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.zentevikGroupBox1 = new LordeMex.ZentevikGroupBox();
            this.lblNote1 = new LordeMex.ZentevikLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.zentevikLabel1 = new LordeMex.ZentevikLabel();
            this.cboFastFadeTime = new LordeMex.ZentevikComboBox();
            this.zentevikLabel2 = new LordeMex.ZentevikLabel();
            this.cboDimmingCurve = new LordeMex.ZentevikComboBox();
            this.zentevikGroupBox2 = new LordeMex.ZentevikGroupBox();
            this.lblNote2 = new LordeMex.ZentevikLabel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.zentevikLabel8 = new LordeMex.ZentevikLabel();
            this.cboFastFadeTime2 = new LordeMex.ZentevikComboBox();
            this.zentevikLabel6 = new LordeMex.ZentevikLabel();
            this.cboDimmingCurve2 = new LordeMex.ZentevikComboBox();
            this.zentevikGroupBox3 = new LordeMex.ZentevikGroupBox();
            this.zentevikLabel5 = new LordeMex.ZentevikLabel();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.zentevikLabel9 = new LordeMex.ZentevikLabel();
            this.cboFastFadeTimeMC2 = new LordeMex.ZentevikComboBox();
            this.zentevikLabel7 = new LordeMex.ZentevikLabel();
            this.cboDimmingCurveMC2 = new LordeMex.ZentevikComboBox();
            this.zentevikGroupBox4 = new LordeMex.ZentevikGroupBox();
            this.zentevikLabel10 = new LordeMex.ZentevikLabel();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.zentevikLabel12 = new LordeMex.ZentevikLabel();
            this.cboFastFadeTimeMC4 = new LordeMex.ZentevikComboBox();
            this.zentevikLabel11 = new LordeMex.ZentevikLabel();
            this.cboDimmingCurveMC4 = new LordeMex.ZentevikComboBox();
            this.tableLayoutPanel2.SuspendLayout();
            this.zentevikGroupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.zentevikGroupBox2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.zentevikGroupBox3.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.zentevikGroupBox4.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.zentevikGroupBox1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.zentevikGroupBox2, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.zentevikGroupBox3, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.zentevikGroupBox4, 0, 3);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 5;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(600, 500);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // zentevikGroupBox1
            // 
            this.zentevikGroupBox1.Controls.Add(this.tableLayoutPanel1);
            this.zentevikGroupBox1.Controls.Add(this.lblNote1);
            this.zentevikGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zentevikGroupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.zentevikGroupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F, System.Drawing.FontStyle.Bold);
            this.zentevikGroupBox1.Name = "zentevikGroupBox1";
            this.zentevikGroupBox1.TabIndex = 0;
            this.zentevikGroupBox1.TabStop = false;
            this.zentevikGroupBox1.Text = "Channel 1";
            this.zentevikGroupBox1.WidgetStatus = LordeMex.BorderStatus.None;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel1.Controls.Add(this.zentevikLabel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cboFastFadeTime, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.zentevikLabel2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.cboDimmingCurve, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(580, 64);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // zentevikLabel1
            // 
            this.zentevikLabel1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.zentevikLabel1.AutoSize = true;
            this.zentevikLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.zentevikLabel1.Name = "zentevikLabel1";
            this.zentevikLabel1.TabIndex = 0;
            this.zentevikLabel1.Text = "Fast fade time";
            // 
            // zentevikLabel2
            // 
            this.zentevikLabel2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.zentevikLabel2.AutoSize = true;
            this.zentevikLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.zentevikLabel2.Name = "zentevikLabel2";
            this.zentevikLabel2.TabIndex = 2;
            this.zentevikLabel2.Text = "Dimming curve";
            // 
            // cboFastFadeTime
            // 
            this.cboFastFadeTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cboFastFadeTime.BackColor = System.Drawing.Color.White;
            this.cboFastFadeTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFastFadeTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.cboFastFadeTime.FormattingEnabled = true;
            this.cboFastFadeTime.Name = "cboFastFadeTime";
            this.cboFastFadeTime.TabIndex = 1;
            this.cboFastFadeTime.WidgetStatus = LordeMex.BorderStatus.None;
            this.cboFastFadeTime.SelectedIndexChanged += new System.EventHandler(this.OnFastFadeTimeSelectionChanged);
            // 
            // cboDimmingCurve
            // 
            this.cboDimmingCurve.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cboDimmingCurve.BackColor = System.Drawing.Color.White;
            this.cboDimmingCurve.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDimmingCurve.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.cboDimmingCurve.FormattingEnabled = true;
            this.cboDimmingCurve.Name = "cboDimmingCurve";
            this.cboDimmingCurve.TabIndex = 3;
            this.cboDimmingCurve.WidgetStatus = LordeMex.BorderStatus.None;
            this.cboDimmingCurve.SelectedIndexChanged += new System.EventHandler(this.OnDimmingCurveSelectionChanged);
            // 
            // lblNote1
            // 
            this.lblNote1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblNote1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.lblNote1.Name = "lblNote1";
            this.lblNote1.Size = new System.Drawing.Size(580, 30);
            this.lblNote1.TabIndex = 1;
            this.lblNote1.Text = "reset all values with default once this device connected.";
            this.lblNote1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zentevikGroupBox2
            // 
            this.zentevikGroupBox2.Controls.Add(this.tableLayoutPanel3);
            this.zentevikGroupBox2.Controls.Add(this.lblNote2);
            this.zentevikGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zentevikGroupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.zentevikGroupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F, System.Drawing.FontStyle.Bold);
            this.zentevikGroupBox2.Name = "zentevikGroupBox2";
            this.zentevikGroupBox2.TabIndex = 1;
            this.zentevikGroupBox2.TabStop = false;
            this.zentevikGroupBox2.Text = "Channel 2";
            this.zentevikGroupBox2.WidgetStatus = LordeMex.BorderStatus.None;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel3.Controls.Add(this.zentevikLabel8, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.cboFastFadeTime2, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.zentevikLabel6, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.cboDimmingCurve2, 1, 1);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(580, 64);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // zentevikLabel8
            // 
            this.zentevikLabel8.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.zentevikLabel8.AutoSize = true;
            this.zentevikLabel8.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.zentevikLabel8.Name = "zentevikLabel8";
            this.zentevikLabel8.TabIndex = 0;
            this.zentevikLabel8.Text = "Fast fade time";
            // 
            // zentevikLabel6
            // 
            this.zentevikLabel6.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.zentevikLabel6.AutoSize = true;
            this.zentevikLabel6.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.zentevikLabel6.Name = "zentevikLabel6";
            this.zentevikLabel6.TabIndex = 2;
            this.zentevikLabel6.Text = "Dimming curve";
            // 
            // cboFastFadeTime2
            // 
            this.cboFastFadeTime2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cboFastFadeTime2.BackColor = System.Drawing.Color.White;
            this.cboFastFadeTime2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFastFadeTime2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.cboFastFadeTime2.FormattingEnabled = true;
            this.cboFastFadeTime2.Name = "cboFastFadeTime2";
            this.cboFastFadeTime2.TabIndex = 1;
            this.cboFastFadeTime2.WidgetStatus = LordeMex.BorderStatus.None;
            this.cboFastFadeTime2.SelectedIndexChanged += new System.EventHandler(this.OnFastFadeTime2SelectionChanged);
            // 
            // cboDimmingCurve2
            // 
            this.cboDimmingCurve2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cboDimmingCurve2.BackColor = System.Drawing.Color.White;
            this.cboDimmingCurve2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDimmingCurve2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.cboDimmingCurve2.FormattingEnabled = true;
            this.cboDimmingCurve2.Name = "cboDimmingCurve2";
            this.cboDimmingCurve2.TabIndex = 3;
            this.cboDimmingCurve2.WidgetStatus = LordeMex.BorderStatus.None;
            this.cboDimmingCurve2.SelectedIndexChanged += new System.EventHandler(this.OnDimmingCurveMC2SelectionChanged);
            // 
            // lblNote2
            // 
            this.lblNote2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblNote2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.lblNote2.Name = "lblNote2";
            this.lblNote2.Size = new System.Drawing.Size(580, 30);
            this.lblNote2.TabIndex = 1;
            this.lblNote2.Text = "reset all values with default once this device connected.";
            this.lblNote2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zentevikGroupBox3
            // 
            this.zentevikGroupBox3.Controls.Add(this.tableLayoutPanel5);
            this.zentevikGroupBox3.Controls.Add(this.zentevikLabel5);
            this.zentevikGroupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zentevikGroupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.zentevikGroupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F, System.Drawing.FontStyle.Bold);
            this.zentevikGroupBox3.Name = "zentevikGroupBox3";
            this.zentevikGroupBox3.TabIndex = 2;
            this.zentevikGroupBox3.TabStop = false;
            this.zentevikGroupBox3.Text = "Channel 3";
            this.zentevikGroupBox3.WidgetStatus = LordeMex.BorderStatus.None;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 2;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel5.Controls.Add(this.zentevikLabel9, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.cboFastFadeTimeMC2, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.zentevikLabel7, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.cboDimmingCurveMC2, 1, 1);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 2;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(580, 64);
            this.tableLayoutPanel5.TabIndex = 0;
            // 
            // zentevikLabel9
            // 
            this.zentevikLabel9.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.zentevikLabel9.AutoSize = true;
            this.zentevikLabel9.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.zentevikLabel9.Name = "zentevikLabel9";
            this.zentevikLabel9.TabIndex = 0;
            this.zentevikLabel9.Text = "Fast fade time";
            // 
            // zentevikLabel7
            // 
            this.zentevikLabel7.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.zentevikLabel7.AutoSize = true;
            this.zentevikLabel7.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.zentevikLabel7.Name = "zentevikLabel7";
            this.zentevikLabel7.TabIndex = 2;
            this.zentevikLabel7.Text = "Dimming curve";
            // 
            // cboFastFadeTimeMC2
            // 
            this.cboFastFadeTimeMC2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cboFastFadeTimeMC2.BackColor = System.Drawing.Color.White;
            this.cboFastFadeTimeMC2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFastFadeTimeMC2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.cboFastFadeTimeMC2.FormattingEnabled = true;
            this.cboFastFadeTimeMC2.Name = "cboFastFadeTimeMC2";
            this.cboFastFadeTimeMC2.TabIndex = 1;
            this.cboFastFadeTimeMC2.WidgetStatus = LordeMex.BorderStatus.None;
            this.cboFastFadeTimeMC2.SelectedIndexChanged += new System.EventHandler(this.OnFadeTimeSelectionChanged);
            // 
            // cboDimmingCurveMC2
            // 
            this.cboDimmingCurveMC2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cboDimmingCurveMC2.BackColor = System.Drawing.Color.White;
            this.cboDimmingCurveMC2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDimmingCurveMC2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.cboDimmingCurveMC2.FormattingEnabled = true;
            this.cboDimmingCurveMC2.Name = "cboDimmingCurveMC2";
            this.cboDimmingCurveMC2.TabIndex = 3;
            this.cboDimmingCurveMC2.WidgetStatus = LordeMex.BorderStatus.None;
            this.cboDimmingCurveMC2.SelectedIndexChanged += new System.EventHandler(this.OnDimmingCurveMC3SelectionChanged);
            // 
            // zentevikLabel5
            // 
            this.zentevikLabel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.zentevikLabel5.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.zentevikLabel5.Name = "zentevikLabel5";
            this.zentevikLabel5.Size = new System.Drawing.Size(580, 30);
            this.zentevikLabel5.TabIndex = 1;
            this.zentevikLabel5.Text = "reset all values with default once this device connected.";
            this.zentevikLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zentevikGroupBox4
            // 
            this.zentevikGroupBox4.Controls.Add(this.tableLayoutPanel6);
            this.zentevikGroupBox4.Controls.Add(this.zentevikLabel10);
            this.zentevikGroupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zentevikGroupBox4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.zentevikGroupBox4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F, System.Drawing.FontStyle.Bold);
            this.zentevikGroupBox4.Name = "zentevikGroupBox4";
            this.zentevikGroupBox4.TabIndex = 3;
            this.zentevikGroupBox4.TabStop = false;
            this.zentevikGroupBox4.Text = "Channel 4";
            this.zentevikGroupBox4.WidgetStatus = LordeMex.BorderStatus.None;
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 2;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel6.Controls.Add(this.zentevikLabel12, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.cboFastFadeTimeMC4, 1, 0);
            this.tableLayoutPanel6.Controls.Add(this.zentevikLabel11, 0, 1);
            this.tableLayoutPanel6.Controls.Add(this.cboDimmingCurveMC4, 1, 1);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 2;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(580, 64);
            this.tableLayoutPanel6.TabIndex = 0;
            // 
            // zentevikLabel12
            // 
            this.zentevikLabel12.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.zentevikLabel12.AutoSize = true;
            this.zentevikLabel12.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.zentevikLabel12.Name = "zentevikLabel12";
            this.zentevikLabel12.TabIndex = 0;
            this.zentevikLabel12.Text = "Fast fade time";
            // 
            // zentevikLabel11
            // 
            this.zentevikLabel11.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.zentevikLabel11.AutoSize = true;
            this.zentevikLabel11.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.zentevikLabel11.Name = "zentevikLabel11";
            this.zentevikLabel11.TabIndex = 2;
            this.zentevikLabel11.Text = "Dimming curve";
            // 
            // cboFastFadeTimeMC4
            // 
            this.cboFastFadeTimeMC4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cboFastFadeTimeMC4.BackColor = System.Drawing.Color.White;
            this.cboFastFadeTimeMC4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFastFadeTimeMC4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.cboFastFadeTimeMC4.FormattingEnabled = true;
            this.cboFastFadeTimeMC4.Name = "cboFastFadeTimeMC4";
            this.cboFastFadeTimeMC4.TabIndex = 1;
            this.cboFastFadeTimeMC4.WidgetStatus = LordeMex.BorderStatus.None;
            this.cboFastFadeTimeMC4.SelectedIndexChanged += new System.EventHandler(this.OnFastFadeTimeMC4SelectionChanged);
            // 
            // cboDimmingCurveMC4
            // 
            this.cboDimmingCurveMC4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cboDimmingCurveMC4.BackColor = System.Drawing.Color.White;
            this.cboDimmingCurveMC4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDimmingCurveMC4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.cboDimmingCurveMC4.FormattingEnabled = true;
            this.cboDimmingCurveMC4.Name = "cboDimmingCurveMC4";
            this.cboDimmingCurveMC4.TabIndex = 3;
            this.cboDimmingCurveMC4.WidgetStatus = LordeMex.BorderStatus.None;
            this.cboDimmingCurveMC4.SelectedIndexChanged += new System.EventHandler(this.OnDimmingCurveMC4SelectionChanged);
            // 
            // zentevikLabel10
            // 
            this.zentevikLabel10.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.zentevikLabel10.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.zentevikLabel10.Name = "zentevikLabel10";
            this.zentevikLabel10.Size = new System.Drawing.Size(580, 30);
            this.zentevikLabel10.TabIndex = 1;
            this.zentevikLabel10.Text = "reset all values with default once this device connected.";
            this.zentevikLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ZentevikDali207MC4CControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "ZentevikDali207MC4CControl";
            this.Size = new System.Drawing.Size(600, 500);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.zentevikGroupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.zentevikGroupBox2.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.zentevikGroupBox3.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.zentevikGroupBox4.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
