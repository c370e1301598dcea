/*
 * Stores one page's bytes, its page number and a 16-bit CRC computed once on construction; the
 * array is kept rather than copied, so the CRC reflects the bytes as they were when the page was
 * built.
 */
using Utility;

namespace SoftwareUpdate
{
    public class FlashPage
    {
        private readonly byte[] pageData;
        private readonly ushort pageCrc;
        private readonly ushort pageNo;

        internal FlashPage(byte[] data, ushort pageNumber)
        {
            pageData = data;
            pageCrc = Calculation.Calculate16BitCrc(data);
            pageNo = pageNumber;
        }

        internal byte[] Data
        {
            get { return pageData; }
        }

        internal ushort Crc
        {
            get { return pageCrc; }
        }

        internal ushort PageNumber
        {
            get { return pageNo; }
        }
    }
}
