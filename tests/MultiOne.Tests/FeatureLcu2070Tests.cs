using System.Threading;
using CommLayer;
using FeatureGenerics.ViewModel;
using FeatureLcu2070;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The group settings written through the part's plug-in. Reading them back is not tested: the script reads four
	/// bytes and takes the fifth (PbuSettingsFeature.cs:30 and :58), which throws on the message thread.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureLcu2070Tests
	{
		// Bank 25669 (100.69): group settings from location 4; bank 25661 (100.61): the controller command bank.
		private const string Gear = "{ \"shortAddress\": 34, \"randomAddress\": \"0x34A0B0\", \"memoryBanks\": { "
			+ "\"100.69\": \"08 00 FF 00 00 00 00 00 00\", \"100.61\": \"0D 00 FF 00 00 00 00 00 00 00 00 00 00 00\" } }";

		[Fact]
		public void GroupSettingsAreWrittenAsTheBankBytesAndStoredByTheControllerCommand()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				var plugin = new FeatureLcu2070.FeatureLcu2070();
				var model = (Lcu2070ViewModelData)plugin.GetViewModel(1);
				var handler = plugin.GetDataHandler(model);
				var written = new ManualResetEventSlim();
				bool result = false;
				handler.FeatureDataWritten += (s, e) => { result = e.Result; written.Set(); };
				handler.Script = plugin.GetScript("Lcu2070Script", CommunicationManager.Instance);
				handler.WriteNode = DaliFeatureBus.Driver(34);
				model.RedGroupSettings.Value = 0x21;
				model.PurpleGroupSettings.Value = 0x84;
				model.GreenGroupSettings.Value = 0x42;
				model.YellowGroupSettings.Value = 0xE7;

				handler.WriteConfiguration();

				Assert.True(written.Wait(10000));
				Assert.True(result);
				Assert.Equal(new byte[] { 0x21, 0x84, 0x00, 0x42, 0xE7 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(34), 25669, 4, 5));
				// Parameter 1 (store the settings), command 0x75 and its checksum, ending at location 0x0C.
				Assert.Equal(new byte[] { 0x01, 0x75, 0x8A }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(34), 25661, 0x0B, 3));
			}
		}

		[Fact]
		public void AGroupSettingOutsideTheKnownValuesIsInvalidAndIsNotSaved()
		{
			var plugin = new FeatureLcu2070.FeatureLcu2070();
			var model = (Lcu2070ViewModelData)plugin.GetViewModel(1);
			var handler = (FeatureGenerics.DataHandler.IFileDataHandler)plugin.GetDataHandler(model);

			model.GreenGroupSettings.Value = 0x42;
			model.Validate();
			Assert.True(model.IsValid);

			model.GreenGroupSettings.Value = 0x43;
			model.Validate();
			Assert.Equal(ParameterStatus.Invalid, model.GreenGroupSettings.Status);
			Assert.Empty(handler.GetFeatureData(true).ItemData);
		}
	}
}
