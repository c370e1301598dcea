/// <summary>
/// Memory banks the AMP DIM script reads and writes. AmpDim is bank 15, the bank
/// VoltageLevelWriter writes the voltages and levels to; SystemConfig, which holds the enabled
/// flag, takes the number (19) that the other versions of this script give for that read.
/// </summary>
internal enum ReservedMemoryBanks : ushort
{
    AmpDim = 15,
    SystemConfig = 19
}
