using System.ComponentModel;
using System.Windows.Forms;

namespace LordeMex
{
    // This control extends ZentevikTextBox by restricting input
    // to numeric characters and the decimal point.

    [System.Runtime.InteropServices.ComVisible(false)]
    public class ZentevikNumericTextbox : ZentevikTextBox
    {
        private const int WM_PASTE = 0x0302;

        private System.ComponentModel.IContainer components;

        public ZentevikNumericTextbox() :
            base()
        {
            InitializeComponent();
        }

        // This method is called when a key is pressed while the control has focus.
        // It ensures that only numeric characters are allowed as input to the control.
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Only digits, '.' and control characters such as Backspace pass; '-' and the rest get
            // Handled set to true and are dropped.
            e.Handled = char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar) ? false : (e.KeyChar == '.') == false;
            base.OnKeyPress(e);
        }

        // This method is called whenever a message is sent to the control.
        // It is used to check for paste operations (Ctrl + V) that may contain non-numeric characters.
        // If a paste operation contains non-numeric characters, it is discarded.
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_PASTE)
            {
                string pasteText = Clipboard.GetText();

                if (string.IsNullOrEmpty(pasteText))
                    return;

                // The paste must parse as an int, so a decimal value such as "2.5" is rejected
                // even though '.' is allowed when typing.
                if (!int.TryParse(pasteText, out int value))
                    return;

                // A negative whole number is still accepted when pasted at position 0, so a minus
                // sign can get in by paste though it cannot be typed.
                if (value < 0 && this.SelectionStart != 0)
                    return;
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
