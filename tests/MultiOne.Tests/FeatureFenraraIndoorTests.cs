using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using CommLayer;
using FeatureFenraraIndoor;
using FeatureFenraraIndoor.Lite;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The FENRARA part through the lite and indoor plug-ins that FeaturesHandler's FeaturePluginLoader loads. The lite script
	/// keeps the enabled flag at location 17 of bank 207.6 (0xCF06). The indoor scripts' temperature, dim and
	/// resistance banks come from an undecoded table or from no file; its NTC setting script reads bank 16.16.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureFenraraIndoorTests
	{
		private const string Gear = "{ \"shortAddress\": 63, \"randomAddress\": \"0x63A0B0\", \"memoryBanks\": { \"207.6\": \"11 00 FF "
			+ "00 00 00 00 00 00 00 00 00 00 00 00 00 00 01\" } }";

		[Fact]
		public void TheEnabledFlagIsReadIntoTheViewModelAndAClearedFlagIsWrittenAsTheBankByte()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.FenraraLite.FeatureId);
				var model = (FENRARALiteViewModel)plugin.GetViewModel(1);
				FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
				var read = new ManualResetEventSlim();
				var written = new ManualResetEventSlim();
				bool result = false;
				handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); read.Set(); };
				handler.FeatureDataWritten += (s, e) => { result = e.Result; written.Set(); };
				handler.Script = plugin.GetScript("MTPL_SET_FIRST_LEVELFAST_SECTOR", CommunicationManager.Instance);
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
			var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.FenraraLite.FeatureId);
			var model = (FENRARALiteViewModel)plugin.GetViewModel(1);
			model.FeatureEnabled = true;
			var handler = (IFileDataHandler)plugin.GetDataHandler(model);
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

		[Fact]
		public void TheIndoorNtcScriptReadsASingleSetBitAsItsSettingAndSeveralAsInvalid()
		{
			Assert.Equal(NtcSetting.Ntc2, ReadNtcSetting("04 00 FF 00 00"));
			Assert.Equal(NtcSetting.Invalid, ReadNtcSetting("03 00 FF 00"));
		}

		/// <summary>
		/// The indoor data handler converts loaded data with its FeatureDataConverter (internal, so made by
		/// reflection): data raised from version 2 to 3 gains the emergency feedback column and goes back to
		/// version 2 without it.
		/// </summary>
		[Fact]
		public void IndoorDataRaisedToVersion3GoesBackToVersion2WithoutTheEmergencyFeedbackColumn()
		{
			string[] columns = { "MinimumIntensityPower", "MaximumIntensityRequestId", "MaximumIntensityReportId", "MaximumIntensityDeviceId", "MaximumIntensityCoreModelId", "DeviceNumber" };
			var values = new System.Data.DataTable();
			foreach (string column in columns)
				values.Columns.Add(column, typeof(int));
			values.Rows.Add(1, 2, 3, 4, 5, 6);
			var data = new FeatureData(FeatureSet.FenraraIndoor.FeatureId, null, 2);
			data.ItemData.Add(FeatureSet.FenraraIndoor.Values, new FeatureItemData { ItemName = FeatureSet.FenraraIndoor.Values, FeatureData = values });
			var converter = (FeatureGenerics.Interfaces.IFeatureConversion)Activator.CreateInstance(
				typeof(FeatureFenraraIndoor.FeatureFenraraIndoor).Assembly.GetType("FeatureDataConverter"), true);

			converter.ConvertData(data, 3, new List<string>());
			converter.ConvertData(data, 2, new List<string>());

			Assert.Equal(2, data.FeatureVersion);
			var table = data.ItemData[FeatureSet.FenraraIndoor.Values].FeatureData;
			Assert.Equal(columns, System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<System.Data.DataColumn>(table.Columns), c => c.ColumnName));
		}

		/// <summary>
		/// FeaturePluginLoader finds the NTC-on-LED-set plug-in, but the factory stops at its view model: the
		/// view model's Strings resource name is an undecoded ResourceLookup entry, which is in no assembly.
		/// </summary>
		[Fact]
		public void TheNtcOnLedSetPluginIsFoundAndItsPageStopsAtTheUndecodedStringsResourceName()
		{
			Assert.IsType<FeatureNtcOnLedSet>(FeaturesHandlerTests.LoadedPlugin(FeatureSet.NtcOnLedSet.FeatureId));
			var stop = Assert.Throws<TargetInvocationException>(() => FeatureScreenTests.BuildFeatureInfos(FeatureSet.NtcOnLedSet, 1));
			Assert.IsType<System.Resources.MissingManifestResourceException>(stop.GetBaseException());
		}

		/// <summary>
		/// The NTC setting the indoor plug-in's script reads from location 0 of bank 16.16 (0x1010), which on
		/// the stand-in is the bank's first byte. The indoor view model cannot be made (its Strings resource
		/// name is an undecoded ResourceLookup entry), so the script's internal read is called by reflection.
		/// </summary>
		private static NtcSetting ReadNtcSetting(string bank)
		{
			using (new DaliFeatureBus.Scope("{ \"shortAddress\": 62, \"randomAddress\": \"0x620052\", \"memoryBanks\": { \"16.16\": \"" + bank + "\" } }"))
			{
				var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.FenraraIndoor.FeatureId);
				var script = plugin.GetScript("MTPI_SET_LEDLIGHTENGINESENABLED", CommunicationManager.Instance);
				var read = new ManualResetEventSlim();
				bool result = false;
				script.FeatureReceived += (s, e) => { result = e.Result; read.Set(); };

				script.GetType().GetMethod("RefreshNode", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(script, new object[] { DaliFeatureBus.Driver(62) });
				Assert.True(read.Wait(10000));
				Assert.True(result);
				return (NtcSetting)script.GetData(FeatureSet.FenraraIndoor.SelectedNtcSetting).Rows[0][0];
			}
		}
	}
}
