/// <summary>
/// Exposes eight read-only string properties, each returning StringTable.aro called with its own
/// fixed number; the call runs on every read, so nothing is cached in this class.
/// </summary>
internal static class StringResources
{
    public static string ResourceString1 => StringTable.aro(21491);
    public static string ResourceString2 => StringTable.aro(21001);
    public static string ResourceString3 => StringTable.aro(21018);
    public static string ResourceString4 => StringTable.aro(21030);
    public static string ResourceString5 => StringTable.aro(21050);
    public static string ResourceString6 => StringTable.aro(21057);
    public static string ResourceString7 => StringTable.aro(21079);
    public static string ResourceString8 => StringTable.aro(21090);
}
