namespace LordeMex.Features
{
	partial class ZentevikControlsInterfaceSelectionControl
	{
		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZentevikControlsInterfaceSelectionControl));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.interfacesComboBoxSelection = new ZentevikComboBoxSelection();
			this.grpInterfacesOverride = new ZentevikGroupBox();
			this.tlpOverrideOptions = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel1.SuspendLayout();
			this.grpInterfacesOverride.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 172F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.interfacesComboBoxSelection, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.grpInterfacesOverride, 1, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(221, 31);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// interfacesComboBoxSelection
			// 
			this.interfacesComboBoxSelection.BackColor = System.Drawing.Color.Transparent;
			this.tableLayoutPanel1.SetColumnSpan(this.interfacesComboBoxSelection, 2);
			this.interfacesComboBoxSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.interfacesComboBoxSelection.Location = new System.Drawing.Point(10, 10);
			this.interfacesComboBoxSelection.Name = "interfacesComboBoxSelection";
			this.interfacesComboBoxSelection.SelectedIndex = -1;
			this.interfacesComboBoxSelection.SelectedItem = "";
			this.interfacesComboBoxSelection.Size = new System.Drawing.Size(589, 83);
			this.interfacesComboBoxSelection.TabIndex = 0;
			this.interfacesComboBoxSelection.Values = ((System.Collections.Generic.List<string>)(resources.GetObject("interfacesComboBoxSelection.Values")));
			this.interfacesComboBoxSelection.WidgetStatus = BorderStatus.None;
			this.interfacesComboBoxSelection.SelectionChanged += new System.EventHandler(this.OnSelectionChanged);
			// 
			// grpInterfacesOverride
			// 
			this.grpInterfacesOverride.Controls.Add(this.tlpOverrideOptions);
			this.grpInterfacesOverride.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpInterfacesOverride.Location = new System.Drawing.Point(29, 197);
			this.grpInterfacesOverride.Name = "grpInterfacesOverride";
			this.grpInterfacesOverride.Size = new System.Drawing.Size(315, 299);
			this.grpInterfacesOverride.TabIndex = 1;
			this.grpInterfacesOverride.TabStop = false;
			this.grpInterfacesOverride.Visible = false;
			this.grpInterfacesOverride.WidgetStatus = BorderStatus.None;
			// 
			// tlpOverrideOptions
			// 
			this.tlpOverrideOptions.ColumnCount = 1;
			this.tlpOverrideOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpOverrideOptions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpOverrideOptions.Location = new System.Drawing.Point(10, 5);
			this.tlpOverrideOptions.Name = "tlpOverrideOptions";
			this.tlpOverrideOptions.RowCount = 1;
			this.tlpOverrideOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpOverrideOptions.Size = new System.Drawing.Size(487, 166);
			this.tlpOverrideOptions.TabIndex = 0;
			// 
			// ZentevikControlsInterfaceSelectionControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "ZentevikControlsInterfaceSelectionControl";
			this.Size = new System.Drawing.Size(221, 31);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.grpInterfacesOverride.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private ZentevikComboBoxSelection interfacesComboBoxSelection;
		private ZentevikGroupBox grpInterfacesOverride;
		private System.Windows.Forms.TableLayoutPanel tlpOverrideOptions;
	}
}
