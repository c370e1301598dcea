/// <summary>
/// Base for defaults factories; the type test is an exact, case-sensitive match.
/// </summary>
internal class DaliZentevikDeviceMatcher
{
    protected DaliZentevikDeviceMatcher()
    {
    }

    protected static bool IsDaliZentevikDevice(string typeName)
    {
        return typeName == "DaliZentevik";
    }
}
