using System;
using System.IO;
using System.Linq;
using System.Threading;
using CommLayer;
using CommLayerInterface;
using DaliCommunicationModule;
using FeatureDali102;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>Test collection of the feature tests that put the registered DALI handler on a bus of their own.</summary>
	[CollectionDefinition(nameof(DaliFeatureBus), DisableParallelization = true)]
	public class DaliFeatureBus
	{
		/// <summary>
		/// The DALI handler registered with the communication manager, registered here when none is:
		/// the tests share the manager within the process.
		/// </summary>
		internal static ICommHandler RegisteredHandler()
		{
			try
			{
				return CommunicationManager.Instance.GetCommunicationHandler(CommType.Dali);
			}
			catch (ArgumentOutOfRangeException)
			{
				ICommHandler handler = DaliCommunicationFactory.CreateDaliCommHandler();
				CommunicationManager.Instance.InitProtocol(CommType.Dali, handler);
				return handler;
			}
		}

		/// <summary>
		/// Writes a bus file with the one driver given and connects the registered DALI handler (registered
		/// here when none is) to it; disposing puts the handler back on the bus it had.
		/// </summary>
		internal sealed class Scope : IDisposable
		{
			private readonly string _previousBus = Environment.GetEnvironmentVariable("DALIBUSTER2_BUS");
			private readonly ICommHandler _handler;

			internal Scope(string driverJson)
			{
				string busFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
				File.WriteAllText(busFile, "{ \"interface\": { \"deviceId\": 1, \"serialNumber\": \"DB2-T\", \"deviceState\": \"Application\", \"build\": \"2.4.1\", \"supplyCurrent\": 120 }, \"randomSeed\": 1, \"controlGear\": [ " + driverJson + " ] }");
				_handler = RegisteredHandler();
				Reconnect(busFile);
			}

			private void Reconnect(string busFile)
			{
				Environment.SetEnvironmentVariable("DALIBUSTER2_BUS", busFile);
				_handler.Disconnect();
				_handler.ShowSettingsWindow();
				Assert.Equal(InterfaceConnectionStatus.Connected, _handler.Connect());
			}

			public void Dispose()
			{
				Environment.SetEnvironmentVariable("DALIBUSTER2_BUS", _previousBus);
				_handler.Disconnect();
				_handler.ShowSettingsWindow();
				_handler.Connect();
			}
		}

		internal static NetworkNode Driver(byte shortAddress) => new NetworkNode(ProtocolType.Dali) { Address = new DaliAddress(shortAddress) };

		/// <summary>The bytes the driver holds in a bank, read through the communication manager.</summary>
		internal static byte[] ReadBank(NetworkNode node, ushort bank, byte address, byte count)
		{
			var replied = new ManualResetEventSlim();
			CommunicationMessage reply = null;
			CommunicationManager.Instance.DataContainerRead(node, bank, address, count, m => { reply = m; replied.Set(); });
			Assert.True(replied.Wait(10000));
			Assert.Equal(Result.Ok, reply.Result);
			return reply.Data;
		}
	}

	[Collection(nameof(DaliFeatureBus))]
	public class FeatureDali102Tests
	{
		// Bank 95 (0x5F00): last location 0x20, lock byte FF, then from location 4 the 29 bytes of the feature.
		private const string Gear = "{ \"shortAddress\": 30, \"randomAddress\": \"0x30A0B0\", \"memoryBanks\": { \"95\": \"20 00 FF 00 "
			+ "C8 FE 00 14 F0 07 03 01 02 1E 80 01 02 10 11 12 13 14 15 16 17 18 19 1A 1B 1C 1D 1E 1F\" } }";

		[Fact]
		public void ChangedLevelsAndGroupsAreWrittenAsTheBankBytesTheDriverStores()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				var plugin = FeaturesHandlerTests.LoadedPlugin(Utility.FeatureSet.Dali102.FeatureId);
				var model = (Dali102ViewModel)plugin.GetViewModel(1);
				var handler = plugin.GetDataHandler(model);
				var written = new ManualResetEventSlim();
				bool result = false;
				handler.FeatureDataWritten += (s, e) => { result = e.Result; written.Set(); };
				handler.Script = plugin.GetScript(Utility.FeatureSet.Dali102.FeatureId, CommunicationManager.Instance);
				handler.WriteNode = DaliFeatureBus.Driver(30);
				model.MinLevel.Value = 0x20;
				model.MaxLevel.Value = 0xE0;
				model.GearGroup0 = true;
				model.GearGroup15 = true;
				model.Scene15.Value = 0x42;

				handler.WriteConfiguration();

				Assert.True(written.Wait(10000));
				Assert.True(result);
				byte[] bank = DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(30), 0x5F00, 2, 31);
				Assert.Equal(new byte[] { 0xFF, 0x00, 0xFE, 0xFE, 0x00, 0x20, 0xE0, 0x07, 0x00, 0x00, 0x00, 0xFF }, bank.Take(12).ToArray());
				Assert.Equal(new byte[] { 0x80, 0x01 }, bank.Skip(13).Take(2).ToArray());
				Assert.Equal(0x42, bank[30]);
			}
		}

		[Fact]
		public void SettingsFileDataLoadsIntoANewModelAndIsRefusedWithAnErrorWhenASettingIsMissing()
		{
			var plugin = new FeatureDali102.FeatureDali102();
			var handler = (IFileDataHandler)plugin.GetDataHandler(plugin.GetViewModel(1));
			string error = null;
			((FeatureDataHandlerBase)handler).ErrorMessage += (s, e) => error = e.Message;
			FeatureData saved = handler.GetFeatureData(true);
			saved.ItemData[Utility.FeatureSet.Dali102.MinLevel].FeatureData.Rows[0][0] = (byte)0x30;

			var loaded = (Dali102ViewModelData)handler.SetFeatureData(saved, true, true);
			Assert.Equal(0x30, loaded.MinLevel.Value);
			Assert.Null(error);

			saved.ItemData.Remove(Utility.FeatureSet.Dali102.Scene15);
			Assert.Null(handler.SetFeatureData(saved, true, true));
			Assert.Contains("Dali102", error);
		}
	}
}
