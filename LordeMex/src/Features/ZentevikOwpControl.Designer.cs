namespace LordeMex.Features {
    partial class ZentevikOwpControl {

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.featureLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.zentevikLabel2 = new LordeMex.ZentevikLabel();
            this.lblTitle = new LordeMex.ZentevikLabel();
            this.chkEnabled = new LordeMex.ZentevikCheckBox();
            this.lblPassword = new LordeMex.ZentevikLabel();
            this.lblStatusPassword = new LordeMex.ZentevikLabel();
            this.txtPassword3 = new LordeMex.ZentevikTextBox();
            this.txtPassword2 = new LordeMex.ZentevikTextBox();
            this.txtPassword1 = new LordeMex.ZentevikTextBox();
            this.txtPassword0 = new LordeMex.ZentevikTextBox();
            this.lblStatusVerifyPassword = new LordeMex.ZentevikLabel();
            this.lblVerifyPassword = new LordeMex.ZentevikLabel();
            this.txtVerify1 = new LordeMex.ZentevikTextBox();
            this.txtVerify0 = new LordeMex.ZentevikTextBox();
            this.txtVerify2 = new LordeMex.ZentevikTextBox();
            this.txtVerify3 = new LordeMex.ZentevikTextBox();
            this.zentevikLabel1 = new LordeMex.ZentevikLabel();
            this.tableLayoutPanel1.SuspendLayout();
            this.featureLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 6;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tableLayoutPanel1.Controls.Add(this.featureLayoutPanel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblTitle, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.chkEnabled, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblPassword, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblStatusPassword, 5, 3);
            this.tableLayoutPanel1.Controls.Add(this.txtPassword3, 4, 3);
            this.tableLayoutPanel1.Controls.Add(this.txtPassword2, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.txtPassword1, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.txtPassword0, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblStatusVerifyPassword, 5, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblVerifyPassword, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.txtVerify1, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.txtVerify0, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.txtVerify2, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.txtVerify3, 4, 4);
            this.tableLayoutPanel1.Controls.Add(this.zentevikLabel1, 0, 5);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 7;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(328, 323);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // featureLayoutPanel
            // 
            this.featureLayoutPanel.AutoSize = true;
            this.featureLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel1.SetColumnSpan(this.featureLayoutPanel, 6);
            this.featureLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.featureLayoutPanel.Controls.Add(this.zentevikLabel2, 0, 0);
            this.featureLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.featureLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.featureLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.featureLayoutPanel.Name = "featureLayoutPanel";
            this.featureLayoutPanel.RowCount = 1;
            this.featureLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.featureLayoutPanel.Size = new System.Drawing.Size(328, 27);
            this.featureLayoutPanel.TabIndex = 125;
            // 
            // zentevikLabel2
            // 
            this.zentevikLabel2.AutoSize = true;
            this.zentevikLabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.zentevikLabel2.Bold = true;
            this.zentevikLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zentevikLabel2.Font = new System.Drawing.Font("Arial", 9.5F, System.Drawing.FontStyle.Bold);
            this.zentevikLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel2.Location = new System.Drawing.Point(3, 0);
            this.zentevikLabel2.Name = "zentevikLabel2";
            this.zentevikLabel2.Size = new System.Drawing.Size(311, 27);
            this.zentevikLabel2.TabIndex = 0;
            this.zentevikLabel2.Text = "Features";
            this.zentevikLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblTitle.Bold = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblTitle, 6);
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblTitle.Location = new System.Drawing.Point(3, 119);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(3, 16, 3, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(311, 27);
            this.lblTitle.TabIndex = 165;
            this.lblTitle.Text = "OWP Security";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkEnabled
            // 
            this.chkEnabled.Checked = false;
            this.chkEnabled.ChildTag = null;
            this.chkEnabled.Font = new System.Drawing.Font("Arial", 9.5F);
            this.chkEnabled.LabelText = "Access Control";
            this.chkEnabled.Location = new System.Drawing.Point(3, 157);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.ParentTag = null;
            this.chkEnabled.Size = new System.Drawing.Size(288, 230);
            this.chkEnabled.TabIndex = 83;
            this.chkEnabled.Tag = "";
            this.chkEnabled.WidgetStatus = LordeMex.BorderStatus.NORMAL;
            this.chkEnabled.CheckChangedEvent += new System.EventHandler(this.FeatureEnabledEvent);
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPassword.Font = new System.Drawing.Font("Arial", 9.5F);
            this.lblPassword.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblPassword.Location = new System.Drawing.Point(3, 257);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(288, 27);
            this.lblPassword.TabIndex = 98;
            this.lblPassword.Text = "Password";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStatusPassword
            // 
            this.lblStatusPassword.AutoSize = true;
            this.lblStatusPassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblStatusPassword.Bold = true;
            this.lblStatusPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStatusPassword.Font = new System.Drawing.Font("Arial", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblStatusPassword.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(53)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblStatusPassword.Location = new System.Drawing.Point(435, 257);
            this.lblStatusPassword.Name = "lblStatusPassword";
            this.lblStatusPassword.PredefinedForeColor = LordeMex.ZentevikLabel.AllowedForeColors.Red;
            this.lblStatusPassword.Size = new System.Drawing.Size(530, 27);
            this.lblStatusPassword.TabIndex = 73;
            this.lblStatusPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtPassword3
            // 
            this.txtPassword3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.txtPassword3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPassword3.Font = new System.Drawing.Font("Arial", 9.5F);
            this.txtPassword3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.txtPassword3.Location = new System.Drawing.Point(452, 300);
            this.txtPassword3.MaxLength = 3;
            this.txtPassword3.Name = "txtPassword3";
            this.txtPassword3.PasswordChar = '\u2022';
            this.txtPassword3.Size = new System.Drawing.Size(83, 230);
            this.txtPassword3.TabIndex = 154;
            this.txtPassword3.WidgetStatus = LordeMex.BorderStatus.NORMAL;
            this.txtPassword3.TextChanged += new System.EventHandler(this.TxtPassword_TextChanged);
            this.txtPassword3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtPassword_KeyPress);
            // 
            // txtPassword2
            // 
            this.txtPassword2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.txtPassword2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPassword2.Font = new System.Drawing.Font("Arial", 9.5F);
            this.txtPassword2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.txtPassword2.Location = new System.Drawing.Point(451, 300);
            this.txtPassword2.MaxLength = 3;
            this.txtPassword2.Name = "txtPassword2";
            this.txtPassword2.PasswordChar = '\u2022';
            this.txtPassword2.Size = new System.Drawing.Size(83, 230);
            this.txtPassword2.TabIndex = 4;
            this.txtPassword2.WidgetStatus = LordeMex.BorderStatus.NORMAL;
            this.txtPassword2.TextChanged += new System.EventHandler(this.TxtPassword_TextChanged);
            this.txtPassword2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtPassword_KeyPress);
            // 
            // txtPassword1
            // 
            this.txtPassword1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.txtPassword1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPassword1.Font = new System.Drawing.Font("Arial", 9.5F);
            this.txtPassword1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.txtPassword1.Location = new System.Drawing.Point(433, 300);
            this.txtPassword1.MaxLength = 3;
            this.txtPassword1.Name = "txtPassword1";
            this.txtPassword1.PasswordChar = '\u2022';
            this.txtPassword1.Size = new System.Drawing.Size(83, 230);
            this.txtPassword1.TabIndex = 185;
            this.txtPassword1.WidgetStatus = LordeMex.BorderStatus.NORMAL;
            this.txtPassword1.TextChanged += new System.EventHandler(this.TxtPassword_TextChanged);
            this.txtPassword1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtPassword_KeyPress);
            // 
            // txtPassword0
            // 
            this.txtPassword0.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.txtPassword0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPassword0.Font = new System.Drawing.Font("Arial", 9.5F);
            this.txtPassword0.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.txtPassword0.Location = new System.Drawing.Point(84, 300);
            this.txtPassword0.MaxLength = 3;
            this.txtPassword0.Name = "txtPassword0";
            this.txtPassword0.PasswordChar = '\u2022';
            this.txtPassword0.Size = new System.Drawing.Size(83, 230);
            this.txtPassword0.TabIndex = 24;
            this.txtPassword0.WidgetStatus = LordeMex.BorderStatus.NORMAL;
            this.txtPassword0.TextChanged += new System.EventHandler(this.TxtPassword_TextChanged);
            this.txtPassword0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtPassword_KeyPress);
            // 
            // lblStatusVerifyPassword
            // 
            this.lblStatusVerifyPassword.AutoSize = true;
            this.lblStatusVerifyPassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblStatusVerifyPassword.Bold = true;
            this.lblStatusVerifyPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStatusVerifyPassword.Font = new System.Drawing.Font("Arial", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblStatusVerifyPassword.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(53)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblStatusVerifyPassword.Location = new System.Drawing.Point(435, 103);
            this.lblStatusVerifyPassword.Name = "lblStatusVerifyPassword";
            this.lblStatusVerifyPassword.PredefinedForeColor = LordeMex.ZentevikLabel.AllowedForeColors.Red;
            this.lblStatusVerifyPassword.Size = new System.Drawing.Size(530, 27);
            this.lblStatusVerifyPassword.TabIndex = 130;
            this.lblStatusVerifyPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblVerifyPassword
            // 
            this.lblVerifyPassword.AutoSize = true;
            this.lblVerifyPassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblVerifyPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblVerifyPassword.Font = new System.Drawing.Font("Arial", 9.5F);
            this.lblVerifyPassword.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblVerifyPassword.Location = new System.Drawing.Point(3, 103);
            this.lblVerifyPassword.Name = "lblVerifyPassword";
            this.lblVerifyPassword.Size = new System.Drawing.Size(288, 27);
            this.lblVerifyPassword.TabIndex = 89;
            this.lblVerifyPassword.Text = "Verify Password";
            this.lblVerifyPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtVerify1
            // 
            this.txtVerify1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.txtVerify1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtVerify1.Font = new System.Drawing.Font("Arial", 9.5F);
            this.txtVerify1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.txtVerify1.Location = new System.Drawing.Point(433, 181);
            this.txtVerify1.MaxLength = 3;
            this.txtVerify1.Name = "txtVerify1";
            this.txtVerify1.PasswordChar = '\u2022';
            this.txtVerify1.Size = new System.Drawing.Size(83, 230);
            this.txtVerify1.TabIndex = 119;
            this.txtVerify1.WidgetStatus = LordeMex.BorderStatus.NORMAL;
            this.txtVerify1.TextChanged += new System.EventHandler(this.TxtVerify_TextChanged);
            this.txtVerify1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtPassword_KeyPress);
            // 
            // txtVerify0
            // 
            this.txtVerify0.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.txtVerify0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtVerify0.Font = new System.Drawing.Font("Arial", 9.5F);
            this.txtVerify0.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.txtVerify0.Location = new System.Drawing.Point(84, 181);
            this.txtVerify0.MaxLength = 3;
            this.txtVerify0.Name = "txtVerify0";
            this.txtVerify0.PasswordChar = '\u2022';
            this.txtVerify0.Size = new System.Drawing.Size(83, 230);
            this.txtVerify0.TabIndex = 184;
            this.txtVerify0.WidgetStatus = LordeMex.BorderStatus.NORMAL;
            this.txtVerify0.TextChanged += new System.EventHandler(this.TxtVerify_TextChanged);
            this.txtVerify0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtPassword_KeyPress);
            // 
            // txtVerify2
            // 
            this.txtVerify2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.txtVerify2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtVerify2.Font = new System.Drawing.Font("Arial", 9.5F);
            this.txtVerify2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.txtVerify2.Location = new System.Drawing.Point(451, 181);
            this.txtVerify2.MaxLength = 3;
            this.txtVerify2.Name = "txtVerify2";
            this.txtVerify2.PasswordChar = '\u2022';
            this.txtVerify2.Size = new System.Drawing.Size(83, 230);
            this.txtVerify2.TabIndex = 91;
            this.txtVerify2.WidgetStatus = LordeMex.BorderStatus.NORMAL;
            this.txtVerify2.TextChanged += new System.EventHandler(this.TxtVerify_TextChanged);
            this.txtVerify2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtPassword_KeyPress);
            // 
            // txtVerify3
            // 
            this.txtVerify3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.txtVerify3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtVerify3.Font = new System.Drawing.Font("Arial", 9.5F);
            this.txtVerify3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.txtVerify3.Location = new System.Drawing.Point(452, 181);
            this.txtVerify3.MaxLength = 3;
            this.txtVerify3.Name = "txtVerify3";
            this.txtVerify3.PasswordChar = '\u2022';
            this.txtVerify3.Size = new System.Drawing.Size(83, 230);
            this.txtVerify3.TabIndex = 94;
            this.txtVerify3.WidgetStatus = LordeMex.BorderStatus.NORMAL;
            this.txtVerify3.TextChanged += new System.EventHandler(this.TxtVerify_TextChanged);
            this.txtVerify3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtPassword_KeyPress);
            // 
            // zentevikLabel1
            // 
            this.zentevikLabel1.AutoSize = true;
            this.zentevikLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.tableLayoutPanel1.SetColumnSpan(this.zentevikLabel1, 6);
            this.zentevikLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zentevikLabel1.Font = new System.Drawing.Font("Arial", 9.5F);
            this.zentevikLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.zentevikLabel1.Location = new System.Drawing.Point(3, 166);
            this.zentevikLabel1.Name = "zentevikLabel1";
            this.zentevikLabel1.Size = new System.Drawing.Size(311, 27);
            this.zentevikLabel1.TabIndex = 27;
            this.zentevikLabel1.Text = "Currently Enabled Features";
            this.zentevikLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ZentevikOwpControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ZentevikOwpControl";
            this.Size = new System.Drawing.Size(328, 323);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.featureLayoutPanel.ResumeLayout(false);
            this.featureLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private LordeMex.ZentevikLabel zentevikLabel1;
        private LordeMex.ZentevikLabel lblVerifyPassword;
        private LordeMex.ZentevikLabel lblPassword;
        private LordeMex.ZentevikLabel lblTitle;
        private LordeMex.ZentevikLabel lblStatusVerifyPassword;
        private LordeMex.ZentevikLabel lblStatusPassword;
        private LordeMex.ZentevikCheckBox chkEnabled;
        private LordeMex.ZentevikTextBox txtVerify1;
        private LordeMex.ZentevikTextBox txtVerify0;
        private LordeMex.ZentevikTextBox txtVerify2;
        private LordeMex.ZentevikTextBox txtVerify3;
        private LordeMex.ZentevikTextBox txtPassword3;
        private LordeMex.ZentevikTextBox txtPassword2;
        private LordeMex.ZentevikTextBox txtPassword1;
        private LordeMex.ZentevikTextBox txtPassword0;
        private System.Windows.Forms.TableLayoutPanel featureLayoutPanel;
        private LordeMex.ZentevikLabel zentevikLabel2;
    }
}
