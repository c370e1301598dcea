// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered values of the Dynadim scripts, view model and loaders.</summary>
internal static class ChangeFlags
{
    internal static int vc(int key) { return key; }
}
