namespace DaliBusAccess
{
    /// <summary>DALI commands to a lamp (control gear), by their IEC 62386-102 opcode.</summary>
    internal static class LampCommandList
    {
        internal const int QueryStatus = 0x90;
    }

    /// <summary>How a DALI command is addressed.</summary>
    internal enum AddressTypes
    {
        Individual
    }
}
