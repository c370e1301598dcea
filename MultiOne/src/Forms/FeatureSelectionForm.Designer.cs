namespace MultiOne.Forms
{
    partial class FeatureSelectionForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            cancelButton = new LordeMex.ZentevikButton();
            confirmButton = new LordeMex.ZentevikButton();
            generalExplanationLabel = new System.Windows.Forms.Label();
            featureListPanel = new LordeMex.FlickerFreePanel();
            featureSelectionExplanationLabel = new System.Windows.Forms.Label();
            tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            oemProtectionLabel = new System.Windows.Forms.Label();
            saveDeviceInfoPanel = new LordeMex.FlickerFreePanel();
            chkSaveDali = new LordeMex.ZentevikCheckBox();
            chkOWP = new LordeMex.ZentevikCheckBox();
            lblDeviceInfo = new LordeMex.ZentevikLabel();
            chkSaveDeviceInfo = new LordeMex.ZentevikCheckBox();
            imgOemProtection = new System.Windows.Forms.PictureBox();
            tableLayoutPanel.SuspendLayout();
            saveDeviceInfoPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)imgOemProtection).BeginInit();
            SuspendLayout();
            // 
            // cancelButton
            // 
            cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            cancelButton.BorderColor = System.Drawing.Color.Transparent;
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.FocusRectangleEnabled = true;
            cancelButton.Font = new System.Drawing.Font("Verdana", 8F);
            cancelButton.ImageBorderColor = System.Drawing.Color.Chocolate;
            cancelButton.ImageBorderEnabled = true;
            cancelButton.ImageDropShadow = true;
            cancelButton.ImageFocused = null;
            cancelButton.ImageInactive = null;
            cancelButton.ImageMouseOver = null;
            cancelButton.ImageNormal = null;
            cancelButton.ImagePressed = null;
            cancelButton.InnerBorderColor = System.Drawing.Color.LightGray;
            cancelButton.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            cancelButton.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            cancelButton.Location = new System.Drawing.Point(337, 367);
            cancelButton.Name = "cancelButton";
            cancelButton.OffsetPressedContent = true;
            cancelButton.Pressed = false;
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.StretchImage = false;
            cancelButton.TabIndex = 1;
            cancelButton.Text = "Cancel";
            cancelButton.TextDropShadow = false;
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += CancelButtonClick;
            // 
            // confirmButton
            // 
            confirmButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            confirmButton.BorderColor = System.Drawing.Color.Transparent;
            confirmButton.FocusRectangleEnabled = true;
            confirmButton.Font = new System.Drawing.Font("Verdana", 8F);
            confirmButton.ImageBorderColor = System.Drawing.Color.Chocolate;
            confirmButton.ImageBorderEnabled = true;
            confirmButton.ImageDropShadow = true;
            confirmButton.ImageFocused = null;
            confirmButton.ImageInactive = null;
            confirmButton.ImageMouseOver = null;
            confirmButton.ImageNormal = null;
            confirmButton.ImagePressed = null;
            confirmButton.InnerBorderColor = System.Drawing.Color.LightGray;
            confirmButton.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            confirmButton.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            confirmButton.Location = new System.Drawing.Point(256, 367);
            confirmButton.Name = "confirmButton";
            confirmButton.OffsetPressedContent = true;
            confirmButton.Pressed = false;
            confirmButton.Size = new System.Drawing.Size(75, 23);
            confirmButton.StretchImage = false;
            confirmButton.TabIndex = 0;
            confirmButton.Text = "Confirm placeholder";
            confirmButton.TextDropShadow = false;
            confirmButton.UseVisualStyleBackColor = true;
            confirmButton.Click += ConfirmButtonClick;
            // 
            // generalExplanationLabel
            // 
            generalExplanationLabel.AutoSize = true;
            tableLayoutPanel.SetColumnSpan(generalExplanationLabel, 2);
            generalExplanationLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            generalExplanationLabel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            generalExplanationLabel.Location = new System.Drawing.Point(3, 0);
            generalExplanationLabel.Name = "generalExplanationLabel";
            generalExplanationLabel.Size = new System.Drawing.Size(412, 25);
            generalExplanationLabel.TabIndex = 0;
            generalExplanationLabel.Text = "General explanation placeholder";
            // 
            // featureListPanel
            // 
            featureListPanel.AutoScroll = true;
            featureListPanel.BackColor = System.Drawing.Color.White;
            featureListPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            tableLayoutPanel.SetColumnSpan(featureListPanel, 2);
            featureListPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            featureListPanel.Location = new System.Drawing.Point(3, 28);
            featureListPanel.Name = "featureListPanel";
            featureListPanel.Padding = new System.Windows.Forms.Padding(10);
            featureListPanel.Size = new System.Drawing.Size(412, 104);
            featureListPanel.TabIndex = 3;
            // 
            // featureSelectionExplanationLabel
            // 
            featureSelectionExplanationLabel.AutoSize = true;
            tableLayoutPanel.SetColumnSpan(featureSelectionExplanationLabel, 2);
            featureSelectionExplanationLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            featureSelectionExplanationLabel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            featureSelectionExplanationLabel.Location = new System.Drawing.Point(3, 268);
            featureSelectionExplanationLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            featureSelectionExplanationLabel.Name = "featureSelectionExplanationLabel";
            featureSelectionExplanationLabel.Size = new System.Drawing.Size(412, 80);
            featureSelectionExplanationLabel.TabIndex = 4;
            featureSelectionExplanationLabel.Text = "Detailed explanation placeholder";
            // 
            // tableLayoutPanel
            // 
            tableLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tableLayoutPanel.ColumnCount = 2;
            tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel.Controls.Add(oemProtectionLabel, 1, 4);
            tableLayoutPanel.Controls.Add(generalExplanationLabel, 0, 0);
            tableLayoutPanel.Controls.Add(featureListPanel, 0, 1);
            tableLayoutPanel.Controls.Add(featureSelectionExplanationLabel, 0, 5);
            tableLayoutPanel.Controls.Add(saveDeviceInfoPanel, 0, 3);
            tableLayoutPanel.Controls.Add(imgOemProtection, 0, 4);
            tableLayoutPanel.Location = new System.Drawing.Point(3, 12);
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.RowCount = 5;
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 96F));
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 83F));
            tableLayoutPanel.Size = new System.Drawing.Size(418, 348);
            tableLayoutPanel.TabIndex = 5;
            // 
            // oemProtectionLabel
            // 
            oemProtectionLabel.AutoSize = true;
            oemProtectionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            oemProtectionLabel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            oemProtectionLabel.Location = new System.Drawing.Point(23, 242);
            oemProtectionLabel.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            oemProtectionLabel.Name = "oemProtectionLabel";
            oemProtectionLabel.Size = new System.Drawing.Size(392, 23);
            oemProtectionLabel.TabIndex = 6;
            oemProtectionLabel.Text = "Detailed explanation placeholder";
            // 
            // saveDeviceInfoPanel
            // 
            saveDeviceInfoPanel.AutoScroll = true;
            saveDeviceInfoPanel.BackColor = System.Drawing.Color.White;
            saveDeviceInfoPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            tableLayoutPanel.SetColumnSpan(saveDeviceInfoPanel, 2);
            saveDeviceInfoPanel.Controls.Add(chkSaveDali);
            saveDeviceInfoPanel.Controls.Add(chkOWP);
            saveDeviceInfoPanel.Controls.Add(lblDeviceInfo);
            saveDeviceInfoPanel.Controls.Add(chkSaveDeviceInfo);
            saveDeviceInfoPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            saveDeviceInfoPanel.Location = new System.Drawing.Point(3, 143);
            saveDeviceInfoPanel.Name = "saveDeviceInfoPanel";
            saveDeviceInfoPanel.Padding = new System.Windows.Forms.Padding(10);
            saveDeviceInfoPanel.Size = new System.Drawing.Size(412, 90);
            saveDeviceInfoPanel.TabIndex = 5;
            // 
            // chkSaveDali
            // 
            chkSaveDali.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            chkSaveDali.BackColor = System.Drawing.Color.Transparent;
            chkSaveDali.Checked = false;
            chkSaveDali.ChildTag = null;
            chkSaveDali.Font = new System.Drawing.Font("Verdana", 8F);
            chkSaveDali.LabelText = "Save dali settings placeholder";
            chkSaveDali.Location = new System.Drawing.Point(10, 25);
            chkSaveDali.Name = "chkSaveDali";
            chkSaveDali.ParentTag = null;
            chkSaveDali.Size = new System.Drawing.Size(395, 20);
            chkSaveDali.TabIndex = 8;
            chkSaveDali.WidgetStatus = LordeMex.BorderStatus.Normal;
            // 
            // chkOWP
            // 
            chkOWP.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            chkOWP.BackColor = System.Drawing.Color.Transparent;
            chkOWP.Checked = false;
            chkOWP.ChildTag = null;
            chkOWP.Font = new System.Drawing.Font("Verdana", 8F);
            chkOWP.LabelText = "Save device info placeholder";
            chkOWP.Location = new System.Drawing.Point(10, 8);
            chkOWP.Name = "chkOWP";
            chkOWP.ParentTag = null;
            chkOWP.Size = new System.Drawing.Size(395, 20);
            chkOWP.TabIndex = 7;
            chkOWP.WidgetStatus = LordeMex.BorderStatus.Normal;
            // 
            // lblDeviceInfo
            // 
            lblDeviceInfo.AutoSize = true;
            lblDeviceInfo.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblDeviceInfo.Font = new System.Drawing.Font("Verdana", 8F);
            lblDeviceInfo.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblDeviceInfo.Location = new System.Drawing.Point(7, 65);
            lblDeviceInfo.Name = "lblDeviceInfo";
            lblDeviceInfo.Size = new System.Drawing.Size(141, 13);
            lblDeviceInfo.TabIndex = 6;
            lblDeviceInfo.Text = "Device info placeholder";
            lblDeviceInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkSaveDeviceInfo
            // 
            chkSaveDeviceInfo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            chkSaveDeviceInfo.BackColor = System.Drawing.Color.Transparent;
            chkSaveDeviceInfo.Checked = true;
            chkSaveDeviceInfo.ChildTag = null;
            chkSaveDeviceInfo.Font = new System.Drawing.Font("Verdana", 8F);
            chkSaveDeviceInfo.LabelText = "Save device info placeholder";
            chkSaveDeviceInfo.Location = new System.Drawing.Point(10, 42);
            chkSaveDeviceInfo.Name = "chkSaveDeviceInfo";
            chkSaveDeviceInfo.ParentTag = null;
            chkSaveDeviceInfo.Size = new System.Drawing.Size(395, 20);
            chkSaveDeviceInfo.TabIndex = 5;
            chkSaveDeviceInfo.WidgetStatus = LordeMex.BorderStatus.Normal;
            // 
            // imgOemProtection
            // 
            imgOemProtection.Image = MultiOne.Properties.Resources.oemlock;
            imgOemProtection.Location = new System.Drawing.Point(6, 242);
            imgOemProtection.Margin = new System.Windows.Forms.Padding(6, 6, 3, 3);
            imgOemProtection.Name = "imgOemProtection";
            imgOemProtection.Size = new System.Drawing.Size(11, 12);
            imgOemProtection.TabIndex = 7;
            imgOemProtection.TabStop = false;
            // 
            // FeatureSelectionForm
            // 
            AcceptButton = confirmButton;
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            BackColor = System.Drawing.Color.FromArgb(225, 225, 225);
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(424, 399);
            Controls.Add(tableLayoutPanel);
            Controls.Add(confirmButton);
            Controls.Add(cancelButton);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(434, 433);
            Name = "FeatureSelectionForm";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Title placeholder";
            FormClosing += FeatureSelectionFormClosing;
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            saveDeviceInfoPanel.ResumeLayout(false);
            saveDeviceInfoPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)imgOemProtection).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private LordeMex.ZentevikButton cancelButton;
        private LordeMex.ZentevikButton confirmButton;
        private System.Windows.Forms.Label generalExplanationLabel;
        private LordeMex.FlickerFreePanel featureListPanel;
        private System.Windows.Forms.Label featureSelectionExplanationLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private LordeMex.ZentevikCheckBox chkSaveDeviceInfo;
        private LordeMex.FlickerFreePanel saveDeviceInfoPanel;
        private LordeMex.ZentevikLabel lblDeviceInfo;
        private System.Windows.Forms.Label oemProtectionLabel;
        private System.Windows.Forms.PictureBox imgOemProtection;
        private LordeMex.ZentevikCheckBox chkOWP;
        private LordeMex.ZentevikCheckBox chkSaveDali;
    }
}
