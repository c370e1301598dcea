/*
 * Provides a panel where the user picks one of four update modes from a drop-down and sees a
 * sentence explaining the chosen mode. The drop-down is bound to key/value pairs whose key is the
 * UpdateType as an int and whose value is the display string, so the selected value converts
 * straight to and from UpdateType. A change of selection raises UpdateTypeChanged and then
 * refreshes the explanation label. The constructor builds the controls, binds the list, then sets
 * the explanation, so the placeholder text never stays shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LordeMex;
using Utility;
using wyDay.Controls;

namespace MultiOne.Forms.UserPreferences.PreferencesControls
{
    internal class UpdatesPreferences : UserControl
    {
        private ComboBox cboUpdate;
        private ZentevikLabel lblUpdateExplanation;
        private ZentevikLabel lblUpdate;

        internal UpdatesPreferences()
        {
            InitializeComponent();
            InitializeUpdateComboBox();
            UpdateUpdateExplanation();
        }

        #region Events

        internal event EventHandler UpdateTypeChanged;

        #endregion

        #region Properties

        internal UpdateType UpdateType
        {
            get
            {
                CheckDisposedStatus();
                // SelectedValue holds a boxed int from the Key member, which unboxes to
                // UpdateType; with no selection it is null and the cast throws.
                return (UpdateType)cboUpdate.SelectedValue;
            }
            set
            {
                CheckDisposedStatus();
                // Cast back to int because the bound keys are ints, so the value compares equal to
                // a list item.
                Threading.ExecuteAction(() => cboUpdate.SelectedValue = (int)value, this);
            }
        }

        #endregion

        #region Private Methods

        private void CheckDisposedStatus()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        private void InitializeUpdateComboBox()
        {
            // The list order here is the order shown in the drop-down; binding selects the first
            // entry, Automatic.
            var all = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>((int) UpdateType.Automatic, Strings.UpdaterAutomatic),
                new KeyValuePair<int, string>((int) UpdateType.CheckAndDownload, Strings.UpdaterCheckAndDownload),
                new KeyValuePair<int, string>((int) UpdateType.OnlyCheck, Strings.UpdaterOnlyCheck),
                new KeyValuePair<int, string>((int) UpdateType.DoNothing, Strings.UpdaterDoNothing)
            };

            // These name the Key and Value properties of KeyValuePair and are set before
            // DataSource, so the list binds with them.
            cboUpdate.ValueMember = "Key";
            cboUpdate.DisplayMember = "Value";
            cboUpdate.DataSource = all;
        }

        /// <summary>
        /// The event is raised before the label refreshes, so handlers still see the previous
        /// explanation text.
        /// </summary>
        private void CboUpdateSelectedIndexChanged(object sender, EventArgs e)
        {
            if (UpdateTypeChanged != null)
            {
                UpdateTypeChanged(this, new EventArgs());
            }

            UpdateUpdateExplanation();
        }

        private void UpdateUpdateExplanation()
        {
            switch ((UpdateType)cboUpdate.SelectedValue)
            {
                case UpdateType.Automatic:
                    lblUpdateExplanation.Text = Strings.UpdaterAutomaticExplanation;
                    break;
                case UpdateType.CheckAndDownload:
                    lblUpdateExplanation.Text = Strings.UpdaterCheckAndDownloadExplanation;
                    break;
                case UpdateType.OnlyCheck:
                    lblUpdateExplanation.Text = Strings.UpdaterOnlyCheckExplanation;
                    break;
                case UpdateType.DoNothing:
                    lblUpdateExplanation.Text = Strings.UpdaterDoNothingExplanation;
                    break;
                // Any value outside the four listed modes leaves the explanation empty instead of
                // throwing.
                default:
                    lblUpdateExplanation.Text = string.Empty;
                    break;
            }
        }

        private void InitializeComponent()
        {
            cboUpdate = new ComboBox();
            lblUpdateExplanation = new ZentevikLabel();
            lblUpdate = new ZentevikLabel();
            var lblNeedsRestart = new ZentevikLabel();
            SuspendLayout();
            // 
            // lblNeedsRestart
            // 
            lblNeedsRestart.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblNeedsRestart.AutoSize = true;
            lblNeedsRestart.BackColor = Color.FromArgb(255, 255, 255);
            lblNeedsRestart.Font = new Font("Verdana", 8F);
            lblNeedsRestart.ForeColor = Color.FromArgb(75, 75, 75);
            lblNeedsRestart.Location = new Point(2, 72);
            lblNeedsRestart.Name = "lblNeedsRestart";
            lblNeedsRestart.Size = new Size(241, 13);
            lblNeedsRestart.TabIndex = 16;
            lblNeedsRestart.Text = "* Takes effect once MultiOne is restarted";
            lblNeedsRestart.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cboUpdate
            // 
            cboUpdate.DropDownStyle = ComboBoxStyle.DropDownList;
            cboUpdate.Font = new Font("Verdana", 8F);
            cboUpdate.FormattingEnabled = true;
            cboUpdate.Location = new Point(158, 6);
            cboUpdate.Name = "cboUpdate";
            cboUpdate.Size = new Size(260, 21);
            cboUpdate.TabIndex = 1;
            cboUpdate.SelectedIndexChanged += CboUpdateSelectedIndexChanged;
            // 
            // lblUpdateExplanation
            // 
            lblUpdateExplanation.BackColor = Color.FromArgb(255, 255, 255);
            lblUpdateExplanation.Font = new Font("Verdana", 8F);
            lblUpdateExplanation.ForeColor = Color.FromArgb(75, 75, 75);
            lblUpdateExplanation.Location = new Point(2, 30);
            lblUpdateExplanation.Name = "lblUpdateExplanation";
            lblUpdateExplanation.Size = new Size(416, 23);
            lblUpdateExplanation.TabIndex = 13;
            lblUpdateExplanation.Text = "Update explanation placeholder";
            lblUpdateExplanation.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblUpdate
            // 
            lblUpdate.AutoSize = true;
            lblUpdate.BackColor = Color.FromArgb(255, 255, 255);
            lblUpdate.Font = new Font("Verdana", 8F);
            lblUpdate.ForeColor = Color.FromArgb(75, 75, 75);
            lblUpdate.Location = new Point(2, 9);
            lblUpdate.Name = "lblUpdate";
            lblUpdate.Size = new Size(112, 13);
            lblUpdate.TabIndex = 12;
            lblUpdate.Text = "MultiOne updates*";
            lblUpdate.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // UpdatesPreferences
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(lblNeedsRestart);
            Controls.Add(cboUpdate);
            Controls.Add(lblUpdateExplanation);
            Controls.Add(lblUpdate);
            Name = "UpdatesPreferences";
            Size = new Size(472, 335);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
