using System.Drawing;
using System.Windows.Forms;
using LordeMex;
using MultiOne.Properties;

namespace MultiOne.Forms.SoftwareUpdateForm
{
    /// <summary>
    /// One line of the update progress view: the name of an update part and its progress text.
    /// The running part is shown bold; a finished part shows a tick instead of its progress text.
    /// </summary>
    internal class PartProgressControl : UserControl
    {
        private ZentevikLabel lblPartName;
        private ZentevikLabel lblPartProgress;

        internal PartProgressControl()
        {
            InitializeComponent();
        }

        internal string PartName
        {
            set { lblPartName.Text = value; }
        }

        internal string PartProgress
        {
            set { lblPartProgress.Text = value; }
        }

        internal bool Selected
        {
            set { lblPartName.Font = new Font(lblPartName.Font, value ? FontStyle.Bold : FontStyle.Regular); }
        }

        internal bool Finished
        {
            set
            {
                lblPartProgress.Image = value ? Resources.check : null;
                if (value)
                {
                    lblPartProgress.Text = string.Empty;
                }
            }
        }

        private void InitializeComponent()
        {
            lblPartName = new ZentevikLabel();
            lblPartProgress = new ZentevikLabel();
            SuspendLayout();
            //
            // lblPartName
            //
            lblPartName.Dock = DockStyle.Fill;
            lblPartName.Font = new Font("Verdana", 8F);
            lblPartName.Name = "lblPartName";
            lblPartName.TextAlign = ContentAlignment.MiddleLeft;
            //
            // lblPartProgress
            //
            lblPartProgress.Dock = DockStyle.Right;
            lblPartProgress.Font = new Font("Verdana", 8F);
            lblPartProgress.ImageAlign = ContentAlignment.MiddleRight;
            lblPartProgress.Name = "lblPartProgress";
            lblPartProgress.Size = new Size(200, 22);
            lblPartProgress.TextAlign = ContentAlignment.MiddleRight;
            //
            // PartProgressControl
            //
            Controls.Add(lblPartName);
            Controls.Add(lblPartProgress);
            Name = "PartProgressControl";
            Size = new Size(409, 22);
            ResumeLayout(false);
        }
    }
}
