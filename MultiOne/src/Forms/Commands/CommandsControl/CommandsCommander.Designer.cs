namespace MultiOne.Forms.Commands.CommandsControl
{
    internal partial class CommandsCommander
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.commanderGroupBox = new LordeMex.ZentevikGroupBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.cmdTypes = new System.Windows.Forms.ComboBox();
            this.cmdCommands = new System.Windows.Forms.ComboBox();
            this.lblNoticeDaliEd2 = new LordeMex.ZentevikLabel();
            this.btnSend = new LordeMex.ZentevikButton();
            this.lblDataText = new LordeMex.ZentevikLabel();
            this.tbData = new LordeMex.ZentevikTextBox();
            this.lblResultText = new LordeMex.ZentevikLabel();
            this.lblResult = new LordeMex.ZentevikLabel();
            this.commanderGroupBox.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // commanderGroupBox
            // 
            this.commanderGroupBox.AutoSize = true;
            this.commanderGroupBox.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.commanderGroupBox.Controls.Add(this.tableLayoutPanel4);
            this.commanderGroupBox.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            this.commanderGroupBox.Location = new System.Drawing.Point(0, 0);
            this.commanderGroupBox.Margin = new System.Windows.Forms.Padding(0);
            this.commanderGroupBox.Name = "commanderGroupBox";
            this.commanderGroupBox.Padding = new System.Windows.Forms.Padding(0);
            this.commanderGroupBox.Size = new System.Drawing.Size(580, 96);
            this.commanderGroupBox.TabIndex = 13;
            this.commanderGroupBox.TabStop = false;
            this.commanderGroupBox.Text = "Commander";
            this.commanderGroupBox.WidgetStatus = LordeMex.BorderStatus.Normal;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 6;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 155F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 64F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 85F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 101F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.cmdTypes, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.cmdCommands, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.lblNoticeDaliEd2, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.btnSend, 4, 0);
            this.tableLayoutPanel4.Controls.Add(this.lblDataText, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.tbData, 3, 0);
            this.tableLayoutPanel4.Controls.Add(this.lblResultText, 2, 1);
            this.tableLayoutPanel4.Controls.Add(this.lblResult, 3, 1);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(569, 61);
            this.tableLayoutPanel4.TabIndex = 3;
            // 
            // cmdTypes
            // 
            this.cmdTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmdTypes.FormattingEnabled = true;
            this.cmdTypes.Items.AddRange(new object[] {
            "All"});
            this.cmdTypes.Location = new System.Drawing.Point(3, 3);
            this.cmdTypes.Name = "cmdTypes";
            this.cmdTypes.Size = new System.Drawing.Size(161, 21);
            this.cmdTypes.TabIndex = 3;
            this.cmdTypes.SelectedIndexChanged += new System.EventHandler(this.CmdTypeComboBoxSelectedIndexChanged);
            // 
            // cmdCommands
            // 
            this.cmdCommands.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmdCommands.DropDownWidth = 380;
            this.cmdCommands.FormattingEnabled = true;
            this.cmdCommands.Location = new System.Drawing.Point(173, 3);
            this.cmdCommands.Name = "cmdCommands";
            this.cmdCommands.Size = new System.Drawing.Size(149, 21);
            this.cmdCommands.TabIndex = 4;
            this.cmdCommands.SelectedIndexChanged += new System.EventHandler(this.CmdCommandsComboBoxSelectedIndexChanged);
            // 
            // lblNoticeDaliEd2
            // 
            this.lblNoticeDaliEd2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblNoticeDaliEd2.AutoSize = true;
            this.lblNoticeDaliEd2.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblNoticeDaliEd2.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblNoticeDaliEd2.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            this.lblNoticeDaliEd2.Location = new System.Drawing.Point(173, 39);
            this.lblNoticeDaliEd2.Name = "lblNoticeDaliEd2";
            this.lblNoticeDaliEd2.Size = new System.Drawing.Size(133, 13);
            this.lblNoticeDaliEd2.TabIndex = 9;
            this.lblNoticeDaliEd2.Text = "*DALI Ed2 commands";
            this.lblNoticeDaliEd2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnSend
            // 
            this.btnSend.BackColor = System.Drawing.Color.FromArgb(234, 236, 255);
            this.btnSend.BorderColor = System.Drawing.Color.Transparent;
            this.btnSend.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnSend.FocusRectangleEnabled = true;
            this.btnSend.Font = new System.Drawing.Font("Verdana", 8F);
            this.btnSend.ForeColor = System.Drawing.Color.FromArgb(32, 54, 124);
            this.btnSend.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.btnSend.ImageBorderEnabled = true;
            this.btnSend.ImageDropShadow = true;
            this.btnSend.ImageFocused = null;
            this.btnSend.ImageInactive = null;
            this.btnSend.ImageMouseOver = null;
            this.btnSend.ImageNormal = null;
            this.btnSend.ImagePressed = null;
            this.btnSend.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnSend.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnSend.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnSend.Location = new System.Drawing.Point(477, 3);
            this.btnSend.Name = "btnSend";
            this.btnSend.OffsetPressedContent = true;
            this.btnSend.Pressed = false;
            this.btnSend.Size = new System.Drawing.Size(64, 24);
            this.btnSend.StretchImage = false;
            this.btnSend.TabIndex = 8;
            this.btnSend.Text = "Send";
            this.btnSend.TextDropShadow = false;
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(SendButtonClicked);
            // 
            // lblDataText
            // 
            this.lblDataText.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblDataText.AutoSize = true;
            this.lblDataText.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblDataText.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblDataText.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            this.lblDataText.Location = new System.Drawing.Point(328, 8);
            this.lblDataText.Name = "lblDataText";
            this.lblDataText.Size = new System.Drawing.Size(39, 13);
            this.lblDataText.TabIndex = 5;
            this.lblDataText.Text = "Data:";
            this.lblDataText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbData
            // 
            this.tbData.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tbData.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbData.Font = new System.Drawing.Font("Verdana", 8F);
            this.tbData.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            this.tbData.Location = new System.Drawing.Point(392, 3);
            this.tbData.MaxLength = 3;
            this.tbData.Name = "tbData";
            this.tbData.Size = new System.Drawing.Size(79, 18);
            this.tbData.TabIndex = 4;
            this.tbData.Text = "0";
            this.tbData.WidgetStatus = LordeMex.BorderStatus.Normal;
            this.tbData.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPressed);
            this.tbData.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxValidating);
            this.tbData.Validated += new System.EventHandler(this.TextBoxValidated);
            // 
            // lblResultText
            // 
            this.lblResultText.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblResultText.AutoSize = true;
            this.lblResultText.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblResultText.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblResultText.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            this.lblResultText.Location = new System.Drawing.Point(328, 39);
            this.lblResultText.Name = "lblResultText";
            this.lblResultText.Size = new System.Drawing.Size(47, 13);
            this.lblResultText.TabIndex = 0;
            this.lblResultText.Text = "Result:";
            this.lblResultText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblResult
            // 
            this.lblResult.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblResult.AutoSize = true;
            this.lblResult.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblResult.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblResult.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            this.lblResult.Location = new System.Drawing.Point(392, 39);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(49, 13);
            this.lblResult.TabIndex = 1;
            this.lblResult.Text = "[result]";
            this.lblResult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CommandsCommander
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.commanderGroupBox);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CommandsCommander";
            this.Size = new System.Drawing.Size(581, 99);
            this.commanderGroupBox.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private LordeMex.ZentevikGroupBox commanderGroupBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.ComboBox cmdTypes;
        private System.Windows.Forms.ComboBox cmdCommands;
        private LordeMex.ZentevikTextBox tbData;
        private LordeMex.ZentevikLabel lblDataText;
        private LordeMex.ZentevikButton btnSend;
        private LordeMex.ZentevikLabel lblResultText;
        private LordeMex.ZentevikLabel lblResult;
        private LordeMex.ZentevikLabel lblNoticeDaliEd2;
    }
}
