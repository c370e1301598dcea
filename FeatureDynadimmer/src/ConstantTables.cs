using System.Globalization;

// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value (as a number) or as its text (as a string).

/// <summary>Numbered values of the Dynadim scripts, view model and loaders.</summary>
internal static class ChangeFlags
{
    internal static int vc(int key) { return key; }
}

/// <summary>Numbered labels of the Dynadim record catalog.</summary>
internal static class LocalizedMessages
{
    internal static string uz(int key) { return key.ToString(CultureInfo.InvariantCulture); }
}
