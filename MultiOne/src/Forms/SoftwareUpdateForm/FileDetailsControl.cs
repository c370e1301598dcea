using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LordeMex;
using SoftwareUpdateInterface;
using Utility;

namespace MultiOne.Forms.SoftwareUpdateForm
{
    /// <summary>
    /// Shows the details the executor read from the chosen update file (versions, size, date),
    /// one "name: value" line each.
    /// </summary>
    internal class FileDetailsControl : UserControl
    {
        private readonly ISoftwareUpdateExecutor _executor;

        private ZentevikGroupBox grpFileDetails;
        private ZentevikLabel lblDetails;

        internal FileDetailsControl(ISoftwareUpdateExecutor executor)
        {
            InitializeComponent();
            _executor = executor;
            _executor.ViewModel.ViewModelChanged += ViewModelOnViewModelChanged;
            ShowFileDetails();
        }

        protected override void Dispose(bool disposing)
        {
            _executor.ViewModel.ViewModelChanged -= ViewModelOnViewModelChanged;
            base.Dispose(disposing);
        }

        private void ViewModelOnViewModelChanged(object sender, EventArgs eventArgs)
        {
            Threading.ExecuteAction(ShowFileDetails, this);
        }

        private void ShowFileDetails()
        {
            Dictionary<string, string> details = _executor.ViewModel.UpdateFileDetails ?? new Dictionary<string, string>();
            lblDetails.Text = string.Join(Environment.NewLine, details.Select(x => string.Format("{0}: {1}", x.Key, x.Value)));
        }

        private void InitializeComponent()
        {
            grpFileDetails = new ZentevikGroupBox();
            lblDetails = new ZentevikLabel();
            grpFileDetails.SuspendLayout();
            SuspendLayout();
            //
            // grpFileDetails
            //
            grpFileDetails.Controls.Add(lblDetails);
            grpFileDetails.Dock = DockStyle.Fill;
            grpFileDetails.Font = new Font("Verdana", 8F, FontStyle.Bold);
            grpFileDetails.Name = "grpFileDetails";
            grpFileDetails.TabStop = false;
            grpFileDetails.Text = "File details";
            grpFileDetails.WidgetStatus = BorderStatus.Normal;
            //
            // lblDetails
            //
            lblDetails.Dock = DockStyle.Fill;
            lblDetails.Font = new Font("Verdana", 8F);
            lblDetails.Name = "lblDetails";
            lblDetails.TextAlign = ContentAlignment.TopLeft;
            //
            // FileDetailsControl
            //
            Controls.Add(grpFileDetails);
            Name = "FileDetailsControl";
            Size = new Size(729, 120);
            grpFileDetails.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
