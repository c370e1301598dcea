/*
 * Turns a Flash's hex text into numbered fixed-size pages. DecodeHexLines parses one record per
 * data line, TryCreateRawFlashData joins the record payloads into exactly Size bytes, and
 * TryCreateFlashPages cuts those bytes into FlashPage objects. TryBuildPages chains these steps
 * and returns false at the first one that fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SoftwareUpdate;
using SoftwareUpdateInterface;

internal static class FlashPageSplitter
{
    /// <summary>
    /// A Size of zero skips the hex data and succeeds with no pages; on failure the list is empty,
    /// not null.
    /// </summary>
    internal static bool TryBuildPages(Flash flash, out List<FlashPage> pageCollection)
    {
        pageCollection = new List<FlashPage>();

        if (flash.Size != 0)
        {
            IEnumerable<HexRecordBase> hexLines = DecodeHexLines(flash.HexFile);

            if (TryCreateRawFlashData(hexLines, flash.Size, flash.StartAddress, out byte[] hexData))
            {
                if (!TryCreateFlashPages(hexData, flash.PageSize, flash.PageNrOffset,
                    out pageCollection))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        return true;
    }

    private static IEnumerable<HexRecordBase> DecodeHexLines(HexFile hexFile)
    {
        var hexLines = new List<HexRecordBase>();

        // Any other file type throws rather than returning false.
        switch (hexFile.FileType)
        {
            case HexFileFileType.Ihex16:
                hexLines.AddRange(hexFile.Data.Select(data => new HexRecord(data)));
                break;

            case HexFileFileType.Ihex32:
                hexLines.AddRange(hexFile.Data.Select(data => new IntelHexRecord(data)));
                break;

            default:
                throw new ArgumentOutOfRangeException(SoftwareUpdateStrings.HexTypeNotSupported);
        }

        foreach (var line in hexLines)
        {
            line.Parse();
        }
        return hexLines;
    }

    /// <summary>
    /// Records are read in order, and the first one that fails the check below gives false; this
    /// includes the end-of-file record and any record with no bytes. Example: Size 32 with 16-byte
    /// records stops after two records, but a file holding only 16 bytes of data fails at its
    /// end-of-file record.
    /// </summary>
    private static bool TryCreateRawFlashData(IEnumerable<HexRecordBase> lines, int flashSize, int flashStartAddress, out byte[] data)
    {
        int byteCount = 0;
        var list = new List<byte>();
        data = new byte[0];
        foreach (var decoder in lines)
        {
            if (decoder.HasError && !decoder.IsEndOfFile() && (decoder.Address >= flashStartAddress))
            {
                list.AddRange(decoder.Data2);
                if (decoder.ByteCount != 0)
                {
                    byteCount += decoder.ByteCount;
                    if (byteCount == flashSize)
                    {
                        break;
                    }
                    continue;
                }
            }
            data = null;
            return false;
        }
        // Also fails when the records run out before reaching Size.
        if (list.Count != flashSize)
        {
            return false;
        }
        data = list.ToArray();
        return true;
    }

    private static bool TryCreateFlashPages(byte[] hexData, int pageSize, ushort pageNumberOffSet, out List<FlashPage> pages)
    {
        pages = new List<FlashPage>();

        // 1024 bytes with a PageSize of 256 gives four pages, while 1000 bytes leaves 232 over and
        // fails. A PageSize of zero throws here.
        int remainder = hexData.Length % pageSize;
        if (remainder > 0)
        {
            return false;
        }

        FlashPage page;
        int sourceIndex = 0;
        while (sourceIndex < hexData.Length)
        {
            var bytes = new byte[pageSize];
            Array.Copy(hexData, sourceIndex, bytes, 0, pageSize);
            page = new FlashPage(bytes, pageNumberOffSet);
            pages.Add(page);
            sourceIndex += pageSize;
            // With an offset of 4, those four pages are numbered 4 to 7.
            pageNumberOffSet = (ushort)(pageNumberOffSet + 1);
        }
        return true;
    }
}
