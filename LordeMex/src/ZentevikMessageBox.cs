/*
 * Shows a modal replacement for the standard message box, with up to three buttons, an optional
 * system icon and an optional "don't show again" check box. Every public Show overload builds the
 * form through the private constructor. The constructor maps the MessageBoxButtons value onto the
 * three buttons and their DialogResult values, picks an icon through GetIcon, and hooks Shown to
 * size the window. The dialog is shown modally, and its DialogResult and, where requested, the
 * check box state are read before the using block disposes the form. Overloads that take an owner
 * center on the parent; the others center on the screen.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Languages.Resources;


namespace LordeMex
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ZentevikMessageBox : Form
    {
        #region Fields

        private const int MARGIN_BOTTOM = 100;
        private const int MARGIN_LEFT_RIGHT = 16;
        private const int MARGIN_TOP = 12;
        private ZentevikLabel lblText;
        private ZentevikButton btnButton3;
        private ZentevikButton btnButton2;
        private ZentevikButton btnButton1;
        private ZentevikCheckBox chkDontShowAgain;
        private PictureBox pbxIcon;
        /// <summary>
        /// flpInformation places the icon and then flpText side by side; flpText stacks the label
        /// above the check box.
        /// </summary>
        private FlowLayoutPanel flpInformation;
        private FlowLayoutPanel flpText;

        #endregion

        #region Constructors

        private ZentevikMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool displayDontShowAgain)
        {
            //Required for Windows Forms Designer support
            this.InitializeComponent();

            // The caption and background color are applied in Load rather than here, so they take
            // effect just before the form first appears.
            this.Load += (sender, args) => { 
                Text = caption;
                this.BackColor= LordeMex.ColorScheme.GeneralColors.BackgroundColor1;
            };
            lblText.Text = text;

            // Buttons fill from the right: btnButton3 always holds the last choice, and btnButton1
            // is hidden for the two-button sets. Any other value leaves all three buttons visible
            // with their designer texts, no DialogResult, and no accept or cancel button.
            switch (buttons)
            {
                case MessageBoxButtons.AbortRetryIgnore:
                    btnButton1.Text = ComponentStrings.Generic_Button_Abort;
                    btnButton1.DialogResult = DialogResult.Abort;
                    btnButton2.Text = ComponentStrings.Generic_Button_Retry;
                    btnButton2.DialogResult = DialogResult.Retry;
                    btnButton3.Text = ComponentStrings.Generic_Button_Ignore;
                    btnButton3.DialogResult = DialogResult.Ignore;
                    // AcceptButton answers Enter and CancelButton answers Escape, so for
                    // Abort/Retry/Ignore, Enter means Retry and Escape means Abort.
                    this.AcceptButton = btnButton2;
                    this.CancelButton = btnButton1;
                    break;

                case MessageBoxButtons.OK:
                    btnButton1.Visible = false;
                    btnButton2.Visible = false;
                    btnButton3.Text = ComponentStrings.Generic_Button_Ok;
                    btnButton3.DialogResult = DialogResult.OK;
                    this.AcceptButton = btnButton3;
                    // With a single button, Enter and Escape both return OK.
                    this.CancelButton = btnButton3;
                    break;

                case MessageBoxButtons.OKCancel:
                    btnButton1.Visible = false;
                    btnButton2.Text = ComponentStrings.Generic_Button_Ok;
                    btnButton2.DialogResult = DialogResult.OK;
                    btnButton3.Text = ComponentStrings.Generic_Button_Cancel;
                    btnButton3.DialogResult = DialogResult.Cancel;
                    this.AcceptButton = btnButton2;
                    this.CancelButton = btnButton3;
                    break;

                case MessageBoxButtons.YesNo:
                    btnButton1.Visible = false;
                    btnButton2.Text = ComponentStrings.Generic_Button_Yes;
                    btnButton2.DialogResult = DialogResult.Yes;
                    btnButton3.Text = ComponentStrings.Generic_Button_No;
                    btnButton3.DialogResult = DialogResult.No;
                    this.AcceptButton = btnButton2;
                    this.CancelButton = btnButton3;
                    break;

                case MessageBoxButtons.YesNoCancel:
                    btnButton1.Text = ComponentStrings.Generic_Button_Yes;
                    btnButton1.DialogResult = DialogResult.Yes;
                    btnButton2.Text = ComponentStrings.Generic_Button_No;
                    btnButton2.DialogResult = DialogResult.No;
                    btnButton3.Text = ComponentStrings.Generic_Button_Cancel;
                    btnButton3.DialogResult = DialogResult.Cancel;
                    // Enter chooses Yes and Escape chooses Cancel.
                    this.AcceptButton = btnButton1;
                    this.CancelButton = btnButton3;
                    break;

                case MessageBoxButtons.RetryCancel:
                    btnButton1.Visible = false;
                    btnButton2.Text = ComponentStrings.Generic_Button_Retry;
                    btnButton2.DialogResult = DialogResult.Retry;
                    btnButton3.Text = ComponentStrings.Generic_Button_Cancel;
                    btnButton3.DialogResult = DialogResult.Cancel;
                    this.AcceptButton = btnButton2;
                    this.CancelButton = btnButton3;
                    break;

                default:
                    break;
            }

            // GetIcon returns null for None and any value it does not map. In that case the
            // picture box gets width 0, so ShowZentevikMessageBox reserves no icon room in the
            // window width.
            var icn = GetIcon(icon);
            if (icn != null)
            {
                pbxIcon.Width = 96;
                pbxIcon.Visible = true;
                pbxIcon.Image = icn.ToBitmap();
            }
            else
            {
                pbxIcon.Width = 0;
                pbxIcon.Visible = false;
            }

            this.chkDontShowAgain.Visible = displayDontShowAgain;

            // Sizing waits for Shown, by which point the auto-sized label has its final width and
            // height.
            this.Shown += new EventHandler(this.ShowZentevikMessageBox);
        }

        #endregion

        #region Properties

        /// <summary>
        /// This throws ObjectDisposedException once the form is disposed. The Show overloads
        /// therefore read it inside their using blocks.
        /// </summary>
        public bool DontShowAgain
        {
            get
            {
                this.VerifyObjectDisposed();
                return this.chkDontShowAgain.Checked;
            }
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// The result and the check box state are both read after ShowDialog returns and before
        /// disposal. The window is centered over owner.
        /// </summary>
        public static new DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool displayDontShowAgain, out bool dontShowAgain)
        {
            using (var msgBox = new ZentevikMessageBox(text, caption, buttons, icon, displayDontShowAgain))
            {
                // The initial None is always overwritten by the form's DialogResult.
                var result = DialogResult.None;

                msgBox.StartPosition = FormStartPosition.CenterParent;
                msgBox.ShowDialog(owner);
                result = msgBox.DialogResult;
                dontShowAgain = msgBox.DontShowAgain;
                return result;
            }
        }


        /// <summary>
        /// Same as the overload above, but without an icon.
        /// </summary>
        public static new DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, bool displayDontShowAgain, out bool dontShowAgain)
        {
            using (var msgBox = new ZentevikMessageBox(text, caption, buttons, MessageBoxIcon.None, displayDontShowAgain))
            {
                var result = DialogResult.None;

                msgBox.StartPosition = FormStartPosition.CenterParent;

                msgBox.ShowDialog(owner);
                result = msgBox.DialogResult;
                dontShowAgain = msgBox.DontShowAgain;
                return result;
            }
        }


        /// <summary>
        /// The check box is hidden and its state is not reported.
        /// </summary>
        public static new DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (var msgBox = new ZentevikMessageBox(text, caption, buttons, icon, false))
            {
                var result = DialogResult.None;

                msgBox.StartPosition = FormStartPosition.CenterParent;
                msgBox.ShowDialog(owner);
                result = msgBox.DialogResult;

                return result;
            }
        }


        /// <summary>
        /// This delegates to the no-icon overload with the check box hidden and discards the flag.
        /// </summary>
        public static new DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            bool dontShowAgain;
            return Show(owner, text, caption, buttons, false, out dontShowAgain);
        }


        public static new DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return Show(owner, text, caption, MessageBoxButtons.OK);
        }


        /// <summary>
        /// The caption is empty and only an OK button is shown.
        /// </summary>
        public static new DialogResult Show(IWin32Window owner, string text)
        {
            return Show(owner, text, string.Empty, MessageBoxButtons.OK);
        }



        /// <summary>
        /// No owner is passed, so the dialog is centered on the screen rather than over a window.
        /// </summary>
        public static new DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool displayDontShowAgain, out bool dontShowAgain)
        {
            using (var msgBox = new ZentevikMessageBox(text, caption, buttons, icon, displayDontShowAgain))
            {
                var result = DialogResult.None;

                msgBox.StartPosition = FormStartPosition.CenterScreen;
                msgBox.ShowDialog();
                dontShowAgain = msgBox.DontShowAgain;
                result = msgBox.DialogResult;

                return result;
            }
        }


        public static new DialogResult Show(string text, string caption, MessageBoxButtons buttons, bool displayDontShowAgain, out bool dontShowAgain)
        {
            using (var msgBox = new ZentevikMessageBox(text, caption, buttons, MessageBoxIcon.None, displayDontShowAgain))
            {
                var result = DialogResult.None;

                msgBox.StartPosition = FormStartPosition.CenterScreen;
                msgBox.ShowDialog();
                result = msgBox.DialogResult;

                dontShowAgain = msgBox.DontShowAgain;
                return result;
            }
        }


        public static new DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (var msgBox = new ZentevikMessageBox(text, caption, buttons, icon, false))
            {
                var result = DialogResult.None;

                msgBox.StartPosition = FormStartPosition.CenterScreen;
                msgBox.ShowDialog();
                result = msgBox.DialogResult;

                return result;
            }
        }


        /// <summary>
        /// Same flow as the owner-less icon overload, but with no icon and no check box.
        /// </summary>
        public static new DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            using (var msgBox = new ZentevikMessageBox(text, caption, buttons, MessageBoxIcon.None, false))
            {
                var result = DialogResult.None;

                msgBox.StartPosition = FormStartPosition.CenterScreen;
                msgBox.ShowDialog();
                result = msgBox.DialogResult;

                return result;
            }
        }


        public static new DialogResult Show(string text, string caption)
        {
            return Show(text, caption, MessageBoxButtons.OK);
        }


        public static new DialogResult Show(string text)
        {
            return Show(text, string.Empty, MessageBoxButtons.OK);
        }

        #endregion

        #region Protected Instance Methods

        protected override void Dispose(bool disposing)
        {
            foreach (Control c in this.Controls)
                c.Dispose();

            base.Dispose(disposing);
        }

        #endregion

        #region Private Instance Methods

        /// <summary>
        /// This guards members that read control state, so use after disposal fails with the type
        /// name rather than touching disposed controls.
        /// </summary>
        private void VerifyObjectDisposed()
        {
            if (this.IsDisposed)
                throw new ObjectDisposedException(this.GetType().Name);
        }


        /// <summary>
        /// The outer size is the label plus the icon width plus 32 horizontally, and the label
        /// height plus 112 vertically. For example, a 300×40 label with an icon gives 300+96+32 =
        /// 428 by 40+12+100 = 152. Without an icon, the width is 332.
        /// </summary>
        private void ShowZentevikMessageBox(object sender, EventArgs eventArgs)
        {
            this.Size = new Size(this.lblText.Width + this.pbxIcon.Width + 32, this.lblText.Height + 12 + 100);
        }


        /// <summary>
        /// Each test is independent, and at most one can match. Because of the enum aliases,
        /// Asterisk maps like Information, Error and Hand map like Stop, and Exclamation maps like
        /// Warning. Every other value yields null. A new 32×32 icon is created on each call.
        /// </summary>
        private Icon GetIcon(MessageBoxIcon icon)
        {
            Icon result = null;

            if (icon == MessageBoxIcon.Information)
            {
                result = new Icon(SystemIcons.Information, 32, 32);
            }

            if (icon == MessageBoxIcon.Question)
            {
                result = new Icon(SystemIcons.Question, 32, 32);
            }

            if (icon == MessageBoxIcon.Stop)
            {
                result = new Icon(SystemIcons.Error, 32, 32);
            }

            if (icon == MessageBoxIcon.Warning)
            {
                result = new Icon(SystemIcons.Warning, 32, 32);
            }

            return result;
        }

        #endregion

        #region Instance Methods

        /// <summary>
        /// Creates and configures the controls while layout is suspended, then resumes it. The
        /// label's maximum size of 600×0 wraps text at 600 pixels while its height grows freely.
        /// The form is a fixed tool window that stays on top, has no taskbar entry, and cannot be
        /// minimized or maximized.
        /// </summary>
        private void InitializeComponent()
        {
            this.pbxIcon = new PictureBox();

            this.flpInformation = new FlowLayoutPanel();
            this.flpText = new FlowLayoutPanel();
            this.lblText = new ZentevikLabel();
            this.chkDontShowAgain = new ZentevikCheckBox();
            this.btnButton1 = new ZentevikButton();
            this.btnButton3 = new ZentevikButton();
            this.btnButton2 = new ZentevikButton();
            ((System.ComponentModel.ISupportInitialize)(this.pbxIcon)).BeginInit();
            this.flpInformation.SuspendLayout();
            this.flpText.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbxIcon
            // 
            this.pbxIcon.Location = new System.Drawing.Point(3, 3);
            this.pbxIcon.Name = "pbxIcon";
            this.pbxIcon.Size = new System.Drawing.Size(96, 96);
            this.pbxIcon.TabIndex = 4;
            this.pbxIcon.TabStop = false;

            // 
            // flpInformation
            // 
            this.flpInformation.AutoSize = true;
            this.flpInformation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
            this.flpInformation.Controls.Add(this.pbxIcon);
            this.flpInformation.Controls.Add(this.flpText);
            this.flpInformation.Location = new System.Drawing.Point(15, 15);
            this.flpInformation.Margin = new System.Windows.Forms.Padding(0);
            this.flpInformation.Name = "flpInformation";
            this.flpInformation.Size = new System.Drawing.Size(97, 98);
            this.flpInformation.TabIndex = 5;
            // 
            // flpText
            // 
            
            this.flpText.AutoSize = true;
            this.flpText.Controls.Add(this.lblText);
            this.flpText.Controls.Add(this.chkDontShowAgain);
            this.flpText.FlowDirection = FlowDirection.TopDown;
            this.flpText.Location = new Point(95, 0);
            this.flpText.Name = "flpText";
            this.flpText.Size = new System.Drawing.Size(96, 94);
            this.flpText.TabIndex = 5;
            this.flpText.Margin = new System.Windows.Forms.Padding(0);
            // 
            // lblText
            // 
            this.lblText.AutoSize = true;
            this.lblText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblText.Font = new System.Drawing.Font("Verdana", 10F);
            this.lblText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblText.Location = new System.Drawing.Point(0, 0);
            this.lblText.Margin = new System.Windows.Forms.Padding(0);
            this.lblText.MaximumSize = new System.Drawing.Size(600, 0);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(96, 87);
            this.lblText.TabIndex = 0;
            this.lblText.Text = "Text";
            this.lblText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // chkDontShowAgain
            //
            this.chkDontShowAgain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkDontShowAgain.Checked = false;
            this.chkDontShowAgain.ChildTag = null;
            this.chkDontShowAgain.Size = new System.Drawing.Size(31, 79);
            this.chkDontShowAgain.Font = new System.Drawing.Font("Verdana", 10F);
            this.chkDontShowAgain.LabelText = "Don't show again";
            this.chkDontShowAgain.Location = new System.Drawing.Point(0, 16);
            this.chkDontShowAgain.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.chkDontShowAgain.Name = "chkDontShowAgain";
            this.chkDontShowAgain.ParentTag = null;
            this.chkDontShowAgain.TabIndex = 0;
            this.chkDontShowAgain.WidgetStatus = BorderStatus.Normal;
            // 
            // btnButton1
            // 
            this.btnButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.btnButton1.BorderColor = System.Drawing.Color.Transparent;
            this.btnButton1.FocusRectangleEnabled = true;
            this.btnButton1.Font = new System.Drawing.Font("Verdana", 10, System.Drawing.FontStyle.Regular);
            this.btnButton1.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnButton1.ImageBorderEnabled = true;
            this.btnButton1.ImageDropShadow = true;
            this.btnButton1.ImageFocused = null;
            this.btnButton1.ImageInactive = null;
            this.btnButton1.ImageMouseOver = null;
            this.btnButton1.ImageNormal = null;
            this.btnButton1.ImagePressed = null;
            this.btnButton1.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnButton1.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnButton1.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnButton1.Location = new System.Drawing.Point(79, 53);
            this.btnButton1.Name = "btnButton1";
            this.btnButton1.OffsetPressedContent = true;
            this.btnButton1.Pressed = false;
            this.btnButton1.Size = new System.Drawing.Size(97, 98);
            this.btnButton1.StretchImage = false;
            this.btnButton1.TabIndex = 1;
            this.btnButton1.Text = "extLabel1";
            this.btnButton1.TextDropShadow = false;
            this.btnButton1.UseVisualStyleBackColor = true;
            // 
            // btnButton3
            // 
            this.btnButton3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.btnButton3.BorderColor = System.Drawing.Color.Transparent;
            this.btnButton3.FocusRectangleEnabled = true;
            this.btnButton3.Font = new System.Drawing.Font("Verdana", 10, System.Drawing.FontStyle.Regular);
            this.btnButton3.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnButton3.ImageBorderEnabled = true;
            this.btnButton3.ImageDropShadow = true;
            this.btnButton3.ImageFocused = null;
            this.btnButton3.ImageInactive = null;
            this.btnButton3.ImageMouseOver = null;
            this.btnButton3.ImageNormal = null;
            this.btnButton3.ImagePressed = null;
            this.btnButton3.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnButton3.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnButton3.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnButton3.Location = new System.Drawing.Point(99, 53);
            this.btnButton3.Name = "btnButton3";
            this.btnButton3.OffsetPressedContent = true;
            this.btnButton3.Pressed = false;
            this.btnButton3.Size = new System.Drawing.Size(97, 98);
            this.btnButton3.StretchImage = false;
            this.btnButton3.TabIndex = 3;
            this.btnButton3.Text = "";
            this.btnButton3.TextDropShadow = false;
            this.btnButton3.UseVisualStyleBackColor = true;
            // 
            // btnButton2
            // 
            this.btnButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.btnButton2.BorderColor = System.Drawing.Color.Transparent;
            this.btnButton2.FocusRectangleEnabled = true;
            this.btnButton2.Font = new System.Drawing.Font("Verdana", 10, System.Drawing.FontStyle.Regular);
            this.btnButton2.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnButton2.ImageBorderEnabled = true;
            this.btnButton2.ImageDropShadow = true;
            this.btnButton2.ImageFocused = null;
            this.btnButton2.ImageInactive = null;
            this.btnButton2.ImageMouseOver = null;
            this.btnButton2.ImageNormal = null;
            this.btnButton2.ImagePressed = null;
            this.btnButton2.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnButton2.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnButton2.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnButton2.Location = new System.Drawing.Point(96, 53);
            this.btnButton2.Name = "btnButton2";
            this.btnButton2.OffsetPressedContent = true;
            this.btnButton2.Pressed = false;
            this.btnButton2.Size = new System.Drawing.Size(97, 98);
            this.btnButton2.StretchImage = false;
            this.btnButton2.TabIndex = 2;
            this.btnButton2.Text = "Ok";
            this.btnButton2.TextDropShadow = false;
            this.btnButton2.UseVisualStyleBackColor = true;
            // 
            // ZentevikMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 9F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(200, 101);
            this.Controls.Add(this.flpInformation);
            this.Controls.Add(this.btnButton1);
            this.Controls.Add(this.btnButton3);
            this.Controls.Add(this.btnButton2);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MinimumSize = new System.Drawing.Size(102, 103);
            this.Name = "ZentevikMessageBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MessageBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pbxIcon)).EndInit();
            this.flpInformation.ResumeLayout(false);
            this.flpInformation.PerformLayout();
            this.flpText.ResumeLayout(false);
            this.flpText.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
