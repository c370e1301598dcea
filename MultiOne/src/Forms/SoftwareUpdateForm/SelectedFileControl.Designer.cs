using LordeMex;


namespace MultiOne.Forms.SoftwareUpdateForm
{
    partial class SelectedFileControl
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpSelectedFile = new LordeMex.ZentevikGroupBox();
            this.tlpBase = new System.Windows.Forms.TableLayoutPanel();
            this.lblFileNameText = new LordeMex.ZentevikLabel();
            this.lblFileName = new LordeMex.ZentevikLabel();
            this.btnBrowse = new LordeMex.ZentevikButton();
            this.grpSelectedFile.SuspendLayout();
            this.tlpBase.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpSelectedFile
            // 
            this.grpSelectedFile.Controls.Add(this.tlpBase);
            this.grpSelectedFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpSelectedFile.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            this.grpSelectedFile.Location = new System.Drawing.Point(0, 0);
            this.grpSelectedFile.Name = "grpSelectedFile";
            this.grpSelectedFile.Size = new System.Drawing.Size(736, 78);
            this.grpSelectedFile.TabIndex = 0;
            this.grpSelectedFile.TabStop = false;
            this.grpSelectedFile.Text = "Selected file";
            this.grpSelectedFile.WidgetStatus = LordeMex.BorderStatus.FixedWidget;
            // 
            // tlpBase
            // 
            this.tlpBase.ColumnCount = 3;
            this.tlpBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tlpBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 128F));
            this.tlpBase.Controls.Add(this.lblFileNameText, 0, 0);
            this.tlpBase.Controls.Add(this.lblFileName, 1, 0);
            this.tlpBase.Controls.Add(this.btnBrowse, 2, 0);
            this.tlpBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBase.Location = new System.Drawing.Point(3, 16);
            this.tlpBase.Name = "tlpBase";
            this.tlpBase.RowCount = 1;
            this.tlpBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBase.Size = new System.Drawing.Size(730, 59);
            this.tlpBase.TabIndex = 0;
            // 
            // lblFileNameText
            // 
            this.lblFileNameText.AutoSize = true;
            this.lblFileNameText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblFileNameText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFileNameText.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblFileNameText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.lblFileNameText.Location = new System.Drawing.Point(3, 0);
            this.lblFileNameText.Name = "lblFileNameText";
            this.lblFileNameText.Size = new System.Drawing.Size(114, 59);
            this.lblFileNameText.TabIndex = 0;
            this.lblFileNameText.Text = "File name:";
            this.lblFileNameText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblFileName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFileName.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblFileName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.lblFileName.Location = new System.Drawing.Point(123, 0);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(476, 59);
            this.lblFileName.TabIndex = 1;
            this.lblFileName.Text = "Select an update file";
            this.lblFileName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnBrowse.BorderColor = System.Drawing.Color.Transparent;
            this.btnBrowse.FocusRectangleEnabled = true;
            this.btnBrowse.Font = new System.Drawing.Font("Verdana", 8F);
            this.btnBrowse.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnBrowse.ImageBorderEnabled = true;
            this.btnBrowse.ImageDropShadow = true;
            this.btnBrowse.ImageFocused = null;
            this.btnBrowse.ImageInactive = null;
            this.btnBrowse.ImageMouseOver = null;
            this.btnBrowse.ImageNormal = null;
            this.btnBrowse.ImagePressed = null;
            this.btnBrowse.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnBrowse.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnBrowse.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnBrowse.Location = new System.Drawing.Point(652, 18);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.OffsetPressedContent = true;
            this.btnBrowse.Pressed = false;
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.StretchImage = false;
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.TextDropShadow = false;
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.BtnBrowseClick);
            // 
            // SelectedFileControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpSelectedFile);
            this.Name = "SelectedFileControl";
            this.Size = new System.Drawing.Size(736, 78);
            this.grpSelectedFile.ResumeLayout(false);
            this.tlpBase.ResumeLayout(false);
            this.tlpBase.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
        private ZentevikGroupBox grpSelectedFile;
        private System.Windows.Forms.TableLayoutPanel tlpBase;
        private ZentevikLabel lblFileNameText;
        private ZentevikLabel lblFileName;
        private ZentevikButton btnBrowse;

    }
}
