using System;
using System.Collections.Generic;
using CommLayer;
using FeatureCct;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using NetworkLayout;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The CCT part's validation only: its script takes bank, offset and length from the undecoded
	/// BankConstants table (each entry stands as its own number), so it cannot reach a real bank.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureCctTests
	{
		[Fact]
		public void ValueBeyondTheTwoByteFieldIsInvalidIsNotSavedAndIsRefusedByTheScript()
		{
			IFeaturePlugin plugin = new FeatureCct.FeatureCct();
			var model = (CctViewModel)plugin.GetViewModel(1);
			FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
			handler.Script = plugin.GetScript(FeatureSet.Cct.Values, CommunicationManager.Instance);
			handler.WriteNode = new NetworkNode(ProtocolType.Dali) { Address = new DaliAddress(0) };
			var errors = new List<string>();
			handler.ErrorMessage += (s, e) => errors.Add(e.Message);

			model.CctValue.Value = 65535;
			model.Validate();
			Assert.True(model.IsValid);
			FeatureData saved = ((IFileDataHandler)handler).GetFeatureData(true);
			Assert.Equal(65535, saved.ItemData[FeatureSet.Cct.Values].FeatureData.Rows[0][FeatureSet.Cct.Values]);

			model.CctValue.Value = 65536;
			model.Validate();
			Assert.False(model.IsValid);
			Assert.Empty(((IFileDataHandler)handler).GetFeatureData(true).ItemData);
			Assert.Single(errors);
			Assert.Throws<ArgumentException>(() => handler.WriteConfiguration());
		}
	}
}
