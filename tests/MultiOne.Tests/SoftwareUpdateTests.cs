using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using CommLayer;
using CommLayerInterface;
using DaliCommunicationModule;
using FeatureGenerics.Scripts;
using FeatureSoftwareUpdateDali;
using NetworkLayout;
using SoftwareUpdate;
using SoftwareUpdateInterface;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	[Collection(nameof(StateMachineTests))]
	public class SoftwareUpdateTests
	{
		private static readonly RemoteSoftwareUpdateFeature Update = FeatureSet.RemoteSoftwareUpdate;
		private static readonly byte[] FileId = { 0, 7, 7, 7 };

		/// <summary>FeatureSoftwareUpdateDali's update script on a copy of the stand-in bus; driver 0 has the update banks.</summary>
		private static SoftwareUpdateDaliScript ScriptOnCopyOfBus()
		{
			string busFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bus.json"), busFile);
			Environment.SetEnvironmentVariable("DALIBUSTER2_BUS", busFile);
			ICommHandler handler = DaliFeatureBus.RegisteredHandler();
			handler.ShowSettingsWindow();
			handler.Connect();
			return new SoftwareUpdateDaliScript(CommunicationManager.Instance);
		}

		private static NetworkNode Driver(byte shortAddress)
		{
			return new NetworkNode(ProtocolType.Dali) { Address = new DaliAddress(shortAddress) };
		}

		/// <summary>Runs one script call and waits for the feature it reads or writes.</summary>
		private static DataRow Run(SoftwareUpdateDaliScript script, Action call, string feature)
		{
			var done = new AutoResetEvent(false);
			bool result = false;
			EventHandler<FeatureEventArgs> finished = (s, e) => { result = e.Result; done.Set(); };
			script.FeatureReceived += finished;
			script.FeatureWritten += finished;
			call();
			Assert.True(done.WaitOne(20000));
			script.FeatureReceived -= finished;
			script.FeatureWritten -= finished;
			Assert.True(result);
			DataTable table = script.GetData(feature);
			return table.Rows.Count == 1 ? table.Rows[0] : null;
		}

		private static DataRow TransferFileThenReadStatus(SoftwareUpdateDaliScript script, byte[] image, int packetSize, Func<byte[], ushort> crc)
		{
			ushort packets = (ushort)((image.Length + packetSize - 1) / packetSize);
			Run(script, () => script.WriteTransferFile(Driver(0), packets, FileId), Update.TransferFile);
			for (ushort packet = 0; packet < packets; packet++)
			{
				byte[] data = image.Skip(packet * packetSize).Take(packetSize).ToArray();
				Run(script, () => script.WriteTransferPacket(Driver(255), packet, data, crc(data), FileId), Update.TransferPacket);
			}
			return Run(script, () => script.ReadUpdateStatus(Driver(0), packets), Update.UpdateStatus);
		}

		[Fact]
		public void DaliUpdateVerifiesTransfersAndSwitchesAndTheDriverReportsTheNewVersion()
		{
			SoftwareUpdateDaliScript script = ScriptOnCopyOfBus();
			DataRow parameters = Run(script, () => script.ReadUpdateParams(Driver(0)), Update.UpdateParameters);
			byte[] uuType = (byte[])parameters[Update.UuType];

			// Hardware 1.0 as bank 0 gives it; software 1.3 follows the driver's 1.2.
			Run(script, () => script.WriteSwImageVersion(Driver(0), uuType, new byte[] { 1, 0 }, new byte[] { 0, 1, 0, 3 }), Update.VerifySwImageCommand);
			Assert.Equal((byte)0, Run(script, () => script.ReadStatusRegister(Driver(0)), Update.StatusRegister)[Update.Status]);

			byte[] image = Enumerable.Range(0, 20).Select(i => (byte)(i * 3)).ToArray();
			DataRow status = TransferFileThenReadStatus(script, image, 8, Calculation.Calculate16BitCrc);
			Assert.Equal((byte)0, status[Update.Status]);
			Assert.Equal((byte)1, status[Update.FileTransferComplete]);
			Assert.Equal(FileId, status[Update.FileId]);
			Assert.Equal((ushort)3, status[Update.NumberOfPackets]);
			Assert.Equal(new byte[] { 0xFF }, status[Update.PacketStatusBytes]);

			Run(script, () => script.WriteSwitchToNewImage(Driver(255), FileId), Update.SwitchToNewImage);
			Assert.Equal((byte)0, Run(script, () => script.ReadStatusRegister(Driver(0)), Update.StatusRegister)[Update.Status]);
			var replied = new AutoResetEvent(false);
			CommunicationMessage version = null;
			CommunicationManager.Instance.DataContainerRead(Driver(0), 0x0000, 9, 2, m => { version = m; replied.Set(); });
			Assert.True(replied.WaitOne(10000));
			Assert.Equal(new byte[] { 1, 3 }, version.Data);
		}

		[Fact]
		public void DaliUpdateBlockWithAWrongChecksumIsRefusedWithItsReason()
		{
			SoftwareUpdateDaliScript script = ScriptOnCopyOfBus();
			DataRow status = TransferFileThenReadStatus(script, new byte[] { 1, 2, 3, 4 }, 4, data => (ushort)(Calculation.Calculate16BitCrc(data) ^ 1));

			Assert.Equal(UpdateProcessFailureReason.TransferPacketCrcNok, (UpdateProcessFailureReason)(byte)status[Update.Status]);
			Assert.Equal((byte)0, status[Update.FileTransferComplete]);
		}

		[Fact]
		public void DaliImageVersionWriteOfTheSwitchingStepIsPendingUnderTheFeatureItsResultComesUnder()
		{
			SoftwareUpdateDaliScript script = ScriptOnCopyOfBus();
			byte[] uuType = (byte[])Run(script, () => script.ReadUpdateParams(Driver(0)), Update.UpdateParameters)[Update.UuType];
			var driver = new DevLayer.Device(new DeviceNode(ProtocolType.Dali) { Address = new DaliAddress(0) }, null, null, ApplicationProfile.Professional, true, null);
			var viewModel = new SoftwareUpdateViewModel { SoftwareUpdateState = SoftwareUpdateState.Switching };
			viewModel.DeviceInProgress = new SoftwareUpdateDaliDevice(driver) { UuType = uuType, HwVersion = new byte[] { 1, 0 }, SwVersion = new byte[] { 0, 1, 0, 3 } };
			var handler = new SoftwareUpdateDaliDataHandler(viewModel) { Script = script };
			string written = null;
			var done = new AutoResetEvent(false);
			script.FeatureWritten += (s, e) => { written = e.FeatureName; done.Set(); };

			handler.WriteConfiguration();

			Assert.True(done.WaitOne(20000));
			Assert.Equal(new[] { written }, handler.FeaturesPending);
		}
		// A small Intel HEX file: two data records of 8 bytes each, then the end-of-file record.
		private static readonly List<string> HexLines = new List<string>
		{
			":080000000102030405060708D4",
			":08000800090A0B0C0D0E0F108C",
			":00000001FF",
		};

		[Fact]
		public void ArtNetUpdateFileRecordsParseIntoTheirTagsAndAFileCutInsideASizeFieldIsInvalid()
		{
			// The program has a protocol chosen before an update starts; the OEM protection strategy asks for it.
			DaliFeatureBus.RegisteredHandler();
			CommunicationManager.Instance.SwitchToProtocol(CommType.Dali);
			var executor = (SoftwareUpdateArtNetExecutor)SoftwareUpdateFactory.CreateSoftwareUpdateExecutor(CancellationToken.None, new NetworkNode(ProtocolType.ArtNetProtocol));
			byte[] hardware = { 1, 2, 3, 4, 5, 6, 7 };
			byte[] software = { 0, 2, 0, 1 };
			byte[] file = new byte[] { (byte)UuFileTags.DisplayableHardware, 0, 0, 0, 0, 0, 0, 0, 7 }.Concat(hardware)
				.Concat(new byte[] { (byte)UuFileTags.DisplayableSoftware, 0, 0, 0, 0, 0, 0, 0, 4 }).Concat(software).ToArray();
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".uu");
			File.WriteAllBytes(path, file);

			executor.LoadFromFile(path);
			Assert.True(executor.ViewModel.UpdateValid);
			Assert.Equal(new[] { UuFileTags.DisplayableHardware, UuFileTags.DisplayableSoftware }, executor.UUDetails.Tags.Select(t => t.Tag).ToArray());
			Assert.Equal(new[] { hardware, software }, executor.UUDetails.Tags.Select(t => t.Value).ToArray());

			File.WriteAllBytes(path, file.Take(hardware.Length + 9 + 5).ToArray());
			Assert.Throws<InvalidOperationException>(() => executor.LoadFromFile(path));
			Assert.False(executor.ViewModel.UpdateValid);
			File.Delete(path);
		}

		[Fact]
		public void ArtNetUpdatePackageThatIsOpenForReadingElsewhereLoads()
		{
			DaliFeatureBus.RegisteredHandler();
			CommunicationManager.Instance.SwitchToProtocol(CommType.Dali);
			var executor = (SoftwareUpdateArtNetExecutor)SoftwareUpdateFactory.CreateSoftwareUpdateExecutor(CancellationToken.None, new NetworkNode(ProtocolType.ArtNetProtocol));
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".uu");
			File.WriteAllBytes(path, new byte[] { (byte)UuFileTags.DisplayableHardware, 0, 0, 0, 0, 0, 0, 0, 7, 1, 2, 3, 4, 5, 6, 7,
				(byte)UuFileTags.DisplayableSoftware, 0, 0, 0, 0, 0, 0, 0, 4, 0, 2, 0, 1 });

			// Another reader (a viewer, a copy in progress) lets others read the package, not write it.
			using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				executor.LoadFromFile(path);
			}
			Assert.True(executor.ViewModel.UpdateValid);
			File.Delete(path);
		}

		[Fact]
		public void IntelHexRecordsParseIntoAddressesDataAndPages()
		{
			var first = new HexRecord(HexLines[0]);
			first.Parse();
			Assert.True(first.HasError); // HasError holds true while the line is valid
			Assert.Equal(HexRecord.RecordKind.Data, first.RecordType);
			Assert.Equal(0, first.Address);
			Assert.Equal(8, first.ByteCount);
			Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, first.Data2);
			Assert.Equal(0xD4, first.Checksum);
			Assert.False(first.IsEndOfFile());

			var second = new HexRecord(HexLines[1]);
			second.Parse();
			Assert.True(second.HasError);
			Assert.Equal(8, second.Address);

			var end = new HexRecord(HexLines[2]);
			end.Parse();
			Assert.True(end.HasError);
			Assert.True(end.IsEndOfFile());

			var part = new FlashPart();
			part.Flash.Size = 16;
			part.Flash.PageSize = 8;
			part.Flash.PageNrOffset = 3;
			part.Flash.HexFile.FileType = HexFileFileType.Ihex16;
			part.Flash.HexFile.Data = HexLines;

			Assert.True(part.TryBuildPages());
			Assert.Equal(2, part.Pages.Count);
			Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, part.Pages[0].Data);
			Assert.Equal(new byte[] { 9, 10, 11, 12, 13, 14, 15, 16 }, part.Pages[1].Data);
			Assert.Equal(3, part.Pages[0].PageNumber);
			Assert.Equal(4, part.Pages[1].PageNumber);
		}

		[Fact]
		public void IntelHexChecksumErrorIsReported()
		{
			// The last data byte is changed from 08 to 09, so the stored checksum D4 no longer fits.
			var broken = ":080000000102030405060709D4";
			var record = new HexRecord(broken);
			record.Parse();
			Assert.False(record.HasError); // false marks the line invalid

			var notHex = new HexRecord(":0800000001020304050607ZZD4");
			notHex.Parse();
			Assert.False(notHex.HasError);

			var part = new FlashPart();
			part.Flash.Size = 16;
			part.Flash.PageSize = 8;
			part.Flash.HexFile.FileType = HexFileFileType.Ihex16;
			part.Flash.HexFile.Data = new List<string> { broken, HexLines[1], HexLines[2] };

			Assert.False(part.TryBuildPages());
			Assert.Empty(part.Pages);
		}
	}
}
