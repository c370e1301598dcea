using System.Drawing;
using System.Windows.Forms;
using MultiOne.Forms.Export;
using LordeMex;

namespace MultiOne.Forms.Export
{
    internal partial class ExportForm
    {
        private enum WizardStage { None, SelectDevices, Exporting, Finished }

        private TableLayoutPanel tlpInformation;
        private ZentevikButton btnRight;
        private ZentevikButton btnMiddle;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpInformation = new System.Windows.Forms.TableLayoutPanel();
            this.btnRight = new LordeMex.ZentevikButton();
            this.btnMiddle = new LordeMex.ZentevikButton();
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
            this.tlpInformation.Controls.Add(this.btnRight, 3, 1);
            this.tlpInformation.Controls.Add(this.btnMiddle, 2, 1);
            this.tlpInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpInformation.Location = new System.Drawing.Point(5, 5);
            this.tlpInformation.Name = "tlpInformation";
            this.tlpInformation.RowCount = 2;
            this.tlpInformation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpInformation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tlpInformation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpInformation.Size = new System.Drawing.Size(825, 490);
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
            this.btnRight.Location = new System.Drawing.Point(742, 461);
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
            this.btnMiddle.Location = new System.Drawing.Point(656, 461);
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
            // ExportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(225, 225, 225);
            this.ClientSize = new System.Drawing.Size(835, 500);
            this.Controls.Add(this.tlpInformation);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimumSize = new System.Drawing.Size(800, 300);
            this.Name = "ExportForm";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "All Features Export";
            this.tlpInformation.ResumeLayout(false);
            this.ResumeLayout(false);
            this.Closed += new System.EventHandler(this.ExportFormClosed);
        }

        #endregion
    }
}
