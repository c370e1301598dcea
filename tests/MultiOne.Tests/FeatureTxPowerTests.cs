using System.Collections.Generic;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureTxPower;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>Device properties with the power limits a test gives (TxPower, CALVETO, UART); the rest unset.</summary>
	internal class DeviceLimits : IDeviceProperties, IPropertiesTxPower, IPropertiesCALVETO, IPropertiesUART
	{
		public sbyte? TxPowerMinimum { get; set; }
		public sbyte? TxPowerMaximum { get; set; }
		public int? CALVETOMinPower { get; set; }
		public int? CALVETOMaxPower { get; set; }
		public int? CALVETODefaultValue { get; set; }
		public int? UARTMaxNumberOfChannels { get; set; }
		public int? UARTMinNumberOfChannels { get; set; }
		public int? UniDirectionalModbus { get; set; }
		public int? BidirectionalModbus { get; set; }
		public int? DALIOverUART { get; set; }
		public bool AccessLevelRequired { get; set; }
		public bool SupportsWriteProtectionError { get; set; }
		public bool? SupportsOemReadoutProtection { get; set; }
		public bool? SupportsZentevikTraceability { get; set; }
		public bool? FirmwareUpdateUsingUuFileEnabled { get; set; }
		public bool? AutoResetEnergyConsumedEnabled { get; set; }
		public StoreSubmbToNvram? StoreSubmbToNvram { get; set; }
		public int? BriretecValueMin { get; set; }
		public int? BriretecValueMax { get; set; }
		public int? MinimumDimLevel { get; set; }
		public int? MaxLedVoltage { get; set; }
		public int? BurninHoursClipInterval { get; set; }
		public int? MaxPowerLevel { get; set; }
		public int? DimStartStopDelta { get; set; }
		public bool? HasLedLightEngines { get; set; }
		public bool? ShutdownTemperatureFenraraConfigurable { get; set; }
		public int? LanralinMinCurrent { get; set; }
		public int? LanralinMaxCurrent { get; set; }
		public LanralinEnablingMode? LanralinEnablingMode { get; set; }
		public LanralinDefaultMode? LanralinDefaultMode { get; set; }
		public bool? LineSwitchHasEnabled { get; set; }
		public bool? LineSwitchShowNote2 { get; set; }
		public int? LineSwitchNote1HighVoltageMaxValue { get; set; }
		public int? MinimumAstValue { get; set; }
		public int? MaximumAstValue { get; set; }
		public int? MinDimLvl1To10VMin { get; set; }
		public int? MinDimLvl1To10VMax { get; set; }
		public bool? ShowOverride { get; set; }
		public DynadimTimeBased? ShowTimeBased { get; set; }
		public DynadimTwBased? ShowTwBased { get; set; }
	}

	/// <summary>
	/// The TxPower part's validation only: its script takes bank, offset and length from the undecoded
	/// ResourceStrings table (each entry stands as its own number), and its script id is the feature id
	/// a helper put in as a guess, so it cannot reach a real bank.
	/// </summary>
	public class FeatureTxPowerTests
	{
		[Fact]
		public void OnlyAPowerWithinTheDeviceLimitsIsValidAndSavedAsItsSignedValue()
		{
			IFeaturePlugin plugin = new FeatureTxPower.FeatureTxPower();
			var model = (TxPowerViewModel)plugin.GetViewModel(1);
			plugin.InitializeViewModel(new DeviceLimits { TxPowerMinimum = -10, TxPowerMaximum = 8 }, model);
			var handler = (IFileDataHandler)plugin.GetDataHandler(model);
			var errors = new List<string>();
			((FeatureDataHandlerBase)handler).ErrorMessage += (s, e) => errors.Add(e.Message);

			model.TxPower.Value = -5;
			model.Validate();
			FeatureData saved = handler.GetFeatureData(true);
			Assert.Equal((sbyte)-5, saved.ItemData[FeatureSet.TxPower.TxPower].FeatureData.Rows[0][FeatureSet.TxPower.TxPower]);
			model.TxPower.Value = 0;
			Assert.Equal(-5, ((TxPowerViewModelData)handler.SetFeatureData(saved, true, true)).TxPower.Value);

			model.TxPower.Value = 9;
			model.Validate();
			Assert.False(model.IsValid);
			Assert.Empty(handler.GetFeatureData(true).ItemData);
			Assert.Single(errors);
		}
	}
}
