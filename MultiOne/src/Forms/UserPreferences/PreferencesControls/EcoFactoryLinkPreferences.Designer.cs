using LordeMex;

namespace MultiOne.Forms.UserPreferences.PreferencesControls
{
    internal partial class EcoFactoryLinkPreferences
    {
        #region Controls

        private ZentevikLabel lblUsername;
        private ZentevikLabel lblPassword;
        private ZentevikTextBox tbPassword;
        private ZentevikTextBox tbUsername;
        private ZentevikButton btnSignin;

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.tbPassword = new ZentevikTextBox();
            this.lblPassword = new ZentevikLabel();
            this.lblUsername = new ZentevikLabel();
            this.tbUsername = new ZentevikTextBox();
            this.btnSignin = new ZentevikButton();
            this.SuspendLayout();
            // 
            // tbPassword
            // 
            this.tbPassword.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tbPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbPassword.Font = new System.Drawing.Font("Verdana", 8F);
            this.tbPassword.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tbPassword.Location = new System.Drawing.Point(120, 55);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(221, 20);
            this.tbPassword.TabIndex = 5;
            this.tbPassword.WidgetStatus = BorderStatus.Normal;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblPassword.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblPassword.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            this.lblPassword.Location = new System.Drawing.Point(19, 57);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(66, 13);
            this.lblPassword.TabIndex = 2;
            this.lblPassword.Text = "Password:";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUsername
            // 
            this.lblUsername.AutoSize = true;
            this.lblUsername.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblUsername.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblUsername.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            this.lblUsername.Location = new System.Drawing.Point(19, 25);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new System.Drawing.Size(70, 13);
            this.lblUsername.TabIndex = 1;
            this.lblUsername.Text = "Username:";
            this.lblUsername.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbUsername
            // 
            this.tbUsername.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tbUsername.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbUsername.Font = new System.Drawing.Font("Verdana", 8F);
            this.tbUsername.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tbUsername.Location = new System.Drawing.Point(120, 23);
            this.tbUsername.Name = "tbUsername";
            this.tbUsername.Size = new System.Drawing.Size(221, 20);
            this.tbUsername.TabIndex = 4;
            this.tbUsername.WidgetStatus = BorderStatus.Normal;
            // 
            // btnSignin
            // 
            this.btnSignin.BorderColor = System.Drawing.Color.Transparent;
            this.btnSignin.FocusRectangleEnabled = true;
            this.btnSignin.Font = new System.Drawing.Font("Verdana", 8F);
            this.btnSignin.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnSignin.ImageBorderEnabled = true;
            this.btnSignin.ImageDropShadow = true;
            this.btnSignin.ImageFocused = null;
            this.btnSignin.ImageInactive = null;
            this.btnSignin.ImageMouseOver = null;
            this.btnSignin.ImageNormal = null;
            this.btnSignin.ImagePressed = null;
            this.btnSignin.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnSignin.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnSignin.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnSignin.Location = new System.Drawing.Point(221, 92);
            this.btnSignin.Name = "btnSignin";
            this.btnSignin.OffsetPressedContent = true;
            this.btnSignin.Pressed = false;
            this.btnSignin.Size = new System.Drawing.Size(120, 23);
            this.btnSignin.StretchImage = false;
            this.btnSignin.TabIndex = 9;
            this.btnSignin.Text = "Sign in";
            this.btnSignin.TextDropShadow = false;
            this.btnSignin.UseVisualStyleBackColor = true;
            // 
            // EcoFactoryLinkPreferences
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnSignin);
            this.Controls.Add(this.tbUsername);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.lblUsername);
            this.Name = "EcoFactoryLinkPreferences";
            this.Size = new System.Drawing.Size(368, 158);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
