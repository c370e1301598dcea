using System;
using System.Drawing;
using System.Windows.Forms;

namespace LordeMex.Features
{
	/// <summary>
	/// Layout of the UART control: the general settings on top, then one group box per channel,
	/// and the members the other pieces of this class name.
	/// </summary>
	public partial class ZentevikUARTControl
	{
		/// <summary>Flag values of the control's settings.</summary>
		private enum ConfigBool : byte
		{
			False = 0
		}

		/// <summary>Smallest and largest number of UART channels.</summary>
		private enum ConfigurationsLimits : byte
		{
			Min = 1,
			Max = 6
		}

		// Handlers of ChangedSlaveAddress, PowerOnLevelSliderValueChanged,
		// SystemFailureSliderValueChanged and ChannelAddressValueChanged.
		private EventHandler changedSlaveAddressHandler;
		private EventHandler powerOnLevelSliderValueChangedHandler;
		private EventHandler systemFailureSliderValueChangedHandler;
		private EventHandler channelAddressValueChangedHandler;

		/// <summary>
		/// Shows the stored number of active channels and the group boxes of those channels.
		/// </summary>
		private void ShowActiveChannels()
		{
			SelectIndex(cboNumberOfChannels, _numberOfActiveChannels);
			ShowGroupBoxes();
		}

		/// <summary>
		/// Refills the channel count list up to the stored maximum and shows the active channels.
		/// </summary>
		private void RefillChannelCountList()
		{
			SetUI();
			ShowGroupBoxes();
		}

		/// <summary>
		/// Stores the selected control protocol and reports the change.
		/// </summary>
		private void cboControlProtocol_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cboControlProtocol.SelectedValue is int configMode)
			{
				_configMode = configMode;
			}

			ProxyMethodGpioModeEditor_DataBindingComplete(sender, e ?? EventArgs.Empty);
		}

		private static ZentevikLabel NewLabel(string name, string text)
		{
			return new ZentevikLabel { Name = name, Text = text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
		}

		private static ZentevikNumericTextbox NewTextbox(string name, KeyPressEventHandler keyPress)
		{
			var textbox = new ZentevikNumericTextbox { Name = name, Dock = DockStyle.Fill };
			textbox.KeyPress += keyPress;
			return textbox;
		}

		/// <summary>
		/// Builds the group box of one channel: power-on level and system failure level, each a
		/// slider with a "do nothing" check box, and the channel address.
		/// </summary>
		private void NewChannel(int channel, out GroupBox groupBox, out TableLayoutPanel table,
			out ZentevikLabel lblPowerOn, out ZentevikSlider slPowerOn, out ZentevikCheckBox chkPowerOn,
			out ZentevikLabel lblSystemFailure, out ZentevikSlider slSystemFailure, out ZentevikCheckBox chkSystemFailure,
			out ZentevikLabel lblAddress, out ZentevikNumericTextbox txtAddress,
			EventHandler powerOnChanged, EventHandler powerOnDoNothingChanged,
			EventHandler systemFailureChanged, EventHandler systemFailureDoNothingChanged, EventHandler addressChanged)
		{
			lblPowerOn = NewLabel("lblPowerOnLevel" + channel, "Power on level");
			slPowerOn = new ZentevikSlider { Name = "slPowerOnLevel" + channel, Dock = DockStyle.Fill, Minimum = 0, Maximum = 100 };
			chkPowerOn = new ZentevikCheckBox { Name = "chkPowerOnLevel" + channel, Dock = DockStyle.Fill, LabelText = "Do nothing" };
			lblSystemFailure = NewLabel("lblSystemFailureLevel" + channel, "System failure level");
			slSystemFailure = new ZentevikSlider { Name = "slSystemFailureLevel" + channel, Dock = DockStyle.Fill, Minimum = 0, Maximum = 100 };
			chkSystemFailure = new ZentevikCheckBox { Name = "chkSystemFailureLevel" + channel, Dock = DockStyle.Fill, LabelText = "Do nothing" };
			lblAddress = NewLabel("lblChannelAddress" + channel, "Channel address");
			txtAddress = NewTextbox("txtChannelAddress" + channel, Numeric_KeyPress);

			slPowerOn.ValueChangedEvent += powerOnChanged;
			chkPowerOn.CheckChangedEvent += powerOnDoNothingChanged;
			slSystemFailure.ValueChangedEvent += systemFailureChanged;
			chkSystemFailure.CheckChangedEvent += systemFailureDoNothingChanged;
			txtAddress.TextChanged += addressChanged;

			table = new TableLayoutPanel { Name = "tableLayoutPanel" + channel, Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 3 };
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
			for (int row = 0; row < 3; row++)
			{
				table.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
			}
			table.Controls.Add(lblPowerOn, 0, 0);
			table.Controls.Add(slPowerOn, 1, 0);
			table.Controls.Add(chkPowerOn, 2, 0);
			table.Controls.Add(lblSystemFailure, 0, 1);
			table.Controls.Add(slSystemFailure, 1, 1);
			table.Controls.Add(chkSystemFailure, 2, 1);
			table.Controls.Add(lblAddress, 0, 2);
			table.Controls.Add(txtAddress, 1, 2);

			groupBox = new GroupBox { Name = "groupBox" + channel, Text = "Channel " + channel, Dock = DockStyle.Fill };
			groupBox.Controls.Add(table);
		}

		private void InitializeComponent()
		{
			SuspendLayout();

			lblNumberOfChannels = NewLabel("lblNumberOfChannels", "Number of channels");
			cboNumberOfChannels = new ZentevikComboBox { Name = "cboNumberOfChannels", Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
			cboNumberOfChannels.SelectedIndexChanged += cboNumberOfChannels_SelectedIndexChanged;
			lblControlProtocol = NewLabel("lblControlProtocol", "Control protocol");
			cboControlProtocol = new ZentevikComboBox { Name = "cboControlProtocol", Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
			cboControlProtocol.SelectedIndexChanged += cboControlProtocol_SelectedIndexChanged;
			lblFailureDetectionTimeout = NewLabel("lblFailureDetectionTimeout", "Failure detection timeout");
			txtFailureDetectionTimeout = NewTextbox("txtFailureDetectionTimeout", Numeric_KeyPress);
			txtFailureDetectionTimeout.TextChanged += ProxyMethodUARTOutputData_DataBindingComplete;
			lblFailureDetectionTimeoutUnit = NewLabel("lblFailureDetectionTimeoutUnit", string.Empty);
			lblSlaveAddress = NewLabel("lblSlaveAddress", "Slave address");
			txtSlaveAddress = NewTextbox("txtSlaveAddress", Numeric_KeyPress);
			txtSlaveAddress.TextChanged += ProxyMethodUARTDataIn_DataBindingComplete;

			tlpUART = new TableLayoutPanel { Name = "tlpUART", Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 4 };
			tlpUART.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));
			tlpUART.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tlpUART.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40F));
			for (int row = 0; row < 4; row++)
			{
				tlpUART.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
			}
			tlpUART.Controls.Add(lblNumberOfChannels, 0, 0);
			tlpUART.Controls.Add(cboNumberOfChannels, 1, 0);
			tlpUART.Controls.Add(lblControlProtocol, 0, 1);
			tlpUART.Controls.Add(cboControlProtocol, 1, 1);
			tlpUART.Controls.Add(lblFailureDetectionTimeout, 0, 2);
			tlpUART.Controls.Add(txtFailureDetectionTimeout, 1, 2);
			tlpUART.Controls.Add(lblFailureDetectionTimeoutUnit, 2, 2);
			tlpUART.Controls.Add(lblSlaveAddress, 0, 3);
			tlpUART.Controls.Add(txtSlaveAddress, 1, 3);

			NewChannel(1, out groupBox1, out tableLayoutPanel1, out lblPowerOnLevel, out slPowerOnLevel, out chkPowerOnLevel,
				out lblSystemFailureLevel, out slSystemFailureLevel, out chkSystemFailureLevel, out lblChannelAddress, out txtChannelAddress,
				ProxyMethodBSB_DataBindingComplete, chkPowerOnLevel_CheckedChanged,
				ProxyMethodBSB_SystemFailureValue_DataBindingComplete, chkSystemFailureLevel_CheckedChanged, chkPowerOnLevelSend_CheckedChanged);
			NewChannel(2, out groupBox2, out tableLayoutPanel2, out lblPowerOnLevel2, out slPowerOnLevel2, out chkPowerOnLevel2,
				out lblSystemFailureLevel2, out slSystemFailureLevel2, out chkSystemFailureLevel2, out lblChannelAddress2, out txtChannelAddress2,
				ProxyMethodBSC_DataBindingComplete, chkPowerOnLevel2_CheckedChanged,
				ProxyMethodBSC_SystemFailureValue_DataBindingComplete, chkSystemFailureLevel2_CheckedChanged, chkPowerOnLevel2Send_CheckedChanged);
			NewChannel(3, out groupBox3, out tableLayoutPanel3, out lblPowerOnLevel3, out slPowerOnLevel3, out chkPowerOnLevel3,
				out lblSystemFailureLevel3, out slSystemFailureLevel3, out chkSystemFailureLevel3, out lblChannelAddress3, out txtChannelAddress3,
				ProxyMethodBSD_DataBindingComplete, chkPowerOnLevel3_CheckedChanged,
				ProxyMethodBSD_SystemFailureValue_DataBindingComplete, chkSystemFailureLevel3_CheckedChanged, chkPowerOnLevel3Send_CheckedChanged);
			NewChannel(4, out groupBox4, out tableLayoutPanel4, out lblPowerOnLevel4, out slPowerOnLevel4, out chkPowerOnLevel4,
				out lblSystemFailureLevel4, out slSystemFailureLevel4, out chkSystemFailureLevel4, out lblChannelAddress4, out txtChannelAddress4,
				ProxyMethodBSE_DataBindingComplete, chkPowerOnLevel4_CheckedChanged,
				ProxyMethodBSE_SystemFailureValue_DataBindingComplete, chkSystemFailureLevel4_CheckedChanged, chkPowerOnLevel4Send_CheckedChanged);
			NewChannel(5, out groupBox5, out tableLayoutPanel5, out lblPowerOnLevel5, out slPowerOnLevel5, out chkPowerOnLevel5,
				out lblSystemFailureLevel5, out slSystemFailureLevel5, out chkSystemFailureLevel5, out lblChannelAddress5, out txtChannelAddress5,
				ProxyMethodBSF_DataBindingComplete, chkPowerOnLevel5_CheckedChanged,
				ProxyMethodBSF_SystemFailureValue_DataBindingComplete, chkSystemFailureLevel5_CheckedChanged, chkPowerOnLevel5Send_CheckedChanged);
			NewChannel(6, out groupBox6, out tableLayoutPanel6, out lblPowerOnLevel6, out slPowerOnLevel6, out chkPowerOnLevel6,
				out lblSystemFailureLevel6, out slSystemFailureLevel6, out chkSystemFailureLevel6, out lblChannelAddress6, out txtChannelAddress6,
				ProxyMethodBSG_DataBindingComplete, chkPowerOnLevel6_CheckedChanged,
				ProxyMethodBSG_SystemFailureValue_DataBindingComplete, chkSystemFailureLevel6_CheckedChanged, chkPowerOnLevel6Send_CheckedChanged);

			// Row 0 holds the general settings, rows 1 to 6 the channels; ShowGroupBoxes sets the
			// panel's size from the number of visible channels.
			tlpMainTableLayout = new TableLayoutPanel { Name = "tlpMainTableLayout", Location = new Point(0, 0), Size = new Size(572, 687), ColumnCount = 1, RowCount = 7 };
			tlpMainTableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tlpMainTableLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 125F));
			tlpMainTableLayout.Controls.Add(tlpUART, 0, 0);
			GroupBox[] groupBoxes = { groupBox1, groupBox2, groupBox3, groupBox4, groupBox5, groupBox6 };
			for (int i = 0; i < groupBoxes.Length; i++)
			{
				tlpMainTableLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
				tlpMainTableLayout.Controls.Add(groupBoxes[i], 0, i + 1);
			}

			AutoScroll = true;
			Controls.Add(tlpMainTableLayout);
			Name = "ZentevikUARTControl";
			Size = new Size(572, 687);
			ResumeLayout(false);
		}
	}
}
