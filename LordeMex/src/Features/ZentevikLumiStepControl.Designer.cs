namespace LordeMex.Features
{
   partial class ZentevikLumiStepControl
   {
      #region Component Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.tlpLumiStep = new System.Windows.Forms.TableLayoutPanel();
         this.chkEnabled = new LordeMex.ZentevikCheckBox();
         this.cboLumiStepChoices = new LordeMex.ZentevikComboBox();
         this.lblLumiStepDescription = new LordeMex.ZentevikLabel();
         this.lblDimLevel = new LordeMex.ZentevikLabel();
         this.sliderDimLevel = new LordeMex.ZentevikSlider();
         this.lblUnit = new LordeMex.ZentevikLabel();
         this.tlpLumiStep.SuspendLayout();
         this.SuspendLayout();
         // 
         // tlpLumiStep
         // 
         this.tlpLumiStep.BackColor = System.Drawing.Color.White;
         this.tlpLumiStep.ColumnCount = 11;
         this.tlpLumiStep.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 43F));
         this.tlpLumiStep.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
         this.tlpLumiStep.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
         this.tlpLumiStep.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
         this.tlpLumiStep.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
         this.tlpLumiStep.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
         this.tlpLumiStep.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
         this.tlpLumiStep.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
         this.tlpLumiStep.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
         this.tlpLumiStep.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
         this.tlpLumiStep.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
         this.tlpLumiStep.Controls.Add(this.chkEnabled, 0, 2);
         this.tlpLumiStep.Controls.Add(this.cboLumiStepChoices, 0, 0);
         this.tlpLumiStep.Controls.Add(this.lblLumiStepDescription, 2, 0);
         this.tlpLumiStep.Controls.Add(this.lblDimLevel, 0, 3);
         this.tlpLumiStep.Controls.Add(this.lblUnit, 3, 0);
         this.tlpLumiStep.Controls.Add(this.sliderDimLevel, 1, 3);
         this.tlpLumiStep.Dock = System.Windows.Forms.DockStyle.Fill;
         this.tlpLumiStep.Location = new System.Drawing.Point(2, 2);
         this.tlpLumiStep.Name = "tlpLumiStep";
         this.tlpLumiStep.RowCount = 11;
         this.tlpLumiStep.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
         this.tlpLumiStep.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
         this.tlpLumiStep.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
         this.tlpLumiStep.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
         this.tlpLumiStep.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
         this.tlpLumiStep.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
         this.tlpLumiStep.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
         this.tlpLumiStep.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
         this.tlpLumiStep.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
         this.tlpLumiStep.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
         this.tlpLumiStep.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
         this.tlpLumiStep.Size = new System.Drawing.Size(583, 291);
         this.tlpLumiStep.TabIndex = 2;
         // 
         // chkEnabled
         // 
         this.chkEnabled.Checked = true;
         this.chkEnabled.ChildTag = null;
         this.chkEnabled.Dock = System.Windows.Forms.DockStyle.Fill;
         this.chkEnabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.chkEnabled.LabelText = "Step Size";
         this.chkEnabled.Location = new System.Drawing.Point(10, 10);
         this.chkEnabled.Name = "chkEnabled";
         this.chkEnabled.ParentTag = null;
         this.chkEnabled.Size = new System.Drawing.Size(37, 83);
         this.chkEnabled.TabIndex = 2;
         this.chkEnabled.WidgetStatus = LordeMex.BorderStatus.None;
         this.chkEnabled.CheckChangedEvent += new System.EventHandler(this.OnFunctionSwitchStateChanged);
         // 
         // cboLumiStepChoices
         // 
         this.cboLumiStepChoices.BackColor = System.Drawing.Color.White;
         this.cboLumiStepChoices.Dock = System.Windows.Forms.DockStyle.Fill;
         this.cboLumiStepChoices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.cboLumiStepChoices.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.cboLumiStepChoices.FormattingEnabled = true;
         this.cboLumiStepChoices.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
         this.cboLumiStepChoices.Location = new System.Drawing.Point(238, 125);
         this.cboLumiStepChoices.Margin = new System.Windows.Forms.Padding(17, 10, 10, 10);
         this.cboLumiStepChoices.Name = "cboLumiStepChoices";
         this.cboLumiStepChoices.Size = new System.Drawing.Size(143, 76);
         this.cboLumiStepChoices.TabIndex = 0;
         this.cboLumiStepChoices.WidgetStatus = LordeMex.BorderStatus.None;
         this.cboLumiStepChoices.SelectedIndexChanged += new System.EventHandler(this.OnDimPeriodChanged);
         // 
         // lblLumiStepDescription
         // 
         this.lblLumiStepDescription.AutoSize = true;
         this.lblLumiStepDescription.Location = new System.Drawing.Point(10, 119);
         this.lblLumiStepDescription.Name = "lblLumiStepDescription";
         this.lblLumiStepDescription.Size = new System.Drawing.Size(37, 186);
         this.lblLumiStepDescription.TabIndex = 3;
         this.lblLumiStepDescription.Text = "LumiStep";
         this.lblLumiStepDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         this.lblLumiStepDescription.Dock = System.Windows.Forms.DockStyle.Fill;
         this.lblLumiStepDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.lblLumiStepDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
         this.lblLumiStepDescription.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
         // 
         // lblDimLevel
         // 
         this.lblDimLevel.AutoSize = true;
         this.lblDimLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
         this.lblDimLevel.Dock = System.Windows.Forms.DockStyle.Fill;
         this.lblDimLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.lblDimLevel.Location = new System.Drawing.Point(10, 51);
         this.lblDimLevel.Name = "lblDimLevel";
         this.lblDimLevel.Size = new System.Drawing.Size(37, 23);
         this.lblDimLevel.TabIndex = 10;
         this.lblDimLevel.Text = "Dim";
         this.lblDimLevel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         this.lblDimLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
         // 
         // lblUnit
         // 
         this.lblUnit.AutoSize = true;
         this.lblUnit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
         this.lblUnit.Dock = System.Windows.Forms.DockStyle.Fill;
         this.lblUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.lblUnit.Location = new System.Drawing.Point(416, 119);
         this.lblUnit.Name = "lblUnit";
         this.lblUnit.Size = new System.Drawing.Size(62, 186);
         this.lblUnit.TabIndex = 12;
         this.lblUnit.Text = "Sec";
         this.lblUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this.lblUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
         // 
         // sliderDimLevel
         // 
         this.sliderDimLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
         this.tlpLumiStep.SetColumnSpan(this.sliderDimLevel, 10);
         this.sliderDimLevel.Dock = System.Windows.Forms.DockStyle.Fill;
         this.sliderDimLevel.Location = new System.Drawing.Point(325, 7);
         this.sliderDimLevel.Name = "sliderDimLevel";
         this.sliderDimLevel.Size = new System.Drawing.Size(584, 184);
         this.sliderDimLevel.TabIndex = 1;
         this.sliderDimLevel.Unit = "Level";
         this.sliderDimLevel.WidgetStatus = LordeMex.BorderStatus.None;
         this.sliderDimLevel.ValueChangedEvent += new System.EventHandler(this.OnDimLevelChanged);
         // 
         // ZentevikLumiStepControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.tlpLumiStep);
         this.Name = "ZentevikLumiStepControl";
         this.Size = new System.Drawing.Size(583, 291);
         this.tlpLumiStep.ResumeLayout(false);
         this.tlpLumiStep.PerformLayout();
         this.ResumeLayout(false);
      }

      #endregion

      private System.Windows.Forms.TableLayoutPanel tlpLumiStep;
      private LordeMex.ZentevikCheckBox chkEnabled;
      private LordeMex.ZentevikComboBox cboLumiStepChoices;
      private ZentevikLabel lblLumiStepDescription;
      private ZentevikLabel lblDimLevel;
      private ZentevikSlider sliderDimLevel;
      private ZentevikLabel lblUnit;
   }
}
