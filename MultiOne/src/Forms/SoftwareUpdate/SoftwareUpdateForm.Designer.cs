namespace MultiOne.Forms.SoftwareUpdate
{
    internal partial class SoftwareUpdateForm
    {
        private System.Windows.Forms.TableLayoutPanel tlpInformation;
        private LordeMex.ZentevikButton btnRight;
        private LordeMex.ZentevikButton btnMiddle;
        private LordeMex.ZentevikButton btnLeft;

        private void InitializeComponent()
        {
            this.tlpInformation = new System.Windows.Forms.TableLayoutPanel();
            this.btnRight = new LordeMex.ZentevikButton();
            this.btnMiddle = new LordeMex.ZentevikButton();
            this.btnLeft = new LordeMex.ZentevikButton();
            this.tlpInformation.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpInformation
            // 
            this.tlpInformation.ColumnCount = 4;
            this.tlpInformation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpInformation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 86F));
            this.tlpInformation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 86F));
            this.tlpInformation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 86F));
            this.tlpInformation.Controls.Add(this.btnRight, 3, 2);
            this.tlpInformation.Controls.Add(this.btnMiddle, 2, 2);
            this.tlpInformation.Controls.Add(this.btnLeft, 1, 2);
            this.tlpInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpInformation.Location = new System.Drawing.Point(5, 5);
            this.tlpInformation.Name = "tlpInformation";
            this.tlpInformation.RowCount = 3;
            this.tlpInformation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tlpInformation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpInformation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tlpInformation.Size = new System.Drawing.Size(825, 555);
            this.tlpInformation.TabIndex = 1;
            // 
            // btnRight
            // 
            this.btnRight.BorderColor = System.Drawing.Color.Transparent;
            this.btnRight.FocusRectangleEnabled = true;
            this.btnRight.Font = new System.Drawing.Font("Verdana", 8F);
            this.btnRight.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnRight.ImageBorderEnabled = true;
            this.btnRight.ImageDropShadow = true;
            this.btnRight.ImageFocused = null;
            this.btnRight.ImageInactive = null;
            this.btnRight.ImageMouseOver = null;
            this.btnRight.ImageNormal = null;
            this.btnRight.ImagePressed = null;
            this.btnRight.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnRight.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnRight.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnRight.Location = new System.Drawing.Point(742, 526);
            this.btnRight.Name = "btnRight";
            this.btnRight.OffsetPressedContent = true;
            this.btnRight.Pressed = false;
            this.btnRight.Size = new System.Drawing.Size(75, 23);
            this.btnRight.StretchImage = false;
            this.btnRight.TabIndex = 14;
            this.btnRight.Text = "Close";
            this.btnRight.TextDropShadow = false;
            this.btnRight.UseVisualStyleBackColor = true;
            this.btnRight.Click += new System.EventHandler(this.BtnRightClick);
            // 
            // btnMiddle
            // 
            this.btnMiddle.BorderColor = System.Drawing.Color.Transparent;
            this.btnMiddle.FocusRectangleEnabled = true;
            this.btnMiddle.Font = new System.Drawing.Font("Verdana", 8F);
            this.btnMiddle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMiddle.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnMiddle.ImageBorderEnabled = false;
            this.btnMiddle.ImageDropShadow = false;
            this.btnMiddle.ImageFocused = null;
            this.btnMiddle.ImageInactive = null;
            this.btnMiddle.ImageMouseOver = null;
            this.btnMiddle.ImageNormal = null;
            this.btnMiddle.ImagePressed = null;
            this.btnMiddle.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnMiddle.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnMiddle.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnMiddle.Location = new System.Drawing.Point(656, 526);
            this.btnMiddle.Name = "btnMiddle";
            this.btnMiddle.OffsetPressedContent = true;
            this.btnMiddle.Pressed = false;
            this.btnMiddle.Size = new System.Drawing.Size(75, 23);
            this.btnMiddle.StretchImage = false;
            this.btnMiddle.TabIndex = 15;
            this.btnMiddle.Text = "Next >>";
            this.btnMiddle.TextDropShadow = false;
            this.btnMiddle.UseVisualStyleBackColor = true;
            this.btnMiddle.Click += new System.EventHandler(this.BtnMiddleClick);
            // 
            // btnLeft
            // 
            this.btnLeft.BorderColor = System.Drawing.Color.Transparent;
            this.btnLeft.FocusRectangleEnabled = true;
            this.btnLeft.Font = new System.Drawing.Font("Verdana", 8F);
            this.btnLeft.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnLeft.ImageBorderEnabled = true;
            this.btnLeft.ImageDropShadow = true;
            this.btnLeft.ImageFocused = null;
            this.btnLeft.ImageInactive = null;
            this.btnLeft.ImageMouseOver = null;
            this.btnLeft.ImageNormal = null;
            this.btnLeft.ImagePressed = null;
            this.btnLeft.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnLeft.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnLeft.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnLeft.Location = new System.Drawing.Point(570, 526);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.OffsetPressedContent = true;
            this.btnLeft.Pressed = false;
            this.btnLeft.Size = new System.Drawing.Size(75, 23);
            this.btnLeft.StretchImage = false;
            this.btnLeft.TabIndex = 16;
            this.btnLeft.Text = "<< Back";
            this.btnLeft.TextDropShadow = false;
            this.btnLeft.UseVisualStyleBackColor = true;
            this.btnLeft.Click += new System.EventHandler(this.BtnLeftClick);
            // 
            // SoftwareUpdateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(835, 565);
            this.Controls.Add(this.tlpInformation);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "SoftwareUpdateForm";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Software Update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SoftwareUpdateFormFormClosing);
            this.tlpInformation.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
