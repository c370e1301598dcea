namespace LordeMex.Features
{
    // The table behind these numbered entries is not part of this source tree: an entry's number
    // stands as its value, as in ConstantTables.cs.
    internal static partial class ValueLookup
    {
        internal static int GetValue(int key) { return key; }

        internal static int Get(int key) { return key; }

        internal static int GetInt32(int key) { return key; }
    }
}
