// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered memory bank values of the emergency scripts.</summary>
internal static class DataRowHelper
{
    internal static int mb(int key) { return key; }
}
