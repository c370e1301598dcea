namespace LordeMex.Features
{
  public partial class ZentevikCloLiteControl
  {
    private void InitializeComponents()
    {
      tableLayoutPanel1 = new global::System.Windows.Forms.TableLayoutPanel();
      initialPowerLevelSlider = new global::LordeMex.ZentevikSlider();
      initialPowerLevelLabel = new global::LordeMex.ZentevikLabel();
      maximumWorkingHoursLabel = new global::LordeMex.ZentevikLabel();
      enabledCheckBox = new global::LordeMex.ZentevikCheckBox();
      maximumWorkingHoursSlider = new global::LordeMex.ZentevikSlider();
      tableLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // tableLayoutPanel1
      // 
      tableLayoutPanel1.ColumnCount = 3;
      tableLayoutPanel1.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 142F));
      tableLayoutPanel1.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
      tableLayoutPanel1.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 5F));
      tableLayoutPanel1.Controls.Add(initialPowerLevelSlider, 0, 3);
      tableLayoutPanel1.Controls.Add(initialPowerLevelLabel, 2, 3);
      tableLayoutPanel1.Controls.Add(maximumWorkingHoursLabel, 2, 0);
      tableLayoutPanel1.Controls.Add(enabledCheckBox, 2, 2);
      tableLayoutPanel1.Controls.Add(maximumWorkingHoursSlider, 0, 0);
      tableLayoutPanel1.Dock = global::System.Windows.Forms.DockStyle.Fill;
      tableLayoutPanel1.Location = new global::System.Drawing.Point(2, 2);
      tableLayoutPanel1.Margin = new global::System.Windows.Forms.Padding(2);
      tableLayoutPanel1.Name = "tableLayoutPanel1";
      tableLayoutPanel1.RowCount = 11;
      tableLayoutPanel1.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 23F));
      tableLayoutPanel1.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 16F));
      tableLayoutPanel1.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 16F));
      tableLayoutPanel1.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 5F));
      tableLayoutPanel1.Size = new global::System.Drawing.Size(328, 231);
      tableLayoutPanel1.TabIndex = 2;
      // 
      // initialPowerLevelSlider
      // 
      initialPowerLevelSlider.BackColor = global::System.Drawing.Color.FromArgb(33, 33, 33);
      initialPowerLevelSlider.Dock = global::System.Windows.Forms.DockStyle.Fill;
      initialPowerLevelSlider.Location = new global::System.Drawing.Point(145, 249);
      initialPowerLevelSlider.Margin = new global::System.Windows.Forms.Padding(11);
      initialPowerLevelSlider.Name = "initialPowerLevelSlider";
      initialPowerLevelSlider.Size = new global::System.Drawing.Size(531, 4);
      initialPowerLevelSlider.TabIndex = 1;
      initialPowerLevelSlider.Unit = "%";
      initialPowerLevelSlider.WidgetStatus = global::LordeMex.BorderStatus.None;
      initialPowerLevelSlider.ValueChangedEvent += new global::System.EventHandler(HandleStartPowerLabelChangedEvent);
      // 
      // initialPowerLevelLabel
      // 
      initialPowerLevelLabel.AutoSize = false;
      initialPowerLevelLabel.BackColor = global::System.Drawing.Color.FromArgb(33, 33, 33);
      initialPowerLevelLabel.Dock = global::System.Windows.Forms.DockStyle.Top;
      initialPowerLevelLabel.Font = new global::System.Drawing.Font("Verdana", 8.25F);
      initialPowerLevelLabel.ForeColor = global::System.Drawing.Color.FromArgb(28, 28, 28);
      initialPowerLevelLabel.Location = new global::System.Drawing.Point(10, 28);
      initialPowerLevelLabel.Name = "initialPowerLevelLabel";
      initialPowerLevelLabel.Size = new global::System.Drawing.Size(282, 23);
      initialPowerLevelLabel.TabIndex = 11;
      initialPowerLevelLabel.Text = "N/A";
      initialPowerLevelLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // maximumWorkingHoursLabel
      // 
      maximumWorkingHoursLabel.AutoSize = false;
      maximumWorkingHoursLabel.BackColor = global::System.Drawing.Color.FromArgb(33, 33, 33);
      maximumWorkingHoursLabel.Dock = global::System.Windows.Forms.DockStyle.Top;
      maximumWorkingHoursLabel.Font = new global::System.Drawing.Font("Verdana", 8.25F);
      maximumWorkingHoursLabel.ForeColor = global::System.Drawing.Color.FromArgb(28, 28, 28);
      maximumWorkingHoursLabel.Location = new global::System.Drawing.Point(10, 119);
      maximumWorkingHoursLabel.Name = "maximumWorkingHoursLabel";
      maximumWorkingHoursLabel.Size = new global::System.Drawing.Size(282, 23);
      maximumWorkingHoursLabel.TabIndex = 3;
      maximumWorkingHoursLabel.Text = "N/A";
      maximumWorkingHoursLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // enabledCheckBox
      // 
      enabledCheckBox.Checked = false;
      enabledCheckBox.Dock = global::System.Windows.Forms.DockStyle.Fill;
      enabledCheckBox.Font = new global::System.Drawing.Font("Verdana", 8.25F);
      enabledCheckBox.LabelText = "N/A";
      enabledCheckBox.Location = new global::System.Drawing.Point(10, 10);
      enabledCheckBox.Margin = new global::System.Windows.Forms.Padding(2);
      enabledCheckBox.Name = "enabledCheckBox";
      enabledCheckBox.Size = new global::System.Drawing.Size(282, 83);
      enabledCheckBox.TabIndex = 0;
      enabledCheckBox.WidgetStatus = global::LordeMex.BorderStatus.None;
      enabledCheckBox.CheckChangedEvent += new global::System.EventHandler(HandleEnabledCheckboxCheckChangedEvent);
      // 
      // maximumWorkingHoursSlider
      // 
      maximumWorkingHoursSlider.BackColor = global::System.Drawing.Color.FromArgb(33, 33, 33);
      maximumWorkingHoursSlider.Dock = global::System.Windows.Forms.DockStyle.Fill;
      maximumWorkingHoursSlider.Location = new global::System.Drawing.Point(145, 126);
      maximumWorkingHoursSlider.Margin = new global::System.Windows.Forms.Padding(11);
      maximumWorkingHoursSlider.Name = "maximumWorkingHoursSlider";
      maximumWorkingHoursSlider.Size = new global::System.Drawing.Size(531, 4);
      maximumWorkingHoursSlider.TabIndex = 10;
      maximumWorkingHoursSlider.Unit = "h";
      maximumWorkingHoursSlider.WidgetStatus = global::LordeMex.BorderStatus.None;
      maximumWorkingHoursSlider.ValueChangedEvent += new global::System.EventHandler(HandleEndLabelChangedEvent);
      // 
      // ZentevikCloLiteControl
      // 
      this.AutoScaleDimensions = new global::System.Drawing.SizeF(8F, 9F);
      this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = global::System.Drawing.Color.White;
      this.Controls.Add(tableLayoutPanel1);
      this.Name = "ZentevikCloLiteControl";
      this.Size = new global::System.Drawing.Size(328, 231);
      tableLayoutPanel1.ResumeLayout(false);
      tableLayoutPanel1.PerformLayout();
      this.ResumeLayout(false);
    }

    private global::System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

    private global::LordeMex.ZentevikSlider initialPowerLevelSlider;

    private global::LordeMex.ZentevikLabel initialPowerLevelLabel;

    private global::LordeMex.ZentevikLabel maximumWorkingHoursLabel;

    private global::LordeMex.ZentevikCheckBox enabledCheckBox;

    private global::LordeMex.ZentevikSlider maximumWorkingHoursSlider;
  }
}
