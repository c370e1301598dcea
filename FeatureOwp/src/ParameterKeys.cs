/// <summary>
/// Supplies the eight dictionary keys under which OwpViewModelData builds and later looks up its
/// password and verify parameters. The keys must stay distinct, since a duplicate would make the
/// collection initializer's Add throw.
/// </summary>
internal static class ParameterKeys
{
    #region Parameters

    public static string Password0Key
    {
        get { return "Password0"; }
    }

    public static string Password1Key
    {
        get { return "Password1"; }
    }

    public static string Password2Key
    {
        get { return "Password2"; }
    }

    public static string Password3Key
    {
        get { return "Password3"; }
    }

    public static string Verify0Key
    {
        get { return "Verify0"; }
    }

    public static string Verify1Key
    {
        get { return "Verify1"; }
    }

    public static string Verify2Key
    {
        get { return "Verify2"; }
    }

    public static string Verify3Key
    {
        get { return "Verify3"; }
    }
    #endregion
}
