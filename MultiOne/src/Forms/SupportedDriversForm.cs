using System;
using System.IO;
using System.Windows.Forms;
using LordeMex;

namespace MultiOne.Forms
{
    /// <summary>
    /// Shows the link to the list of supported drivers and opens it when clicked.
    /// </summary>
    internal class SupportedDriversForm : Form
    {
        private readonly LinkLabel _link;
        private readonly ZentevikButton _closeButton;

        internal SupportedDriversForm()
        {
            Text = "Supported drivers";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(320, 90);

            _link = new LinkLabel
            {
                Text = Properties.Resources.supportedDevicesLinkText,
                Location = new System.Drawing.Point(12, 15),
                AutoSize = true
            };
            _link.LinkClicked += LinkClicked;

            _closeButton = new ZentevikButton
            {
                Text = "Close",
                DialogResult = DialogResult.Cancel,
                Location = new System.Drawing.Point(233, 55),
                Size = new System.Drawing.Size(75, 23)
            };

            Controls.Add(_link);
            Controls.Add(_closeButton);
            CancelButton = _closeButton;
        }

        private void LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Utility.Process.StartProcess(Properties.Resources.supportedDevicesList);
            }
            catch (FileNotFoundException)
            {
                ZentevikMessageBox.Show(this, Strings.DocumentNotFound, Strings.DocumentMissing);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                ZentevikMessageBox.Show(this, Strings.UnableToOpenDocumentNoPDFReader, Strings.UnableToOpenDocument);
            }
        }
    }
}
