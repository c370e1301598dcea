using System;
using System.Collections.Generic;
using System.Threading;
using CommLayer;
using CommLayerInterface;
using FeatureOwp;
using NetworkLayout;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The OWP part's password write, against the DALI stand-in. No concrete script or plug-in of the
	/// part builds (OwpScriptV1/V2 are not in the tree, V3-V7 and FeatureOwp.cs are left out), so a
	/// minimal subclass of the part's abstract OwpScript passes the password to the part's own
	/// WritePasswordValues, on a bank this test chooses (the real bank is in the missing versions).
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureOwpTests
	{
		private const string Gear = "{ \"shortAddress\": 41, \"randomAddress\": \"0x410052\", \"memoryBanks\": { \"82\": \"08 00 FF 00 00 00 00 00 00\" } }";

		private sealed class PasswordScript : OwpScript
		{
			internal PasswordScript() : base(CommunicationManager.Instance) { }
			protected override void ReadPasswordData(NetworkNode node) { }
			protected override void WritePasswordData(byte[] password, NetworkNode node, bool allowEnabledWrite) => WritePasswordValues(password, node, 0x5200, 3);
			protected override void HandlePasswordData(CommunicationMessage message) { }
			public override List<ushort> UsedMemoryBanks() => new List<ushort> { 0x5200 };
		}

		[Fact]
		public void PasswordIsWrittenToTheUnlockedBankAndRelockedAndAllZeroOrAllOnesIsRefused()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				var script = new PasswordScript();
				var written = new ManualResetEventSlim();
				bool result = false;
				script.FeatureWritten += (s, e) => { result = e.Result; written.Set(); };

				script.WritePassword(new byte[] { 0x12, 0x34, 0x56, 0x78 }, DaliFeatureBus.Driver(41), true);

				Assert.True(written.Wait(10000));
				Assert.True(result);
				Assert.Equal(new byte[] { 0xFF, 0x12, 0x34, 0x56, 0x78, 0x00 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(41), 0x5200, 2, 6));

				Assert.Throws<ArgumentException>(() => new PasswordScript().WritePassword(new byte[] { 0, 0, 0, 0 }, DaliFeatureBus.Driver(41), true));
				Assert.Throws<ArgumentException>(() => new PasswordScript().WritePassword(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF }, DaliFeatureBus.Driver(41), true));
				Assert.Throws<ArgumentException>(() => new PasswordScript().WritePassword(new byte[] { 1, 2, 3 }, DaliFeatureBus.Driver(41), true));
				Assert.Equal(new byte[] { 0xFF, 0x12, 0x34, 0x56, 0x78 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(41), 0x5200, 2, 5));
			}
		}
	}
}
