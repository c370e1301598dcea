/// <summary>
/// Column names of the ActiLume project file tables that no file holds; each is its own name.
/// </summary>
internal static class StringLiterals
{
    /// <summary>The one column of a linking values table.</summary>
    internal const string LinkValue = "LinkValue";
}
