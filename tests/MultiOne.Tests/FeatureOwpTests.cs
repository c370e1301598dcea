using System;
using System.Collections.Generic;
using System.Threading;
using CommLayer;
using CommLayerInterface;
using FeatureOwp;
using NetworkLayout;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The OWP part. Its password write, against the DALI stand-in, through a minimal subclass of the part's
	/// abstract OwpScript on a bank this test chooses (no file gives the OWP bank); and the rule the data handler
	/// of the plug-in that FeaturesHandler's FeaturePluginLoader loads applies to the protected functions a device reports.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureOwpTests
	{
		private const string Gear = "{ \"shortAddress\": 41, \"randomAddress\": \"0x410052\", \"memoryBanks\": { \"82\": \"08 00 FF 00 00 00 00 00 00\" } }";

		private sealed class PasswordScript : OwpScript
		{
			internal PasswordScript() : base(CommunicationManager.Instance) { }
			protected override void ReadPasswordData(NetworkNode node) { }
			protected override void WritePasswordData(byte[] password, NetworkNode node, bool allowEnabledWrite) => WritePasswordValues(password, node, 0x5200, 3);
			protected override void HandlePasswordData(CommunicationMessage message) { }
			public override List<ushort> UsedMemoryBanks() => new List<ushort> { 0x5200 };
		}

		[Fact]
		public void PasswordIsWrittenToTheUnlockedBankAndRelockedAndAllZeroOrAllOnesIsRefused()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				var script = new PasswordScript();
				var written = new ManualResetEventSlim();
				bool result = false;
				script.FeatureWritten += (s, e) => { result = e.Result; written.Set(); };

				script.WritePassword(new byte[] { 0x12, 0x34, 0x56, 0x78 }, DaliFeatureBus.Driver(41), true);

				Assert.True(written.Wait(10000));
				Assert.True(result);
				Assert.Equal(new byte[] { 0xFF, 0x12, 0x34, 0x56, 0x78, 0x00 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(41), 0x5200, 2, 6));

				Assert.Throws<ArgumentException>(() => new PasswordScript().WritePassword(new byte[] { 0, 0, 0, 0 }, DaliFeatureBus.Driver(41), true));
				Assert.Throws<ArgumentException>(() => new PasswordScript().WritePassword(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF }, DaliFeatureBus.Driver(41), true));
				Assert.Throws<ArgumentException>(() => new PasswordScript().WritePassword(new byte[] { 1, 2, 3 }, DaliFeatureBus.Driver(41), true));
				Assert.Equal(new byte[] { 0xFF, 0x12, 0x34, 0x56, 0x78 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(41), 0x5200, 2, 5));
			}
		}

		[Fact]
		public void TheFunctionsADeviceReportsAreSelectedInTheModelAndTheOthersCleared()
		{
			var plugin = FeaturesHandlerTests.LoadedPlugin(Utility.FeatureSet.Owp.FeatureId);
			var model = (OwpViewModel)plugin.GetViewModel(3);
			model.Features.Add(new OwpFeature("A", true));
			model.Features.Add(new OwpFeature("B"));
			var handler = plugin.GetDataHandler(model);
			handler.Script = plugin.GetScript("10423", CommunicationManager.Instance);
			handler.TempModel = (FeatureGenerics.ViewModel.FeatureViewModel)model.Clone();

			handler.Script.GetData(Utility.FeatureSet.Owp.EnabledFeatures).Rows.Add(new List<string> { "B" });
			handler.HandleFeatureDataReceived(Utility.FeatureSet.Owp.EnabledFeatures);

			var read = (OwpViewModelData)handler.TempModel;
			Assert.False(read.Features[0].Selected);
			Assert.True(read.Features[1].Selected);
		}

		[Fact]
		public void TheOwpEntryIsSelectedWhenAFunctionListedAfterItIsEnabled()
		{
			var model = (OwpViewModel)FeaturesHandlerTests.LoadedPlugin(Utility.FeatureSet.Owp.FeatureId).GetViewModel(3);
			model.Features.Add(new OwpFeature(Utility.FeatureSet.Owp.FeatureId));
			model.Features.Add(new OwpFeature("B"));

			model.SetEnabledFeatures(new List<string> { "B" });

			Assert.True(model.Features[0].Selected);
		}
	}
}
