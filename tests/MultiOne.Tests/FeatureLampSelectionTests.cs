using System.Threading;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureLampSelection;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// Through the generic lamp selection plug-in: its script reads bank 0xC80D and writes its command bank 0xC802
	/// at fixed locations. The plain lamp selection script takes its banks from an undecoded hidden table and is not used.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureLampSelectionTests
	{
		// Bank 0xC80D (200.13): one lamp table (6), selected lamp 6 version 2 (7, 8), lamp table entry 6 version 2 (9, 10).
		// Bank 0xC802 (200.2): the command bank, last location 0x0D.
		private const string Gear = "{ \"shortAddress\": 33, \"randomAddress\": \"0x33A0B0\", \"memoryBanks\": { "
			+ "\"200.13\": \"0A 00 FF 00 00 00 01 06 02 06 02\", \"200.2\": \"0D 00 FF 00 00 00 00 00 00 00 00 00 00 00\" } }";

		private static FeatureDataHandlerBase Handler(GenericLampSelectionPlugin plugin, LampSelectionViewModel model, CountdownEvent lampsReceived, ManualResetEventSlim written)
		{
			var handler = plugin.GetDataHandler(model);
			handler.ReadNode = handler.WriteNode = DaliFeatureBus.Driver(33);
			handler.TempModel = (FeatureViewModel)model.Clone();
			handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); if (!lampsReceived.IsSet) lampsReceived.Signal(); };
			handler.FeatureDataWritten += (s, e) => written.Set();
			handler.Script = plugin.GetScript("LampSelectionFeature2", CommunicationManager.Instance);
			return handler;
		}

		private static LampSelection Lamp(int id, int version) => new LampSelection { Id = { Value = id }, Version = { Value = version }, Type = "T" + id };

		[Fact]
		public void TheSelectedLampIsReadFromTheBankAndWrittenBackAsACommandEntry()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				var plugin = new GenericLampSelectionPlugin();
				var model = (LampSelectionViewModel)plugin.GetViewModel(1);
				var received = new CountdownEvent(2);
				var written = new ManualResetEventSlim();
				var handler = Handler(plugin, model, received, written);

				handler.ReadConfiguration();

				Assert.True(received.Wait(10000));
				var fromBank = (LampSelectionViewModelData)handler.TempModel;
				Assert.Single(fromBank.SelectableLamps.Parameters);
				Assert.Equal(new[] { 6, 2 }, new[] { fromBank.SelectableLamps.Parameters[0].Id.Value, fromBank.SelectableLamps.Parameters[0].Version.Value });
				Assert.Equal(0, fromBank.SelectedLampIndex.Value);

				// A chosen lamp of an older version takes the version the driver offers.
				model.SelectableLamps.Parameters.Clear();
				model.SelectableLamps.Parameters.Add(Lamp(6, 1));
				model.SelectedLampIndex.Value = 0;
				handler.State = ReadWriteStatus.Writing;
				handler.WriteConfiguration();

				Assert.True(written.Wait(10000));
				// Version and lamp number, the command 0x0A and the checksum, ending at location 0x0C.
				Assert.Equal(new byte[] { 0x02, 0x06, 0x0A, 0xEE }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(33), 0xC802, 0x0A, 4));
			}
		}

		[Fact]
		public void ADriverWithNoLampTablesOffersNoLamp()
		{
			using (new DaliFeatureBus.Scope(Gear.Replace("00 00 01 06 02", "00 00 00 06 02")))
			{
				var plugin = new GenericLampSelectionPlugin();
				var model = (LampSelectionViewModel)plugin.GetViewModel(1);
				var received = new CountdownEvent(2);
				var handler = Handler(plugin, model, received, new ManualResetEventSlim());

				handler.ReadConfiguration();

				Assert.True(received.Wait(10000));
				Assert.Empty(((LampSelectionViewModelData)handler.TempModel).SelectableLamps.Parameters);
			}
		}

		[Fact]
		public void ALampTheDriverDoesNotOfferIsNotWrittenAndTheActionFails()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				var plugin = new GenericLampSelectionPlugin();
				var model = (LampSelectionViewModel)plugin.GetViewModel(1);
				var lampsRead = new CountdownEvent(1);
				var written = new ManualResetEventSlim();
				var handler = Handler(plugin, model, lampsRead, written);
				model.SelectableLamps.Parameters.Clear();
				model.SelectableLamps.Parameters.Add(Lamp(9, 2));
				model.SelectedLampIndex.Value = 0;
				handler.State = ReadWriteStatus.Writing;

				handler.WriteConfiguration();

				Assert.True(lampsRead.Wait(10000));
				Assert.False(written.Wait(1000));
				Assert.False(handler.ActionResult);
				Assert.Equal(new byte[] { 0, 0, 0, 0 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(33), 0xC802, 0x0A, 4));
			}
		}
	}
}
