using System;
using System.Linq;
using Xunit;
using NfcCommunication;
using NfcCommunication.NfcInterop;

namespace MultiOne.Tests
{
	/// <summary>
	/// Reaches the tag on the stand-in reader (stubs/NfcNativeApi, its tag from NfcNativeApi.tag
	/// beside the tests) through NfcCommunication's reader adapter, the way its discovery and memory manager do.
	/// No write test: the adapter writes a block as hex text formatted with a hidden string of
	/// Utility's table (EncodedStrings.Get(9341)), so no write reaches the tag.
	/// </summary>
	public class NfcTests
	{
		private static NfcReaderAdapter ConnectedAdapter()
		{
			var adapter = new NfcReaderAdapter();
			adapter.Connect(NfcReaderDetection.GetConnectedReaders(true).Last());
			return adapter;
		}

		[Fact]
		public void TagIsFoundAndItsHeaderAndABankPastSectorOneAreRead()
		{
			var adapter = ConnectedAdapter();
			try
			{
				Assert.True(adapter.WriteRfSwitchOn() && adapter.InventoryIso144443A());
				Assert.Equal("04A1B2C3D4E5F6", adapter.GetUniqueChipId());
				// Sector 1 starts at block 32: checksum, header version 4, tag type, 3 banks.
				Assert.Equal(ResultValue.Success, adapter.ReadBlock(32, out var header));
				Assert.Equal(new byte[] { 0x1C, 0x04, 0x00, 0x03 }, header);

				// Bank 0x2000 lies at block 68, past sector 1: it answers only with extended access.
				adapter.PrepareMemoryRead();
				Assert.NotEqual(ResultValue.Success, adapter.ReadBlock(68, out _));
				Assert.Equal(ResultValue.Success, adapter.EnableExtendedMemoryAccess());
				Assert.Equal(ResultValue.Success, adapter.ReadBlock(68, out var bank));
				Assert.Equal(4, bank.Length);
			}
			finally
			{
				adapter.Disconnect();
			}
		}

		[Fact]
		public void WithoutATagNothingIsFoundOrRead()
		{
			var adapter = ConnectedAdapter();
			Environment.SetEnvironmentVariable("NFC_NO_TAG", "1");
			try
			{
				Assert.False(adapter.IsTagPresent());
				Assert.False(adapter.WriteRfSwitchOn() && adapter.InventoryIso144443A());
				Assert.Equal(ResultValue.CommunicationError, adapter.ReadBlock(32, out var data));
				Assert.Empty(data);
			}
			finally
			{
				Environment.SetEnvironmentVariable("NFC_NO_TAG", null);
				adapter.Disconnect();
			}
		}

		[Fact]
		public void ABlockReadWithoutAConnectedReaderReportsNoData()
		{
			Assert.Equal(ResultValue.NoData, new NfcReaderAdapter().ReadBlock(32, out var data));
			Assert.Empty(data);
		}
	}
}
