namespace LordeMex.Features
{
    partial class ZentevikDali207MCControl
    {
        /// <summary> 
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            _decoratorFadeTime.Dispose();
            _decoratorDimCurve.Dispose();

            base.Dispose(disposing);
        }

        #region 구성 요소 디자이너에서 생성한 코드

        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.zentevikGroupBox3 = new LordeMex.ZentevikGroupBox();
            this.zentevikLabel5 = new LordeMex.ZentevikLabel();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.zentevikLabel7 = new LordeMex.ZentevikLabel();
            this.cboDimmingCurveMC2 = new LordeMex.ZentevikComboBox();
            this.cboFastFadeTimeMC2 = new LordeMex.ZentevikComboBox();
            this.zentevikLabel9 = new LordeMex.ZentevikLabel();
            this.zentevikGroupBox1 = new LordeMex.ZentevikGroupBox();
            this.lblNote1 = new LordeMex.ZentevikLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.zentevikLabel2 = new LordeMex.ZentevikLabel();
            this.cboDimmingCurve = new LordeMex.ZentevikComboBox();
            this.cboFastFadeTime = new LordeMex.ZentevikComboBox();
            this.zentevikLabel1 = new LordeMex.ZentevikLabel();
            this.zentevikGroupBox2 = new LordeMex.ZentevikGroupBox();
            this.lblNote2 = new LordeMex.ZentevikLabel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.zentevikLabel6 = new LordeMex.ZentevikLabel();
            this.cboDimmingCurve2 = new LordeMex.ZentevikComboBox();
            this.cboFastFadeTime2 = new LordeMex.ZentevikComboBox();
            this.zentevikLabel8 = new LordeMex.ZentevikLabel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.zentevikLabel3 = new LordeMex.ZentevikLabel();
            this.zentevikLabel4 = new LordeMex.ZentevikLabel();
            this.tableLayoutPanel2.SuspendLayout();
            this.zentevikGroupBox3.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.zentevikGroupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.zentevikGroupBox2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.71014F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 74.28986F));
            this.tableLayoutPanel2.Controls.Add(this.zentevikGroupBox3, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.zentevikGroupBox1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.zentevikGroupBox2, 0, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 11;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 9.090909F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 9.090909F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(160, 296);
            this.tableLayoutPanel2.TabIndex = 12;
            // 
            // zentevikGroupBox3
            // 
            this.zentevikGroupBox3.Controls.Add(this.zentevikLabel5);
            this.zentevikGroupBox3.Controls.Add(this.tableLayoutPanel5);
            this.zentevikGroupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zentevikGroupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.zentevikGroupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F, System.Drawing.FontStyle.Bold);
            this.zentevikGroupBox3.Location = new System.Drawing.Point(3, 283);
            this.zentevikGroupBox3.Name = "zentevikGroupBox3";
            this.zentevikGroupBox3.Size = new System.Drawing.Size(284, 85);
            this.zentevikGroupBox3.TabIndex = 13;
            this.zentevikGroupBox3.TabStop = false;
            this.zentevikGroupBox3.Text = "Supporting for ddc";
            this.zentevikGroupBox3.WidgetStatus = LordeMex.BorderStatus.None;
            // 
            // zentevikLabel5
            // 
            this.zentevikLabel5.AutoSize = true;
            this.zentevikLabel5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel5.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.zentevikLabel5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel5.Location = new System.Drawing.Point(15, 47);
            this.zentevikLabel5.Name = "zentevikLabel5";
            this.zentevikLabel5.Size = new System.Drawing.Size(285, 87);
            this.zentevikLabel5.TabIndex = 5;
            this.zentevikLabel5.Text = "reset all values with default once\r\nthis device connected.";
            this.zentevikLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 2;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.71014F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 74.28986F));
            this.tableLayoutPanel5.Controls.Add(this.zentevikLabel7, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.cboDimmingCurveMC2, 1, 1);
            this.tableLayoutPanel5.Controls.Add(this.cboFastFadeTimeMC2, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.zentevikLabel9, 0, 0);
            this.tableLayoutPanel5.Location = new System.Drawing.Point(12, 21);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 2;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 31.18481F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39.46386F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6.527924F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(200, 286);
            this.tableLayoutPanel5.TabIndex = 11;
            // 
            // zentevikLabel7
            // 
            this.zentevikLabel7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.zentevikLabel7.AutoSize = true;
            this.zentevikLabel7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel7.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.zentevikLabel7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel7.Location = new System.Drawing.Point(3, 287);
            this.zentevikLabel7.Name = "zentevikLabel7";
            this.zentevikLabel7.Size = new System.Drawing.Size(235, 87);
            this.zentevikLabel7.TabIndex = 1;
            this.zentevikLabel7.Text = "Fast fade time";
            this.zentevikLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cboDimmingCurveMC2
            // 
            this.cboDimmingCurveMC2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.cboDimmingCurveMC2.BackColor = System.Drawing.Color.White;
            this.cboDimmingCurveMC2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDimmingCurveMC2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.cboDimmingCurveMC2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboDimmingCurveMC2.FormattingEnabled = true;
            this.cboDimmingCurveMC2.Location = new System.Drawing.Point(288, 289);
            this.cboDimmingCurveMC2.Name = "cboDimmingCurveMC2";
            this.cboDimmingCurveMC2.Size = new System.Drawing.Size(290, 76);
            this.cboDimmingCurveMC2.TabIndex = 3;
            this.cboDimmingCurveMC2.WidgetStatus = LordeMex.BorderStatus.None;
            this.cboDimmingCurveMC2.SelectedIndexChanged += new System.EventHandler(this.CboDimmingCurveMC2_SelectedIndexChanged);
            // 
            // cboFastFadeTimeMC2
            // 
            this.cboFastFadeTimeMC2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.cboFastFadeTimeMC2.BackColor = System.Drawing.Color.White;
            this.cboFastFadeTimeMC2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFastFadeTimeMC2.DropDownWidth = 242;
            this.cboFastFadeTimeMC2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.cboFastFadeTimeMC2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboFastFadeTimeMC2.FormattingEnabled = true;
            this.cboFastFadeTimeMC2.Location = new System.Drawing.Point(288, 69);
            this.cboFastFadeTimeMC2.Name = "cboFastFadeTimeMC2";
            this.cboFastFadeTimeMC2.Size = new System.Drawing.Size(290, 76);
            this.cboFastFadeTimeMC2.TabIndex = 2;
            this.cboFastFadeTimeMC2.WidgetStatus = LordeMex.BorderStatus.None;
            this.cboFastFadeTimeMC2.SelectedIndexChanged += new System.EventHandler(this.CboFastFadeTimeMC2_SelectedIndexChanged);
            // 
            // zentevikLabel9
            // 
            this.zentevikLabel9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.zentevikLabel9.AutoSize = true;
            this.zentevikLabel9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel9.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.zentevikLabel9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel9.Location = new System.Drawing.Point(3, 79);
            this.zentevikLabel9.Name = "zentevikLabel9";
            this.zentevikLabel9.Size = new System.Drawing.Size(19, 87);
            this.zentevikLabel9.TabIndex = 0;
            this.zentevikLabel9.Text = "ms";
            this.zentevikLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // zentevikGroupBox1
            // 
            this.zentevikGroupBox1.Controls.Add(this.lblNote1);
            this.zentevikGroupBox1.Controls.Add(this.tableLayoutPanel1);
            this.zentevikGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zentevikGroupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.zentevikGroupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F, System.Drawing.FontStyle.Bold);
            this.zentevikGroupBox1.Location = new System.Drawing.Point(3, 3);
            this.zentevikGroupBox1.Name = "zentevikGroupBox1";
            this.zentevikGroupBox1.Size = new System.Drawing.Size(284, 195);
            this.zentevikGroupBox1.TabIndex = 5;
            this.zentevikGroupBox1.TabStop = false;
            this.zentevikGroupBox1.Text = "Supporting for ddc";
            this.zentevikGroupBox1.WidgetStatus = LordeMex.BorderStatus.None;
            // 
            // lblNote1
            // 
            this.lblNote1.AutoSize = true;
            this.lblNote1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblNote1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.lblNote1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblNote1.Location = new System.Drawing.Point(15, 106);
            this.lblNote1.Name = "lblNote1";
            this.lblNote1.Size = new System.Drawing.Size(285, 87);
            this.lblNote1.TabIndex = 5;
            this.lblNote1.Text = "reset all values with default once\r\nthis device connected.";
            this.lblNote1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.71014F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 74.28986F));
            this.tableLayoutPanel1.Controls.Add(this.zentevikLabel2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.cboDimmingCurve, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.cboFastFadeTime, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.zentevikLabel1, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 76);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 31.18481F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39.46386F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6.527924F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(200, 286);
            this.tableLayoutPanel1.TabIndex = 11;
            // 
            // zentevikLabel2
            // 
            this.zentevikLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.zentevikLabel2.AutoSize = true;
            this.zentevikLabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.zentevikLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel2.Location = new System.Drawing.Point(3, 287);
            this.zentevikLabel2.Name = "zentevikLabel2";
            this.zentevikLabel2.Size = new System.Drawing.Size(235, 87);
            this.zentevikLabel2.TabIndex = 1;
            this.zentevikLabel2.Text = "Fast fade time";
            this.zentevikLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cboDimmingCurve
            // 
            this.cboDimmingCurve.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.cboDimmingCurve.BackColor = System.Drawing.Color.White;
            this.cboDimmingCurve.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDimmingCurve.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.cboDimmingCurve.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboDimmingCurve.FormattingEnabled = true;
            this.cboDimmingCurve.Location = new System.Drawing.Point(288, 289);
            this.cboDimmingCurve.Name = "cboDimmingCurve";
            this.cboDimmingCurve.Size = new System.Drawing.Size(290, 76);
            this.cboDimmingCurve.TabIndex = 3;
            this.cboDimmingCurve.WidgetStatus = LordeMex.BorderStatus.None;
            this.cboDimmingCurve.SelectedIndexChanged += new System.EventHandler(this.CboDimmingCurve_SelectedIndexChanged);
            // 
            // cboFastFadeTime
            // 
            this.cboFastFadeTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.cboFastFadeTime.BackColor = System.Drawing.Color.White;
            this.cboFastFadeTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFastFadeTime.DropDownWidth = 242;
            this.cboFastFadeTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.cboFastFadeTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboFastFadeTime.FormattingEnabled = true;
            this.cboFastFadeTime.Location = new System.Drawing.Point(288, 69);
            this.cboFastFadeTime.Name = "cboFastFadeTime";
            this.cboFastFadeTime.Size = new System.Drawing.Size(290, 76);
            this.cboFastFadeTime.TabIndex = 2;
            this.cboFastFadeTime.WidgetStatus = LordeMex.BorderStatus.None;
            this.cboFastFadeTime.SelectedIndexChanged += new System.EventHandler(this.cboFastFadeTime_SelectedIndexChanged);
            // 
            // zentevikLabel1
            // 
            this.zentevikLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.zentevikLabel1.AutoSize = true;
            this.zentevikLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.zentevikLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel1.Location = new System.Drawing.Point(3, 79);
            this.zentevikLabel1.Name = "zentevikLabel1";
            this.zentevikLabel1.Size = new System.Drawing.Size(19, 87);
            this.zentevikLabel1.TabIndex = 0;
            this.zentevikLabel1.Text = "ms";
            this.zentevikLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // zentevikGroupBox2
            // 
            this.zentevikGroupBox2.Controls.Add(this.lblNote2);
            this.zentevikGroupBox2.Controls.Add(this.tableLayoutPanel3);
            this.zentevikGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zentevikGroupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.zentevikGroupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F, System.Drawing.FontStyle.Bold);
            this.zentevikGroupBox2.Location = new System.Drawing.Point(3, 291);
            this.zentevikGroupBox2.Name = "zentevikGroupBox2";
            this.zentevikGroupBox2.Size = new System.Drawing.Size(284, 195);
            this.zentevikGroupBox2.TabIndex = 12;
            this.zentevikGroupBox2.TabStop = false;
            this.zentevikGroupBox2.Text = "Supporting for ddc";
            this.zentevikGroupBox2.WidgetStatus = LordeMex.BorderStatus.None;
            // 
            // lblNote2
            // 
            this.lblNote2.AutoSize = true;
            this.lblNote2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblNote2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.lblNote2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblNote2.Location = new System.Drawing.Point(15, 106);
            this.lblNote2.Name = "lblNote2";
            this.lblNote2.Size = new System.Drawing.Size(285, 87);
            this.lblNote2.TabIndex = 5;
            this.lblNote2.Text = "reset all values with default once\r\nthis device connected.";
            this.lblNote2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.71014F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 74.28986F));
            this.tableLayoutPanel3.Controls.Add(this.zentevikLabel6, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.cboDimmingCurve2, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.cboFastFadeTime2, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.zentevikLabel8, 0, 0);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(12, 21);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 31.18481F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39.46386F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6.527924F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(200, 286);
            this.tableLayoutPanel3.TabIndex = 11;
            // 
            // zentevikLabel6
            // 
            this.zentevikLabel6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.zentevikLabel6.AutoSize = true;
            this.zentevikLabel6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel6.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.zentevikLabel6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel6.Location = new System.Drawing.Point(3, 287);
            this.zentevikLabel6.Name = "zentevikLabel6";
            this.zentevikLabel6.Size = new System.Drawing.Size(235, 87);
            this.zentevikLabel6.TabIndex = 1;
            this.zentevikLabel6.Text = "Fast fade time";
            this.zentevikLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cboDimmingCurve2
            // 
            this.cboDimmingCurve2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.cboDimmingCurve2.BackColor = System.Drawing.Color.White;
            this.cboDimmingCurve2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDimmingCurve2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.cboDimmingCurve2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboDimmingCurve2.FormattingEnabled = true;
            this.cboDimmingCurve2.Location = new System.Drawing.Point(288, 289);
            this.cboDimmingCurve2.Name = "cboDimmingCurve2";
            this.cboDimmingCurve2.Size = new System.Drawing.Size(290, 76);
            this.cboDimmingCurve2.TabIndex = 3;
            this.cboDimmingCurve2.WidgetStatus = LordeMex.BorderStatus.None;
            this.cboDimmingCurve2.SelectedIndexChanged += new System.EventHandler(this.CboDimmingCurve2_SelectedIndexChanged);
            // 
            // cboFastFadeTime2
            // 
            this.cboFastFadeTime2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.cboFastFadeTime2.BackColor = System.Drawing.Color.White;
            this.cboFastFadeTime2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFastFadeTime2.DropDownWidth = 242;
            this.cboFastFadeTime2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.cboFastFadeTime2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboFastFadeTime2.FormattingEnabled = true;
            this.cboFastFadeTime2.Location = new System.Drawing.Point(288, 69);
            this.cboFastFadeTime2.Name = "cboFastFadeTime2";
            this.cboFastFadeTime2.Size = new System.Drawing.Size(290, 76);
            this.cboFastFadeTime2.TabIndex = 2;
            this.cboFastFadeTime2.WidgetStatus = LordeMex.BorderStatus.None;
            this.cboFastFadeTime2.SelectedIndexChanged += new System.EventHandler(this.CboFastFadeTime2_SelectedIndexChanged);
            // 
            // zentevikLabel8
            // 
            this.zentevikLabel8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.zentevikLabel8.AutoSize = true;
            this.zentevikLabel8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel8.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.zentevikLabel8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel8.Location = new System.Drawing.Point(3, 79);
            this.zentevikLabel8.Name = "zentevikLabel8";
            this.zentevikLabel8.Size = new System.Drawing.Size(19, 87);
            this.zentevikLabel8.TabIndex = 0;
            this.zentevikLabel8.Text = "ms";
            this.zentevikLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 23.97436F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 76.02564F));
            this.tableLayoutPanel4.Controls.Add(this.zentevikLabel3, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.zentevikLabel4, 0, 0);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(12, 23);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 78F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(292, 287);
            this.tableLayoutPanel4.TabIndex = 11;
            // 
            // zentevikLabel3
            // 
            this.zentevikLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.zentevikLabel3.AutoSize = true;
            this.zentevikLabel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.zentevikLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel3.Location = new System.Drawing.Point(3, 40);
            this.zentevikLabel3.Name = "zentevikLabel3";
            this.zentevikLabel3.Size = new System.Drawing.Size(235, 87);
            this.zentevikLabel3.TabIndex = 1;
            this.zentevikLabel3.Text = "Fast fade time";
            this.zentevikLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // zentevikLabel4
            // 
            this.zentevikLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.zentevikLabel4.AutoSize = true;
            this.zentevikLabel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.26316F);
            this.zentevikLabel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel4.Location = new System.Drawing.Point(3, 18);
            this.zentevikLabel4.Name = "zentevikLabel4";
            this.zentevikLabel4.Size = new System.Drawing.Size(293, 87);
            this.zentevikLabel4.TabIndex = 0;
            this.zentevikLabel4.Text = "Fast fade time";
            this.zentevikLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ZentevikDali207MCControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "ZentevikDali207MCControl";
            this.Size = new System.Drawing.Size(160, 296);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.zentevikGroupBox3.ResumeLayout(false);
            this.zentevikGroupBox3.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.zentevikGroupBox1.ResumeLayout(false);
            this.zentevikGroupBox1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.zentevikGroupBox2.ResumeLayout(false);
            this.zentevikGroupBox2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private ZentevikGroupBox zentevikGroupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ZentevikLabel zentevikLabel2;
        private ZentevikComboBox cboDimmingCurve;
        private ZentevikComboBox cboFastFadeTime;
        private ZentevikLabel zentevikLabel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private ZentevikLabel zentevikLabel3;
        private ZentevikLabel zentevikLabel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private ZentevikGroupBox zentevikGroupBox2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private ZentevikLabel zentevikLabel6;
        private ZentevikComboBox cboDimmingCurve2;
        private ZentevikComboBox cboFastFadeTime2;
        private ZentevikLabel zentevikLabel8;
        private ZentevikLabel lblNote1;
        private ZentevikLabel lblNote2;
        private ZentevikGroupBox zentevikGroupBox3;
        private ZentevikLabel zentevikLabel5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private ZentevikLabel zentevikLabel7;
        private ZentevikComboBox cboDimmingCurveMC2;
        private ZentevikComboBox cboFastFadeTimeMC2;
        private ZentevikLabel zentevikLabel9;
    }
}
