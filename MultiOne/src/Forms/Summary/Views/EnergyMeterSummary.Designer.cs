using System.Drawing;
using System.Windows.Forms;
using LordeMex;

namespace MultiOne.Forms.Summary.Views
{
   partial class EnergyMeterSummary
   {
      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.energyMeterGroupBox = new ZentevikGroupBox();
         this.tableLayoutPanel1 = new TableLayoutPanel();
         this.consumedLabel = new ZentevikLabel();
         this.totalConsumedLabel = new ZentevikLabel();
         this.actualLabel = new ZentevikLabel();
         this.consumedValueLabel = new ZentevikLabel();
         this.totalConsumedValueLabel = new ZentevikLabel();
         this.actualValueLabel = new ZentevikLabel();
         this.energyMeterGroupBox.SuspendLayout();
         this.tableLayoutPanel1.SuspendLayout();
         this.SuspendLayout();
         // 
         // energyMeterGroupBox
         // 
         this.energyMeterGroupBox.Controls.Add(this.tableLayoutPanel1);
         this.energyMeterGroupBox.Dock = DockStyle.Fill;
         this.energyMeterGroupBox.Font = new Font("Verdana", 8F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         this.energyMeterGroupBox.Location = new Point(0, 0);
         this.energyMeterGroupBox.Name = "energyMeterGroupBox";
         this.energyMeterGroupBox.Size = new Size(175, 150);
         this.energyMeterGroupBox.TabIndex = 0;
         this.energyMeterGroupBox.TabStop = false;
         this.energyMeterGroupBox.Text = "Energy Meter";
         this.energyMeterGroupBox.WidgetStatus = BorderStatus.Static;
         // 
         // tableLayoutPanel1
         // 
         this.tableLayoutPanel1.ColumnCount = 2;
         this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
         this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
         this.tableLayoutPanel1.Controls.Add(this.consumedLabel, 0, 1);
         this.tableLayoutPanel1.Controls.Add(this.totalConsumedLabel, 0, 2);
         this.tableLayoutPanel1.Controls.Add(this.actualLabel, 0, 3);
         this.tableLayoutPanel1.Controls.Add(this.consumedValueLabel, 1, 1);
         this.tableLayoutPanel1.Controls.Add(this.totalConsumedValueLabel, 1, 2);
         this.tableLayoutPanel1.Controls.Add(this.actualValueLabel, 1, 3);
         this.tableLayoutPanel1.Dock = DockStyle.Fill;
         this.tableLayoutPanel1.Location = new Point(3, 16);
         this.tableLayoutPanel1.Name = "tableLayoutPanel1";
         this.tableLayoutPanel1.RowCount = 5;
         this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
         this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
         this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
         this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
         this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
         this.tableLayoutPanel1.Size = new Size(169, 131);
         this.tableLayoutPanel1.TabIndex = 0;
         // 
         // consumedLabel
         // 
         this.consumedLabel.AutoSize = true;
         this.consumedLabel.BackColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
         this.consumedLabel.Font = new Font("Verdana", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         this.consumedLabel.ForeColor = Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
         this.consumedLabel.Location = new Point(3, 8);
         this.consumedLabel.Name = "consumedLabel";
         this.consumedLabel.Size = new Size(80, 20);
         this.consumedLabel.TabIndex = 0;
         this.consumedLabel.Text = "Energy consumed:";
         this.consumedLabel.TextAlign = ContentAlignment.MiddleLeft;
         // 
         // totalConsumedLabel
         // 
         this.totalConsumedLabel.AutoSize = true;
         this.totalConsumedLabel.BackColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
         this.totalConsumedLabel.Font = new Font("Verdana", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         this.totalConsumedLabel.ForeColor = Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
         this.totalConsumedLabel.Location = new Point(3, 28);
         this.totalConsumedLabel.Name = "totalConsumedLabel";
         this.totalConsumedLabel.Size = new Size(83, 26);
         this.totalConsumedLabel.TabIndex = 1;
         this.totalConsumedLabel.Text = "Total energy consumed:";
         this.totalConsumedLabel.TextAlign = ContentAlignment.MiddleLeft;
         // 
         // actualLabel
         // 
         this.actualLabel.AutoSize = true;
         this.actualLabel.BackColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
         this.actualLabel.Font = new Font("Verdana", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         this.actualLabel.ForeColor = Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
         this.actualLabel.Location = new Point(3, 58);
         this.actualLabel.Name = "actualLabel";
         this.actualLabel.Size = new Size(85, 26);
         this.actualLabel.TabIndex = 2;
         this.actualLabel.Text = "Actual power consumption:";
         this.actualLabel.TextAlign = ContentAlignment.MiddleLeft;
         // 
         // consumedValueLabel
         // 
         this.consumedValueLabel.AutoSize = true;
         this.consumedValueLabel.BackColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
         this.consumedValueLabel.Font = new Font("Verdana", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         this.consumedValueLabel.ForeColor = Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
         this.consumedValueLabel.Location = new Point(118, 8);
         this.consumedValueLabel.Name = "consumedValueLabel";
         this.consumedValueLabel.Size = new Size(36, 13);
         this.consumedValueLabel.TabIndex = 3;
         this.consumedValueLabel.Text = "0 Wh";
         this.consumedValueLabel.TextAlign = ContentAlignment.MiddleLeft;
         // 
         // totalConsumedValueLabel
         // 
         this.totalConsumedValueLabel.AutoSize = true;
         this.totalConsumedValueLabel.BackColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
         this.totalConsumedValueLabel.Font = new Font("Verdana", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         this.totalConsumedValueLabel.ForeColor = Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
         this.totalConsumedValueLabel.Location = new Point(118, 28);
         this.totalConsumedValueLabel.Name = "totalConsumedValueLabel";
         this.totalConsumedValueLabel.Size = new Size(36, 13);
         this.totalConsumedValueLabel.TabIndex = 4;
         this.totalConsumedValueLabel.Text = "0 Wh";
         this.totalConsumedValueLabel.TextAlign = ContentAlignment.MiddleLeft;
         // 
         // actualValueLabel
         // 
         this.actualValueLabel.AutoSize = true;
         this.actualValueLabel.BackColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
         this.actualValueLabel.Font = new Font("Verdana", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         this.actualValueLabel.ForeColor = Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
         this.actualValueLabel.Location = new Point(118, 58);
         this.actualValueLabel.Name = "actualValueLabel";
         this.actualValueLabel.Size = new Size(29, 13);
         this.actualValueLabel.TabIndex = 5;
         this.actualValueLabel.Text = "0 W";
         this.actualValueLabel.TextAlign = ContentAlignment.MiddleLeft;
         // 
         // EnergyMeterSummary
         // 
         this.AutoScaleDimensions = new SizeF(6F, 13F);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.Controls.Add(this.energyMeterGroupBox);
         this.Name = "EnergyMeterSummary";
         this.Size = new Size(175, 150);
         this.energyMeterGroupBox.ResumeLayout(false);
         this.tableLayoutPanel1.ResumeLayout(false);
         this.tableLayoutPanel1.PerformLayout();
         this.ResumeLayout(false);
      }

      private ZentevikGroupBox energyMeterGroupBox;
      private TableLayoutPanel tableLayoutPanel1;
      private ZentevikLabel consumedLabel;
      private ZentevikLabel totalConsumedLabel;
      private ZentevikLabel actualLabel;
      private ZentevikLabel consumedValueLabel;
      private ZentevikLabel totalConsumedValueLabel;
      private ZentevikLabel actualValueLabel;
   }
}
