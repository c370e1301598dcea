// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered memory bank values of the DTL lock script.</summary>
internal static class BankIdTable
{
    internal static int lj(int key) { return key; }
}
