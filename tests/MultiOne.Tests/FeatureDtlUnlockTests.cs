using System;
using System.Threading;
using CommLayer;
using FeatureDtlUnlock;
using FeatureGenerics.ViewModel;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The DTL unlock plug-in loaded from its DLL, read and written through the DALI stand-in, and the
	/// model's rules. (Its warning rule is not tested: ValidateAndCorrect on a model with an unlock command
	/// for an already unlocked driver overflows the stack, see the helper's report.)
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureDtlUnlockTests
	{
		// Bank 135 (0x8700): last location 0x05, lock byte FF; unlock command at 4, lock status at 5.
		private const string Gear = "{ \"shortAddress\": 33, \"randomAddress\": \"0x33A0B0\", \"memoryBanks\": { \"135\": \"05 00 FF 00 01 03\" } }";

		[Fact]
		public void BankBytesFillTheViewModelAndAChangedUnlockCommandIsWrittenToTheDriver()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.DtlUnlock.FeatureId);
				var model = (DtlUnlockViewModel)plugin.GetViewModel(1);
				var handler = plugin.GetDataHandler(model);
				handler.ReadNode = handler.WriteNode = DaliFeatureBus.Driver(33);
				handler.TempModel = (FeatureViewModel)model.Clone();
				var read = new ManualResetEventSlim();
				bool readOk = false;
				handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); readOk = e.Result; read.Set(); };
				var written = new ManualResetEventSlim();
				bool writeOk = false;
				handler.FeatureDataWritten += (s, e) => { writeOk = e.Result; written.Set(); };
				handler.Script = plugin.GetScript(FeatureSet.DtlUnlock.FeatureId, CommunicationManager.Instance);

				handler.ReadConfiguration();

				Assert.True(read.Wait(10000));
				Assert.True(readOk);
				var fromBank = (DtlUnlockViewModelData)handler.TempModel;
				Assert.Equal(1, fromBank.UnlockCommandValue.Value);
				Assert.Equal(1, fromBank.LockStatusValue.Value);
				Assert.True(model.IsUnlockStatusAvailable);

				model.UnlockCommandValue.Value = 0;
				handler.WriteConfiguration();

				Assert.True(written.Wait(10000));
				Assert.True(writeOk);
				Assert.Equal(new byte[] { 0xFF, 0x00, 0x00, 0x03 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(33), 0x8700, 2, 4));
			}
		}

		[Fact]
		public void ADeviceReadBackUnlockedMatchesTheUnlockJustSentOneStillLockedDoesNotAndAnotherModelTypeIsRefused()
		{
			var model = new DtlUnlockViewModel(FeatureSet.DtlUnlock.FeatureId, FeatureSet.DtlUnlock.ShortName);
			model.UnlockCommandValue.Value = 1;
			var device = new DtlUnlockViewModel(FeatureSet.DtlUnlock.FeatureId, FeatureSet.DtlUnlock.ShortName);
			device.LockStatusValue.Value = 0;

			Assert.True(model.EqualsViewModelFromDevice(device, false, true));
			Assert.Equal(0, model.LockStatusValue.Value);
			Assert.Equal(0, model.UnlockCommandValue.Value);
			Assert.False(model.EqualsViewModelFromDevice(new DtlUnlockViewModel(FeatureSet.DtlUnlock.FeatureId, FeatureSet.DtlUnlock.ShortName), false, true));

			var other = new FeatureSrPowerSupply.SrPowerSupplyViewModel(FeatureSet.SrPowerSupply.FeatureId, FeatureSet.SrPowerSupply.ShortName);
			Assert.False(model.EqualsViewModelFromDevice(other, false, true));
			Assert.Throws<ArgumentException>(() => model.Copy(other));
		}
	}
}
