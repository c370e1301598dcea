/// <summary>
/// Texts of the location dialog. LordeMex ships no resource file for them, so each text reads as
/// its own name.
/// </summary>
internal static class LocationSelectorStrings
{
    internal static string mbi => "mbi";

    internal static string mbj => "mbj";

    internal static string mbk => "mbk";

    internal static string mbl => "mbl";

    internal static string mbm => "mbm";

    internal static string mbn => "mbn";

    internal static string mbo => "mbo";

    internal static string mbp => "mbp";

    internal static string mbq => "mbq";

    internal static string mbr => "mbr";

    internal static string mbs => "mbs";

    internal static string mbt => "mbt";
}
