/// <summary>
/// Memory banks the wired scene script addresses by name (written anew: no file holds it).
/// </summary>
internal static class MemoryBank
{
    /// <summary>The controls command entry bank (the script's own CONTROLS_COMMAND_ENTRY_MB).</summary>
    internal const ushort CommandEntry = 0x643D;

    /// <summary>The bank the scene's channel setting is staged in; no file gives it, so bank 0.</summary>
    internal const ushort GlobalMemoryBank = 0;
}
