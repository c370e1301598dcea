using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using CommLayer;
using FeatureComBox;
using FeatureGenerics.FileHandler;
using FeatureGenerics.ViewModel;
using FeaturesHandler;
using FeaturesHandler.FileHandler;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The ComBox part: its read-only plug-in reads the device info texts from bank 0x5300 of the DALI
	/// stand-in (it writes nothing). The writable ComBox plug-in has no script (no file gives its bank
	/// and offsets): its values go to and from project files.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureComBoxTests
	{
		// Bank 83 (0x53): last location 0x93, lock byte FF, then from location 4 the texts the script reads.
		private static readonly string Text = "CTC-4711".PadRight(0x21 - 4) + "9290012345".PadRight(0x31 - 0x21)
			+ "LLC STREET".PadRight(0x52 - 0x31) + "SW 1.2.3".PadRight(0x6E - 0x52) + "MODEM HW2 SW5".PadRight(0x94 - 0x6E);

		private static string Gear()
		{
			byte[] bank = new byte[] { 0x93, 0x00, 0xFF, 0x00 }.Concat(Encoding.ASCII.GetBytes(Text)).ToArray();
			return "{ \"shortAddress\": 27, \"randomAddress\": \"0x27A0B0\", \"memoryBanks\": { \"83\": \""
				+ string.Join(" ", bank.Select(b => b.ToString("X2"))) + "\" } }";
		}

		/// <summary>
		/// The feature's data, as the file handler of the info the factory built gives it, saved to a
		/// project file, opened again and loaded back through that handler.
		/// </summary>
		internal static FeatureViewModel SavedAndLoaded(IFeatureInfo info)
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
			try
			{
				FeatureFileHandler.SaveFeatureFile(path, new SaveData { Features = { info.FileHandler.GetFeatureData(true) } });
				return info.FileHandler.SetFeatureData(FeatureFileHandler.OpenFeatureFile(path).Features.Single(), true, true);
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void ComBoxValuesSavedToAProjectFileLoadBack()
		{
			IFeatureInfo info = FeatureScreenTests.BuildFeatureInfos(FeatureSet.ComBox, 1).Single();
			((ComBoxViewModel)info.ViewModel).LampLifeTime.Value = 40000;
			info.ViewModel.Validate();

			Assert.Equal(40000, ((ComBoxViewModelData)SavedAndLoaded(info)).LampLifeTime.Value);
		}

		[Fact]
		public void DeviceInfoTextsAreReadFromTheBankIntoTheViewModel()
		{
			using (new DaliFeatureBus.Scope(Gear()))
			{
				var plugin = new FeatureComBoxReadOnly();
				var model = (ComBoxReadOnlyViewModel)plugin.GetViewModel(1);
				var handler = plugin.GetDataHandler(model);
				handler.ReadNode = DaliFeatureBus.Driver(27);
				handler.TempModel = (FeatureViewModel)model.Clone();
				var read = new ManualResetEventSlim();
				bool readOk = false;
				handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); readOk = e.Result; read.Set(); };
				handler.Script = plugin.GetScript(FeatureSet.ComBoxReadOnly.FeatureId, CommunicationManager.Instance);

				handler.ReadConfiguration();

				Assert.True(read.Wait(10000));
				Assert.True(readOk);
				var fromBank = (ComBoxReadOnlyViewModelData)handler.TempModel;
				Assert.Equal(Text.Substring(0, 32), fromBank.CtcId.Value);
				Assert.StartsWith("CTC-4711", fromBank.CtcId.Value);
				Assert.Equal(Text.Substring(0x21 - 4, 22), fromBank.CommercialDesignation10Nc.Value);
				Assert.Equal(Text.Substring(0x31 - 4, 32), fromBank.CommercialDesignationLlc.Value);
				Assert.Equal(Text.Substring(0x52 - 4, 38), fromBank.SwVersion.Value);
				Assert.Equal("MODEM HW2 SW5".PadRight(38), fromBank.ModemHwSwVersion.Value);
			}
		}

		[Fact]
		public void SwitchingOutsideItsOptionsIsInvalid()
		{
			var model = new ComBoxViewModel(FeatureSet.ComBox.FeatureId, FeatureSet.ComBox.ShortName);
			model.Switching.Value = 2;
			model.Validate();
			Assert.True(model.IsValid);

			model.Switching.Value = 1;
			model.Validate();
			Assert.False(model.IsValid);
			Assert.Equal(ParameterStatus.Invalid, model.Switching.Status);
		}
	}
}
