#region

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LordeMex.Perspectives;
using Utility;
using Utility.Properties;

#endregion

namespace LordeMex.Features
{
	[ComVisible(false)]
	public partial class ZentevikCodedLightInjectorControl : UserControl
	{
		private bool _enablingAllowed;
		private bool _configuringAllowed;

		public ZentevikCodedLightInjectorControl()
		{
			_enablingAllowed = Settings.Default.IsSnakeCoil;
			_configuringAllowed = Settings.Default.IsSnakeCoil;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// initialize components for status decoration
			_useRandomDataDecorator = new ZentevikStatusDecorator(chkUseRData);
			_useCrcDecorator = new ZentevikStatusDecorator(chkUseCrc);
			_absRelDecorator = new ZentevikStatusDecorator(tlpAbsRel);
			_crcPreloadDecorator = new ZentevikStatusDecorator(tbCrcPreloadValue);
			_dataLengthDecorator = new ZentevikStatusDecorator(cbDataLength);
			_codedLightDataDecorator = new ZentevikStatusDecorator(tlpCodedLightData);
			_imiSliderDecorator = new ZentevikStatusDecorator(imiSlider);
			_ipiSliderDecorator = new ZentevikStatusDecorator(ipiSlider);
			_symbolRateDecorator = new ZentevikStatusDecorator(symbolRateSlider);
			_modDepthDecorator = new ZentevikStatusDecorator(modDepthSlider);
			ClearAllStatusBoxes();
		}

		#region Events / Properties / Chart Style Definition

		public event EventHandler FeatureEnabledChanged;
		public event EventHandler UseCrcChanged;
		public event EventHandler UseRandomDataChanged;
		public event EventHandler CrcPreloadValueChanged;

		#endregion

		#region Component Designer generated code

		/// <summary>
		///     Required method for Designer support - do not modify
		///     the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.imiSlider = new LordeMex.Features.ZentevikSlider();
			this.tlpAbsRel = new System.Windows.Forms.TableLayoutPanel();
			this.rbRelative = new LordeMex.Features.ZentevikRadioButton();
			this.rbAbsolute = new LordeMex.Features.ZentevikRadioButton();
			this.lblAbsRel = new LordeMex.Features.ZentevikLabel();
			this.chkUseCrc = new LordeMex.Features.ZentevikCheckBox();
			this.symbolRateSlider = new LordeMex.Features.ZentevikSlider();
			this.chkUseRData = new LordeMex.Features.ZentevikCheckBox();
			this.cbDataLength = new LordeMex.Features.ZentevikComboBox();
			this.chkEnable = new LordeMex.Features.ZentevikCheckBox();
			this.zentevikLabel1 = new LordeMex.Features.ZentevikLabel();
			this.zentevikLabel3 = new LordeMex.Features.ZentevikLabel();
			this.zentevikLabel4 = new LordeMex.Features.ZentevikLabel();
			this.zentevikLabel5 = new LordeMex.Features.ZentevikLabel();
			this.zentevikLabel6 = new LordeMex.Features.ZentevikLabel();
			this.zentevikLabel7 = new LordeMex.Features.ZentevikLabel();
			this.zentevikLabel8 = new LordeMex.Features.ZentevikLabel();
			this.tbCrcPreloadValue = new LordeMex.Features.ZentevikTextBox();
			this.ipiSlider = new LordeMex.Features.ZentevikSlider();
			this.tlpCodedLightData = new System.Windows.Forms.TableLayoutPanel();
			this.lblCodedLightDataByte2 = new LordeMex.Features.ZentevikLabel();
			this.lblCodedLightDataByte1 = new LordeMex.Features.ZentevikLabel();
			this.lblCodedLightDataByte0 = new LordeMex.Features.ZentevikLabel();
			this.lblCodedLightDataByte3 = new LordeMex.Features.ZentevikLabel();
			this.lblCodedLightDataByte4 = new LordeMex.Features.ZentevikLabel();
			this.tbCodedLightDataByte0 = new LordeMex.Features.ZentevikTextBox();
			this.tbCodedLightDataByte4 = new LordeMex.Features.ZentevikTextBox();
			this.tbCodedLightDataByte3 = new LordeMex.Features.ZentevikTextBox();
			this.tbCodedLightDataByte2 = new LordeMex.Features.ZentevikTextBox();
			this.tbCodedLightDataByte1 = new LordeMex.Features.ZentevikTextBox();
			this.modDepthSlider = new LordeMex.Features.ZentevikSlider();
			this.tableLayoutPanel1.SuspendLayout();
			this.tlpAbsRel.SuspendLayout();
			this.tlpCodedLightData.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 6;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 21F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 6F));
			this.tableLayoutPanel1.Controls.Add(this.imiSlider, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.tlpAbsRel, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.chkUseCrc, 0, 7);
			this.tableLayoutPanel1.Controls.Add(this.symbolRateSlider, 0, 9);
			this.tableLayoutPanel1.Controls.Add(this.chkUseRData, 0, 8);
			this.tableLayoutPanel1.Controls.Add(this.cbDataLength, 0, 10);
			this.tableLayoutPanel1.Controls.Add(this.chkEnable, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.zentevikLabel1, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.zentevikLabel3, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.zentevikLabel4, 0, 6);
			this.tableLayoutPanel1.Controls.Add(this.zentevikLabel5, 0, 11);
			this.tableLayoutPanel1.Controls.Add(this.zentevikLabel6, 0, 12);
			this.tableLayoutPanel1.Controls.Add(this.zentevikLabel7, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.zentevikLabel8, 0, 15);
			this.tableLayoutPanel1.Controls.Add(this.tbCrcPreloadValue, 0, 16);
			this.tableLayoutPanel1.Controls.Add(this.ipiSlider, 0, 14);
			this.tableLayoutPanel1.Controls.Add(this.tlpCodedLightData, 0, 13);
			this.tableLayoutPanel1.Controls.Add(this.modDepthSlider, 1, 9);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 17;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(515, 585);
			this.tableLayoutPanel1.TabIndex = 10;
			// 
			// imiSlider
			// 
			this.imiSlider.AutoValueColor = true;
			this.imiSlider.AutoValueText = true;
			this.imiSlider.BackColor = System.Drawing.Color.Transparent;
			this.tableLayoutPanel1.SetColumnSpan(this.imiSlider, 6);
			this.imiSlider.Dock = System.Windows.Forms.DockStyle.Top;
			this.imiSlider.LabelColor = System.Drawing.Color.Black;
			this.imiSlider.LabelText = "Inter Message Interval (IMI) [1/2 s]";
			this.imiSlider.LeadingBorderGap = 0.52F;
			this.imiSlider.Location = new System.Drawing.Point(0, 170);
			this.imiSlider.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.imiSlider.MaximumSize = new System.Drawing.Size(0, 30);
			this.imiSlider.MinimumSize = new System.Drawing.Size(120, 30);
			this.imiSlider.Name = "imiSlider";
			this.imiSlider.OverrideNameCaption = null;
			this.imiSlider.Size = new System.Drawing.Size(515, 30);
			this.imiSlider.SliderOffset = 6;
			this.imiSlider.TabIndex = 16;
			this.imiSlider.TrailingBorderGap = 0.08F;
			this.imiSlider.ValueText = "50";
			this.imiSlider.ValueTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			this.imiSlider.ValueTextColor = System.Drawing.Color.DimGray;
			this.imiSlider.ValueUnit = "1/2 s";
			this.imiSlider.ValueUnitColor = System.Drawing.Color.DimGray;
			this.imiSlider.ValueUnitFont = null;
			this.imiSlider.ValueUnitRelativeSize = 1F;
			// 
			// tlpAbsRel
			// 
			this.tlpAbsRel.ColumnCount = 2;
			this.tableLayoutPanel1.SetColumnSpan(this.tlpAbsRel, 6);
			this.tlpAbsRel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
			this.tlpAbsRel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
			this.tlpAbsRel.Controls.Add(this.rbRelative, 0, 1);
			this.tlpAbsRel.Controls.Add(this.rbAbsolute, 0, 1);
			this.tlpAbsRel.Controls.Add(this.lblAbsRel, 0, 0);
			this.tlpAbsRel.Dock = System.Windows.Forms.DockStyle.Top;
			this.tlpAbsRel.Location = new System.Drawing.Point(3, 95);
			this.tlpAbsRel.Name = "tlpAbsRel";
			this.tlpAbsRel.RowCount = 2;
			this.tlpAbsRel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tlpAbsRel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tlpAbsRel.Size = new System.Drawing.Size(509, 44);
			this.tlpAbsRel.TabIndex = 19;
			// 
			// rbRelative
			// 
			this.rbRelative.AutoSize = true;
			this.rbRelative.BackColor = System.Drawing.Color.Transparent;
			this.rbRelative.Checked = true;
			this.rbRelative.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rbRelative.Location = new System.Drawing.Point(3, 25);
			this.rbRelative.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.rbRelative.Name = "rbRelative";
			this.rbRelative.Size = new System.Drawing.Size(198, 18);
			this.rbRelative.TabIndex = 11;
			this.rbRelative.TabStop = true;
			this.rbRelative.Text = "relative";
			this.rbRelative.UseVisualStyleBackColor = false;
			// 
			// rbAbsolute
			// 
			this.rbAbsolute.AutoSize = true;
			this.rbAbsolute.BackColor = System.Drawing.Color.Transparent;
			this.rbAbsolute.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rbAbsolute.Location = new System.Drawing.Point(3, 3);
			this.rbAbsolute.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.rbAbsolute.Name = "rbAbsolute";
			this.rbAbsolute.Size = new System.Drawing.Size(198, 18);
			this.rbAbsolute.TabIndex = 10;
			this.rbAbsolute.TabStop = true;
			this.rbAbsolute.Text = "absolute";
			this.rbAbsolute.UseVisualStyleBackColor = false;
			// 
			// lblAbsRel
			// 
			this.lblAbsRel.AutoSize = true;
			this.tlpAbsRel.SetColumnSpan(this.lblAbsRel, 2);
			this.lblAbsRel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblAbsRel.Location = new System.Drawing.Point(3, 8);
			this.lblAbsRel.Margin = new System.Windows.Forms.Padding(3, 8, 3, 0);
			this.lblAbsRel.Name = "lblAbsRel";
			this.lblAbsRel.Size = new System.Drawing.Size(503, 20);
			this.lblAbsRel.TabIndex = 20;
			this.lblAbsRel.Text = "Coil Current:";
			this.lblAbsRel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkUseCrc
			// 
			this.chkUseCrc.AutoSize = true;
			this.chkUseCrc.BackColor = System.Drawing.Color.Transparent;
			this.chkUseCrc.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::LordeMex.ResetableData.SpoItem_Feature.ResetableDataInstance, "UseCrcForCodedLight", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.chkUseCrc.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", global::LordeMex.ResetableData.SpoItem_Feature.ResetableDataInstance, "EnableEditCodedLightParameters", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.chkUseCrc.Dock = System.Windows.Forms.DockStyle.Top;
			this.chkUseCrc.Location = new System.Drawing.Point(0, 232);
			this.chkUseCrc.Margin = new System.Windows.Forms.Padding(0);
			this.chkUseCrc.Name = "chkUseCrc";
			this.tableLayoutPanel1.SetRowSpan(this.chkUseCrc, 2);
			this.chkUseCrc.Size = new System.Drawing.Size(515, 56);
			this.chkUseCrc.TabIndex = 17;
			this.chkUseCrc.Text = "Use CRC for Coded Light Data";
			this.chkUseCrc.UseVisualStyleBackColor = false;
			// 
			// symbolRateSlider
			// 
			this.symbolRateSlider.AutoValueColor = true;
			this.symbolRateSlider.AutoValueText = true;
			this.symbolRateSlider.BackColor = System.Drawing.Color.Transparent;
			this.symbolRateSlider.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", global::LordeMex.ResetableData.SpoItem_Feature.ResetableDataInstance, "EnableEditCodedLightParameters", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.tableLayoutPanel1.SetColumnSpan(this.symbolRateSlider, 3);
			this.symbolRateSlider.Dock = System.Windows.Forms.DockStyle.Top;
			this.symbolRateSlider.LabelColor = System.Drawing.Color.Black;
			this.symbolRateSlider.LabelText = "Symbol Rate";
			this.symbolRateSlider.LeadingBorderGap = 0.32F;
			this.symbolRateSlider.Location = new System.Drawing.Point(0, 292);
			this.symbolRateSlider.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.symbolRateSlider.MaximumSize = new System.Drawing.Size(0, 30);
			this.symbolRateSlider.MinimumSize = new System.Drawing.Size(120, 30);
			this.symbolRateSlider.Name = "symbolRateSlider";
			this.symbolRateSlider.OverrideNameCaption = null;
			this.symbolRateSlider.Size = new System.Drawing.Size(293, 30);
			this.symbolRateSlider.SliderOffset = 6;
			this.symbolRateSlider.TabIndex = 16;
			this.symbolRateSlider.TrailingBorderGap = 0.18F;
			this.symbolRateSlider.ValueText = "120";
			this.symbolRateSlider.ValueTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			this.symbolRateSlider.ValueTextColor = System.Drawing.Color.DimGray;
			this.symbolRateSlider.ValueUnit = " bps";
			this.symbolRateSlider.ValueUnitColor = System.Drawing.Color.DimGray;
			this.symbolRateSlider.ValueUnitFont = null;
			this.symbolRateSlider.ValueUnitRelativeSize = 1F;
			// 
			// chkUseRData
			// 
			this.chkUseRData.AutoSize = true;
			this.chkUseRData.BackColor = System.Drawing.Color.Transparent;
			this.chkUseRData.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::LordeMex.ResetableData.SpoItem_Feature.ResetableDataInstance, "UseRandomDataForCodedLight", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.chkUseRData.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", global::LordeMex.ResetableData.SpoItem_Feature.ResetableDataInstance, "EnableEditCodedLightParameters", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.chkUseRData.Dock = System.Windows.Forms.DockStyle.Top;
			this.chkUseRData.Location = new System.Drawing.Point(0, 258);
			this.chkUseRData.Margin = new System.Windows.Forms.Padding(0);
			this.chkUseRData.Name = "chkUseRData";
			this.tableLayoutPanel1.SetRowSpan(this.chkUseRData, 2);
			this.chkUseRData.Size = new System.Drawing.Size(515, 56);
			this.chkUseRData.TabIndex = 13;
			this.chkUseRData.Text = "Use Random Data for Coded Light Data";
			this.chkUseRData.UseVisualStyleBackColor = false;
			// 
			// cbDataLength
			// 
			this.cbDataLength.BackColor = System.Drawing.Color.Transparent;
			this.cbDataLength.DataBindings.Add(new System.Windows.Forms.Binding("SelectedIndex", global::LordeMex.ResetableData.SpoItem_Feature.ResetableDataInstance, "DataLengthForCodedLight", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.cbDataLength.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", global::LordeMex.ResetableData.SpoItem_Feature.ResetableDataInstance, "EnableEditCodedLightParameters", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.cbDataLength.Dock = System.Windows.Forms.DockStyle.Top;
			this.cbDataLength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDataLength.Location = new System.Drawing.Point(0, 378);
			this.cbDataLength.Margin = new System.Windows.Forms.Padding(0);
			this.cbDataLength.Name = "cbDataLength";
			this.cbDataLength.Size = new System.Drawing.Size(291, 33);
			this.cbDataLength.TabIndex = 18;
			// 
			// chkEnable
			// 
			this.chkEnable.AutoSize = true;
			this.chkEnable.BackColor = System.Drawing.Color.Transparent;
			this.tableLayoutPanel1.SetColumnSpan(this.chkEnable, 6);
			this.chkEnable.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::LordeMex.ResetableData.SpoItem_Feature.ResetableDataInstance, "EnableCodedLight", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.chkEnable.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", global::LordeMex.ResetableData.SpoItem_Feature.ResetableDataInstance, "EnablingOfFeatureAllowed", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.chkEnable.Dock = System.Windows.Forms.DockStyle.Top;
			this.chkEnable.Location = new System.Drawing.Point(0, 0);
			this.chkEnable.Margin = new System.Windows.Forms.Padding(0);
			this.chkEnable.Name = "chkEnable";
			this.chkEnable.Size = new System.Drawing.Size(515, 30);
			this.chkEnable.TabIndex = 9;
			this.chkEnable.Text = "Enable Feature";
			this.chkEnable.UseVisualStyleBackColor = false;
			// 
			// zentevikLabel1
			// 
			this.zentevikLabel1.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.zentevikLabel1, 6);
			this.zentevikLabel1.Location = new System.Drawing.Point(0, 50);
			this.zentevikLabel1.Margin = new System.Windows.Forms.Padding(0);
			this.zentevikLabel1.Name = "zentevikLabel1";
			this.zentevikLabel1.Size = new System.Drawing.Size(322, 20);
			this.zentevikLabel1.TabIndex = 21;
			this.zentevikLabel1.Text = "You can set the coil current either relative or absolute";
			this.zentevikLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zentevikLabel3
			// 
			this.zentevikLabel3.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.zentevikLabel3, 6);
			this.zentevikLabel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.zentevikLabel3.Location = new System.Drawing.Point(0, 147);
			this.zentevikLabel3.Margin = new System.Windows.Forms.Padding(0);
			this.zentevikLabel3.Name = "zentevikLabel3";
			this.zentevikLabel3.Size = new System.Drawing.Size(515, 20);
			this.zentevikLabel3.TabIndex = 22;
			this.zentevikLabel3.Text = "Specifies the time duration between two consecutive messages";
			this.zentevikLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zentevikLabel4
			// 
			this.zentevikLabel4.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.zentevikLabel4, 6);
			this.zentevikLabel4.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.zentevikLabel4.Location = new System.Drawing.Point(0, 212);
			this.zentevikLabel4.Margin = new System.Windows.Forms.Padding(0);
			this.zentevikLabel4.Name = "zentevikLabel4";
			this.zentevikLabel4.Size = new System.Drawing.Size(235, 20);
			this.zentevikLabel4.TabIndex = 23;
			this.zentevikLabel4.Text = "Calculation of Coded Light Data";
			// 
			// zentevikLabel5
			// 
			this.zentevikLabel5.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.zentevikLabel5, 6);
			this.zentevikLabel5.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.zentevikLabel5.Location = new System.Drawing.Point(0, 288);
			this.zentevikLabel5.Margin = new System.Windows.Forms.Padding(0);
			this.zentevikLabel5.Name = "zentevikLabel5";
			this.zentevikLabel5.Size = new System.Drawing.Size(136, 20);
			this.zentevikLabel5.TabIndex = 24;
			this.zentevikLabel5.Text = "Modulation Rate";
			// 
			// zentevikLabel6
			// 
			this.zentevikLabel6.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.zentevikLabel6, 6);
			this.zentevikLabel6.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.zentevikLabel6.Location = new System.Drawing.Point(0, 371);
			this.zentevikLabel6.Margin = new System.Windows.Forms.Padding(0);
			this.zentevikLabel6.Name = "zentevikLabel6";
			this.zentevikLabel6.Size = new System.Drawing.Size(151, 20);
			this.zentevikLabel6.TabIndex = 25;
			this.zentevikLabel6.Text = "Data length for CRC";
			// 
			// zentevikLabel7
			// 
			this.zentevikLabel7.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.zentevikLabel7, 6);
			this.zentevikLabel7.Location = new System.Drawing.Point(0, 30);
			this.zentevikLabel7.Margin = new System.Windows.Forms.Padding(0);
			this.zentevikLabel7.Name = "zentevikLabel7";
			this.zentevikLabel7.Size = new System.Drawing.Size(304, 20);
			this.zentevikLabel7.TabIndex = 27;
			this.zentevikLabel7.Text = "Select to transmit random or static coded light data";
			// 
			// zentevikLabel8
			// 
			this.zentevikLabel8.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.zentevikLabel8, 6);
			this.zentevikLabel8.Dock = System.Windows.Forms.DockStyle.Top;
			this.zentevikLabel8.Location = new System.Drawing.Point(0, 441);
			this.zentevikLabel8.Margin = new System.Windows.Forms.Padding(0);
			this.zentevikLabel8.Name = "zentevikLabel8";
			this.zentevikLabel8.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.zentevikLabel8.Size = new System.Drawing.Size(507, 22);
			this.zentevikLabel8.TabIndex = 30;
			this.zentevikLabel8.Text = "CRC Preload Value";
			// 
			// tbCrcPreloadValue
			// 
			this.tbCrcPreloadValue.AutoSize = true;
			this.tbCrcPreloadValue.BackColor = System.Drawing.Color.Transparent;
			this.tableLayoutPanel1.SetColumnSpan(this.tbCrcPreloadValue, 3);
			this.tbCrcPreloadValue.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::LordeMex.ResetableData.SpoItem_Feature.ResetableDataInstance, "CrcPreloadValue", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.tbCrcPreloadValue.DataBindings.Add(new System.Windows.Forms.Binding("Visible", global::LordeMex.ResetableData.SpoItem_Feature.ResetableDataInstance, "CrcPreloadVisible", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.tbCrcPreloadValue.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", global::LordeMex.ResetableData.SpoItem_Feature.ResetableDataInstance, "EnableEditCodedLightParameters", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.tbCrcPreloadValue.Dock = System.Windows.Forms.DockStyle.Top;
			this.tbCrcPreloadValue.Location = new System.Drawing.Point(3, 466);
			this.tbCrcPreloadValue.Name = "tbCrcPreloadValue";
			this.tbCrcPreloadValue.Size = new System.Drawing.Size(156, 26);
			this.tbCrcPreloadValue.TabIndex = 31;
			// 
			// ipiSlider
			// 
			this.ipiSlider.AutoValueColor = true;
			this.ipiSlider.AutoValueText = true;
			this.ipiSlider.BackColor = System.Drawing.Color.Transparent;
			this.ipiSlider.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", global::LordeMex.ResetableData.SpoItem_Feature.ResetableDataInstance, "EnableEditCodedLightParameters", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.tableLayoutPanel1.SetColumnSpan(this.ipiSlider, 6);
			this.ipiSlider.Dock = System.Windows.Forms.DockStyle.Top;
			this.ipiSlider.LabelColor = System.Drawing.Color.Black;
			this.ipiSlider.LabelText = "Inter Plane Interval (IPI) [0.01 s]";
			this.ipiSlider.LeadingBorderGap = 0.32F;
			this.ipiSlider.Location = new System.Drawing.Point(0, 403);
			this.ipiSlider.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.ipiSlider.MaximumSize = new System.Drawing.Size(0, 30);
			this.ipiSlider.MinimumSize = new System.Drawing.Size(120, 30);
			this.ipiSlider.Name = "ipiSlider";
			this.ipiSlider.OverrideNameCaption = null;
			this.ipiSlider.Size = new System.Drawing.Size(515, 30);
			this.ipiSlider.SliderOffset = 6;
			this.ipiSlider.TabIndex = 29;
			this.ipiSlider.TrailingBorderGap = 0.08F;
			this.ipiSlider.ValueText = "999";
			this.ipiSlider.ValueTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			this.ipiSlider.ValueTextColor = System.Drawing.Color.DimGray;
			this.ipiSlider.ValueUnit = "0.01 s";
			this.ipiSlider.ValueUnitColor = System.Drawing.Color.DimGray;
			this.ipiSlider.ValueUnitFont = null;
			this.ipiSlider.ValueUnitRelativeSize = 1F;
			// 
			// tlpCodedLightData
			// 
			this.tlpCodedLightData.ColumnCount = 6;
			this.tableLayoutPanel1.SetColumnSpan(this.tlpCodedLightData, 6);
			this.tlpCodedLightData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 69F));
			this.tlpCodedLightData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 69F));
			this.tlpCodedLightData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 69F));
			this.tlpCodedLightData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 69F));
			this.tlpCodedLightData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 69F));
			this.tlpCodedLightData.Controls.Add(this.lblCodedLightDataByte2, 2, 0);
			this.tlpCodedLightData.Controls.Add(this.lblCodedLightDataByte1, 1, 0);
			this.tlpCodedLightData.Controls.Add(this.lblCodedLightDataByte0, 0, 0);
			this.tlpCodedLightData.Controls.Add(this.lblCodedLightDataByte3, 3, 0);
			this.tlpCodedLightData.Controls.Add(this.lblCodedLightDataByte4, 4, 0);
			this.tlpCodedLightData.Controls.Add(this.tbCodedLightDataByte0, 0, 1);
			this.tlpCodedLightData.Controls.Add(this.tbCodedLightDataByte4, 4, 1);
			this.tlpCodedLightData.Controls.Add(this.tbCodedLightDataByte3, 3, 1);
			this.tlpCodedLightData.Controls.Add(this.tbCodedLightDataByte2, 2, 1);
			this.tlpCodedLightData.Controls.Add(this.tbCodedLightDataByte1, 1, 1);
			this.tlpCodedLightData.Dock = System.Windows.Forms.DockStyle.Top;
			this.tlpCodedLightData.Location = new System.Drawing.Point(0, 497);
			this.tlpCodedLightData.Margin = new System.Windows.Forms.Padding(0);
			this.tlpCodedLightData.Name = "tlpCodedLightData";
			this.tlpCodedLightData.RowCount = 2;
			this.tlpCodedLightData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tlpCodedLightData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tlpCodedLightData.Size = new System.Drawing.Size(515, 52);
			this.tlpCodedLightData.TabIndex = 32;
			// 
			// lblCodedLightDataByte2
			// 
			this.lblCodedLightDataByte2.AutoSize = true;
			this.lblCodedLightDataByte2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblCodedLightDataByte2.Location = new System.Drawing.Point(148, 0);
			this.lblCodedLightDataByte2.Margin = new System.Windows.Forms.Padding(0);
			this.lblCodedLightDataByte2.Name = "lblCodedLightDataByte2";
			this.lblCodedLightDataByte2.Size = new System.Drawing.Size(69, 26);
			this.lblCodedLightDataByte2.TabIndex = 16;
			this.lblCodedLightDataByte2.Text = "3:                       2";
			this.lblCodedLightDataByte2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblCodedLightDataByte1
			// 
			this.lblCodedLightDataByte1.AutoSize = true;
			this.lblCodedLightDataByte1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblCodedLightDataByte1.Location = new System.Drawing.Point(79, 0);
			this.lblCodedLightDataByte1.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.lblCodedLightDataByte1.Name = "lblCodedLightDataByte1";
			this.lblCodedLightDataByte1.Size = new System.Drawing.Size(66, 26);
			this.lblCodedLightDataByte1.TabIndex = 15;
			this.lblCodedLightDataByte1.Text = "1:                       1";
			this.lblCodedLightDataByte1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblCodedLightDataByte0
			// 
			this.lblCodedLightDataByte0.AutoSize = true;
			this.lblCodedLightDataByte0.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblCodedLightDataByte0.Location = new System.Drawing.Point(10, 0);
			this.lblCodedLightDataByte0.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.lblCodedLightDataByte0.Name = "lblCodedLightDataByte0";
			this.lblCodedLightDataByte0.Size = new System.Drawing.Size(66, 26);
			this.lblCodedLightDataByte0.TabIndex = 15;
			this.lblCodedLightDataByte0.Text = "0:                       0";
			this.lblCodedLightDataByte0.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblCodedLightDataByte3
			// 
			this.lblCodedLightDataByte3.AutoSize = true;
			this.lblCodedLightDataByte3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblCodedLightDataByte3.Location = new System.Drawing.Point(217, 0);
			this.lblCodedLightDataByte3.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblCodedLightDataByte3.Name = "lblCodedLightDataByte3";
			this.lblCodedLightDataByte3.Size = new System.Drawing.Size(63, 26);
			this.lblCodedLightDataByte3.TabIndex = 17;
			this.lblCodedLightDataByte3.Text = "4:                       3";
			this.lblCodedLightDataByte3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblCodedLightDataByte4
			// 
			this.lblCodedLightDataByte4.AutoSize = true;
			this.lblCodedLightDataByte4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblCodedLightDataByte4.Location = new System.Drawing.Point(283, 0);
			this.lblCodedLightDataByte4.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblCodedLightDataByte4.Name = "lblCodedLightDataByte4";
			this.lblCodedLightDataByte4.Size = new System.Drawing.Size(63, 26);
			this.lblCodedLightDataByte4.TabIndex = 18;
			this.lblCodedLightDataByte4.Text = "5:                       4";
			this.lblCodedLightDataByte4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tbCodedLightDataByte0
			// 
			this.tbCodedLightDataByte0.AutoSize = true;
			this.tbCodedLightDataByte0.BackColor = System.Drawing.Color.White;
			this.tbCodedLightDataByte0.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::LordeMex.ResetableData.SpoItem_Feature.ResetableDataInstance, "CodedLightByte0", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.tbCodedLightDataByte0.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbCodedLightDataByte0.Location = new System.Drawing.Point(10, 29);
			this.tbCodedLightDataByte0.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
			this.tbCodedLightDataByte0.Name = "tbCodedLightDataByte0";
			this.tbCodedLightDataByte0.Size = new System.Drawing.Size(66, 20);
			this.tbCodedLightDataByte0.TabIndex = 19;
			this.tbCodedLightDataByte0.Tag = "TextChanged";
			this.tbCodedLightDataByte0.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// tbCodedLightDataByte4
			// 
			this.tbCodedLightDataByte4.AutoSize = true;
			this.tbCodedLightDataByte4.BackColor = System.Drawing.Color.White;
			this.tbCodedLightDataByte4.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::LordeMex.ResetableData.SpoItem_Feature.ResetableDataInstance, "CodedLightByte4", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.tbCodedLightDataByte4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbCodedLightDataByte4.Location = new System.Drawing.Point(283, 29);
			this.tbCodedLightDataByte4.Margin = new System.Windows.Forms.Padding(3);
			this.tbCodedLightDataByte4.Name = "tbCodedLightDataByte4";
			this.tbCodedLightDataByte4.Size = new System.Drawing.Size(63, 20);
			this.tbCodedLightDataByte4.TabIndex = 23;
			this.tbCodedLightDataByte4.Tag = "TextChanged";
			this.tbCodedLightDataByte4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// tbCodedLightDataByte3
			// 
			this.tbCodedLightDataByte3.AutoSize = true;
			this.tbCodedLightDataByte3.BackColor = System.Drawing.Color.White;
			this.tbCodedLightDataByte3.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::LordeMex.ResetableData.SpoItem_Feature.ResetableDataInstance, "CodedLightByte3", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.tbCodedLightDataByte3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbCodedLightDataByte3.Location = new System.Drawing.Point(217, 29);
			this.tbCodedLightDataByte3.Margin = new System.Windows.Forms.Padding(3);
			this.tbCodedLightDataByte3.Name = "tbCodedLightDataByte3";
			this.tbCodedLightDataByte3.Size = new System.Drawing.Size(63, 20);
			this.tbCodedLightDataByte3.TabIndex = 22;
			this.tbCodedLightDataByte3.Tag = "TextChanged";
			this.tbCodedLightDataByte3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// tbCodedLightDataByte2
			// 
			this.tbCodedLightDataByte2.AutoSize = true;
			this.tbCodedLightDataByte2.BackColor = System.Drawing.Color.White;
			this.tbCodedLightDataByte2.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::LordeMex.ResetableData.SpoItem_Feature.ResetableDataInstance, "CodedLightByte2", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.tbCodedLightDataByte2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbCodedLightDataByte2.Location = new System.Drawing.Point(151, 29);
			this.tbCodedLightDataByte2.Margin = new System.Windows.Forms.Padding(3);
			this.tbCodedLightDataByte2.Name = "tbCodedLightDataByte2";
			this.tbCodedLightDataByte2.Size = new System.Drawing.Size(63, 20);
			this.tbCodedLightDataByte2.TabIndex = 21;
			this.tbCodedLightDataByte2.Tag = "TextChanged";
			this.tbCodedLightDataByte2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// tbCodedLightDataByte1
			// 
			this.tbCodedLightDataByte1.AutoSize = true;
			this.tbCodedLightDataByte1.BackColor = System.Drawing.Color.White;
			this.tbCodedLightDataByte1.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::LordeMex.ResetableData.SpoItem_Feature.ResetableDataInstance, "CodedLightByte1", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.tbCodedLightDataByte1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbCodedLightDataByte1.Location = new System.Drawing.Point(82, 29);
			this.tbCodedLightDataByte1.Margin = new System.Windows.Forms.Padding(3);
			this.tbCodedLightDataByte1.Name = "tbCodedLightDataByte1";
			this.tbCodedLightDataByte1.Size = new System.Drawing.Size(63, 20);
			this.tbCodedLightDataByte1.TabIndex = 20;
			this.tbCodedLightDataByte1.Tag = "TextChanged";
			this.tbCodedLightDataByte1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// modDepthSlider
			// 
			this.modDepthSlider.AutoValueColor = true;
			this.modDepthSlider.AutoValueText = true;
			this.modDepthSlider.BackColor = System.Drawing.Color.Transparent;
			this.tableLayoutPanel1.SetColumnSpan(this.modDepthSlider, 5);
			this.modDepthSlider.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", global::LordeMex.ResetableData.SpoItem_Feature.ResetableDataInstance, "EnableEditCodedLightParameters", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.modDepthSlider.Dock = System.Windows.Forms.DockStyle.Top;
			this.modDepthSlider.LabelColor = System.Drawing.Color.Black;
			this.modDepthSlider.LabelText = "Modulation Depth";
			this.modDepthSlider.LeadingBorderGap = 0.32F;
			this.modDepthSlider.Location = new System.Drawing.Point(292, 292);
			this.modDepthSlider.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.modDepthSlider.MaximumSize = new System.Drawing.Size(0, 30);
			this.modDepthSlider.MinimumSize = new System.Drawing.Size(120, 30);
			this.modDepthSlider.Name = "modDepthSlider";
			this.modDepthSlider.OverrideNameCaption = null;
			this.modDepthSlider.Size = new System.Drawing.Size(223, 30);
			this.modDepthSlider.SliderOffset = 6;
			this.modDepthSlider.TabIndex = 33;
			this.modDepthSlider.TrailingBorderGap = 0.08F;
			this.modDepthSlider.ValueText = "120";
			this.modDepthSlider.ValueTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			this.modDepthSlider.ValueTextColor = System.Drawing.Color.DimGray;
			this.modDepthSlider.ValueUnit = " %";
			this.modDepthSlider.ValueUnitColor = System.Drawing.Color.DimGray;
			this.modDepthSlider.ValueUnitFont = null;
			this.modDepthSlider.ValueUnitRelativeSize = 1F;
			// 
			// ZentevikCodedLightInjectorControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.ClientSize = new System.Drawing.Size(554, 425);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ForeColor = System.Drawing.Color.Black;
			this.Name = "ZentevikCodedLightInjectorControl";
			this.Size = new System.Drawing.Size(554, 425);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tlpAbsRel.ResumeLayout(false);
			this.tlpAbsRel.PerformLayout();
			this.tlpCodedLightData.ResumeLayout(false);
			this.tlpCodedLightData.PerformLayout();
			this.ResumeLayout(false);
		}

		private readonly ZentevikStatusDecorator _useRandomDataDecorator;
		private readonly ZentevikStatusDecorator _useCrcDecorator;
		private readonly ZentevikStatusDecorator _crcPreloadDecorator;
		private readonly ZentevikStatusDecorator _absRelDecorator;
		private readonly ZentevikStatusDecorator _dataLengthDecorator;
		private readonly ZentevikStatusDecorator _codedLightDataDecorator;
		private readonly ZentevikStatusDecorator _imiSliderDecorator;
		private readonly ZentevikStatusDecorator _ipiSliderDecorator;
		private readonly ZentevikStatusDecorator _symbolRateDecorator;
		private readonly ZentevikStatusDecorator _modDepthDecorator;

		#endregion

		private TableLayoutPanel tableLayoutPanel1;
		private ZentevikCheckBox chkUseCrc;
		private ZentevikCheckBox chkUseRData;
		private ZentevikCheckBox chkEnable;
		private ZentevikLabel zentevikLabel1;
		private ZentevikLabel zentevikLabel3;
		private ZentevikLabel zentevikLabel4;
		private ZentevikLabel zentevikLabel5;
		private ZentevikLabel zentevikLabel6;
		private ZentevikLabel zentevikLabel7;
		private ZentevikLabel zentevikLabel8;
		private ZentevikTextBox tbCrcPreloadValue;
		private ZentevikComboBox cbDataLength;
		private ZentevikSlider imiSlider;
		private ZentevikSlider ipiSlider;
		private ZentevikSlider symbolRateSlider;
		private ZentevikSlider modDepthSlider;
		private TableLayoutPanel tlpAbsRel;
		private ZentevikRadioButton rbRelative;
		private ZentevikRadioButton rbAbsolute;
		private ZentevikLabel lblAbsRel;
		private TableLayoutPanel tlpCodedLightData;
		private ZentevikLabel lblCodedLightDataByte2;
		private ZentevikLabel lblCodedLightDataByte1;
		private ZentevikLabel lblCodedLightDataByte0;
		private ZentevikLabel lblCodedLightDataByte3;
		private ZentevikLabel lblCodedLightDataByte4;
		private ZentevikTextBox tbCodedLightDataByte0;
		private ZentevikTextBox tbCodedLightDataByte4;
		private ZentevikTextBox tbCodedLightDataByte3;
		private ZentevikTextBox tbCodedLightDataByte2;
		private ZentevikTextBox tbCodedLightDataByte1;
	}
}
