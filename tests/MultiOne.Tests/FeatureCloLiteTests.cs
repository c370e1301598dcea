using System.Collections.Generic;
using System.Threading;
using CommLayer;
using FeatureClo;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The CloLite plug-in (part FeatureClo) against the DALI stand-in: its script keeps the enabled flag
	/// at location 4 of bank 0x6404 (bank 100, DTR2 4). Its schedule length comes from the undecoded
	/// ConfigurationValues table, so only the enabled flag is taken through the bank.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureCloLiteTests
	{
		private const string Gear = "{ \"shortAddress\": 20, \"randomAddress\": \"0x20C010\", \"memoryBanks\": { \"100.4\": \"04 00 FF 00 01\" } }";

		[Fact]
		public void EnabledFlagIsReadFromTheBankIntoTheModelAndAChangeIsWrittenBack()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				IFeaturePlugin plugin = new FeatureCloLite();
				var model = (CloLiteViewModel)plugin.GetViewModel(1, null, null);
				FeatureDataHandlerBase handler = plugin.GetDataHandler(model, null);
				handler.Script = plugin.GetScript(ScriptStrings.CloLiteScript, CommunicationManager.Instance);
				handler.ReadNode = handler.WriteNode = DaliFeatureBus.Driver(20);
				handler.TempModel = (CloLiteViewModelData)model.Clone();
				var done = new AutoResetEvent(false);
				bool result = false;
				handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); result = e.Result; done.Set(); };
				handler.FeatureDataWritten += (s, e) => { result = e.Result; done.Set(); };

				handler.ReadEnabled();
				Assert.True(done.WaitOne(10000));
				Assert.True(result);
				Assert.True(handler.TempModel.FeatureEnabled);

				model.FeatureEnabled = false;
				handler.WriteEnabled();
				Assert.True(done.WaitOne(10000));
				Assert.True(result);
				Assert.Equal(new byte[] { 0x00 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(20), 0x6404, 4, 1));
			}
		}

		[Fact]
		public void AFileWithoutTheValuesItemIsRefused()
		{
			IFeaturePlugin plugin = new FeatureCloLite();
			var handler = (IFileDataHandler)plugin.GetDataHandler(plugin.GetViewModel(1, null, null), null);
			var errors = new List<string>();
			((FeatureDataHandlerBase)handler).ErrorMessage += (s, e) => errors.Add(e.Message);
			FeatureData file = handler.GetFeatureData(true);
			file.ItemData.Remove(FeatureSet.CloLite.Values);

			Assert.Null(handler.SetFeatureData(file, true, true));
			Assert.Single(errors);
		}
	}
}
