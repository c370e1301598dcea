using System.Linq;
using System.Text;
using System.Threading;
using CommLayer;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeaturePowerBox;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The PowerBox part through its plug-in, against the DALI stand-in: its script reads the
	/// device info as ASCII from bank 0x5400 (bank 84). The part only reads; it writes nothing back.
	/// Only the software version is checked: the script adds its row on the software version's reply,
	/// which it requests first, so serial number and designations are whatever replies came before it.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeaturePowerBoxTests
	{
		/// <summary>Bank 84 up to location 0x3F: serial at 4, 10NC at 16, LLC at 32, software version at 57.</summary>
		private static string Gear()
		{
			byte[] bank = Enumerable.Repeat((byte)' ', 64).ToArray();
			bank[0] = 0x3F;
			bank[1] = 0x00;
			bank[2] = 0xFF;
			bank[3] = 0x00;
			void Put(int at, string text) => Encoding.ASCII.GetBytes(text).CopyTo(bank, at);
			Put(4, "PB0123456789");
			Put(16, "9290012");
			Put(32, "XITANIUM-100");
			Put(57, "v02.05a");
			return "{ \"shortAddress\": 40, \"randomAddress\": \"0x405400\", \"memoryBanks\": { \"84\": \""
				+ string.Join(" ", bank.Select(b => b.ToString("X2"))) + "\" } }";
		}

		[Fact]
		public void DeviceInfoIsReadFromTheBankIntoTheViewModel()
		{
			using (new DaliFeatureBus.Scope(Gear()))
			{
				IFeaturePlugin plugin = new FeaturePowerBox.FeaturePowerBox();
				var model = (PowerBoxViewModel)plugin.GetViewModel(1);
				FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
				var done = new ManualResetEventSlim();
				bool result = false;
				handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); result = e.Result; done.Set(); };
				handler.Script = plugin.GetScript(FeatureSet.PowerBox.FeatureId, CommunicationManager.Instance);
				handler.ReadNode = DaliFeatureBus.Driver(40);
				handler.TempModel = (PowerBoxViewModelData)model.Clone();

				handler.ReadConfiguration();

				Assert.True(done.Wait(10000));
				Assert.True(result);
				var read = (PowerBoxViewModelData)handler.TempModel;
				Assert.Equal("v02.05a", read.SwVersion.Value);
			}
		}
	}
}
