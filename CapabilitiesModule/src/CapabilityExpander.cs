/*
 * Turns a list of FeatureId2 values into a flat list of SubCapability values and uses up the input
 * as it goes. ExpandCapabilities runs two passes over the same caller-owned list. First,
 * createExtraSubCapability replaces two fixed feature pairs with one combined sub-capability each.
 * Then generateSubCapabilityList expands every remaining feature that has an entry in the table
 * built by initSubCapabilityList. Both passes remove what they expand, so on return the caller's
 * list holds only features that produced nothing. The pair pass must run first: it takes its pair
 * members out before the table pass sees them, so a matched pair never also expands through the
 * table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CapabilitiesModule;

/// <summary>
/// Keeps no fields, so calls share no data. The lookup table is rebuilt inside each expansion and
/// cannot be changed from outside between calls.
/// </summary>
internal static class CapabilityExpander
{
    /// <summary>
    /// Returns a new list but also changes the argument: every feature it uses is removed from
    /// capabilities, so callers that still need the full input must pass a copy. Example: input
    /// [SA, SET, F], where F has no table entry, gives [TCA_SECURE_EXTRA] and leaves capabilities
    /// as [F].
    /// </summary>
    internal static List<SubCapability> ExpandCapabilities(List<FeatureId2> capabilities)
    {
        // A null list fails here before any work is done. An empty list is allowed and gives an
        // empty result with nothing removed.
        if (capabilities == null) throw new ArgumentNullException(nameof(capabilities));
        // The order of the result follows the call order: combined pair entries come first, then
        // table expansions in the order their features appear in the input.
        List<SubCapability> subCapabilities = new List<SubCapability>();

        // Extra case...
        createExtraSubCapability(capabilities, subCapabilities);
        // Works only on what the pair pass left. Features with no table key stay in capabilities
        // untouched.
        generateSubCapabilityList(capabilities, subCapabilities);

        // Empty when no pair matches and no remaining feature has a table key; in that case
        // capabilities comes back unchanged.
        return subCapabilities;
    }

    /// <summary>
    /// A pair matches only when both members are present; one member on its own is left for the
    /// table pass. The two checks are independent, so one input can gain both combined entries,
    /// with the secure one added first.
    /// </summary>
    private static void createExtraSubCapability(List<FeatureId2> capabilities, List<SubCapability> subCapabilities)
    {
        // Contains tests membership by value, so the position of each member in the list does not
        // matter: [SET, X, SA] matches just as [SA, SET] does.
        if (capabilities.Contains(FeatureId2.SA) && capabilities.Contains(FeatureId2.SET))
        {
            subCapabilities.Add(SubCapability.TCA_SECURE_EXTRA);
            // List.Remove drops only the first occurrence. With SA listed twice and SET once, one
            // SA survives into the table pass.
            capabilities.Remove(FeatureId2.SA);
            capabilities.Remove(FeatureId2.SET);
        }
        // Runs after the SA/SET block may already have edited the list. It tests different values,
        // so those earlier removals do not change whether this pair matches.
        if (capabilities.Contains(FeatureId2.TCA_CAPACITY_OPTION) && capabilities.Contains(FeatureId2.TCA_FIRMWARE_UPDATE_OPTION))
        {
            // Same rule as the SA/SET block: with both option values present, one combined entry
            // is added and one copy of each value is removed.
            subCapabilities.Add(SubCapability.TCA_CAPACITY_FIRMWARE_UPDATE_EXTRA);
            capabilities.Remove(FeatureId2.TCA_CAPACITY_OPTION);
            capabilities.Remove(FeatureId2.TCA_FIRMWARE_UPDATE_OPTION);
        }
    }

    /// <summary>
    /// Expands each remaining feature through the table, appends its sub-capabilities in table
    /// order and removes the feature from capabilities.
    /// </summary>
    private static void generateSubCapabilityList(List<FeatureId2> capabilities, List<SubCapability> subCapabilities)
    {
        // Built fresh on every call. AddRange below copies the elements out, so the result never
        // shares the stored lists.
        var capabilitiesSubListDictionary = initSubCapabilityList();

        // Loops over a ToList snapshot because the body removes from capabilities. Removing while
        // looping over the live list would make List's enumerator throw InvalidOperationException
        // on the next step.
        foreach (var capability in capabilities.ToList())
        {
            // Features without a key are skipped and stay in the caller's list, so that list ends
            // up as the record of what was not expanded.
            if (!capabilitiesSubListDictionary.ContainsKey(capability))
            {
                continue;
            }

            // Duplicates expand once per occurrence. A feature listed twice appears twice in the
            // snapshot, so its sub-capabilities are appended twice, and each pass removes one copy
            // until none is left in capabilities.
            subCapabilities.AddRange(capabilitiesSubListDictionary[capability]);
            // Remove takes the first equal element in the live list, not the one at the snapshot
            // position. Equal enum values are interchangeable, so the leftover list is the same
            // either way.
            capabilities.Remove(capability);
        }
    }

    /// <summary>
    /// Builds the table from features to sub-capabilities. Each key and each value is read from
    /// ConstantTable.aar at a fixed index and cast to FeatureId2 or SubCapability. Dictionary.Add
    /// throws ArgumentException if two lines produce the same key, so a new entry needs a key not
    /// already used here. Most keys map to one sub-capability; a few map to several, which are
    /// appended in the order listed.
    /// </summary>
    private static Dictionary<FeatureId2, List<SubCapability>> initSubCapabilityList()
    {
        Dictionary<FeatureId2, List<SubCapability>> capabilitiesSubListDictionary = new Dictionary<FeatureId2, List<SubCapability>>();

        // The same index can appear as a key on one line and as a value on another. Keys and
        // values are cast to different enums, so such lines do not link entries. Expansion is a
        // single lookup per input feature and never follows a result back into the table.
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(14), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(27) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(0), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(28) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(7), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(29) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(30), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(31) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(10), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(32) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(33), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(34) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(35), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(36) }));
        // This key expands to six sub-capabilities, added to the result in exactly this order.
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(6), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(37), (SubCapability)ConstantTable.aar(35), (SubCapability)ConstantTable.aar(33),
                                                                                                                            (SubCapability)ConstantTable.aar(38), (SubCapability)ConstantTable.aar(39), (SubCapability)ConstantTable.aar(40) }));
        // Four sub-capabilities, kept in this order in the output.
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(41), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(42), (SubCapability)ConstantTable.aar(16), (SubCapability)ConstantTable.aar(17), (SubCapability)ConstantTable.aar(22) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(43), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(44) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(45), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(46) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(47), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(48) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(44), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(49) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(50), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(51) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(52), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(53) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(34), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(54) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(23), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(55) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(55), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(56) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(57), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(58) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(59), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(5) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(60), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(57) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(61), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(59) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(62), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(60) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(63), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(64) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(65), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(61) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(24), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(66) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(67), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(21) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(36), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(68) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(27), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(69) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(54), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(70) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(58), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(71) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(72), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(20) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(73), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(0) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(74), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(14) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(75), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(10) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(76), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(7) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(21), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(30) }));
        // Two sub-capabilities, added in this order.
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(77), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(12), (SubCapability)ConstantTable.aar(45) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(78), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(47) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(79), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(6) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(80), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(43) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(81), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(82) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(83), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(15) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(51), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(52) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(46), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(84) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(31), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(85) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(39), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(86) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(40), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(62) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(38), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(63) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(20), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(9) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(87), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(65) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(42), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(24) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(16), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(67) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(48), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(72) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(88), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(73) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(89), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(74) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(90), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(75) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(91), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(76) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(92), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(18) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(53), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(93) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(94), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(87) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(70), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(88) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(95), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(89) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(96), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(90) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(97), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(11) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(98), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(99) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(100), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(101) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(102), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(103) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(104), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(25) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(105), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(41) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(106), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(1) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(107), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(108) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(28), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(50) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(109), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(110) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(26), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(111) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(112), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(79) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(113), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(81) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(114), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(115) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(116), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(80) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(117), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(118) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(119), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(120) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(121), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(83) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(122), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(123) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(99), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(124) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(103), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(92) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(125), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(19) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(1), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(126) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(108), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(91) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(9), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(97) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(101), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(77) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(85), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(78) }));
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(127), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(94) }));
        // Last entry. New lines go before the return and need a key not used above, or Add throws.
        capabilitiesSubListDictionary.Add((FeatureId2)ConstantTable.aar(128), new List<SubCapability>(new SubCapability[] { (SubCapability)ConstantTable.aar(125) }));

        // Returns a new dictionary on each call, so changes made to it by a caller do not reach
        // later calls.
        return capabilitiesSubListDictionary;
    }
}
