using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using FeatureBurnIn;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using NetworkLayout;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The burn-in part's validation only: its script takes banks, offsets and command entries
	/// from the undecoded ConstantValues table (each entry stands as its own number), so it cannot
	/// reach a real bank.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureBurnInTests
	{
		[Fact]
		public void LevelBelowTheBurnInMinimumIsRefusedAndAnIncompleteFileIsNotLoaded()
		{
			IFeaturePlugin plugin = new FeatureBurnIn.FeatureBurnIn();
			var model = (BurnInViewModel)plugin.GetViewModel(1);
			FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
			handler.Script = plugin.GetScript(FeatureSet.BurnIn.FeatureId, CommunicationManager.Instance);
			handler.WriteNode = new NetworkNode(ProtocolType.Dali) { Address = new DaliAddress(0) };
			var errors = new List<string>();
			handler.ErrorMessage += (s, e) => errors.Add(e.Message);

			model.DefaultLevel.Value = false;
			model.BurnInLevel.Value = 228;
			ArgumentException refused = Assert.Throws<ArgumentException>(() => handler.WriteConfiguration());
			Assert.Contains("229->255", refused.Message);

			var file = new FeatureData(FeatureSet.BurnIn.FeatureId, null, 1);
			var level = new DataTable(FeatureSet.BurnIn.BurnInLevel) { Columns = { { FeatureSet.BurnIn.BurnInLevel, typeof(int) } } };
			level.Rows.Add(240);
			file.ItemData.Add(FeatureSet.BurnIn.BurnInLevel, new FeatureItemData { ItemName = FeatureSet.BurnIn.BurnInLevel, FeatureData = level });
			Assert.Null(((IFileDataHandler)handler).SetFeatureData(file, true, true));
			Assert.Single(errors);
		}
	}
}
