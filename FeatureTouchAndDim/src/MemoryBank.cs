/// <summary>
/// Memory banks the touch-and-dim scripts address by name (written anew: no file holds it).
/// </summary>
internal static class MemoryBank
{
    /// <summary>DALI memory bank 0.</summary>
    internal const ushort BANK_0 = 0;
}
