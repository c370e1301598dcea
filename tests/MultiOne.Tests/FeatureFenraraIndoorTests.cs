using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using CommLayer;
using FeatureFenraraIndoor.Lite;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The FENRARA part through its lite script, data handler and view model directly. The outdoor plug-in, the
	/// only one that builds, cannot make its view model: its Strings resource name is an undecoded ResourceLookup
	/// entry ("27285.resources" is in no assembly). The lite plug-in is left out of the build and its script and
	/// handler are internal, so they are made by reflection. The lite script keeps the enabled flag at location 17
	/// of bank 207.6 (0xCF06).
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureFenraraIndoorTests
	{
		private const string Gear = "{ \"shortAddress\": 63, \"randomAddress\": \"0x63A0B0\", \"memoryBanks\": { \"207.6\": \"11 00 FF "
			+ "00 00 00 00 00 00 00 00 00 00 00 00 00 00 01\" } }";

		private static object Internal(string typeName, params object[] args)
		{
			Type type = typeof(FENRARALiteViewModel).Assembly.GetType(typeName, true);
			return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
		}

		[Fact]
		public void TheEnabledFlagIsReadIntoTheViewModelAndAClearedFlagIsWrittenAsTheBankByte()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				var model = new FENRARALiteViewModel(FeatureSet.FenraraLite.FeatureId, FeatureSet.FenraraLite.ShortName);
				var handler = (FeatureDataHandlerBase)Internal("FenraraLiteDataHandler", model);
				var read = new ManualResetEventSlim();
				var written = new ManualResetEventSlim();
				bool result = false;
				handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); read.Set(); };
				handler.FeatureDataWritten += (s, e) => { result = e.Result; written.Set(); };
				handler.Script = (FeatureGenerics.Scripts.FeatureScript)Internal("FenraraLiteScript", CommunicationManager.Instance);
				handler.ReadNode = handler.WriteNode = DaliFeatureBus.Driver(63);
				handler.TempModel = (FeatureViewModel)model.Clone();

				handler.ReadEnabled();
				Assert.True(read.Wait(10000));
				Assert.True(handler.TempModel.FeatureEnabled);

				model.FeatureEnabled = false;
				handler.WriteEnabled();
				Assert.True(written.Wait(10000));
				Assert.True(result);
				Assert.Equal(new byte[] { 0xFF }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(63), 0xCF06, 2, 1));
				Assert.Equal(new byte[] { 0x00 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(63), 0xCF06, 17, 1));
			}
		}

		[Fact]
		public void SavedSettingsLoadIntoANewModelAndSettingsWithoutTheEnabledItemAreRefused()
		{
			var model = new FENRARALiteViewModel(FeatureSet.FenraraLite.FeatureId, FeatureSet.FenraraLite.ShortName) { FeatureEnabled = true };
			var handler = (IFileDataHandler)Internal("FenraraLiteDataHandler", model);
			var errors = new List<string>();
			((FeatureDataHandlerBase)handler).ErrorMessage += (s, e) => errors.Add(e.Message);
			FeatureData saved = handler.GetFeatureData(true);
			model.FeatureEnabled = false;

			Assert.True(handler.SetFeatureData(saved, true, true).FeatureEnabled);
			Assert.Empty(errors);
			saved.ItemData.Remove(FeatureSet.FenraraLite.Enabled);
			Assert.Null(handler.SetFeatureData(saved, true, true));
			Assert.Single(errors);
		}
	}
}
