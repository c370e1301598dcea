/*
 * Describes one flash region. FlashPageSplitter reads its hex content, StartAddress, Size in
 * bytes, PageSize and PageNrOffset to build pages, and a Size of zero yields no pages.
 */
namespace SoftwareUpdate
{
    public class Flash
    {
        public Flash()
        {
            HexFile = new HexFile();
        }

        public string ProgramSpace { get; set; }

        public ushort PageSize { get; set; }

        public ushort WaitTimePerPageInMsec { get; set; }

        public bool Reversed { get; set; }

        public bool Encoded { get; set; }

        public bool PageWriteClearsData { get; set; }

        public int StartAddress { get; set; }

        public int Size { get; set; }
        public byte SegmentOffset { get; set; }

        public byte PageNrOffset { get; set; }

        public HexFile HexFile { get; set; }
    }
}
