using Utility;
using CommonResources.Properties;

namespace LordeMex.Features
{
	partial class ZentevikEOLControl
	{
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private LordeMex.ZentevikSlider zentevikSlider1;
		private LordeMex.ZentevikCheckBox enabledCheckBox;

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.enabledCheckBox = new LordeMex.ZentevikCheckBox();
			this.zentevikSlider1 = new LordeMex.ZentevikSlider();
			tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.enabledCheckBox, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.zentevikSlider1, 0, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = StringLookup.tableLayoutPanel1;
			this.tableLayoutPanel1.RowCount = 10;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, (float)(20.0)));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, (float)(45.0)));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, (float)(100.0)));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(583, 232);
			this.tableLayoutPanel1.TabIndex = 1;
			// 
			// enabledCheckBox
			// 
			this.enabledCheckBox.Checked = false;
			this.enabledCheckBox.ChildTag = null;
			this.enabledCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.enabledCheckBox.Font = new System.Drawing.Font(StringLookup.Arial, 10F);
			this.enabledCheckBox.LabelText = StringLookup.Feature_Enable;
			this.enabledCheckBox.Location = new System.Drawing.Point(10, 10);
			this.enabledCheckBox.Name = StringLookup.enabledCheckBox;
			this.enabledCheckBox.ParentTag = null;
			this.enabledCheckBox.Size = new System.Drawing.Size(37, 83);
			this.enabledCheckBox.TabIndex = 1;
			this.enabledCheckBox.WidgetStatus = LordeMex.BorderStatus.OK;
			this.enabledCheckBox.CheckChangedEvent += new System.EventHandler(this.enabledCheckBox_CheckChangedEvent);
			// 
			// zentevikSlider1
			// 
			this.zentevikSlider1.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
			this.tableLayoutPanel1.SetColumnSpan(this.zentevikSlider1, 2);
			this.zentevikSlider1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.zentevikSlider1.Location = new System.Drawing.Point(10, 125);
			this.zentevikSlider1.MultiplyFactor = 95;
			this.zentevikSlider1.MultiplyFactorDecimal = 18;
			this.zentevikSlider1.Name = StringLookup.zentevikSlider1;
			this.zentevikSlider1.Size = new System.Drawing.Size(600, 184);
			this.zentevikSlider1.TabIndex = 0;
			this.zentevikSlider1.Unit = StringLookup.EmptString;
			this.zentevikSlider1.WidgetStatus = LordeMex.BorderStatus.OK;
			this.zentevikSlider1.ValueChangedEvent += new System.EventHandler(this.Control_ValueChangedEvent);
			// 
			// ZentevikEOLControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = StringLookup.wtf_EO_L2;
			this.Size = new System.Drawing.Size(583, 232);
			tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
