/// <summary>
/// The wired scene limits the script names in its range messages (written anew: no file holds it);
/// they are the ranges the script checks.
/// </summary>
internal static class SignificantValues
{
    internal const int MinimumGroupDimLevel = 0;

    internal const int MaximumGroupDimLevel = 2;

    internal const int MinimumDimBehaviour = 0;

    internal static int MaximumGroupDimBehaviour => ConstantTable.arr(21);
}
