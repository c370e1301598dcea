/*
 * Dialog shown when discovery finds uncommissioned devices or devices sharing a short address,
 * asking how commissioning should continue. The two radio buttons start unchecked and Continue
 * starts disabled; the first check change on either radio enables Continue. Clicking Continue
 * copies the checked option into CommissioningChoice, and the form closes with OK, while Cancel
 * closes it with Cancel. Each option's text label checks its radio when clicked.
 */
using LordeMex;
namespace MultiOne.Forms
{
    internal class DiscoveryConflictForm : System.Windows.Forms.Form
    {
        private ZentevikRadioButton radCommissionAll;
        private ZentevikRadioButton radCommissionUncommissioned;
        private ZentevikButton btnCancel;
        private ZentevikButton btnContinue;

        internal DiscoveryConflictForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set only in ContinueButtonClicked, so it keeps its default value when the dialog is
        /// cancelled.
        /// </summary>
        internal CommissioningChoice CommissioningChoice { get; private set; }

        private void RadioButtonCheckChanged(object sender, System.EventArgs e)
        {
            // Nothing disables Continue again after this.
            btnContinue.Enabled = true;
        }

        private void ContinueButtonClicked(object sender, System.EventArgs e)
        {
            if (radCommissionAll.Checked)
            {
                CommissioningChoice = CommissioningChoice.CommissionAll;
            }
            else if (radCommissionUncommissioned.Checked)
            {
                CommissioningChoice = CommissioningChoice.CommissionUncommissioned;
            }
            else
            {
                // Should never happen because the button is disabled unless a radio button is checked
                throw new System.InvalidOperationException("No radio button was checked.");
            }
        }

        /// <summary>
        /// The option text is a separate label rather than part of the radio, so a click on it must
        /// check the radio here.
        /// </summary>
        private void lblCommissionAll_Click(object sender, System.EventArgs e)
        {
            radCommissionAll.Checked = true;
        }

        private void lblCommissionUncommissioned_Click(object sender, System.EventArgs e)
        {
            radCommissionUncommissioned.Checked = true;
        }

        private void InitializeComponent()
        {
            this.radCommissionAll = new ZentevikRadioButton();
            this.radCommissionUncommissioned = new ZentevikRadioButton();
            this.btnCancel = new ZentevikButton();
            this.btnContinue = new ZentevikButton();
            ZentevikLabel lblExplenation1 = new ZentevikLabel();
            ZentevikLabel lblUncommissioned = new ZentevikLabel();
            ZentevikLabel lblShortAddress = new ZentevikLabel();
            ZentevikLabel lblExplanation2 = new ZentevikLabel();
            ZentevikLabel lblowBeCareful = new ZentevikLabel();
            ZentevikLabel lblCommissionAll = new ZentevikLabel();
            ZentevikLabel lblCommissionUncommissioned = new ZentevikLabel();
            this.SuspendLayout();
            // 
            // lblExplenation1
            // 
            lblExplenation1.AutoSize = true;
            lblExplenation1.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblExplenation1.Font = new System.Drawing.Font("Verdana", 8F);
            lblExplenation1.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblExplenation1.Location = new System.Drawing.Point(12, 9);
            lblExplenation1.Name = "zentevikLabel1";
            lblExplenation1.Size = new System.Drawing.Size(193, 13);
            lblExplenation1.TabIndex = 0;
            lblExplenation1.Text = "The following situation occurred:";
            lblExplenation1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUncommissioned
            // 
            lblUncommissioned.AutoSize = true;
            lblUncommissioned.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblUncommissioned.Font = new System.Drawing.Font("Verdana", 8F);
            lblUncommissioned.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblUncommissioned.Location = new System.Drawing.Point(29, 31);
            lblUncommissioned.Name = "zentevikLabel2";
            lblUncommissioned.Size = new System.Drawing.Size(307, 13);
            lblUncommissioned.TabIndex = 1;
            lblUncommissioned.Text = "- One or more uncommissioned devices were found.";
            lblUncommissioned.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblShortAddress
            // 
            lblShortAddress.AutoSize = true;
            lblShortAddress.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblShortAddress.Font = new System.Drawing.Font("Verdana", 8F);
            lblShortAddress.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblShortAddress.Location = new System.Drawing.Point(29, 47);
            lblShortAddress.Name = "zentevikLabel3";
            lblShortAddress.Size = new System.Drawing.Size(379, 13);
            lblShortAddress.TabIndex = 2;
            lblShortAddress.Text = "- Multiple devices were found that share the same short address.";
            lblShortAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblExplanation2
            // 
            lblExplanation2.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblExplanation2.Font = new System.Drawing.Font("Verdana", 8F);
            lblExplanation2.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblExplanation2.Location = new System.Drawing.Point(12, 83);
            lblExplanation2.Name = "zentevikLabel4";
            lblExplanation2.Size = new System.Drawing.Size(402, 34);
            lblExplanation2.TabIndex = 3;
            lblExplanation2.Text = "How do you want to continue? Click cancel to accept the network in its current sta" +
    "te.";
            lblExplanation2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblowBeCareful
            // 
            lblowBeCareful.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblowBeCareful.Font = new System.Drawing.Font("Verdana", 8F);
            lblowBeCareful.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblowBeCareful.Location = new System.Drawing.Point(12, 192);
            lblowBeCareful.Name = "zentevikLabel5";
            lblowBeCareful.Size = new System.Drawing.Size(402, 34);
            lblowBeCareful.TabIndex = 5;
            lblowBeCareful.Text = "Warning: by clicking continue, the random addresses of all devices in the network" +
    " will be changed.";
            lblowBeCareful.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCommissionAll
            // 
            lblCommissionAll.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblCommissionAll.Font = new System.Drawing.Font("Verdana", 8F);
            lblCommissionAll.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblCommissionAll.Location = new System.Drawing.Point(52, 119);
            lblCommissionAll.Name = "lblCommissionAll";
            lblCommissionAll.Size = new System.Drawing.Size(381, 34);
            lblCommissionAll.TabIndex = 6;
            lblCommissionAll.Text = "Commission the uncommissioned devices and recommission the devices that share the" +
    " same short address";
            lblCommissionAll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblCommissionAll.Click += new System.EventHandler(this.lblCommissionAll_Click);
            // 
            // lblCommissionUncommissioned
            // 
            lblCommissionUncommissioned.AutoSize = true;
            lblCommissionUncommissioned.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblCommissionUncommissioned.Font = new System.Drawing.Font("Verdana", 8F);
            lblCommissionUncommissioned.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblCommissionUncommissioned.Location = new System.Drawing.Point(52, 155);
            lblCommissionUncommissioned.Name = "lblCommissionUncommissioned";
            lblCommissionUncommissioned.Size = new System.Drawing.Size(273, 13);
            lblCommissionUncommissioned.TabIndex = 7;
            lblCommissionUncommissioned.Text = "Commission the uncommissioned devices only";
            lblCommissionUncommissioned.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblCommissionUncommissioned.Click += new System.EventHandler(this.lblCommissionUncommissioned_Click);
            // 
            // radCommissionAll
            // 
            this.radCommissionAll.Checked = false;
            this.radCommissionAll.ChildTag = null;
            this.radCommissionAll.Font = new System.Drawing.Font("Verdana", 8F);
            this.radCommissionAll.LabelText = "";
            this.radCommissionAll.Location = new System.Drawing.Point(32, 121);
            this.radCommissionAll.Name = "radCommissionAll";
            this.radCommissionAll.ParentTag = null;
            this.radCommissionAll.Size = new System.Drawing.Size(25, 20);
            this.radCommissionAll.TabIndex = 1;
            this.radCommissionAll.WidgetStatus = LordeMex.BorderStatus.On;
            this.radCommissionAll.CheckChangedEvent += new System.EventHandler(this.RadioButtonCheckChanged);
            // 
            // radCommissionUncommissioned
            // 
            this.radCommissionUncommissioned.Checked = false;
            this.radCommissionUncommissioned.ChildTag = null;
            this.radCommissionUncommissioned.Font = new System.Drawing.Font("Verdana", 8F);
            this.radCommissionUncommissioned.LabelText = "";
            this.radCommissionUncommissioned.Location = new System.Drawing.Point(32, 152);
            this.radCommissionUncommissioned.Name = "radCommissionUncommissioned";
            this.radCommissionUncommissioned.ParentTag = null;
            this.radCommissionUncommissioned.Size = new System.Drawing.Size(25, 20);
            this.radCommissionUncommissioned.TabIndex = 2;
            this.radCommissionUncommissioned.WidgetStatus = LordeMex.BorderStatus.On;
            this.radCommissionUncommissioned.CheckChangedEvent += new System.EventHandler(this.RadioButtonCheckChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.BorderColor = System.Drawing.Color.Transparent;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FocusRectangleEnabled = true;
            this.btnCancel.Font = new System.Drawing.Font("Verdana", 8F);
            this.btnCancel.Image = null;
            this.btnCancel.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnCancel.ImageBorderEnabled = true;
            this.btnCancel.ImageDropShadow = true;
            this.btnCancel.ImageFocused = null;
            this.btnCancel.ImageInactive = null;
            this.btnCancel.ImageMouseOver = null;
            this.btnCancel.ImageNormal = null;
            this.btnCancel.ImagePressed = null;
            this.btnCancel.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnCancel.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnCancel.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnCancel.Location = new System.Drawing.Point(358, 244);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.OffsetPressedContent = true;
            this.btnCancel.Pressed = false;
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.StretchImage = false;
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextDropShadow = false;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnContinue
            // 
            this.btnContinue.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnContinue.BorderColor = System.Drawing.Color.Transparent;
            this.btnContinue.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnContinue.Enabled = false;
            this.btnContinue.FocusRectangleEnabled = true;
            this.btnContinue.Font = new System.Drawing.Font("Verdana", 8F);
            this.btnContinue.Image = null;
            this.btnContinue.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnContinue.ImageBorderEnabled = true;
            this.btnContinue.ImageDropShadow = true;
            this.btnContinue.ImageFocused = null;
            this.btnContinue.ImageInactive = null;
            this.btnContinue.ImageMouseOver = null;
            this.btnContinue.ImageNormal = null;
            this.btnContinue.ImagePressed = null;
            this.btnContinue.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnContinue.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnContinue.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnContinue.Location = new System.Drawing.Point(277, 244);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.OffsetPressedContent = true;
            this.btnContinue.Pressed = false;
            this.btnContinue.Size = new System.Drawing.Size(75, 23);
            this.btnContinue.StretchImage = false;
            this.btnContinue.TabIndex = 3;
            this.btnContinue.Text = "Continue";
            this.btnContinue.TextDropShadow = false;
            this.btnContinue.UseVisualStyleBackColor = true;
            this.btnContinue.Click += new System.EventHandler(this.ContinueButtonClicked);
            // 
            // DiscoveryConflictForm
            // 
            this.AcceptButton = this.btnContinue;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(445, 279);
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(lblCommissionUncommissioned);
            this.Controls.Add(lblCommissionAll);
            this.Controls.Add(lblowBeCareful);
            this.Controls.Add(this.radCommissionUncommissioned);
            this.Controls.Add(this.radCommissionAll);
            this.Controls.Add(lblExplanation2);
            this.Controls.Add(lblShortAddress);
            this.Controls.Add(lblUncommissioned);
            this.Controls.Add(lblExplenation1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DiscoveryConflictForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Uncommissioned devices and duplicate short addresses";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
