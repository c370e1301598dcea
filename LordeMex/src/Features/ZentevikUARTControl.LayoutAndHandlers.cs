using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace LordeMex.Features
{
	/// <summary>
	/// UART mode user control
	/// </summary>
	public partial class ZentevikUARTControl : UserControl
	{
		#region Methods

		/// <summary>
		/// populate combo box
		/// </summary>
		/// <param name="comboBox">combo box</param>
		/// <param name="dataSource">data source</param>
		/// <param name="defaultConfigMode">default config mode</param>
		/// <exception cref="ArgumentNullException">if data source is null</exception>
		private void AssignDataSource(ComboBox comboBox, Dictionary<int, string> dataSource,
			int defaultConfigMode)
		{
			// The null check runs before the dictionary is touched, so a null argument leaves the
			// combo box unchanged.
			if (dataSource == null)
			{
				// ReSharper disable HeuristicUnreachableCode
				throw new ArgumentNullException("dataSource");
				// ReSharper restore HeuristicUnreachableCode
			}

			// populate data source only once (if it is empty)
			if (dataSource.Count == 0)
			{
				// The caller's dictionary is filled here and keeps these entries, so later calls
				// with the same dictionary skip this block. The keys are 0, 1 and 3, with no key
				// 2. A dictionary passed in non-empty is used as it is.
				dataSource.Add(0, "All channels separately");
				dataSource.Add(1, "All supported channels share channel0");
				dataSource.Add(3, "All channels share channel0");
			}

			// The combo box binds to this snapshot list, because a Dictionary cannot serve as a
			// DataSource. Later changes to the dictionary do not reach the combo box.
			List<KeyValuePair<int, string>> tmpSource = dataSource.ToList();

			comboBox.ValueMember = "Key";

			comboBox.DisplayMember = "Value";

			comboBox.DataSource = tmpSource;

			SelectHex(comboBox, defaultConfigMode);
		}

		/// <summary>
		/// set default config mode
		/// </summary>
		/// <param name="comboBox">combo box</param>
		/// <param name="value">hex value</param>
		private void SelectHex(ComboBox comboBox, int value)
		{
			// The cast needs DataSource to be a List<KeyValuePair<int, string>>, as both
			// AssignDataSource overloads set it; any other list type throws InvalidCastException
			// here. A value with no matching key selects the first entry instead, so a default of
			// 2 selects key 0.
			if (((List<KeyValuePair<int, string>>)comboBox.DataSource).Any(item => item.Key == value))
			{
				comboBox.SelectedValue = value;
			}
			else
			{
				comboBox.SelectedValue = ((List<KeyValuePair<int, string>>)comboBox.DataSource).First().Key;
			}
		}

		/// <summary>
		/// check if this object is disposed
		/// </summary>
		/// <exception cref="ObjectDisposedException">is this control is disposed</exception>
		private void CheckDisposed()
		{
			if (IsDisposed)
			{
				// The exception carries the runtime type name, so a derived control reports its
				// own name.
				throw new ObjectDisposedException(GetType().Name);
			}
		}

		/// <summary>
		/// forward proxied method
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event arguments</param>
		private void ProxyMethodGpioModeEditor_DataBindingComplete(object sender, EventArgs e)
		{
			if (_holdEvents)
			{
				return;
			}

			// The delegate is copied to a local first, so a subscriber removed between the null
			// check and the call cannot cause a NullReferenceException.
			EventHandler handler = ControlProtocolChanged;

			if (handler == null)
			{
				return;
			}

			// The caller's event arguments are passed on unchanged here. The other forwarders pass
			// EventArgs.Empty.
			handler(this, e);
		}

		/// <summary>
		/// number of channels changed event
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event args</param>
		private void cboNumberOfChannels_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_holdEvents)
			{
				return;
			}

			// The count is stored before NumberOfActiveChannelsChanged is raised, so it is already up to date when
			// subscribers run. While _holdEvents is set, this handler returns first and
			// _numberOfActiveChannels is not updated even if the selection changed.
			_numberOfActiveChannels = GetSelectedIndex(cboNumberOfChannels);

			EventHandler localNumberOfChannels_Changed = NumberOfActiveChannelsChanged;

			if (localNumberOfChannels_Changed == null)
			{
				return;
			}

			localNumberOfChannels_Changed(this, e);
		}

		/// <summary>
		/// set up UI
		/// </summary>
		private void SetUI()
		{
			// The list is rebuilt before the stored count is selected. The maximum that
			// AssignDataSource selects is then replaced by _numberOfActiveChannels.
			AssignDataSource(cboNumberOfChannels, _maxNumberOfChannels);

			SelectIndex(cboNumberOfChannels, _numberOfActiveChannels);
		}

		/// <summary>
		/// show/hide group boxes
		/// </summary>
		private void ShowGroupBoxes()
		{
			// Each hidden group box adds 28 to the base height of 687, and the width is always
			// 572. For example, with 6 group boxes and 4 active channels, 2 are hidden and the
			// height is 687 + 2 * 28 = 743.
			int height = 687;

			for (int i = 0; i < _groupBox.Count; i++)
			{
				// Group box i stays visible only while i is below the active count, so the first
				// _numberOfActiveChannels boxes are shown.
				bool visible = i < _numberOfActiveChannels;

				_groupBox[i].Visible = visible;

				if (!visible)
				{
					height += 28;
				}
			}

			tlpMainTableLayout.Size = new Size(572, height);
		}

		/// <summary>
		/// populate the number of channels combo box
		/// </summary>
		/// <param name="comboBox">combo box</param>
		/// <param name="maxNumberOfChannels">maximum number of channels</param>
		private void AssignDataSource(ComboBox comboBox, int maxNumberOfChannels)
		{
			List<KeyValuePair<int, string>> dataSource = new List<KeyValuePair<int, string>>();

			// Only counts from MinNumberOfChannels up to maxNumberOfChannels are listed. If
			// maxNumberOfChannels is 6 and MinNumberOfChannels is 1, the list holds 1 to 6 and the
			// last one, index 5, is selected. A maximum below MinNumberOfChannels leaves the list
			// empty.
			for (int i = 0; i < maxNumberOfChannels; i++)
			{
				int numberOfChannels = i + 1;

				if (numberOfChannels < MinNumberOfChannels)
				{
					continue;
				}

				dataSource.Add(new KeyValuePair<int, string>(numberOfChannels, numberOfChannels.ToString()));
			}

			// Setting DataSource, and later SelectedIndex, can raise SelectedIndexChanged, which
			// reaches cboNumberOfChannels_SelectedIndexChanged unless _holdEvents is set.
			comboBox.DataSource = dataSource;

			comboBox.ValueMember = "Key";

			comboBox.DisplayMember = "Value";

			// select the max number of channels
			comboBox.SelectedIndex = maxNumberOfChannels - MinNumberOfChannels;
		}

		/// <summary>
		/// select number of channels
		/// </summary>
		/// <param name="comboBox">combo box</param>
		/// <param name="numberOfActiveChannels">number of active channels</param>
		private void SelectIndex(ComboBox comboBox, int numberOfActiveChannels)
		{
			// The index is the count minus MinNumberOfChannels, so the count must lie between
			// MinNumberOfChannels and the maximum used to fill the list. A count outside that
			// range gives an index the combo box rejects.
			comboBox.SelectedIndex = numberOfActiveChannels - MinNumberOfChannels;
		}

		/// <summary>
		/// get number of channels
		/// </summary>
		/// <param name="comboBox">combo box</param>
		/// <returns>index value (number of channels)</returns>
		private int GetSelectedIndex(ComboBox comboBox)
		{
			// This is the inverse of SelectIndex and depends on the list holding consecutive
			// counts starting at MinNumberOfChannels. If MinNumberOfChannels is 1, index 3 gives 4
			// channels. With no selection (index -1) it returns MinNumberOfChannels - 1.
			return comboBox.SelectedIndex + MinNumberOfChannels;
		}

		/// <summary>
		/// accept only digits and control keys
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event args</param>
		private void Numeric_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Setting Handled discards every key that is neither a digit nor a control character.
			// Backspace and Ctrl+V are control characters and pass through, so pasted text is not
			// filtered by this handler.
			e.Handled = !(char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar));
		}

		/// <summary>
		/// forward method
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event arguments</param>
		private void ProxyMethodUARTOutputData_DataBindingComplete(object sender, EventArgs e)
		{
			// The incoming event arguments are dropped, and subscribers of ChangedFailureDetectionTimeout get
			// EventArgs.Empty.
			OnProxyMethodUARTOutputData_DataBindingComplete();
		}

		/// <summary>
		/// forward method
		/// </summary>
		private void OnProxyMethodUARTOutputData_DataBindingComplete()
		{
			if (_holdEvents)
			{
				return;
			}

			EventHandler handler = ChangedFailureDetectionTimeout;

			if (handler == null)
			{
				return;
			}

			handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// forward proxied method
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event arguments</param>
		private void ProxyMethodUARTDataIn_DataBindingComplete(object sender, EventArgs e)
		{
			OnProxyMethodUARTDataIn_DataBindingComplete();
		}

		/// <summary>
		/// forward method
		/// </summary>
		private void OnProxyMethodUARTDataIn_DataBindingComplete()
		{
			if (_holdEvents)
			{
				return;
			}

			EventHandler handler = changedSlaveAddressHandler;

			if (handler == null)
			{
				return;
			}

			handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// forward proxied method
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event arguments</param>
		private void ProxyMethodBSB_DataBindingComplete(object sender, EventArgs e)
		{
			// BSB through BSG forward to power-on channels 1 through 6, and all of them end in the
			// PowerOnLevelSliderValueChanged event.
			OnChkPowerOnLevel_Changed();
		}

		/// <summary>
		/// forward proxied method
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event arguments</param>
		private void ProxyMethodBSC_DataBindingComplete(object sender, EventArgs e)
		{
			OnChkPowerOnLevel2_Changed();
		}

		/// <summary>
		/// forward proxied method
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event arguments</param>
		private void ProxyMethodBSD_DataBindingComplete(object sender, EventArgs e)
		{
			OnChkPowerOnLevel3_Changed();
		}

		/// <summary>
		/// forward proxied method
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event arguments</param>
		private void ProxyMethodBSE_DataBindingComplete(object sender, EventArgs e)
		{
			OnChkPowerOnLevel4_Changed();
		}

		/// <summary>
		/// forward proxied method
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event arguments</param>
		private void ProxyMethodBSF_DataBindingComplete(object sender, EventArgs e)
		{
			OnChkPowerOnLevel5_Changed();
		}

		/// <summary>
		/// forward proxied method
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event arguments</param>
		private void ProxyMethodBSG_DataBindingComplete(object sender, EventArgs e)
		{
			OnChkPowerOnLevel6_Changed();
		}

		/// <summary>
		/// forward proxied method
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event arguments</param>
		private void ProxyMethodBSB_SystemFailureValue_DataBindingComplete(object sender, EventArgs e)
		{
			// The SystemFailureValue forwarders for BSB through BSG map to system failure channels
			// 1 through 6, and all of them end in the SystemFailureSliderValueChanged event.
			OnChkSystemFailureLevel_Changed();
		}

		/// <summary>
		/// forward proxied method
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event arguments</param>
		private void ProxyMethodBSC_SystemFailureValue_DataBindingComplete(object sender, EventArgs e)
		{
			OnChkSystemFailureLevel2_Changed();
		}

		/// <summary>
		/// forward proxied method
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event arguments</param>
		private void ProxyMethodBSD_SystemFailureValue_DataBindingComplete(object sender, EventArgs e)
		{
			OnChkSystemFailureLevel3_Changed();
		}

		/// <summary>
		/// forward proxied method
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event arguments</param>
		private void ProxyMethodBSE_SystemFailureValue_DataBindingComplete(object sender, EventArgs e)
		{
			OnChkSystemFailureLevel4_Changed();
		}

		/// <summary>
		/// forward proxied method
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event arguments</param>
		private void ProxyMethodBSF_SystemFailureValue_DataBindingComplete(object sender, EventArgs e)
		{
			OnChkSystemFailureLevel5_Changed();
		}

		/// <summary>
		/// forward proxied method
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event arguments</param>
		private void ProxyMethodBSG_SystemFailureValue_DataBindingComplete(object sender, EventArgs e)
		{
			OnChkSystemFailureLevel6_Changed();
		}

		#region event handlers

		private void chkPowerOnLevel_CheckedChanged(object sender, EventArgs e)
		{
			ZentevikSlider local = slPowerOnLevel;

			bool enabled = !chkPowerOnLevel.Checked;

			local.Enabled = enabled;

			// When checked, the slider is locked at the fixed value 33 with its channel's own
			// unit. When unchecked, it is re-enabled at PowerOnLevelMax with _unit. Value and Unit
			// are set before the event is raised, so subscribers read the new state.
			local.Value = chkPowerOnLevel.Checked ? 33 : PowerOnLevelMax;
			slPowerOnLevel.Unit = chkPowerOnLevel.Checked ? "V" : _unit;

			OnChkPowerOnLevel_Changed();
		}

		private void chkPowerOnLevel2_CheckedChanged(object sender, EventArgs e)
		{
			ZentevikSlider local = slPowerOnLevel2;

			bool enabled = !chkPowerOnLevel2.Checked;

			local.Enabled = enabled;

			local.Value = chkPowerOnLevel2.Checked ? 33 : PowerOnLevelMax;
			slPowerOnLevel2.Unit = chkPowerOnLevel2.Checked ? "A" : _unit;

			OnChkPowerOnLevel2_Changed();
		}

		private void chkPowerOnLevel3_CheckedChanged(object sender, EventArgs e)
		{
			ZentevikSlider local = slPowerOnLevel3;

			bool enabled = !chkPowerOnLevel3.Checked;

			local.Enabled = enabled;

			local.Value = chkPowerOnLevel3.Checked ? 33 : PowerOnLevelMax;
			slPowerOnLevel3.Unit = chkPowerOnLevel3.Checked ? "W" : _unit;

			OnChkPowerOnLevel3_Changed();
		}

		private void chkPowerOnLevel4_CheckedChanged(object sender, EventArgs e)
		{
			ZentevikSlider local = slPowerOnLevel4;

			bool enabled = !chkPowerOnLevel4.Checked;

			local.Enabled = enabled;

			local.Value = chkPowerOnLevel4.Checked ? 33 : PowerOnLevelMax;
			slPowerOnLevel4.Unit = chkPowerOnLevel4.Checked ? "K" : _unit;

			OnChkPowerOnLevel4_Changed();
		}

		private void chkPowerOnLevel5_CheckedChanged(object sender, EventArgs e)
		{
			ZentevikSlider local = slPowerOnLevel5;

			bool enabled = !chkPowerOnLevel5.Checked;

			local.Enabled = enabled;

			local.Value = chkPowerOnLevel5.Checked ? 33 : PowerOnLevelMax;
			slPowerOnLevel5.Unit = chkPowerOnLevel5.Checked ? "L" : _unit;

			OnChkPowerOnLevel5_Changed();
		}

		private void chkPowerOnLevel6_CheckedChanged(object sender, EventArgs e)
		{
			ZentevikSlider local = slPowerOnLevel6;

			bool enabled = !chkPowerOnLevel6.Checked;

			local.Enabled = enabled;

			local.Value = chkPowerOnLevel6.Checked ? 33 : PowerOnLevelMax;
			slPowerOnLevel6.Unit = chkPowerOnLevel6.Checked ? "U" : _unit;

			OnChkPowerOnLevel6_Changed();
		}

		/// <summary>
		/// report a power on level changed event
		/// </summary>
		private void OnChkPowerOnLevel_Changed()
		{
			if (_holdEvents)
			{
				return;
			}

			// check if there are registered users
			EventHandler handler = powerOnLevelSliderValueChangedHandler;

			if (handler == null)
			{
				return;
			}

			// All six power-on level methods raise the same PowerOnLevelSliderValueChanged event with EventArgs.Empty. A
			// subscriber cannot tell from the event which channel changed and has to read every
			// channel.
			handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// report a power on level changed event
		/// </summary>
		private void OnChkPowerOnLevel2_Changed()
		{
			if (_holdEvents)
			{
				return;
			}

			// check if there are registered users
			EventHandler handler = powerOnLevelSliderValueChangedHandler;

			if (handler == null)
			{
				return;
			}

			handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// report a power on level changed event
		/// </summary>
		private void OnChkPowerOnLevel3_Changed()
		{
			if (_holdEvents)
			{
				return;
			}

			// check if there are registered users
			EventHandler handler = powerOnLevelSliderValueChangedHandler;

			if (handler == null)
			{
				return;
			}

			handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// report a power on level changed event
		/// </summary>
		private void OnChkPowerOnLevel4_Changed()
		{
			if (_holdEvents)
			{
				return;
			}

			// check if there are registered users
			EventHandler handler = powerOnLevelSliderValueChangedHandler;

			if (handler == null)
			{
				return;
			}

			handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// report a power on level changed event
		/// </summary>
		private void OnChkPowerOnLevel5_Changed()
		{
			if (_holdEvents)
			{
				return;
			}

			// check if there are registered users
			EventHandler handler = powerOnLevelSliderValueChangedHandler;

			if (handler == null)
			{
				return;
			}

			handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// report a power on level changed event
		/// </summary>
		private void OnChkPowerOnLevel6_Changed()
		{
			if (_holdEvents)
			{
				return;
			}

			// check if there are registered users
			EventHandler handler = powerOnLevelSliderValueChangedHandler;

			if (handler == null)
			{
				return;
			}

			handler(this, EventArgs.Empty);
		}

		private void chkPowerOnLevelSend_CheckedChanged(object sender, EventArgs e)
		{
			OnChkPowerOnLevelSend_Changed();
		}

		private void chkPowerOnLevel2Send_CheckedChanged(object sender, EventArgs e)
		{
			OnChkPowerOnLevel2Send_Changed();
		}

		private void chkPowerOnLevel3Send_CheckedChanged(object sender, EventArgs e)
		{
			OnChkPowerOnLevel3Send_Changed();
		}

		private void chkPowerOnLevel4Send_CheckedChanged(object sender, EventArgs e)
		{
			OnChkPowerOnLevel4Send_Changed();
		}

		private void chkPowerOnLevel5Send_CheckedChanged(object sender, EventArgs e)
		{
			OnChkPowerOnLevel5Send_Changed();
		}

		private void chkPowerOnLevel6Send_CheckedChanged(object sender, EventArgs e)
		{
			OnChkPowerOnLevel6Send_Changed();
		}

		/// <summary>
		/// report a power on level send value changed event
		/// </summary>
		private void OnChkPowerOnLevelSend_Changed()
		{
			if (_holdEvents)
			{
				return;
			}

			// check if there are registered users
			EventHandler handler = channelAddressValueChangedHandler;

			if (handler == null)
			{
				return;
			}

			// All six send methods raise the same ChannelAddressValueChanged event, so the event does not say which
			// channel's send checkbox changed.
			handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// report a power on level send value changed event
		/// </summary>
		private void OnChkPowerOnLevel2Send_Changed()
		{
			if (_holdEvents)
			{
				return;
			}

			// check if there are registered users
			EventHandler handler = channelAddressValueChangedHandler;

			if (handler == null)
			{
				return;
			}

			handler(this, EventArgs.Empty);
		}

		private void OnChkPowerOnLevel3Send_Changed()
		{
			if (_holdEvents)
			{
				return;
			}

			// check if there are registered users
			EventHandler handler = channelAddressValueChangedHandler;

			if (handler == null)
			{
				return;
			}

			handler(this, EventArgs.Empty);
		}

		private void OnChkPowerOnLevel4Send_Changed()
		{
			if (_holdEvents)
			{
				return;
			}

			// check if there are registered users
			EventHandler handler = channelAddressValueChangedHandler;

			if (handler == null)
			{
				return;
			}

			handler(this, EventArgs.Empty);
		}

		private void OnChkPowerOnLevel5Send_Changed()
		{
			if (_holdEvents)
			{
				return;
			}

			// check if there are registered users
			EventHandler handler = channelAddressValueChangedHandler;

			if (handler == null)
			{
				return;
			}

			handler(this, EventArgs.Empty);
		}

		private void OnChkPowerOnLevel6Send_Changed()
		{
			if (_holdEvents)
			{
				return;
			}

			// check if there are registered users
			EventHandler handler = channelAddressValueChangedHandler;

			if (handler == null)
			{
				return;
			}

			handler(this, EventArgs.Empty);
		}

		private void chkSystemFailureLevel_CheckedChanged(object sender, EventArgs e)
		{
			ZentevikSlider local = slSystemFailureLevel;

			bool enabled = !chkSystemFailureLevel.Checked;

			local.Enabled = enabled;

			// This follows the power-on pattern: checked locks the slider at 33 with its channel's
			// own unit, and unchecked restores PowerOnLevelMax and _unit. System failure sliders
			// also reset to PowerOnLevelMax.
			local.Value = chkSystemFailureLevel.Checked ? 33 : PowerOnLevelMax;
			slSystemFailureLevel.Unit = chkSystemFailureLevel.Checked ? "Hz" : _unit;

			OnChkSystemFailureLevel_Changed();
		}

		private void chkSystemFailureLevel2_CheckedChanged(object sender, EventArgs e)
		{
			ZentevikSlider local = slSystemFailureLevel2;

			bool enabled = !chkSystemFailureLevel2.Checked;

			local.Enabled = enabled;

			local.Value = chkSystemFailureLevel2.Checked ? 33 : PowerOnLevelMax;
			slSystemFailureLevel2.Unit = chkSystemFailureLevel2.Checked ? "kHz" : _unit;

			OnChkSystemFailureLevel2_Changed();
		}

		private void chkSystemFailureLevel3_CheckedChanged(object sender, EventArgs e)
		{
			ZentevikSlider local = slSystemFailureLevel3;

			bool enabled = !chkSystemFailureLevel3.Checked;

			local.Enabled = enabled;

			local.Value = chkSystemFailureLevel3.Checked ? 33 : PowerOnLevelMax;
			slSystemFailureLevel3.Unit = chkSystemFailureLevel3.Checked ? "V" : _unit;

			OnChkSystemFailureLevel3_Changed();
		}

		private void chkSystemFailureLevel4_CheckedChanged(object sender, EventArgs e)
		{
			ZentevikSlider local = slSystemFailureLevel4;

			bool enabled = !chkSystemFailureLevel4.Checked;

			local.Enabled = enabled;

			local.Value = chkSystemFailureLevel4.Checked ? 33 : PowerOnLevelMax;
			slSystemFailureLevel4.Unit = chkSystemFailureLevel4.Checked ? "W" : _unit;

			OnChkSystemFailureLevel4_Changed();
		}

		private void chkSystemFailureLevel5_CheckedChanged(object sender, EventArgs e)
		{
			ZentevikSlider local = slSystemFailureLevel5;

			bool enabled = !chkSystemFailureLevel5.Checked;

			local.Enabled = enabled;

			local.Value = chkSystemFailureLevel5.Checked ? 33 : PowerOnLevelMax;
			slSystemFailureLevel5.Unit = chkSystemFailureLevel5.Checked ? "K" : _unit;

			OnChkSystemFailureLevel5_Changed();
		}

		private void chkSystemFailureLevel6_CheckedChanged(object sender, EventArgs e)
		{
			ZentevikSlider local = slSystemFailureLevel6;

			bool enabled = !chkSystemFailureLevel6.Checked;

			local.Enabled = enabled;

			local.Value = chkSystemFailureLevel6.Checked ? 33 : PowerOnLevelMax;
			slSystemFailureLevel6.Unit = chkSystemFailureLevel6.Checked ? "L" : _unit;

			OnChkSystemFailureLevel6_Changed();
		}

		/// <summary>
		/// report a system failure level changed event
		/// </summary>
		private void OnChkSystemFailureLevel_Changed()
		{
			if (_holdEvents)
			{
				return;
			}

			// check if there are registered users
			EventHandler handler = systemFailureSliderValueChangedHandler;

			if (handler == null)
			{
				return;
			}

			// All six system failure methods raise the same SystemFailureSliderValueChanged event with EventArgs.Empty.
			handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// report a system failure level changed event
		/// </summary>
		private void OnChkSystemFailureLevel2_Changed()
		{
			if (_holdEvents)
			{
				return;
			}

			// check if there are registered users
			EventHandler handler = systemFailureSliderValueChangedHandler;

			if (handler == null)
			{
				return;
			}

			handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// report a system failure level changed event
		/// </summary>
		private void OnChkSystemFailureLevel3_Changed()
		{
			if (_holdEvents)
			{
				return;
			}

			// check if there are registered users
			EventHandler handler = systemFailureSliderValueChangedHandler;

			if (handler == null)
			{
				return;
			}

			handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// report a system failure level changed event
		/// </summary>
		private void OnChkSystemFailureLevel4_Changed()
		{
			if (_holdEvents)
			{
				return;
			}

			// check if there are registered users
			EventHandler handler = systemFailureSliderValueChangedHandler;

			if (handler == null)
			{
				return;
			}

			handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// report a system failure level changed event
		/// </summary>
		private void OnChkSystemFailureLevel5_Changed()
		{
			if (_holdEvents)
			{
				return;
			}

			// check if there are registered users
			EventHandler handler = systemFailureSliderValueChangedHandler;

			if (handler == null)
			{
				return;
			}

			handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// report a system failure level changed event
		/// </summary>
		private void OnChkSystemFailureLevel6_Changed()
		{
			if (_holdEvents)
			{
				return;
			}

			// check if there are registered users
			EventHandler handler = systemFailureSliderValueChangedHandler;

			if (handler == null)
			{
				return;
			}

			handler(this, EventArgs.Empty);
		}

		#endregion event handlers

		#endregion Methods
	}
}
