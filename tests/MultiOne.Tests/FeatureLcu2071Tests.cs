using System.Threading;
using CommLayer;
using FeatureGenerics.ViewModel;
using FeatureLcu2071;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The Lcu2071 part: its validation rule, and its plug-in as FeaturePluginLoader loads it reading the scene
	/// settings from the stand-in. No file gives their bank (its script, written anew, uses bank 0, location 0),
	/// and bank 0 is read-only on the stand-in, so the write is not tested.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureLcu2071Tests
	{
		[Fact]
		public void ThePluginReadsTheFourSceneSettingsAsTheNibblesOfTwoBytes()
		{
			using (new DaliFeatureBus.Scope("{ \"shortAddress\": 47, \"randomAddress\": \"0x47A0B0\", \"memoryBanks\": { \"0\": \"53 A2 00\" } }"))
			{
				var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.Lcu2071.FeatureId);
				var model = (Lcu2071ViewModel)plugin.GetViewModel(1);
				var handler = plugin.GetDataHandler(model);
				var read = new ManualResetEventSlim();
				handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); read.Set(); };
				handler.Script = plugin.GetScript("Lcu2071Script", CommunicationManager.Instance);
				handler.ReadNode = handler.WriteNode = DaliFeatureBus.Driver(47);
				handler.TempModel = (FeatureViewModel)model.Clone();

				handler.ReadConfiguration();

				Assert.True(read.Wait(10000));
				var got = (Lcu2071ViewModelData)handler.TempModel;
				Assert.Equal(new[] { 3, 5, 2, 10 }, new int[] { got.RedSceneSettings.Value, got.PurpleSceneSettings.Value, got.GreenSceneSettings.Value, got.YellowSceneSettings.Value });
			}
		}

		[Fact]
		public void ASceneSettingBeyondOneNibbleIsInvalid()
		{
			var model = new Lcu2071ViewModel(FeatureSet.Lcu2071.FeatureId, FeatureSet.Lcu2071.ShortName);

			model.YellowSceneSettings.Value = 15;
			model.Validate();
			Assert.True(model.IsValid);

			model.YellowSceneSettings.Value = 16;
			model.Validate();
			Assert.Equal(ParameterStatus.Invalid, model.YellowSceneSettings.Status);
			Assert.False(model.IsValid);
		}
	}
}
