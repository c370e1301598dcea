/// <summary>
/// Selects, from the agb value of a CapabilityKey, the reader that builds an entry list, and passes
/// the version to that reader unchanged. CreateEntries returns Capability lists and
/// CreateAltEntries returns PropertyEntry lists. Both compare agb with ConstantTable.aar values,
/// using nested greater-than tests to narrow it to a range and then exact equality to choose a
/// reader. Any value that no branch matches returns null, so callers must handle a null list.
/// </summary>
internal static class BankEntryFactory {
    /// <summary>
    /// Only the agb field of memoryBank affects which reader runs here.
    /// </summary>
    internal static System.Collections.Generic.List<Capability> CreateEntries(CapabilityKey memoryBank, int version) {
        ushort bankType = memoryBank.agb;
        // Each greater-than test sends agb into one subtree, and only the equality tests inside
        // that subtree can match. A match therefore relies on the aar results being ordered
        // consistently with these splits: a value that lands in the wrong subtree falls through to
        // null.
        if (bankType > ConstantTable.aar(142)) {
            if (bankType > ConstantTable.aar(13)) {
                if (bankType <= ConstantTable.aar(153)) {
                    if (bankType == ConstantTable.aar(154))
                        return RecordReader04.sn(version);
                    if (bankType == ConstantTable.aar(153))
                        return RecordReader05.so(version);
                    // In this range, an agb that equals neither tested value ends here as null
                    // instead of reaching any later check.
                    return null;
                }
                if (bankType == ConstantTable.aar(155))
                    return RecordReader06.sq(version);
                if (bankType == ConstantTable.aar(156))
                    return RecordReader16.sa(version);
                return null;
            }
            if (bankType > ConstantTable.aar(150)) {
                if (bankType == ConstantTable.aar(152))
                    return RecordReader13.sh(version);
                if (bankType == ConstantTable.aar(13))
                    return RecordReader03.sm(version);
                return null;
            }
            if (bankType == ConstantTable.aar(151))
                return RecordReader11.ajv(version);
            if (bankType == ConstantTable.aar(150))
                return RecordReader12.sg(version);
            return null;
        }
        if (bankType > ConstantTable.aar(143)) {
            if (bankType <= ConstantTable.aar(147)) {
                if (bankType == ConstantTable.aar(148))
                    return RecordReader09.sj(version);
                if (bankType == ConstantTable.aar(147))
                    return RecordReader14.sd(version);
                return null;
            }
            if (bankType == ConstantTable.aar(149))
                return RecordReader15.sp(version);
            if (bankType == ConstantTable.aar(142))
                return RecordReader10.si(version);
            return null;
        }
        if (bankType > ConstantTable.aar(144)) {
            if (bankType == ConstantTable.aar(146))
                return RecordReader01.rv(version);
            if (bankType == ConstantTable.aar(143))
                return RecordReader02.ry(version);
            return null;
        }
        if (bankType == ConstantTable.aar(145))
            return RecordReader07.sr(version);
        if (bankType == ConstantTable.aar(144))
            return RecordReader08.ss(version);
        return null;
    }
    /// <summary>
    /// Uses the same dispatch shape as CreateEntries, with its own aar keys and PropertyEntry
    /// results. For agb values aar(151), aar(13), aar(155) and aar(146), it calls a different
    /// method on the same reader class that CreateEntries uses for that value.
    /// </summary>
    internal static System.Collections.Generic.List<PropertyEntry> CreateAltEntries(CapabilityKey memoryBank, int version) {
        ushort bankType = memoryBank.agb;
        if (bankType > ConstantTable.aar(157)) {
            if (bankType <= ConstantTable.aar(162)) {
                if (bankType == ConstantTable.aar(163))
                    return RecordReader22.se(version);
                if (bankType == ConstantTable.aar(151))
                    return RecordReader11.sl(version);
                if (bankType == ConstantTable.aar(162))
                    return RecordReader23.rz(version);
                return null;
            }
            if (bankType == ConstantTable.aar(13))
                return RecordReader03.ajw(version);
            if (bankType == ConstantTable.aar(155))
                return RecordReader06.ajx(version);
            if (bankType == ConstantTable.aar(164))
                return RecordReader24.sb(version);
            return null;
        }
        if (bankType > ConstantTable.aar(158)) {
            if (bankType == ConstantTable.aar(160))
                return RecordReader19.sc(version);
            if (bankType == ConstantTable.aar(161))
                return RecordReader20.sk(version);
            if (bankType == ConstantTable.aar(157))
                return RecordReader21.sf(version);
            return null;
        }
        if (bankType == ConstantTable.aar(146))
            return RecordReader01.aju(version);
        if (bankType == ConstantTable.aar(159))
            return RecordReader17.rw(version);
        if (bankType == ConstantTable.aar(158))
            return RecordReader18.rx(version);
        // An unrecognised agb returns null here rather than throwing, matching the behaviour of
        // CreateEntries.
        return null;
    }
}
