/*
 * Exposes a UART control's channel settings as properties backed by its WinForms text boxes,
 * sliders, check boxes and combo box. Getters read the current control state, and setters hand the
 * update to Threading.ExecuteAction together with this control. Per-channel lists map by index
 * onto the parallel control collections, and writes touch only the first NumberOfActiveChannels
 * entries. The private Set* helpers do the same writes directly, without ExecuteAction and without
 * a null check. SuspentEvents and ResumeEvents only toggle the shared _holdEvents flag.
 */
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
	public partial class ZentevikUARTControl : UserControl
	{
		public string FailureDetectionTimeout
		{
			get
			{
				Debug.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name);

				return this.txtFailureDetectionTimeout.Text;
			}
			set
			{
				Debug.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name);
                // The write is skipped when the text already matches, so an equal value leaves the
                // caret and scroll position alone.
                if (txtFailureDetectionTimeout.Text != value)
				{
                    Threading.ExecuteAction(() =>
                    {
						txtFailureDetectionTimeout.Text = value;
					}, this);
					// Moving the caret to the end and scrolling keeps the end of the new text in
					// view.
					txtFailureDetectionTimeout.SelectionStart = txtFailureDetectionTimeout.TextLength;
					txtFailureDetectionTimeout.ScrollToCaret();
				}
			}
		}

		public string SlaveAddress
		{
			get
			{
				Debug.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name);

				return this.txtSlaveAddress.Text;
			}
			set
			{
				Debug.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name);
                if (txtSlaveAddress.Text != value)
				{
                    Threading.ExecuteAction(() =>
                    {
						txtSlaveAddress.Text = value;
					}, this);
					txtSlaveAddress.SelectionStart = txtSlaveAddress.TextLength;
					txtSlaveAddress.ScrollToCaret();
				}
			}
		}

		/// <summary>
		/// Only the _configuringAllowed field is stored here; no control is updated when it
		/// changes.
		/// </summary>
		public bool ConfiguringAllowed
		{
			get
			{
				Debug.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name);

				return _configuringAllowed;
			}
			set
			{
				Debug.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name);

				if (_configuringAllowed != value)
				{
					_configuringAllowed = value;
				}
			}
		}

		public int PowerOnLevelMax
		{
			get
			{
				Debug.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name);

				return slPowerOnLevel.Maximum;
			}
			set
			{
				Debug.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name);

				// Change detection compares against the cached _powerOnLevelMax, while the getter
				// reads slPowerOnLevel.Maximum instead. If the field already equals the new value,
				// the slider is not touched.
				if (_powerOnLevelMax != value)
				{
					_powerOnLevelMax = value;

					Threading.ExecuteAction(() =>
					{
						slPowerOnLevel.Maximum = value;
					}, this);
				}
			}
		}

		public List<int> PoweronLevel
		{
			get
			{
				Debug.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name);

				// Returns the value of every slider, not only the active channels.
				return _powersliders.Select(item => item.Value).ToList();
			}
			set
			{
				Debug.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name);

				Threading.ExecuteAction(() =>
				{
					// A null list leaves every slider unchanged.
					if (value == null)
					{
						return;
					}

					// Only the first NumberOfActiveChannels sliders are written. With 4 active
					// channels, value must hold at least 4 entries or indexing throws, and any
					// extra entries are ignored.
					for (int i = 0; i < NumberOfActiveChannels; i++)
					{
						var slChannel = _powersliders[i];
						slChannel.Value = value[i];
					}
				}, this);
			}
		}

		public List<bool> PoweronLevelDoNothing
		{
			get
			{
				Debug.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name);

				// Refreshes the cached list and returns that same instance, not a copy.
				_powerdonothingList = _powerdonothing.Select(item => item.Checked).ToList();

				return _powerdonothingList;
			}
			set
			{
				Debug.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name);

				Threading.ExecuteAction(() =>
				{
					if (value == null)
					{
						return;
					}

					for (int i = 0; i < NumberOfActiveChannels; i++)
					{
						var chkChannel = _powerdonothing[i];
						chkChannel.Checked = value[i];
					}
				}, this);
			}
		}

		public List<bool> SystemFailureLevelDoNothing
		{
			get
			{
				Debug.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name);

				_systemdonothingList = _systemdonothing.Select(item => item.Checked).ToList();

				return _systemdonothingList;
			}
			set
			{
				Debug.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name);

				Threading.ExecuteAction(() =>
				{
					if (value == null)
					{
						return;
					}

					for (int i = 0; i < NumberOfActiveChannels; i++)
					{
						var chkChannel = _systemdonothing[i];
						chkChannel.Checked = value[i];
					}

				}, this);
			}
		}

		public List<int> SystemFailureLevel
		{
			get
			{
				Debug.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name);

				return _systemsliders.Select(item => item.Value).ToList();
			}
			set
			{
				Debug.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name);

				Threading.ExecuteAction(() =>
				{
					if (value == null)
					{
						return;
					}

					for (int i = 0; i < NumberOfActiveChannels; i++)
					{
						var slChannel = _systemsliders[i];
						slChannel.Value = value[i];
					}

				}, this);
			}
		}

		public List<int> ChannelAddress
		{
			get
			{
				Debug.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name);

				// int.Parse throws FormatException when a box holds non-numeric or empty text.
				_channelAddressList = _channelAddress.Select(item => int.Parse(item.Text)).ToList();

				// Returns a copy, so callers changing the list do not alter the cache.
				return new List<int>(_channelAddressList);
			}
			set
			{
				Debug.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name);

				// This is a reference comparison. A list taken from the getter is always a copy,
				// so passing it back still writes to the boxes.
				if (_channelAddressList != value)
				{
					Threading.ExecuteAction(() =>
					{
						// Loops over value.Count rather than NumberOfActiveChannels, so value must
						// not have more entries than _channelAddress has boxes.
						for (int i = 0; i < value.Count; i++)
						{
							_channelAddress[i].Text = value[i].ToString();
							_channelAddress[i].SelectionStart = _channelAddress[i].TextLength;
							_channelAddress[i].ScrollToCaret();
						}
					}, this);
				}
			}
		}

		/// <summary>
		/// Only sets the flag and does not detach any handler. There is no nesting count, so one
		/// ResumeEvents call clears it after any number of suspends.
		/// </summary>
		public void SuspentEvents()
		{
			Debug.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name);

			_holdEvents = true;
		}

		public void ResumeEvents()
		{
			Debug.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name);

			_holdEvents = false;
		}

		/// <summary>
		/// Binds the id-to-name pairs to the protocol combo, then selects the default id by its
		/// key.
		/// </summary>
		public void CPConfigurations(Dictionary<int, string> configurations, int defaultConfigMode)
		{
			AssignDataSource(cboControlProtocol, configurations, defaultConfigMode);
			cboControlProtocol.SelectedValue = defaultConfigMode;
		}

		/// <summary>
		/// The caller must pass at least NumberOfActiveChannels entries. Unlike the property
		/// setters, this writes directly.
		/// </summary>
		private void SetPoweronLevel(List<int> uartChannelValues)
		{
			for (int i = 0; i < NumberOfActiveChannels; i++)
			{
				var slChannel = _powersliders[i];

				slChannel.Value = uartChannelValues[i];
			}
		}

		private void SetPoweronLevelDoNothing(List<bool> uartChannelValues)
		{
			for (int i = 0; i < NumberOfActiveChannels; i++)
			{
				var chkChannel = _powerdonothing[i];

				chkChannel.Checked = uartChannelValues[i];
			}
		}

		private void SetSystemDoNothingLevel(List<bool> uartChannelValues)
		{
			for (int i = 0; i < NumberOfActiveChannels; i++)
			{
				var chkChannel = _systemdonothing[i];

				chkChannel.Checked = uartChannelValues[i];
			}
		}

		private void SetSystemLevel(List<int> uartChannelValues)
		{
			for (int i = 0; i < NumberOfActiveChannels; i++)
			{
				var slChannel = _systemsliders[i];

				slChannel.Value = uartChannelValues[i];
			}
		}

		/// <summary>
		/// Each address is written as decimal text and scrolled to its end, matching the
		/// ChannelAddress setter.
		/// </summary>
		private void SetChannelAddresses(List<int> uartChannelValues)
		{
			for (int i = 0; i < NumberOfActiveChannels; i++)
			{
				var txtChannel = _channelAddress[i];

				txtChannel.Text = uartChannelValues[i].ToString();
				txtChannel.SelectionStart = txtChannel.TextLength;
				txtChannel.ScrollToCaret();
			}
		}
	}
}
