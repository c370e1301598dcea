/// <summary>
/// Tests a string against three groups of StringTable.aro entries, with one static method per group
/// for subclasses to call. A match on a group's leading entries returns ConstantTable.arr(2) != 0.
/// Otherwise the method returns whether the string equals the group's last entry.
/// </summary>
internal class StringMatchHelper
{
    /// <summary>
    /// The protected constructor means that only subclasses can create instances.
    /// </summary>
    protected StringMatchHelper()
    {
    }

    /// <summary>
    /// String == compares ordinally and case-sensitively, and it does not throw when llc is null.
    /// </summary>
    protected static bool IsPrimaryKeyMatch(string llc)
    {
        if (llc == StringTable.aro(26413) || llc == StringTable.aro(26425))
            return ConstantTable.arr(2) != 0;

        return llc == StringTable.aro(26437);
    }

    /// <summary>
    /// Unlike the other two groups, this group has only one leading entry.
    /// </summary>
    protected static bool IsSecondaryKeyMatch(string llc)
    {
        if (llc == StringTable.aro(26449))
            return ConstantTable.arr(2) != 0;

        return llc == StringTable.aro(26493);
    }

    /// <summary>
    /// This method follows the same two-step check as IsPrimaryKeyMatch, using its own three
    /// entries.
    /// </summary>
    protected static bool IsTertiaryKeyMatch(string llc)
    {
        if (llc == StringTable.aro(26505) || llc == StringTable.aro(26517))
            return ConstantTable.arr(2) != 0;

        return llc == StringTable.aro(26529);
    }
}
