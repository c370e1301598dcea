// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered memory bank values of the working hours scripts.</summary>
internal static class ConstantPool
{
  internal static int lb(int key) { return key; }
}
