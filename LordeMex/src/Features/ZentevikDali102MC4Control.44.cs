/*
 * Fills a four-channel settings panel from a device reached through a memory-map communication
 * object. It first decides, per channel and per feature (power-on level, system failure level, max
 * and min level, operating mode, short address), which controls the flags read from
 * phil.DevicePropertiesMap.PropMap allow. It then hides the disallowed controls and calls the
 * device's callback-style getters for the rest. Each callback writes the value into its control,
 * applies the range cached in _maxLevel and _minLevel, and clears the control's status. IsLoaded
 * is set false at the start and true only at the end of the memory-map path.
 */
using System.Windows.Forms;

using Utility;
using Languages;

namespace LordeMex.Features
{
	#region Types
	#endregion Types


	public partial class ZentevikDali102MC4Control : UserControl
	{
		#region Properties
		#endregion Properties


		#region Methods
		/// <summary>
		/// Reads the selected device's supported features and current values into the controls.
		/// Requires _commObj to be exactly a MemoryMapCommunication: the GetType comparison rejects
		/// derived types. _device_Selected must also be castable to MemoryMapDevice. If _commObj is
		/// not a memory-map object, nothing is shown or read and IsLoaded stays false.
		/// </summary>
		private void init()
		{
			// Each flag starts true (hidden) and is only cleared when a feature is supported. hide
			// covers the level groups as a whole. Operating mode and short address support never
			// clear it, so a device supporting only those still has every level group hidden by
			// the final block.
			bool hide = true;
			bool pwrHide1 = true;
			bool pwrHide2 = true;
			bool pwrHide3 = true;
			bool pwrHide4 = true;
			bool mpHide1 = true;
			bool mpHide2 = true;
			bool mpHide3 = true;
			bool mpHide4 = true;
			bool mlHide1 = true;
			bool mlHide2 = true;
			bool mlHide3 = true;
			bool mlHide4 = true;
			bool sfLevelHide1 = true;
			bool sfLevelHide2 = true;
			bool sfLevelHide3 = true;
			bool sfLevelHide4 = true;
			bool oprModeHide = true;
			bool oprModeHide2 = true;
			bool oprModeHide3 = true;
			bool oprModeHide4 = true;
			bool inputHide = true;
			bool inputHide2 = true;
			bool inputHide3 = true;
			bool inputHide4 = true;

			// Stays false while the controls are being filled. It is only set back to true at the
			// end of the memory-map branch.
			this.IsLoaded = false;

			// A null communication object leads to no work at all, and IsLoaded is left false.
			if(null == _commObj)
			{

			}
			else  if(_commObj.GetType() == typeof(DaliLib.MemoryMapCommunication))
			{
				
				((MemoryMapCommunication)_commObj).ApplicationStatus += new MemoryMapApplicationStatusChangedEvent(_daliMemoryMap_ApplicationStatus);
				// The status handler above is added with +=, so each call to init adds another
				// subscription. This cast throws InvalidCastException if the selected device is
				// not a MemoryMapDevice.
				MemoryMapDevice _device = (MemoryMapDevice)_device_Selected;
				
				// With start address 0, features are enabled only for the first _inputCount
				// channels. For example, _inputCount 2 runs cases 0 and 1, so channels 3 and 4
				// stay hidden even when the map supports them. A count above 4 runs no extra
				// cases, and a count of 0 leaves every flag true.
				if(0 == _startAdd)
				{
					for(int i = 0; i < _inputCount; i++)
					{
						switch(i)
						{
							// Every case clears hide, even when the map supports none of the level
							// features.
							case 0:
								hide = false;
								// Each supported feature clears only this channel's own flag.
								if(phil.DevicePropertiesMap.PropMap._pwronsupported)
								{
									pwrHide1 = false;
								}
								if(phil.DevicePropertiesMap.PropMap._mplevelfuncsupported)
								{
									mpHide1 = false;
								}
								if(phil.DevicePropertiesMap.PropMap._mllevelfuncsupported)
								{
									mlHide1 = false;
								}
								if(phil.DevicePropertiesMap.PropMap._sflevelsupported)
								{
									sfLevelHide1 = false;
								}
								if(phil.DevicePropertiesMap.PropMap._oprmodesupported)
								{
									oprModeHide = false;
								}
								if(phil.DevicePropertiesMap.PropMap._shortaddsupported)
								{
									inputHide = false;
								}
								break;
							// Cases 1 to 3 repeat case 0 for channels 2 to 4 with their own flags.
							case 1:
								hide = false;
								if(phil.DevicePropertiesMap.PropMap._pwronsupported)
								{
									pwrHide2 = false;
								}
								if(phil.DevicePropertiesMap.PropMap._mplevelfuncsupported)
								{
									mpHide2 = false;
								}
								if(phil.DevicePropertiesMap.PropMap._mllevelfuncsupported)
								{
									mlHide2 = false;
								}
								if(phil.DevicePropertiesMap.PropMap._sflevelsupported)
								{
									sfLevelHide2 = false;
								}
								if(phil.DevicePropertiesMap.PropMap._oprmodesupported)
								{
									oprModeHide2 = false;
								}
								if(phil.DevicePropertiesMap.PropMap._shortaddsupported)
								{
									inputHide2 = false;
								}
								break;
							case 2:
								hide = false;
								if(phil.DevicePropertiesMap.PropMap._pwronsupported)
								{
									pwrHide3 = false;
								}
								if(phil.DevicePropertiesMap.PropMap._mplevelfuncsupported)
								{
									mpHide3 = false;
								}
								if(phil.DevicePropertiesMap.PropMap._mllevelfuncsupported)
								{
									mlHide3 = false;
								}
								if(phil.DevicePropertiesMap.PropMap._sflevelsupported)
								{
									sfLevelHide3 = false;
								}
								if(phil.DevicePropertiesMap.PropMap._oprmodesupported)
								{
									oprModeHide3 = false;
								}
								if(phil.DevicePropertiesMap.PropMap._shortaddsupported)
								{
									inputHide3 = false;
								}
								break;
							case 3:
								hide = false;
								if(phil.DevicePropertiesMap.PropMap._pwronsupported)
								{
									pwrHide4 = false;
								}
								if(phil.DevicePropertiesMap.PropMap._mplevelfuncsupported)
								{
									mpHide4 = false;
								}
								if(phil.DevicePropertiesMap.PropMap._mllevelfuncsupported)
								{
									mlHide4 = false;
								}
								if(phil.DevicePropertiesMap.PropMap._sflevelsupported)
								{
									sfLevelHide4 = false;
								}
								if(phil.DevicePropertiesMap.PropMap._oprmodesupported)
								{
									oprModeHide4 = false;
								}
								if(phil.DevicePropertiesMap.PropMap._shortaddsupported)
								{
									inputHide4 = false;
								}
								break;
						}
					}
				}
				else
				{
					// With any other start address, _inputCount is ignored: each supported feature
					// is enabled on all four channels at once. Here hide is cleared only by the
					// four level features.
					if(phil.DevicePropertiesMap.PropMap._pwronsupported)
					{
						hide = false;
						pwrHide1 = false;
						pwrHide2 = false;
						pwrHide3 = false;
						pwrHide4 = false;
					}
					if(phil.DevicePropertiesMap.PropMap._mplevelfuncsupported)
					{
						hide = false;
						mpHide1 = false;
						mpHide2 = false;
						mpHide3 = false;
						mpHide4 = false;
					}
					if(phil.DevicePropertiesMap.PropMap._mllevelfuncsupported)
					{
						hide = false;
						mlHide1 = false;
						mlHide2 = false;
						mlHide3 = false;
						mlHide4 = false;
					}
					if(phil.DevicePropertiesMap.PropMap._sflevelsupported)
					{
						hide = false;
						sfLevelHide1 = false;
						sfLevelHide2 = false;
						sfLevelHide3 = false;
						sfLevelHide4 = false;
					}
					// Operating mode and short address leave hide untouched in this branch too.
					if(phil.DevicePropertiesMap.PropMap._oprmodesupported)
					{
						oprModeHide = false;
						oprModeHide2 = false;
						oprModeHide3 = false;
						oprModeHide4 = false;
					}
					if(phil.DevicePropertiesMap.PropMap._shortaddsupported)
					{
						inputHide = false;
						inputHide2 = false;
						inputHide3 = false;
						inputHide4 = false;
					}
				}
				
				// The device range is cached once here. Every level callback below reads it to set
				// slider bounds, so it must be assigned before any getter is called.
				_maxLevel = _device.MaxLevel;
				_minLevel = _device.MinLevel;

				// A hidden channel turns off all four of its parts: check box, slider, group box
				// and decorator. A shown one asks the device for the current value instead.
				if(pwrHide1)
				{
					chkPowerOnLevel.Visible = false;
					slPowerOnLevel.Visible = false;
					grpPowerOnLevel.Visible = false;
					_decoratorPowerOnLevel.Visible = false;
				}
				else
				{
					// The callback resets WidgetStatus to Normal and clears the decorator message,
					// so any earlier unsaved marking is dropped on reload.
					_device.GetPowerOnLevelAsync((value) =>
					{
						// A power-on level of 0 leaves the box unticked and any other value ticks
						// it, so the box mirrors whether the level is non-zero. The value is
						// written to the slider before its Maximum and Minimum are set.
						if(0 == value)
						{
							chkPowerOnLevel.Checked = false;
						}
						else
						{
							chkPowerOnLevel.Checked = true;
						}
						slPowerOnLevel.Value = value;
						slPowerOnLevel.Maximum = _maxLevel;
						slPowerOnLevel.Minimum = _minLevel;
						slPowerOnLevel.WidgetStatus = BorderStatus.Normal;
						_decoratorPowerOnLevel.StatusMessage = string.Empty;
					});
				}
				// Channels 2 to 4 repeat the channel 1 pattern, each with its own getter, slider
				// and decorator.
				if(pwrHide2)
				{
					chkPowerOnLevel2.Visible = false;
					slPowerOnSlider2.Visible = false;
					grpPowerOnLevel2.Visible = false;
					_decoratorPowerOnLevel_2.Visible = false;
				}
				else
				{
					_device.GetPowerOnLevel2Async((value) =>
					{
						if(0 == value)
						{
							chkPowerOnLevel2.Checked = false;
						}
						else
						{
							chkPowerOnLevel2.Checked = true;
						}
						slPowerOnSlider2.Value = value;
						slPowerOnSlider2.Maximum = _maxLevel;
						slPowerOnSlider2.Minimum = _minLevel;
						slPowerOnSlider2.WidgetStatus = BorderStatus.Normal;
						_decoratorPowerOnLevel_2.StatusMessage = string.Empty;
					});
				}
				if(pwrHide3)
				{
					chkPowerOnLevel3.Visible = false;
					slPowerOnSlider3.Visible = false;
					grpPowerOnLevel3.Visible = false;
					_decoratorPowerOnLevel_3.Visible = false;
				}
				else
				{
					
					_device.GetPowerOnLevel3Async((value) =>
					{
						if(0 == value)
						{
							chkPowerOnLevel3.Checked = false;
						}
						else
						{
							chkPowerOnLevel3.Checked = true;
						}
						slPowerOnSlider3.Value = value;
						slPowerOnSlider3.Maximum = _maxLevel;
						slPowerOnSlider3.Minimum = _minLevel;
						slPowerOnSlider3.WidgetStatus = BorderStatus.Normal;
						_decoratorPowerOnLevel_3.StatusMessage = string.Empty;
					});
				}
				if(pwrHide4)
				{
					chkPowerOnLevel4.Visible = false;
					slPowerOnSlider4.Visible = false;
					grpPowerOnLevel4.Visible = false;
					_decoratorPowerOnLevel_4.Visible = false;
				}
				else
				{
					_device.GetPowerOnLevel4Async((value) =>
					{
						if(0 == value)
						{
							chkPowerOnLevel4.Checked = false;
						}
						else
						{
							chkPowerOnLevel4.Checked = true;
						}
						slPowerOnSlider4.Value = value;
						slPowerOnSlider4.Maximum = _maxLevel;
						slPowerOnSlider4.Minimum = _minLevel;
						slPowerOnSlider4.WidgetStatus = BorderStatus.Normal;
						_decoratorPowerOnLevel_4.StatusMessage = string.Empty;
					});
				}
				// System failure level uses the same rule as power-on level: a value of 0 unticks
				// the box.
				if(sfLevelHide1)
				{
					chkSystemFailureLevel.Visible = false;
					slSystemFailureLevel.Visible = false;
					grpSystemFailureLevel.Visible = false;
					_decoratorSystemFailureLevel.Visible = false;
				}
				else
				{
					_device.GetSystemFailureLevelAsync((value) =>
					{
						if(0 == value)
						{
							chkSystemFailureLevel.Checked = false;
						}
						else
						{
							chkSystemFailureLevel.Checked = true;
						}
						slSystemFailureLevel.Value = value;
						slSystemFailureLevel.Maximum = _maxLevel;
						slSystemFailureLevel.Minimum = _minLevel;
						slSystemFailureLevel.WidgetStatus = BorderStatus.Normal;
						_decoratorSystemFailureLevel.StatusMessage = string.Empty;
					});
				}
				if(sfLevelHide2)
				{
					chkSystemFailureLevel2.Visible = false;
					slSystemFailureLevel2.Visible = false;
					grpSystemFailureLevel2.Visible = false;
					_decoratorSystemFailureLevel_2.Visible = false;
				}
				else
				{
					_device.GetSystemFailureLevel2Async((value) =>
					{
						if(0 == value)
						{
							chkSystemFailureLevel2.Checked = false;
						}
						else
						{
							chkSystemFailureLevel2.Checked = true;
						}
						slSystemFailureLevel2.Value = value;
						slSystemFailureLevel2.Maximum = _maxLevel;
						slSystemFailureLevel2.Minimum = _minLevel;
						slSystemFailureLevel2.WidgetStatus = BorderStatus.Normal;
						_decoratorSystemFailureLevel_2.StatusMessage = string.Empty;
					});
				}
				if(sfLevelHide3)
				{
					chkSystemFailureLevel3.Visible = false;
					slSystemFailureLevel3.Visible = false;
					grpSystemFailureLevel3.Visible = false;
					_decoratorSystemFailureLevel_3.Visible = false;
				}
				else
				{
					
					_device.GetSystemFailureLevel3Async((value) =>
					{
						if(0 == value)
						{
							chkSystemFailureLevel3.Checked = false;
						}
						else
						{
							chkSystemFailureLevel3.Checked = true;
						}
						slSystemFailureLevel3.Value = value;
						slSystemFailureLevel3.Maximum = _maxLevel;
						slSystemFailureLevel3.Minimum = _minLevel;
						slSystemFailureLevel3.WidgetStatus = BorderStatus.Normal;
						_decoratorSystemFailureLevel_3.StatusMessage = string.Empty;
					});
				}
				if(sfLevelHide4)
				{
					chkSystemFailureLevel4.Visible = false;
					slSystemFailureLevel4.Visible = false;
					grpSystemFailureLevel4.Visible = false;
					_decoratorSystemFailureLevel_4.Visible = false;
				}
				else
				{
					_device.GetSystemFailureLevel4Async((value) =>
					{
						if(0 == value)
						{
							chkSystemFailureLevel4.Checked = false;
						}
						else
						{
							chkSystemFailureLevel4.Checked = true;
						}
						slSystemFailureLevel4.Value = value;
						slSystemFailureLevel4.Maximum = _maxLevel;
						slSystemFailureLevel4.Minimum = _minLevel;
						slSystemFailureLevel4.WidgetStatus = BorderStatus.Normal;
						_decoratorSystemFailureLevel_4.StatusMessage = string.Empty;
					});
				}
// Set Max
				if(mpHide1)
				{
					// The max and min groups have no check box, so hiding turns off only the
					// slider, group box and decorator.
					slMaxLevel.Visible = false;
                    grpMaxLevel.Visible = false;
					_decoratorMaxLevel.Visible = false;
				}
				else
				{
					_device.GetMaxLevelAsync((value) =>
					{
						// InnerMinValue is pinned to the device minimum here. The min-level
						// sliders instead pin InnerMaxValue to the device maximum.
						slMaxLevel.Value = value;
						slMaxLevel.Maximum = _maxLevel;
						slMaxLevel.Minimum = _minLevel;
						slMaxLevel.InnerMinValue = _minLevel;
						slMaxLevel.WidgetStatus = BorderStatus.Normal;
						_decoratorMaxLevel.StatusMessage = string.Empty;
					});
				}
				if(mpHide2)
				{
					slMaxLevel2.Visible = false;
                    grpMaxLevel2.Visible = false;
					_decoratorMaxLevel_2.Visible = false;
				}
				else
				{
					_device.GetMaxLevel2Async((value) =>
					{
						slMaxLevel2.Value = value;
						slMaxLevel2.Maximum = _maxLevel;
						slMaxLevel2.Minimum = _minLevel;
						slMaxLevel2.InnerMinValue = _minLevel;
						slMaxLevel2.WidgetStatus = BorderStatus.Normal;
						_decoratorMaxLevel_2.StatusMessage = string.Empty;
					});
				}
				if(mpHide3)
				{
					slMaxLevel3.Visible = false;
                    grpMaxLevel3.Visible = false;
					_decoratorMaxLevel_3.Visible = false;
				}
				else
				{
					
					_device.GetMaxLevel3Async((value) =>
					{
						slMaxLevel3.Value = value;
						slMaxLevel3.Maximum = _maxLevel;
						slMaxLevel3.Minimum = _minLevel;
						slMaxLevel3.InnerMinValue = _minLevel;
						slMaxLevel3.WidgetStatus = BorderStatus.Normal;
						_decoratorMaxLevel_3.StatusMessage = string.Empty;
					});
				}
				if(mpHide4)
				{
					slMaxLevel4.Visible = false;
                    grpMaxLevel4.Visible = false;
					_decoratorMaxLevel_4.Visible = false;
				}
				else
				{
					_device.GetMaxLevel4Async((value) =>
					{
						slMaxLevel4.Value = value;
						slMaxLevel4.Maximum = _maxLevel;
						slMaxLevel4.Minimum = _minLevel;
						slMaxLevel4.InnerMinValue = _minLevel;
						slMaxLevel4.WidgetStatus = BorderStatus.Normal;
						_decoratorMaxLevel_4.StatusMessage = string.Empty;
					});
				}

// Set Min
				if(mlHide1)
				{
					slMinLevel.Visible = false;
                    grpMinLevel.Visible = false;
					_decoratorMinLevel.Visible = false;
				}
				else
				{
					_device.GetMinLevelAsync((value) =>
					{
						// Mirror of the max-level callback: InnerMaxValue is set from the cached
						// device maximum rather than InnerMinValue.
						slMinLevel.Value = value;
						slMinLevel.Maximum = _maxLevel;
						slMinLevel.Minimum = _minLevel;
						slMinLevel.InnerMaxValue = _maxLevel;
						slMinLevel.WidgetStatus = BorderStatus.Normal;
						_decoratorMinLevel.StatusMessage = string.Empty;
					});
				}
				if(mlHide2)
				{
					slMinLevel2.Visible = false;
                    grpMinLevel2.Visible = false;
					_decoratorMinLevel_2.Visible = false;
				}
				else
				{
					_device.GetMinLevel2Async((value) =>
					{
						slMinLevel2.Value = value;
						slMinLevel2.Maximum = _maxLevel;
						slMinLevel2.Minimum = _minLevel;
						slMinLevel2.InnerMaxValue = _maxLevel;
						slMinLevel2.WidgetStatus = BorderStatus.Normal;
						_decoratorMinLevel_2.StatusMessage = string.Empty;
					});
				}
				if(mlHide3)
				{
					slMinLevel3.Visible = false;
                    grpMinLevel3.Visible = false;
					_decoratorMinLevel_3.Visible = false;
				}
				else
				{
					
					_device.GetMinLevel3Async((value) =>
					{
						slMinLevel3.Value = value;
						slMinLevel3.Maximum = _maxLevel;
						slMinLevel3.Minimum = _minLevel;
						slMinLevel3.InnerMaxValue = _maxLevel;
						slMinLevel3.WidgetStatus = BorderStatus.Normal;
						_decoratorMinLevel_3.StatusMessage = string.Empty;
					});
				}
				if(mlHide4)
				{
					slMinLevel4.Visible = false;
                    grpMinLevel4.Visible = false;
					_decoratorMinLevel_4.Visible = false;
				}
				else
				{
					_device.GetMinLevel4Async((value) =>
					{
						slMinLevel4.Value = value;
						slMinLevel4.Maximum = _maxLevel;
						slMinLevel4.Minimum = _minLevel;
						slMinLevel4.InnerMaxValue = _maxLevel;
						slMinLevel4.WidgetStatus = BorderStatus.Normal;
						_decoratorMinLevel_4.StatusMessage = string.Empty;
					});
				}
				// Operating mode has only a panel to hide. When shown, its spin box gets the fixed
				// range 0 to 255, not the device level range.
				if(oprModeHide)
				{
					pnlOperatingMode.Visible = false;
				}
				else
				{
					_device.GetOperatingModeAsync((value) =>
					{
						// As with the sliders, the value is assigned before the bounds are set.
						nudOperatingMode.Value = value;
						nudOperatingMode.Minimum = 0;
						nudOperatingMode.Maximum = 255;
						nudOperatingMode.WidgetStatus = BorderStatus.Normal;
						_decoratorOperatingMode.StatusMessage = string.Empty;
					});
				}
				if(oprModeHide2)
				{
					pnlOperatingMode2.Visible = false;
				}
				else
				{
					_device.GetOperatingMode2Async((value) =>
					{
						nudOperatingMode2.Value = value;
						nudOperatingMode2.Minimum = 0;
						nudOperatingMode2.Maximum = 255;
						nudOperatingMode2.WidgetStatus = BorderStatus.Normal;
						_decoratorOperatingMode_2.StatusMessage = string.Empty;
					});
				}
				if(oprModeHide3)
				{
					pnlOperatingMode3.Visible = false;
				}
				else
				{
					_device.GetOperatingMode3Async((value) =>
					{
						nudOperatingMode3.Value = value;
						nudOperatingMode3.Minimum = 0;
						nudOperatingMode3.Maximum = 255;
						nudOperatingMode3.WidgetStatus = BorderStatus.Normal;
						_decoratorOperatingMode_3.StatusMessage = string.Empty;
					});
				}
				if(oprModeHide4)
				{
					pnlOperatingMode4.Visible = false;
				}
				else
				{
					_device.GetOperatingMode4Async((value) =>
					{
						nudOperatingMode4.Value = value;
						nudOperatingMode4.Minimum = 0;
						nudOperatingMode4.Maximum = 255;
						nudOperatingMode4.WidgetStatus = BorderStatus.Normal;
						_decoratorOperatingMode_4.StatusMessage = string.Empty;
					});
				}
				// The first input's panel hides as a whole. Its spin box status is driven by the
				// address bit state fetched below.
				if(inputHide)
				{
					pnlInput.Visible = false;
				}
				else
				{
					// For every device type except PLCCollectorInterfaceUnitDT,
					// SetAddressBitState(_startAdd) runs on a new thread. That thread is started
					// and not joined, so nothing here waits for it before the getter is called.
					if(_device.DeviceType != (byte)eDeviceStatus.PLCCollectorInterfaceUnitDT)
					{
						//this will require a device level call to get atb
						(new System.Threading.Thread(new System.Threading.ThreadStart(() =>
						{
							((MemoryMapDevice)_device).SetAddressBitState(_startAdd);
						}))).Start();
					}
					_device.GetShortAddressAsync((value) =>
					{
						MemoryMapDevice _dev = (MemoryMapDevice)_device;
						nudShortAddress.Value = value;
						// The OnShortAdrLsb bit marks the first address as modified. The spin box
						// then shows UnSaved and the shared _decoratorInput shows a message;
						// otherwise both return to normal.
						if(_dev.AddrSetAtb.Bits.OnShortAdrLsb)
						{
							nudShortAddress.WidgetStatus = BorderStatus.UnSaved;
							_decoratorInput.StatusMessage = "Input modified";
						}
						else
						{
							nudShortAddress.WidgetStatus = BorderStatus.Normal;
							_decoratorInput.StatusMessage = string.Empty;
						}
					});
					// Unlike the level controls, the 0 to 63 range is set outside the callback,
					// directly after the request.
					nudShortAddress.Minimum = 0;
					nudShortAddress.Maximum = 63;
				}
				if(inputHide2)
				{
					pnlInput2.Visible = false;
				}
				else
				{
					// For the second input, only PLCCollectorInterfaceUnitDT refreshes the address
					// bit state (at _startAdd + 1) and checks OnShortAdrMsb. That status goes to
					// the same _decoratorInput used by the first input. Other device types just
					// load the value and change no status.
					if(_device.DeviceType == (byte)eDeviceStatus.PLCCollectorInterfaceUnitDT)
					{
						//this will require a device level call to get atb
						(new System.Threading.Thread(new System.Threading.ThreadStart(() =>
						{
							((MemoryMapDevice)_device).SetAddressBitState(_startAdd + 1);
						}))).Start();
						_device.GetShortAddress2Async((value) =>
						{
							MemoryMapDevice _dev = (MemoryMapDevice)_device;
							nudShortAddress2.Value = value;
							if(_dev.AddrSetAtb.Bits.OnShortAdrMsb)
							{
								nudShortAddress2.WidgetStatus = BorderStatus.UnSaved;
								_decoratorInput.StatusMessage = "Input modified";
							}
							else
							{
								nudShortAddress2.WidgetStatus = BorderStatus.Normal;
								_decoratorInput.StatusMessage = string.Empty;
							}
						});
					}
					else
					{
						_device.GetShortAddress2Async((value) =>
						{
							nudShortAddress2.Value = value;
						});
					}

					nudShortAddress2.Minimum = 0;
					nudShortAddress2.Maximum = 63;
				}
				if(inputHide3)
				{
					pnlInput3.Visible = false;
				}
				else
				{
					// Inputs 3 and 4 only load the value, with no modified-state check and no
					// status change.
					_device.GetShortAddress3Async((value) =>
					{
						nudShortAddress3.Value = value;
					});

					nudShortAddress3.Minimum = 0;
					nudShortAddress3.Maximum = 63;
				}
				if(inputHide4)
				{
					pnlInput4.Visible = false;
				}
				else
				{
					_device.GetShortAddress4Async((value) =>
					{
						nudShortAddress4.Value = value;
					});

					nudShortAddress4.Minimum = 0;
					nudShortAddress4.Maximum = 63;
				}

				// Layout is suspended only around the final visibility overrides.
				// ResumeLayout(true) then performs the pending layout at once.
				this.SuspendLayout();

                // For device type 243 with the first power-on level shown, the first slider is
                // overwritten straight from the device's UShortData cache. The word is read at
                // _startAdd + AreaLayout2Offset - 2 and only its low byte is kept: a stored 0x1234
                // gives 0x34, which is 52. The check box is made visible but its Checked state is
                // not changed here.
                if(243 == _device.DeviceType && false == pwrHide1)
                {
                    int ushort_val = _device.UShortData[(_startAdd + (int)eRPAreaLayout.AreaLayout2Offset) - 2];
                    chkPowerOnLevel.Visible = true;
                    slPowerOnLevel.Value = ushort_val & 0x00FF;
                }
                // More than three inputs forces every power-on and system failure check box,
                // slider and decorator visible, plus all sixteen group boxes, overriding the
                // per-feature hides above. The max and min sliders and their decorators are not
                // touched, so they keep their earlier state.
                if(_inputCount > 3)
                {
                    grpMaxLevel.Visible = true;
                    grpMaxLevel2.Visible = true;
                    grpMaxLevel3.Visible = true;
                    grpMaxLevel4.Visible = true;
                    grpMinLevel.Visible = true;
                    grpMinLevel2.Visible = true;
                    grpMinLevel3.Visible = true;
                    grpMinLevel4.Visible = true;
                    grpPowerOnLevel.Visible = true;
                    grpPowerOnLevel2.Visible = true;
                    grpPowerOnLevel3.Visible = true;
                    grpPowerOnLevel4.Visible = true;
                    grpSystemFailureLevel.Visible = true;
                    grpSystemFailureLevel2.Visible = true;
                    grpSystemFailureLevel3.Visible = true;
                    grpSystemFailureLevel4.Visible = true;

                    chkPowerOnLevel.Visible = true;
                    chkPowerOnLevel2.Visible = true;
                    chkPowerOnLevel3.Visible = true;
                    chkPowerOnLevel4.Visible = true;
                    chkSystemFailureLevel.Visible = true;
                    chkSystemFailureLevel2.Visible = true;
                    chkSystemFailureLevel3.Visible = true;
                    chkSystemFailureLevel4.Visible = true;

                    slPowerOnLevel.Visible = true;
                    slPowerOnSlider2.Visible = true;
                    slPowerOnSlider3.Visible = true;
                    slPowerOnSlider4.Visible = true;
                    slSystemFailureLevel.Visible = true;
                    slSystemFailureLevel2.Visible = true;
                    slSystemFailureLevel3.Visible = true;
                    slSystemFailureLevel4.Visible = true;

                    _decoratorPowerOnLevel.Visible = true;
                    _decoratorPowerOnLevel_2.Visible = true;
                    _decoratorPowerOnLevel_3.Visible = true;
                    _decoratorPowerOnLevel_4.Visible = true;
                    _decoratorSystemFailureLevel.Visible = true;
                    _decoratorSystemFailureLevel_2.Visible = true;
                    _decoratorSystemFailureLevel_3.Visible = true;
                    _decoratorSystemFailureLevel_4.Visible = true;
                }
				// Runs after the block above, so it wins when no case or level feature cleared
				// hide. It then hides every group box and every power-on and system failure check
				// box, slider and decorator, whatever _inputCount is.
				if(hide)
				{
					grpMaxLevel.Visible = false;
					grpMaxLevel2.Visible = false;
					grpMaxLevel3.Visible = false;
					grpMaxLevel4.Visible = false;
					grpMinLevel.Visible = false;
					grpMinLevel2.Visible = false;
					grpMinLevel3.Visible = false;
					grpMinLevel4.Visible = false;
					grpPowerOnLevel.Visible = false;
					grpPowerOnLevel2.Visible = false;
					grpPowerOnLevel3.Visible = false;
					grpPowerOnLevel4.Visible = false;
					grpSystemFailureLevel.Visible = false;
					grpSystemFailureLevel2.Visible = false;
					grpSystemFailureLevel3.Visible = false;
					grpSystemFailureLevel4.Visible = false;

					chkPowerOnLevel.Visible = false;
					chkPowerOnLevel2.Visible = false;
					chkPowerOnLevel3.Visible = false;
					chkPowerOnLevel4.Visible = false;
					chkSystemFailureLevel.Visible = false;
					chkSystemFailureLevel2.Visible = false;
					chkSystemFailureLevel3.Visible = false;
					chkSystemFailureLevel4.Visible = false;

					slPowerOnLevel.Visible = false;
					slPowerOnSlider2.Visible = false;
					slPowerOnSlider3.Visible = false;
					slPowerOnSlider4.Visible = false;
					slSystemFailureLevel.Visible = false;
					slSystemFailureLevel2.Visible = false;
					slSystemFailureLevel3.Visible = false;
					slSystemFailureLevel4.Visible = false;

					_decoratorPowerOnLevel.Visible = false;
					_decoratorPowerOnLevel_2.Visible = false;
					_decoratorPowerOnLevel_3.Visible = false;
					_decoratorPowerOnLevel_4.Visible = false;
					_decoratorSystemFailureLevel.Visible = false;
					_decoratorSystemFailureLevel_2.Visible = false;
					_decoratorSystemFailureLevel_3.Visible = false;
					_decoratorSystemFailureLevel_4.Visible = false;
				}

				// Set after every getter has been called. The method does not itself wait for any
				// callback to deliver its value.
				this.IsLoaded = true;
				this.ResumeLayout(true);
			}
		} // init
		#endregion Methods


		#region Fields
		#endregion Fields
	}
}
