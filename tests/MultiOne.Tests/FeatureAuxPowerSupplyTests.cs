using System.Collections.Generic;
using System.Data;
using FeatureAuxPowerSupply;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The aux power supply part's validation only: its script takes bank and offset from the
	/// undecoded ConstantTable (each entry stands as its own number), so it cannot reach a real bank.
	/// </summary>
	public class FeatureAuxPowerSupplyTests
	{
		private static FeatureData File(byte voltage)
		{
			var table = new DataTable(FeatureSet.AuxPowerSupply.AuxSupplyVoltage) { Columns = { { FeatureSet.AuxPowerSupply.AuxSupplyVoltage, typeof(byte) } } };
			table.Rows.Add(voltage);
			var file = new FeatureData(FeatureSet.AuxPowerSupply.FeatureId, null, 1);
			file.ItemData.Add(FeatureSet.AuxPowerSupply.AuxSupplyVoltage, new FeatureItemData { ItemName = FeatureSet.AuxPowerSupply.AuxSupplyVoltage, FeatureData = table });
			return file;
		}

		[Fact]
		public void OnlyListedVoltagesAreValidAndAnInvalidOneIsNotSaved()
		{
			IFeaturePlugin plugin = new FeatureAuxPowerSupply.FeatureAuxPowerSupply();
			var model = (AuxPowerSupplyViewModel)plugin.GetViewModel(1);
			var handler = (IFileDataHandler)plugin.GetDataHandler(model);
			var errors = new List<string>();
			((FeatureDataHandlerBase)handler).ErrorMessage += (s, e) => errors.Add(e.Message);

			var loaded = (AuxPowerSupplyViewModelData)handler.SetFeatureData(File((byte)AuxPowerSupplyVoltageList._125VDC), true, true);
			Assert.True(loaded.IsValid);
			Assert.Equal((byte)AuxPowerSupplyVoltageList._125VDC, loaded.AuxSupplyVoltage.Value);
			Assert.Equal((byte)AuxPowerSupplyVoltageList._110VDC, model.AuxSupplyVoltage.Value);
			Assert.False(handler.SetFeatureData(File(2), true, true).IsValid);
			Assert.Equal((byte)AuxPowerSupplyVoltageList._110VDC, handler.GetFeatureData(true).ItemData[FeatureSet.AuxPowerSupply.AuxSupplyVoltage].FeatureData.Rows[0][FeatureSet.AuxPowerSupply.AuxSupplyVoltage]);

			model.AuxSupplyVoltage.Value = 2;
			model.Validate();
			Assert.False(model.IsValid);
			Assert.Empty(handler.GetFeatureData(true).ItemData);
			Assert.Single(errors);
		}
	}
}
