using System.Collections.Generic;
using SoftwareUpdate;
using Xunit;

namespace MultiOne.Tests
{
	public class SoftwareUpdateTests
	{
		// A small Intel HEX file: two data records of 8 bytes each, then the end-of-file record.
		private static readonly List<string> HexLines = new List<string>
		{
			":080000000102030405060708D4",
			":08000800090A0B0C0D0E0F108C",
			":00000001FF",
		};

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
