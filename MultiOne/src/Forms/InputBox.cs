using System.Windows.Forms;
using LordeMex;

namespace MultiOne.Forms
{
    /// <summary>
    /// Asks for a new DALI short address (0-63), starting at the device's current one.
    /// </summary>
    internal class InputBox : Form
    {
        private readonly NumericUpDown _numShortAddress;

        internal InputBox(byte shortAddress)
        {
            Text = "Short address";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(220, 80);

            _numShortAddress = new NumericUpDown { Minimum = 0, Maximum = 63, Left = 10, Top = 12, Width = 200 };
            _numShortAddress.Value = shortAddress <= 63 ? shortAddress : 0;

            var btnOK = new ZentevikButton { Text = "OK", DialogResult = DialogResult.OK, Left = 54, Top = 45, Width = 75 };
            var btnCancel = new ZentevikButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 135, Top = 45, Width = 75 };
            Controls.Add(_numShortAddress);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        internal byte ShortAddress
        {
            get { return (byte)_numShortAddress.Value; }
        }
    }
}
