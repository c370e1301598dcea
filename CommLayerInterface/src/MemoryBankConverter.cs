namespace CommLayerInterface
{
    /// <summary>
    /// A memory bank number (DC) is kept as bank * 256 + sub bank; a device with sub memory banks
    /// stores the two bytes the other way round, so the conversion swaps them in either direction.
    /// </summary>
    public static class MemoryBankConverter
    {
        public static ushort ConvertMemorybankNumber(ushort memoryBank, bool toDevice, bool supportsSubMemoryBanks)
        {
            if (!supportsSubMemoryBanks)
            {
                return memoryBank;
            }

            return (ushort)((memoryBank << 8) | (memoryBank >> 8));
        }
    }
}
