/*
 * Shows the chosen update file and lets the user pick one through a Browse button that opens a
 * single-file dialog filtered by the handler's accepted types. The path goes into a label, then to
 * the handler's LoadFromFile; failures appear in an error box shown through
 * Threading.ExecuteAction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseHandler.Language;
using FeaturesHandler.SoftwareUpdate;
using LordeMex;
using Utility;

namespace MultiOne.Forms.SoftwareUpdate
{
    internal class SelectedFileControl : UserControl
    {
        /// <summary>
        /// Set only in the constructor; LoadFile checks it for null, and ShowOpenDialog reads its
        /// file filter.
        /// </summary>
        private readonly ISoftwareUpdateHandler _softwareUpdateHandler;
        private LordeMex.ZentevikGroupBox grpSelectedFile;
        private System.Windows.Forms.TableLayoutPanel tlpBase;
        private LordeMex.ZentevikLabel lblFileNameText;
        private LordeMex.ZentevikLabel lblFileName;
        private LordeMex.ZentevikButton btnBrowse;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectedFileControl"/> class.
        /// </summary>
        internal SelectedFileControl(ISoftwareUpdateHandler handler)
        {
            _softwareUpdateHandler = handler;
            InitializeComponent();
        }

        /// <summary>
        /// Sets whether the "Browse" button is visible or not.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the button should be visible; otherwise, <c>false</c>.
        /// </value>
        internal bool BrowseButtonVisible
        {
            set
            {
                // On a disposed control this throws ObjectDisposedException naming the concrete
                // type.
                CheckDisposedStatus();
                btnBrowse.Visible = value;
            }
        }

        private void CheckDisposedStatus()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        private void LoadFile(string fileName)
        {
            if (_softwareUpdateHandler == null)
            {
                MessageBox.Show("Control not correctly initialized. Handler missing");
                return;
            }

            // Set before loading, so the label keeps the path even when the load fails.
            lblFileName.Text = fileName;
            try
            {
                _softwareUpdateHandler.LoadFromFile(fileName);
            }
            catch (InvalidOperationException)
            {
                // An InvalidOperationException gets the localized load error text; any other
                // exception shows its own message.
                Threading.ExecuteAction(() => ZentevikMessageBox.Show(this, SoftwareUpdateStrings.LoadFileError, SoftwareUpdateStrings.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error), this);
            }
            catch (Exception e)
            {
                Threading.ExecuteAction(() => ZentevikMessageBox.Show(this, e.Message, SoftwareUpdateStrings.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error), this);
            }
        }

        private void ShowOpenDialog()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // Filter is empty on a new dialog, so this leaves the handler's string as the
                // whole filter.
                dialog.Filter += _softwareUpdateHandler.GetAcceptedFileTypes;
                dialog.RestoreDirectory = true;
                dialog.Multiselect = false;

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    LoadFile(dialog.FileName);
                }
            }
        }

        private void BtnBrowseClick(object sender, EventArgs e)
        {
            ShowOpenDialog();
        }

        /// <summary>
        /// One row in three columns: a 120-pixel caption, the file name taking the remaining width,
        /// and a 128-pixel column holding the right-anchored Browse button.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpSelectedFile = new LordeMex.ZentevikGroupBox();
            this.tlpBase = new System.Windows.Forms.TableLayoutPanel();
            this.lblFileNameText = new LordeMex.ZentevikLabel();
            this.lblFileName = new LordeMex.ZentevikLabel();
            this.btnBrowse = new LordeMex.ZentevikButton();
            this.grpSelectedFile.SuspendLayout();
            this.tlpBase.SuspendLayout();
            this.SuspendLayout();
            //
            // grpSelectedFile
            //
            this.grpSelectedFile.Controls.Add(this.tlpBase);
            this.grpSelectedFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpSelectedFile.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            this.grpSelectedFile.Location = new System.Drawing.Point(0, 0);
            this.grpSelectedFile.Name = "grpSelectedFile";
            this.grpSelectedFile.Size = new System.Drawing.Size(736, 78);
            this.grpSelectedFile.TabIndex = 0;
            this.grpSelectedFile.TabStop = false;
            this.grpSelectedFile.Text = "Selected file";
            this.grpSelectedFile.WidgetStatus = LordeMex.BorderStatus.Enabled;
            //
            // tlpBase
            //
            this.tlpBase.ColumnCount = 3;
            this.tlpBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tlpBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 128F));
            this.tlpBase.Controls.Add(this.lblFileNameText, 0, 0);
            this.tlpBase.Controls.Add(this.lblFileName, 1, 0);
            this.tlpBase.Controls.Add(this.btnBrowse, 2, 0);
            this.tlpBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBase.Location = new System.Drawing.Point(3, 16);
            this.tlpBase.Name = "tlpBase";
            this.tlpBase.RowCount = 1;
            this.tlpBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBase.Size = new System.Drawing.Size(730, 59);
            this.tlpBase.TabIndex = 0;
            //
            // lblFileNameText
            //
            this.lblFileNameText.AutoSize = true;
            this.lblFileNameText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblFileNameText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFileNameText.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblFileNameText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.lblFileNameText.Location = new System.Drawing.Point(3, 0);
            this.lblFileNameText.Name = "lblFileNameText";
            this.lblFileNameText.Size = new System.Drawing.Size(114, 59);
            this.lblFileNameText.TabIndex = 0;
            this.lblFileNameText.Text = "File name:";
            this.lblFileNameText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // lblFileName
            //
            this.lblFileName.AutoSize = true;
            this.lblFileName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblFileName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFileName.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblFileName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.lblFileName.Location = new System.Drawing.Point(123, 0);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(476, 59);
            this.lblFileName.TabIndex = 1;
            this.lblFileName.Text = "Select an update file";
            this.lblFileName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // btnBrowse
            //
            this.btnBrowse.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnBrowse.BorderColor = System.Drawing.Color.Transparent;
            this.btnBrowse.FocusRectangleEnabled = true;
            this.btnBrowse.Font = new System.Drawing.Font("Verdana", 8F);
            this.btnBrowse.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnBrowse.ImageBorderEnabled = true;
            this.btnBrowse.ImageDropShadow = true;
            this.btnBrowse.ImageFocused = null;
            this.btnBrowse.ImageInactive = null;
            this.btnBrowse.ImageMouseOver = null;
            this.btnBrowse.ImageNormal = null;
            this.btnBrowse.ImagePressed = null;
            this.btnBrowse.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnBrowse.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnBrowse.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnBrowse.Location = new System.Drawing.Point(652, 18);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.OffsetPressedContent = true;
            this.btnBrowse.Pressed = false;
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.StretchImage = false;
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.TextDropShadow = false;
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.BtnBrowseClick);
            //
            // SelectedFileControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpSelectedFile);
            this.Name = "SelectedFileControl";
            this.Size = new System.Drawing.Size(736, 78);
            this.grpSelectedFile.ResumeLayout(false);
            this.tlpBase.ResumeLayout(false);
            this.tlpBase.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
