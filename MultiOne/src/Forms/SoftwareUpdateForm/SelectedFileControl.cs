/*
 * Lets the user pick one update file and hands it to the update executor given to the constructor.
 * Clicking Browse opens a file dialog filtered by the executor's accepted file types. A confirmed
 * choice is shown in the file name label and passed to the executor's LoadFromFile, and any load
 * error is reported in an error message box.
 */
using System;
using System.Windows.Forms;
using SoftwareUpdateInterface;
using LordeMex;
using Utility;

namespace MultiOne.Forms.SoftwareUpdateForm
{
    /// <summary>
    /// Widget to select an update file.
    /// </summary>
    internal partial class SelectedFileControl : UserControl
    {
        private readonly ISoftwareUpdateExecutor _executor;

        /// <summary>
        /// Construct a SelectedFileControl
        /// </summary>
        internal SelectedFileControl(ISoftwareUpdateExecutor executor) 
        {
            _executor = executor;
            InitializeComponent();
        }

        internal bool BrowseButtonVisible
        {
            set
            {
                // Once the control is disposed, this throws ObjectDisposedException, named after
                // the runtime type, before the button is touched.
                CheckDisposedStatus();
                btnBrowse.Visible = value;
            }
        }

        private void CheckDisposedStatus()
        {
            if(IsDisposed)
            {
                throw new ObjectDisposedException(this.GetType().Name);
            }
        }

        private void LoadFile(string fileName)
        {
            if (_executor == null)
            {
                // Without an executor nothing is loaded, and the file name label keeps its
                // previous text.
                MessageBox.Show("Control not correctly initialized. Handler missing");
                return;
            }

            // The label is set before loading, so it shows the chosen path even when LoadFromFile
            // throws.
            lblFileName.Text = fileName;

            try
            {
                _executor.LoadFromFile(fileName);
            }
            catch (InvalidOperationException)
            {
                // InvalidOperationException gets the fixed load error text; any other exception
                // shows its own Message in the same error box.
                Threading.ExecuteAction(() => ZentevikMessageBox.Show(this, SoftwareUpdateFormStrings.LoadFileError, SoftwareUpdateFormStrings.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error), this);
            }
            catch (Exception ex)
            {
                Threading.ExecuteAction(() => ZentevikMessageBox.Show(this, ex.Message, SoftwareUpdateFormStrings.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error), this);
            }
            
        }    

        private void ShowOpenDialog()
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter += _executor.GetAcceptedFileTypes;
                openFileDialog.RestoreDirectory = true;
                // With single selection, FileName holds the one chosen path that LoadFile
                // receives.
                openFileDialog.Multiselect = false;

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    LoadFile(openFileDialog.FileName);
                }
                
            }
        }

        private void BtnBrowseClick(object sender, EventArgs e)
        {
            ShowOpenDialog();
        }
    }
}
