namespace MultiOne.Forms
{
    partial class SettingsForm
    {
        private void InitializeComponent()
        {
            this.zentevikTabControl1 = new LordeMex.ZentevikTabControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.cancelButton = new LordeMex.ZentevikButton();
            this.okButton = new LordeMex.ZentevikButton();
            this.refreshButton = new LordeMex.ZentevikButton();
            this.pnlProtocol = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // zentevikTabControl1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.zentevikTabControl1, 4);
            this.zentevikTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zentevikTabControl1.Location = new System.Drawing.Point(3, 38);
            this.zentevikTabControl1.Name = "zentevikTabControl1";
            this.zentevikTabControl1.SelectedIndex = 0;
            this.zentevikTabControl1.Size = new System.Drawing.Size(501, 199);
            this.zentevikTabControl1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 83F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 83F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 83F));
            this.tableLayoutPanel1.Controls.Add(this.cancelButton, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.okButton, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.zentevikTabControl1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.refreshButton, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.pnlProtocol, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(507, 270);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cancelButton.BorderColor = System.Drawing.Color.Transparent;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FocusRectangleEnabled = true;
            this.cancelButton.Font = new System.Drawing.Font("Verdana", 8F);
            this.cancelButton.Image = null;
            this.cancelButton.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.cancelButton.ImageBorderEnabled = true;
            this.cancelButton.ImageDropShadow = true;
            this.cancelButton.ImageFocused = null;
            this.cancelButton.ImageInactive = null;
            this.cancelButton.ImageMouseOver = null;
            this.cancelButton.ImageNormal = null;
            this.cancelButton.ImagePressed = null;
            this.cancelButton.InnerBorderColor = System.Drawing.Color.LightGray;
            this.cancelButton.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.cancelButton.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.cancelButton.Location = new System.Drawing.Point(429, 243);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.OffsetPressedContent = true;
            this.cancelButton.Pressed = false;
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.StretchImage = false;
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.TextDropShadow = false;
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.okButton.BorderColor = System.Drawing.Color.Transparent;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.FocusRectangleEnabled = true;
            this.okButton.Font = new System.Drawing.Font("Verdana", 8F);
            this.okButton.Image = null;
            this.okButton.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.okButton.ImageBorderEnabled = true;
            this.okButton.ImageDropShadow = true;
            this.okButton.ImageFocused = null;
            this.okButton.ImageInactive = null;
            this.okButton.ImageMouseOver = null;
            this.okButton.ImageNormal = null;
            this.okButton.ImagePressed = null;
            this.okButton.InnerBorderColor = System.Drawing.Color.LightGray;
            this.okButton.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.okButton.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.okButton.Location = new System.Drawing.Point(346, 243);
            this.okButton.Name = "okButton";
            this.okButton.OffsetPressedContent = true;
            this.okButton.Pressed = false;
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.StretchImage = false;
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.TextDropShadow = false;
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OkButtonClick);
            // 
            // refreshButton
            // 
            this.refreshButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.refreshButton.BorderColor = System.Drawing.Color.Transparent;
            this.refreshButton.FocusRectangleEnabled = true;
            this.refreshButton.Font = new System.Drawing.Font("Verdana", 8F);
            this.refreshButton.Image = null;
            this.refreshButton.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.refreshButton.ImageBorderEnabled = true;
            this.refreshButton.ImageDropShadow = true;
            this.refreshButton.ImageFocused = null;
            this.refreshButton.ImageInactive = null;
            this.refreshButton.ImageMouseOver = null;
            this.refreshButton.ImageNormal = null;
            this.refreshButton.ImagePressed = null;
            this.refreshButton.InnerBorderColor = System.Drawing.Color.LightGray;
            this.refreshButton.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.refreshButton.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.refreshButton.Location = new System.Drawing.Point(5, 243);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.OffsetPressedContent = true;
            this.refreshButton.Pressed = false;
            this.refreshButton.Size = new System.Drawing.Size(75, 23);
            this.refreshButton.StretchImage = false;
            this.refreshButton.TabIndex = 3;
            this.refreshButton.Text = "Refresh";
            this.refreshButton.TextDropShadow = false;
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.RefreshButtonClick);
            // 
            // pnlProtocol
            // 
            this.pnlProtocol.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.SetColumnSpan(this.pnlProtocol, 4);
            this.pnlProtocol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlProtocol.Location = new System.Drawing.Point(3, 3);
            this.pnlProtocol.Name = "pnlProtocol";
            this.pnlProtocol.Size = new System.Drawing.Size(501, 29);
            this.pnlProtocol.TabIndex = 4;
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(507, 270);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(478, 294);
            this.Name = "SettingsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Connection settings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SettingsForm_FormClosing);
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private LordeMex.ZentevikTabControl zentevikTabControl1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private LordeMex.ZentevikButton okButton;
        private LordeMex.ZentevikButton cancelButton;
        private LordeMex.ZentevikButton refreshButton;
        private System.Windows.Forms.Panel pnlProtocol;
    }
}
