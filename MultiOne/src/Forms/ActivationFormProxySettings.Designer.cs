namespace MultiOne.Forms
{
    partial class ActivationFormProxySettings
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            cancelButton = new LordeMex.ZentevikButton();
            okButton = new LordeMex.ZentevikButton();
            pnlControls = new System.Windows.Forms.Panel();
            tlpMain = new System.Windows.Forms.TableLayoutPanel();
            tlpMain.SuspendLayout();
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
            cancelButton.Location = new System.Drawing.Point(166, 118);
            cancelButton.Margin = new System.Windows.Forms.Padding(3, 3, 5, 5);
            cancelButton.Name = "cancelButton";
            cancelButton.OffsetPressedContent = true;
            cancelButton.Pressed = false;
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.StretchImage = false;
            cancelButton.TabIndex = 16;
            cancelButton.Text = "Cancel";
            cancelButton.TextDropShadow = false;
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            okButton.BorderColor = System.Drawing.Color.Transparent;
            okButton.FocusRectangleEnabled = true;
            okButton.Font = new System.Drawing.Font("Verdana", 8F);
            okButton.ImageBorderColor = System.Drawing.Color.Chocolate;
            okButton.ImageBorderEnabled = true;
            okButton.ImageDropShadow = true;
            okButton.ImageFocused = null;
            okButton.ImageInactive = null;
            okButton.ImageMouseOver = null;
            okButton.ImageNormal = null;
            okButton.ImagePressed = null;
            okButton.InnerBorderColor = System.Drawing.Color.LightGray;
            okButton.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            okButton.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            okButton.Location = new System.Drawing.Point(81, 118);
            okButton.Margin = new System.Windows.Forms.Padding(3, 3, 5, 5);
            okButton.Name = "okButton";
            okButton.OffsetPressedContent = true;
            okButton.Pressed = false;
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.StretchImage = false;
            okButton.TabIndex = 15;
            okButton.Text = "OK";
            okButton.TextDropShadow = false;
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += OkButtonClick;
            // 
            // pnlControls
            // 
            pnlControls.AutoSize = true;
            pnlControls.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            tlpMain.SetColumnSpan(pnlControls, 3);
            pnlControls.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlControls.Location = new System.Drawing.Point(3, 3);
            pnlControls.MinimumSize = new System.Drawing.Size(240, 100);
            pnlControls.Name = "pnlControls";
            pnlControls.Size = new System.Drawing.Size(240, 100);
            pnlControls.TabIndex = 17;
            // 
            // tlpMain
            // 
            tlpMain.AutoSize = true;
            tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            tlpMain.ColumnCount = 3;
            tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 85F));
            tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 85F));
            tlpMain.Controls.Add(cancelButton, 2, 1);
            tlpMain.Controls.Add(pnlControls, 0, 0);
            tlpMain.Controls.Add(okButton, 1, 1);
            tlpMain.Location = new System.Drawing.Point(1, 0);
            tlpMain.Name = "tlpMain";
            tlpMain.RowCount = 2;
            tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            tlpMain.Size = new System.Drawing.Size(246, 146);
            tlpMain.TabIndex = 18;
            // 
            // ActivationFormProxySettings
            // 
            AcceptButton = okButton;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            BackColor = System.Drawing.Color.White;
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(251, 150);
            Controls.Add(tlpMain);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Name = "ActivationFormProxySettings";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Proxy Settings";
            tlpMain.ResumeLayout(false);
            tlpMain.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private UserPreferences.PreferencesViews.ProxyPreferencesView _proxyPreferencesView;
        private UserPreferences.PreferencesViewModels.ProxyPreferencesViewModel _proxyPreferencesViewModel;
        private LordeMex.ZentevikButton cancelButton;
        private LordeMex.ZentevikButton okButton;
        private System.Windows.Forms.Panel pnlControls;
        private System.Windows.Forms.TableLayoutPanel tlpMain;


    }
}
