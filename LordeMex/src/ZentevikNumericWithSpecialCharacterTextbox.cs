using System.ComponentModel;
using System.Windows.Forms;

namespace LordeMex
{
    // This control extends ZentevikTextBox by restricting input
    // to numeric characters and special characters.

    [System.Runtime.InteropServices.ComVisible(false)]
    public class ZentevikNumericWithSpecialCharacterTextbox : ZentevikTextBox
    {
        private const int WM_PASTE = 0x0302;

        private System.ComponentModel.IContainer components;

        public ZentevikNumericWithSpecialCharacterTextbox()
            : base()
        {
            InitializeComponent();
        }

        // This method is called when a key is pressed while the control has focus.
        // It ensures that only numeric characters and special character are allowed as input to the control.
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // A key press is let through only for a digit, '.', '-' or a control key such as
            // Backspace; every other character gets Handled set to true and is dropped.
            e.Handled = ((char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar) || e.KeyChar == '.') ? false : (e.KeyChar == '-') == false);
            base.OnKeyPress(e);
        }

        // This method is called whenever a message is sent to the control.
        // It is used to check for paste operations (Ctrl + V) that may contain non-numeric characters.
        // If a paste operation contains non-numeric or invalid negative character, it is discarded.
        protected override void WndProc(ref Message m)
        {
            // Returning without calling base.WndProc swallows the WM_PASTE message, so nothing is
            // inserted.
            if (m.Msg == WM_PASTE)
            {
                string pasteText = Clipboard.GetText();

                if (string.IsNullOrEmpty(pasteText))
                {
                    return;
                }

                int value;
                // The paste must parse as a whole int, so "1.5", "1e3" or anything outside the
                // Int32 range is dropped even though '.' can still be typed.
                if (!int.TryParse(pasteText, out value))
                {
                    return;
                }

                // A negative number pasted anywhere but at the very start would put the minus sign
                // in the middle of the text, so that paste is dropped.
                if (value < 0 && this.SelectionStart != 0)
                {
                    return;
                }
            }

            base.WndProc(ref m);
        }

        // This method is called when the control is being disposed.
        // It is used to dispose of any resources used by the control, such as the component container.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
