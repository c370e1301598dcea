/*
 * Maps the sub-capabilities a unit reports onto feature results by looking them up in fixed layout
 * tables. Each reported sub-capability carries a memory bank id and a bank layout version.
 * BuildFeatureResults makes three passes over the same input, each appending to one shared output
 * list. The first pass is a one-to-one lookup in the large feature table. The later passes are
 * group checks that add a result only when every entry of a small table is present: first
 * occupancy/daylight, then three ActiLume clauses. BuildVersionedSubCapabilities goes the other
 * way, flattening every table into the input shape; every table is rebuilt on each call and no
 * state is shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CapabilitiesModule;
using CommLayerInterface;
using Utility;

/// <summary>
/// Static and stateless: each method builds the tables it needs from the methods below on every
/// call. Calls can therefore repeat or come in any order without one affecting the result of
/// another.
/// </summary>
internal static class CapabilityConverter
{
    /// <summary>
    /// Results come out in pass order: per-entry features from the main table first, then any
    /// occupancy/daylight result, then the ActiLume results. An empty input yields an empty list.
    /// In that case no main-table entry matches, and each group check compares a match count of
    /// zero with a non-empty table and fails. In AddActiLumeGeneralFeatures that failure returns
    /// early, so not even the not-supported results are added.
    /// </summary>
    internal static List<FeatureResult> BuildFeatureResults(List<VersionedSubCapability> versionedSubCapabilities)
    {
        // Only the list reference is checked here; its elements are dereferenced later in the
        // lookups without a null test of their own.
        if (versionedSubCapabilities == null)
        {
            throw new ArgumentNullException("versionedSubCapabilities");
        }

        // Single accumulator for all passes: each Add method only appends, and none removes or
        // reorders what an earlier pass added.
        List<FeatureResult> features = new List<FeatureResult>();

        // Looks each input entry up on its own in the main feature table only, so the group tables
        // never contribute per-entry results here.
        AddFeatures(versionedSubCapabilities, features);
        // Adds at most one occupancy/daylight result, and the standard group takes precedence over
        // the HAL group when both would match.
        AddOccDayFeatures(versionedSubCapabilities, features);
        // Can add up to four results: one from the mode group, two from the general clause and one
        // from the scene group.
        AddActiluxFeatures(versionedSubCapabilities, features);

        return features;
    }

    /// <summary>
    /// Produces one entry per row of every table, in GetRecords order. Each entry copies the row's
    /// sub-capability, its composed bank id value and its version object. Some tables share rows:
    /// the OccDay and OccDayHal tables both start with the same layout, and the two ActiLume
    /// capability tables share their last two layouts. Those layouts therefore appear more than
    /// once in the returned list.
    /// </summary>
    internal static List<VersionedSubCapability> BuildVersionedSubCapabilities()
    {
        var versionedSubCapList = new List<VersionedSubCapability>();

        foreach (var record in GetRecords())
        {
            // The bank id is stored as its raw ushort Value, the same number the lookups compare
            // with ==. The Version object is taken from the table row as it is.
            versionedSubCapList.Add(new VersionedSubCapability
            {
                SubCapability = record.SubCapability,
                MemoryBankId = record.MemoryBank.BankId.Value,
                Version = record.MemoryBank.Version
            });
        }
        // A new list is built on every call, so the caller owns it and changes to it do not reach
        // later calls.
        return versionedSubCapList;
    }

    /// <summary>
    /// Appends the feature of each input entry that matches a row of the main table, in input
    /// order.
    /// </summary>
    private static void AddFeatures(List<VersionedSubCapability> versionedSubCapabilities, List<FeatureResult> features)
    {
        // Built once for this call and reused for every input entry, rather than being rebuilt
        // inside the loop.
        var rec = GetFeatureRecords();

        // Runs over a copy made by ToList, so the loop reads a snapshot of the caller's list as it
        // was at this point.
        foreach (var cap in versionedSubCapabilities.ToList())
        {
            // A row matches only when all three keys agree: the sub-capability, the layout version
            // through MemoryBankVersion.Equals, and the composed bank id value. SingleOrDefault
            // throws InvalidOperationException if two rows of the main table satisfy the same
            // input entry, so the key triples in GetFeatureRecords have to stay distinguishable.
            // For example, the two StartUpFadeTime rows share sub-capability, last location and
            // bank and differ only in the version argument. They stay distinct only as long as
            // MemoryBankVersion.Equals tells those versions apart.
            LayoutEntry match = rec.SingleOrDefault(x => x.SubCapability == cap.SubCapability
                                                    && x.MemoryBank.Version.Equals(cap.Version)
                                                    && x.MemoryBank.BankId.Value == cap.MemoryBankId);

            // Input entries with no counterpart in the main table are skipped without error. They
            // can still count toward a group check in the passes that follow.
            if (match != null)
            {
                // A fresh FeatureResult is built from the matched row's settings and script. An
                // input entry that occurs twice in the list therefore adds the same feature twice.
                features.Add(new FeatureResult(match.Feature.FeatureSettings, match.Feature.FeatureScript));
            }
        }
    }

    /// <summary>
    /// Concatenates the main table and all six group tables in a fixed order;
    /// BuildVersionedSubCapabilities is its only caller here.
    /// </summary>
    private static List<LayoutEntry> GetRecords()
    {
        var records = new List<LayoutEntry>();

        // The main table comes first, so its rows lead the flattened list.
        records.AddRange(GetFeatureRecords());
        // The OccDay and OccDayHal tables are built from identical first entries, so that layout
        // appears twice in the combined list.
        records.AddRange(GetOccDayRecords());
        records.AddRange(GetOccDayHalRecords());
        records.AddRange(GetActiLumeModeRecords());
        // The capability and alternative capability tables differ only in the version of their
        // first entry. Their second and third layouts are identical, so each of those appears
        // twice in the combined list.
        records.AddRange(GetActiLumeCapabilityRecords());
        records.AddRange(GetActiLumeAlternativeCapabilityRecords());
        records.AddRange(GetActiLumeSceneRecords());

        return records;
    }

    /// <summary>
    /// Adds a single OccupancyDaylight setting, chosen by which of two alternative layout groups
    /// the input fully contains.
    /// </summary>
    private static void AddOccDayFeatures(List<VersionedSubCapability> versionedSubCapabilities, List<FeatureResult> features)
    {
        // Both layouts of the standard group must be present. When they are, the return below ends
        // the method before the HAL group is checked.
        if (AreAllRecordsMatched(versionedSubCapabilities, GetOccDayRecords()))
        {
            // Both branches use the same feature id and differ only in the settings value. This
            // branch passes ConstantTable.aar(5), while the HAL branch passes
            // ConstantTable.aar(0).
            features.Add(new FeatureResult(
                            new FeatureSettings(FeatureSet.OccupancyDaylight.FeatureId, ConstantTable.aar(5)),
                            "OccupancyDaylight SmartSensorAdv and OccDay is supported."
                        ));
            // Without this return, an input matching both groups would get two OccupancyDaylight
            // results with different settings values.
            return;
        }

        // The HAL group shares its first entry with the standard group and differs in the last
        // location of its second entry. Take an input that holds the shared layout plus the HAL
        // variant of the second. If MemoryBankVersion.Equals tells the two last locations apart,
        // the standard check finds 1 match out of 2 and fails, and this check finds 2 out of 2 and
        // passes.
        if (AreAllRecordsMatched(versionedSubCapabilities, GetOccDayHalRecords()))
        {
            features.Add(new FeatureResult(
                            new FeatureSettings(FeatureSet.OccupancyDaylight.FeatureId, ConstantTable.aar(0)),
                            "OccupancyDaylight Smart Sensor Advanced or HAL Occupancy/Daylight is supported."
                        ));
        }
    }

    /// <summary>
    /// Runs three ActiLume checks in a fixed order. None of them reads another's outcome, so each
    /// adds its own results independently; only the output order depends on this sequence.
    /// </summary>
    private static void AddActiluxFeatures(List<VersionedSubCapability> versionedSubCapabilities, List<FeatureResult> features)
    {
        // Adds the ActiLumeMode setting only when all four mode layouts are present.
        AddActiLumeModeClause(versionedSubCapabilities, features);
        // Adds either a supported pair or a not-supported pair of general and mode settings, or
        // nothing when no capability group is complete.
        AddActiLumeGeneralFeatures(versionedSubCapabilities, features);
        // Adds the custom scene addressing setting when the single scene layout is present.
        AddWiredActilumeScenesClause(versionedSubCapabilities, features);
    }

    /// <summary>
    /// Adds one ActiLumeMode result with settings value ConstantTable.aar(5) when all four mode
    /// layouts are present.
    /// </summary>
    private static void AddActiLumeModeClause(List<VersionedSubCapability> versionedSubCapabilities, List<FeatureResult> features)
    {
        // A partial set of the four mode layouts adds nothing at all; there is no not-supported
        // result for this clause.
        if (AreAllRecordsMatched(versionedSubCapabilities, GetActiLumeModeRecords()))
        {
            features.Add(new FeatureResult(
                            new FeatureSettings(FeatureSet.ActiLumeMode.FeatureId, ConstantTable.aar(5)),
                            "QLS Local and Lts (ActiLume Mode) is supported."
                        ));
        }
    }

    /// <summary>
    /// Reports ActiLume general and RS485 mode settings once a capability group is present. Which
    /// pair is reported depends on one further sub-capability in the input.
    /// </summary>
    private static void AddActiLumeGeneralFeatures(List<VersionedSubCapability> versionedSubCapabilities, List<FeatureResult> features)
    {
        // Used only in the branch where the extra sub-capability is absent, for the wired general
        // setting.
        const string actiLumeNotSupportedDesc = "Setting ActiLume features is not supported by the unit.";

        // Either complete group lets the method continue: the capability table or its alternative,
        // which differs only in the version of the first layout. When neither group is complete,
        // nothing is added, not even the not-supported results below.
        if (!AreAllRecordsMatched(versionedSubCapabilities, GetActiLumeCapabilityRecords())
            && !AreAllRecordsMatched(versionedSubCapabilities, GetActiLumeAlternativeCapabilityRecords()))
        {
            return;
        }

        // This test looks only at the sub-capability, cast to int and compared with
        // ConstantTable.aar(70). Bank id and version are ignored, so any input entry carrying that
        // sub-capability selects the supported branch.
        if (!versionedSubCapabilities.Any(cap => (int)cap.SubCapability == ConstantTable.aar(70)))
        {
            // Without that sub-capability, the wired general setting is reported with the
            // not-supported description.
            features.Add(new FeatureResult(
                            new FeatureSettings(FeatureSet.ActiLumeWiredGeneral.FeatureId, ConstantTable.aar(5)),
                            actiLumeNotSupportedDesc
                        ));
            // The setting id joins the wired mode feature id and the RS485 mode with a dot, giving
            // a per-mode id under the wired mode feature.
            features.Add(new FeatureResult(
                            new FeatureSettings(FeatureSet.ActiLumeWiredMode.FeatureId + "." + FeatureSet.ActiLumeMode.Mode.RS485, ConstantTable.aar(5)),
                            "ActiLume mode RS485 is not supported on this unit."
                        ));
            // Returning here keeps the supported pair from being added as well, so each branch
            // yields exactly two results.
            return;
        }

        // With the extra sub-capability present, the general setting uses
        // FeatureSet.ActiLumeGarraNixeneral, and its text is fetched from StringTable by key.
        features.Add(new FeatureResult(
                        new FeatureSettings(FeatureSet.ActiLumeGarraNixeneral.FeatureId, ConstantTable.aar(5)),
                        StringTable.aao(28414)
                    ));
        // Unlike the other branch, this mode setting is built on ActiLumeWirelessMode, with the
        // same dot-joined RS485 suffix.
        features.Add(new FeatureResult(
                        new FeatureSettings(FeatureSet.ActiLumeWirelessMode.FeatureId + "." + FeatureSet.ActiLumeMode.Mode.RS485, ConstantTable.aar(5)),
                        StringTable.aao(28379)
                    ));
    }

    /// <summary>
    /// Adds the custom scene addressing setting when the scene layout group is fully present.
    /// </summary>
    private static void AddWiredActilumeScenesClause(List<VersionedSubCapability> versionedSubCapabilities, List<FeatureResult> features)
    {
        // The scene table has a single row, so this check is true as soon as any input entry
        // carries that one layout.
        if (AreAllRecordsMatched(versionedSubCapabilities, GetActiLumeSceneRecords()))
        {
            // The setting id is ActiLumeWiredScene's feature id, a dot, then
            // FeatureSet.ActilumeScene.CustomAddressing.
            features.Add(new FeatureResult(
                new FeatureSettings(FeatureSet.ActiLumeWiredScene.FeatureId + "." + FeatureSet.ActilumeScene.CustomAddressing, ConstantTable.aar(5)),
                "Custom Scene Addressing is supported."
                ));
        }
    }

    /// <summary>
    /// Returns true when the number of input entries that match some row equals the number of rows.
    /// Take the two-row OccDay group. An input with both layouts plus unrelated entries gives 2
    /// matches against 2 rows and returns true. An input with only one of the layouts gives 1
    /// against 2 and returns false. Input entries that match no row never change the count.
    /// </summary>
    private static bool AreAllRecordsMatched(List<VersionedSubCapability> versionedSubCapabilities, List<LayoutEntry> records)
    {
        // Holds one item per matching input entry; only its Count is read afterwards.
        var matchedRecords = new List<LayoutEntry>();

        // Iterates a ToList copy of the input, as AddFeatures does.
        foreach (var cap in versionedSubCapabilities.ToList())
        {
            // Uses the same three-key match as AddFeatures, but with FirstOrDefault. Two rows
            // sharing a key triple in a group table would therefore resolve to the first instead
            // of throwing.
            LayoutEntry match = records.FirstOrDefault(record => record.SubCapability == cap.SubCapability
                                       && record.MemoryBank.Version.Equals(cap.Version)
                                       && record.MemoryBank.BankId.Value == cap.MemoryBankId);

            // Input entries with no matching row add nothing and are otherwise ignored.
            if (match != null)
            {
                matchedRecords.Add(match);
            }
        }
        // With an empty row list the comparison is 0 == 0, which is true for any input. Every
        // group table defined in this class has at least one row.
        return matchedRecords.Count == records.Count;
    }

    /// <summary>
    /// Turns the raw layout numbers into a table row. The lastLocation and version arguments become
    /// a MemoryBankVersion inside a MemoryBankWithVersion, the bank id is kept as given, and the
    /// int is cast to SubCapability.
    /// </summary>
    private static LayoutEntry CreateEntry(int subCapability, int lastLocation, int version, MemoryBankId bankId, FeatureResult feature)
    {
        return new LayoutEntry((SubCapability)subCapability, new MemoryBankWithVersion(lastLocation, version, bankId), feature);
    }

    /// <summary>
    /// Main lookup table used by AddFeatures, where each row yields a feature on its own.
    /// </summary>
    private static List<LayoutEntry> GetFeatureRecords()
    {
        // Each row ties one reported layout (sub-capability, last location, version, bank id) to
        // the FeatureResult emitted when an input entry carries exactly that layout. Several
        // layouts can lead to one feature, as with the Clo, EnergyMeter and Owp rows. Rows of the
        // same feature often pass a different second FeatureSettings argument, so the reported
        // version or last location selects the settings value. Bank ids are built either from a
        // single byte cast from a ConstantTable value or from a bank and sub-bank pair.
        var records = new List<LayoutEntry>
        {
            CreateEntry(ConstantTable.aar(37), ConstantTable.aar(15), ConstantTable.aar(55), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(15)),
                new FeatureResult(new FeatureSettings(FeatureSet.ActiLumeGeneral.FeatureId, ConstantTable.aar(5)), "ActiLume is supported.")),
            CreateEntry(ConstantTable.aar(38), ConstantTable.aar(7), ConstantTable.aar(55), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(44)),
                new FeatureResult(new FeatureSettings(FeatureSet.ActiLumeScene.FeatureId, ConstantTable.aar(5)), StringTable.aao(26083))),
            CreateEntry(ConstantTable.aar(54), ConstantTable.aar(7), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(52)),
                new FeatureResult(new FeatureSettings(FeatureSet.StartUpFadeTime.FeatureId, ConstantTable.aar(5)), StringTable.aao(26059))),
            CreateEntry(ConstantTable.aar(54), ConstantTable.aar(7), ConstantTable.aar(0), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(52)),
                new FeatureResult(new FeatureSettings(FeatureSet.StartUpFadeTime.FeatureId, ConstantTable.aar(0)), StringTable.aao(26029))),
            CreateEntry(ConstantTable.aar(21), ConstantTable.aar(82), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(132), ConstantTable.aar(11)),
                new FeatureResult(new FeatureSettings(FeatureSet.ActiveCooling.FeatureId, ConstantTable.aar(5)), StringTable.aao(26033))),
            CreateEntry(ConstantTable.aar(58), ConstantTable.aar(7), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(130), ConstantTable.aar(6)),
                new FeatureResult(new FeatureSettings(FeatureSet.Briretec.FeatureId, ConstantTable.aar(5)), StringTable.aao(26109))),
            CreateEntry(ConstantTable.aar(58), ConstantTable.aar(7), ConstantTable.aar(0), new MemoryBankId(ConstantTable.aar(130), ConstantTable.aar(6)),
                new FeatureResult(new FeatureSettings(FeatureSet.Briretec.FeatureId, ConstantTable.aar(0)), StringTable.aao(26079))),

            CreateEntry(ConstantTable.aar(173), ConstantTable.aar(4), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(174), ConstantTable.aar(2)),
                new FeatureResult(new FeatureSettings(FeatureSet.Briretec.FeatureId, ConstantTable.aar(14)), StringTable.aao(24995))),
            CreateEntry(ConstantTable.aar(189), ConstantTable.aar(4), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(174), ConstantTable.aar(2)),
                new FeatureResult(new FeatureSettings(FeatureSet.Lanralin.FeatureId, ConstantTable.aar(14)), StringTable.aao(24576))),
            CreateEntry(ConstantTable.aar(111), ConstantTable.aar(4), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(174), ConstantTable.aar(2)),
                new FeatureResult(new FeatureSettings(FeatureSet.Lanralin.FeatureId, ConstantTable.aar(0)), StringTable.aao(25012))),
            CreateEntry(ConstantTable.aar(5), ConstantTable.aar(10), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(53), ConstantTable.aar(2)),
                new FeatureResult(new FeatureSettings(FeatureSet.BriretecMin.FeatureId, ConstantTable.aar(5)), StringTable.aao(25057))),
            CreateEntry(ConstantTable.aar(61), ConstantTable.aar(4), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(132), ConstantTable.aar(4)),
                new FeatureResult(new FeatureSettings(FeatureSet.Lanralin.FeatureId, ConstantTable.aar(5)), StringTable.aao(25029))),
            CreateEntry(ConstantTable.aar(99), ConstantTable.aar(50), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(136), ConstantTable.aar(14)),
                new FeatureResult(new FeatureSettings(FeatureSet.LanralinMultiChannel.FeatureId, ConstantTable.aar(5)), StringTable.aao(25033))),
            CreateEntry(ConstantTable.aar(101), ConstantTable.aar(4), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(136), ConstantTable.aar(43)),
                new FeatureResult(new FeatureSettings(FeatureSet.Dali207DC.FeatureId, ConstantTable.aar(5)), StringTable.aao(25074))),

            CreateEntry(ConstantTable.aar(25), ConstantTable.aar(21), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(136), ConstantTable.aar(6)),
                new FeatureResult(new FeatureSettings(FeatureSet.Dali102DC.FeatureId, ConstantTable.aar(5)), StringTable.aao(27269))),
            CreateEntry(ConstantTable.aar(51), ConstantTable.aar(15), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(6)),
                new FeatureResult(new FeatureSettings(FeatureSet.AmpDim.FeatureId, ConstantTable.aar(5)), StringTable.aao(27283))),
            CreateEntry(ConstantTable.aar(51), ConstantTable.aar(11), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(6)),
                new FeatureResult(new FeatureSettings(FeatureSet.AmpDim.FeatureId, ConstantTable.aar(0)), StringTable.aao(27300))),
            CreateEntry(ConstantTable.aar(118), ConstantTable.aar(10), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(139), ConstantTable.aar(30)),
                new FeatureResult(new FeatureSettings(FeatureSet.AuxPowerSupply.FeatureId, ConstantTable.aar(5)), StringTable.aao(27317))),
            CreateEntry(ConstantTable.aar(1), ConstantTable.aar(58), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(136), ConstantTable.aar(7)),
                new FeatureResult(new FeatureSettings(FeatureSet.CctMultiChannel.FeatureId, ConstantTable.aar(5)), StringTable.aao(27342))),
            CreateEntry(ConstantTable.aar(1), ConstantTable.aar(190), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(136), ConstantTable.aar(7)),
                new FeatureResult(new FeatureSettings(FeatureSet.CctMultiChannel.FeatureId, ConstantTable.aar(0)), StringTable.aao(27366))),
            CreateEntry(ConstantTable.aar(27), ConstantTable.aar(48), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(10)),
                new FeatureResult(new FeatureSettings(FeatureSet.Clo.FeatureId, ConstantTable.aar(5)), StringTable.aao(27427))),

            CreateEntry(ConstantTable.aar(27), ConstantTable.aar(48), ConstantTable.aar(0), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(10)),
                new FeatureResult(new FeatureSettings(FeatureSet.Clo.FeatureId, ConstantTable.aar(0)), StringTable.aao(27427))),
            CreateEntry(ConstantTable.aar(27), ConstantTable.aar(48), ConstantTable.aar(185), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(10)),
                new FeatureResult(new FeatureSettings(FeatureSet.Clo.FeatureId, ConstantTable.aar(5)), StringTable.aao(27427))),
            CreateEntry(ConstantTable.aar(27), ConstantTable.aar(2), ConstantTable.aar(2), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(10)),
                new FeatureResult(new FeatureSettings(FeatureSet.Clo.FeatureId, ConstantTable.aar(5)), StringTable.aao(27447))),
            CreateEntry(ConstantTable.aar(28), ConstantTable.aar(48), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(10)),
                new FeatureResult(new FeatureSettings(FeatureSet.CloLite.FeatureId, ConstantTable.aar(5)), StringTable.aao(27427))),
            CreateEntry(ConstantTable.aar(28), ConstantTable.aar(48), ConstantTable.aar(0), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(10)),
                new FeatureResult(new FeatureSettings(FeatureSet.CloLite.FeatureId, ConstantTable.aar(0)), StringTable.aao(27427))),
            CreateEntry(ConstantTable.aar(103), ConstantTable.aar(191), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(136), ConstantTable.aar(10)),
                new FeatureResult(new FeatureSettings(FeatureSet.CloMultiChannel.FeatureId, ConstantTable.aar(5)), StringTable.aao(27448))),
            CreateEntry(ConstantTable.aar(125), ConstantTable.aar(72), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(136), ConstantTable.aar(10)),
                new FeatureResult(new FeatureSettings(FeatureSet.CloDualChannel.FeatureId, ConstantTable.aar(5)), StringTable.aao(27472))),

            CreateEntry(ConstantTable.aar(34), ConstantTable.aar(34), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(177)),
                new FeatureResult(new FeatureSettings(FeatureSet.CodedLightInjector.FeatureId, ConstantTable.aar(0)), StringTable.aao(28574))),
            CreateEntry(ConstantTable.aar(36), ConstantTable.aar(51), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(175)),
                new FeatureResult(new FeatureSettings(FeatureSet.CodedLightPwm.FeatureId, ConstantTable.aar(5)), StringTable.aao(28595))),
            CreateEntry(ConstantTable.aar(32), ConstantTable.aar(4), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(69)),
                new FeatureResult(new FeatureSettings(FeatureSet.CodedLight.FeatureId, ConstantTable.aar(5)), StringTable.aao(28621))),
            CreateEntry(ConstantTable.aar(32), ConstantTable.aar(6), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(69)),
                new FeatureResult(new FeatureSettings(FeatureSet.CodedLight.FeatureId, ConstantTable.aar(0)), StringTable.aao(28621))),
            CreateEntry(ConstantTable.aar(32), ConstantTable.aar(43), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(69)),
                new FeatureResult(new FeatureSettings(FeatureSet.CodedLight.FeatureId, ConstantTable.aar(0)), StringTable.aao(28634))),
            CreateEntry(ConstantTable.aar(72), ConstantTable.aar(29), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(48)),
                new FeatureResult(new FeatureSettings(FeatureSet.CodedMains.FeatureId, ConstantTable.aar(5)), StringTable.aao(28663))),
            CreateEntry(ConstantTable.aar(90), ConstantTable.aar(10), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(182)),
                new FeatureResult(new FeatureSettings(FeatureSet.CodedMainsReceiver.FeatureId, ConstantTable.aar(5)), StringTable.aao(28164))),

            CreateEntry(ConstantTable.aar(12), ConstantTable.aar(192), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(1)),
                new FeatureResult(new FeatureSettings(FeatureSet.ComBox.FeatureId, ConstantTable.aar(5)), "CommBox (ComBox) is supported.")),
            CreateEntry(ConstantTable.aar(45), ConstantTable.aar(192), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(1)),
                new FeatureResult(new FeatureSettings(FeatureSet.ComBoxReadOnly.FeatureId, ConstantTable.aar(5)), "CommBox RO (ComBoxReadOnly) is supported.")),
            CreateEntry(ConstantTable.aar(31), ConstantTable.aar(43), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(30)),
                new FeatureResult(new FeatureSettings(FeatureSet.CorridorMode.FeatureId, ConstantTable.aar(14)), StringTable.aao(27042))),
            CreateEntry(ConstantTable.aar(31), ConstantTable.aar(43), ConstantTable.aar(2), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(30)),
                new FeatureResult(new FeatureSettings(FeatureSet.CorridorMode.FeatureId, ConstantTable.aar(14)), StringTable.aao(27042))),
            CreateEntry(ConstantTable.aar(31), ConstantTable.aar(43), ConstantTable.aar(0), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(30)),
                new FeatureResult(new FeatureSettings(FeatureSet.CorridorMode.FeatureId, ConstantTable.aar(14)), StringTable.aao(27042))),
            CreateEntry(ConstantTable.aar(31), ConstantTable.aar(43), ConstantTable.aar(10), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(30)),
                new FeatureResult(new FeatureSettings(FeatureSet.CorridorMode.FeatureId, ConstantTable.aar(14)), StringTable.aao(27042))),
            CreateEntry(ConstantTable.aar(31), ConstantTable.aar(82), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(30)),
                new FeatureResult(new FeatureSettings(FeatureSet.CorridorMode.FeatureId, ConstantTable.aar(10)), StringTable.aao(27057))),

            CreateEntry(ConstantTable.aar(86), ConstantTable.aar(35), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(120)),
                new FeatureResult(new FeatureSettings(FeatureSet.Dali102.FeatureId, ConstantTable.aar(5)), StringTable.aao(25745))),
            CreateEntry(ConstantTable.aar(62), ConstantTable.aar(7), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(83)),
                new FeatureResult(new FeatureSettings(FeatureSet.Dali207.FeatureId, ConstantTable.aar(5)), StringTable.aao(25761))),
            CreateEntry(ConstantTable.aar(63), ConstantTable.aar(22), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(35)),
                new FeatureResult(new FeatureSettings(FeatureSet.Dali209.FeatureId, ConstantTable.aar(5)), StringTable.aao(25777))),
            CreateEntry(ConstantTable.aar(81), ConstantTable.aar(45), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(139), ConstantTable.aar(7)),
                new FeatureResult(new FeatureSettings(FeatureSet.Dali202.FeatureId, ConstantTable.aar(5)), StringTable.aao(25793))),
            CreateEntry(ConstantTable.aar(9), ConstantTable.aar(10), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(137), ConstantTable.aar(14)),
                new FeatureResult(new FeatureSettings(FeatureSet.DaliPowerSupply.FeatureId, ConstantTable.aar(5)), StringTable.aao(25809))),
            CreateEntry(ConstantTable.aar(80), ConstantTable.aar(36), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(139), ConstantTable.aar(10)),
                new FeatureResult(new FeatureSettings(FeatureSet.DiagnosticsEmergency.FeatureId, ConstantTable.aar(5)), StringTable.aao(25833))),
            CreateEntry(ConstantTable.aar(92), ConstantTable.aar(47), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(183)),
                new FeatureResult(new FeatureSettings(FeatureSet.DiiAActiveEnergy.FeatureId, ConstantTable.aar(5)), StringTable.aao(27404))),

            CreateEntry(ConstantTable.aar(19), ConstantTable.aar(47), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(184)),
                new FeatureResult(new FeatureSettings(FeatureSet.DiiAApparentEnergy.FeatureId, ConstantTable.aar(5)), StringTable.aao(24708))),
            CreateEntry(ConstantTable.aar(126), ConstantTable.aar(47), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(185)),
                new FeatureResult(new FeatureSettings(FeatureSet.DiiALoadSideEnergy.FeatureId, ConstantTable.aar(5)), StringTable.aao(24729))),
            CreateEntry(ConstantTable.aar(91), ConstantTable.aar(51), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(186)),
                new FeatureResult(new FeatureSettings(FeatureSet.DiiADiagnosticsControlGear.FeatureId, ConstantTable.aar(5)), StringTable.aao(24766))),
            CreateEntry(ConstantTable.aar(97), ConstantTable.aar(33), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(187)),
                new FeatureResult(new FeatureSettings(FeatureSet.DiiADiagnosticsLightSource.FeatureId, ConstantTable.aar(5)), StringTable.aao(24795))),
            CreateEntry(ConstantTable.aar(77), ConstantTable.aar(4), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(132)),
                new FeatureResult(new FeatureSettings(FeatureSet.DiiADiagnosticsLuminaireMaintenance.FeatureId, ConstantTable.aar(5)), StringTable.aao(24824))),
            CreateEntry(ConstantTable.aar(20), ConstantTable.aar(179), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(132), ConstantTable.aar(12)),
                new FeatureResult(new FeatureSettings(FeatureSet.DiagnosticsLed.FeatureId, ConstantTable.aar(5)), StringTable.aao(26412))),
            CreateEntry(ConstantTable.aar(0), ConstantTable.aar(69), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(54)),
                new FeatureResult(new FeatureSettings(FeatureSet.DiagnosticsLedSubset1.FeatureId, ConstantTable.aar(5)), StringTable.aao(26437))),

            CreateEntry(ConstantTable.aar(0), ConstantTable.aar(69), ConstantTable.aar(0), new MemoryBankId((byte)ConstantTable.aar(54)),
                new FeatureResult(new FeatureSettings(FeatureSet.DiagnosticsLedSubset1.FeatureId, ConstantTable.aar(0)), StringTable.aao(26300))),
            CreateEntry(ConstantTable.aar(0), ConstantTable.aar(28), ConstantTable.aar(14), new MemoryBankId((byte)ConstantTable.aar(54)),
                new FeatureResult(new FeatureSettings(FeatureSet.DiagnosticsLedSubset1.FeatureId, ConstantTable.aar(14)), StringTable.aao(26334))),
            CreateEntry(ConstantTable.aar(14), ConstantTable.aar(45), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(68)),
                new FeatureResult(new FeatureSettings(FeatureSet.DiagnosticsLedSubset2.FeatureId, ConstantTable.aar(5)), StringTable.aao(26352))),
            CreateEntry(ConstantTable.aar(14), ConstantTable.aar(12), ConstantTable.aar(0), new MemoryBankId((byte)ConstantTable.aar(68)),
                new FeatureResult(new FeatureSettings(FeatureSet.DiagnosticsLedSubset2.FeatureId, ConstantTable.aar(0)), StringTable.aao(25874))),
            CreateEntry(ConstantTable.aar(10), ConstantTable.aar(107), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(32)),
                new FeatureResult(new FeatureSettings(FeatureSet.DiagnosticsLedSubset3.FeatureId, ConstantTable.aar(5)), StringTable.aao(25908))),
            CreateEntry(ConstantTable.aar(7), ConstantTable.aar(12), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(42)),
                new FeatureResult(new FeatureSettings(FeatureSet.DiagnosticsLedSubset4.FeatureId, ConstantTable.aar(5)), StringTable.aao(25942))),
            CreateEntry(ConstantTable.aar(110), ConstantTable.aar(35), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(138), ConstantTable.aar(7)),
                new FeatureResult(new FeatureSettings(FeatureSet.DiagnosticsMotorController.FeatureId, ConstantTable.aar(5)), StringTable.aao(25960))),

            CreateEntry(ConstantTable.aar(76), ConstantTable.aar(7), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(92)),
                new FeatureResult(new FeatureSettings(FeatureSet.DloDls.FeatureId, ConstantTable.aar(5)), StringTable.aao(26471))),
            CreateEntry(ConstantTable.aar(84), ConstantTable.aar(45), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(16)),
                new FeatureResult(new FeatureSettings(FeatureSet.DriverAddressing.FeatureId, ConstantTable.aar(0)), StringTable.aao(26472))),
            CreateEntry(ConstantTable.aar(73), ConstantTable.aar(84), ConstantTable.aar(0), new MemoryBankId(ConstantTable.aar(132), ConstantTable.aar(30)),
                new FeatureResult(new FeatureSettings(FeatureSet.DriverTemperatureProtection.FeatureId, ConstantTable.aar(5)), StringTable.aao(26511))),
            CreateEntry(ConstantTable.aar(73), ConstantTable.aar(6), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(18)),
                new FeatureResult(new FeatureSettings(FeatureSet.DriverTemperatureProtection.FeatureId, ConstantTable.aar(0)), StringTable.aao(26539))),
            CreateEntry(ConstantTable.aar(73), ConstantTable.aar(39), ConstantTable.aar(7), new MemoryBankId(ConstantTable.aar(132), ConstantTable.aar(56)),
                new FeatureResult(new FeatureSettings(FeatureSet.DriverTemperatureProtection.FeatureId, ConstantTable.aar(14)), StringTable.aao(26539))),
            CreateEntry(ConstantTable.aar(74), ConstantTable.aar(10), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(102)),
                new FeatureResult(new FeatureSettings(FeatureSet.DtlLock.FeatureId, ConstantTable.aar(5)), StringTable.aao(26583))),
            CreateEntry(ConstantTable.aar(75), ConstantTable.aar(7), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(178)),
                new FeatureResult(new FeatureSettings(FeatureSet.DtlUnlock.FeatureId, ConstantTable.aar(5)), StringTable.aao(26599))),

            CreateEntry(ConstantTable.aar(11), ConstantTable.aar(7), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(169)),
                new FeatureResult(new FeatureSettings(FeatureSet.DwellTime.FeatureId, ConstantTable.aar(5)), StringTable.aao(24883))),
            CreateEntry(ConstantTable.aar(29), ConstantTable.aar(44), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(14)),
                new FeatureResult(new FeatureSettings(FeatureSet.Dynadim.FeatureId, ConstantTable.aar(5)), StringTable.aao(24897))),
            CreateEntry(ConstantTable.aar(29), ConstantTable.aar(84), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(14)),
                new FeatureResult(new FeatureSettings(FeatureSet.Dynadim.FeatureId, ConstantTable.aar(5)), StringTable.aao(24897))),
            CreateEntry(ConstantTable.aar(29), ConstantTable.aar(52), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(14)),
                new FeatureResult(new FeatureSettings(FeatureSet.Dynadim.FeatureId, ConstantTable.aar(0)), StringTable.aao(24913))),
            CreateEntry(ConstantTable.aar(29), ConstantTable.aar(39), ConstantTable.aar(0), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(14)),
                new FeatureResult(new FeatureSettings(FeatureSet.Dynadim.FeatureId, ConstantTable.aar(10)), StringTable.aao(24929))),
            CreateEntry(ConstantTable.aar(29), ConstantTable.aar(89), ConstantTable.aar(14), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(14)),
                new FeatureResult(new FeatureSettings(FeatureSet.Dynadim.FeatureId, ConstantTable.aar(7)), StringTable.aao(24945))),
            CreateEntry(ConstantTable.aar(108), ConstantTable.aar(21), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(136), ConstantTable.aar(4)),
                new FeatureResult(new FeatureSettings(FeatureSet.DynadimmerDualChannel.FeatureId, ConstantTable.aar(5)), StringTable.aao(24961))),

            CreateEntry(ConstantTable.aar(69), ConstantTable.aar(52), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(14)),
                new FeatureResult(new FeatureSettings(FeatureSet.LumiStep.FeatureId, ConstantTable.aar(5)), StringTable.aao(27163))),
            CreateEntry(ConstantTable.aar(69), ConstantTable.aar(52), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(40)),
                new FeatureResult(new FeatureSettings(FeatureSet.LumiStep.FeatureId, ConstantTable.aar(0)), StringTable.aao(27178))),
            CreateEntry(ConstantTable.aar(69), ConstantTable.aar(84), ConstantTable.aar(0), new MemoryBankId((byte)ConstantTable.aar(40)),
                new FeatureResult(new FeatureSettings(FeatureSet.LumiStep.FeatureId, ConstantTable.aar(14)), StringTable.aao(27193))),
            CreateEntry(ConstantTable.aar(15), ConstantTable.aar(43), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(168)),
                new FeatureResult(new FeatureSettings(FeatureSet.Fcc.FeatureId, ConstantTable.aar(5)), StringTable.aao(27208))),
            CreateEntry(ConstantTable.aar(83), ConstantTable.aar(43), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(140), ConstantTable.aar(47)),
                new FeatureResult(new FeatureSettings(FeatureSet.FccRed.FeatureId, ConstantTable.aar(5)), StringTable.aao(27228))),
            CreateEntry(ConstantTable.aar(82), ConstantTable.aar(10), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(9)),
                new FeatureResult(new FeatureSettings(FeatureSet.FieldTaskTuning.FeatureId, ConstantTable.aar(5)), StringTable.aao(27245))),
            CreateEntry(ConstantTable.aar(82), ConstantTable.aar(10), ConstantTable.aar(0), new MemoryBankId((byte)ConstantTable.aar(9)),
                new FeatureResult(new FeatureSettings(FeatureSet.FieldTaskTuning.FeatureId, ConstantTable.aar(5)), StringTable.aao(27245))),

            CreateEntry(ConstantTable.aar(57), ConstantTable.aar(30), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(130), ConstantTable.aar(82)),
                new FeatureResult(new FeatureSettings(FeatureSet.Emergency.FeatureId, ConstantTable.aar(5)), StringTable.aao(27497))),
            CreateEntry(ConstantTable.aar(57), ConstantTable.aar(30), ConstantTable.aar(0), new MemoryBankId(ConstantTable.aar(130), ConstantTable.aar(82)),
                new FeatureResult(new FeatureSettings(FeatureSet.Emergency.FeatureId, ConstantTable.aar(0)), StringTable.aao(27527))),
            CreateEntry(ConstantTable.aar(53), ConstantTable.aar(10), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(84)),
                new FeatureResult(new FeatureSettings(FeatureSet.Eol.FeatureId, ConstantTable.aar(5)), StringTable.aao(27541))),
            CreateEntry(ConstantTable.aar(53), ConstantTable.aar(7), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(84)),
                new FeatureResult(new FeatureSettings(FeatureSet.Eol.FeatureId, ConstantTable.aar(0)), StringTable.aao(27545))),
            CreateEntry(ConstantTable.aar(23), ConstantTable.aar(47), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(130), ConstantTable.aar(14)),
                new FeatureResult(new FeatureSettings(FeatureSet.EnergyMeter.FeatureId, ConstantTable.aar(5)), StringTable.aao(27565))),
            CreateEntry(ConstantTable.aar(23), ConstantTable.aar(84), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(130), ConstantTable.aar(14)),
                new FeatureResult(new FeatureSettings(FeatureSet.EnergyMeter.FeatureId, ConstantTable.aar(5)), StringTable.aao(27565))),
            CreateEntry(ConstantTable.aar(23), ConstantTable.aar(34), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(130), ConstantTable.aar(14)),
                new FeatureResult(new FeatureSettings(FeatureSet.EnergyMeter.FeatureId, ConstantTable.aar(0)), StringTable.aao(27582))),

            CreateEntry(ConstantTable.aar(23), ConstantTable.aar(34), ConstantTable.aar(0), new MemoryBankId(ConstantTable.aar(130), ConstantTable.aar(14)),
                new FeatureResult(new FeatureSettings(FeatureSet.EnergyMeter.FeatureId, ConstantTable.aar(14)), StringTable.aao(26613))),
            CreateEntry(ConstantTable.aar(23), ConstantTable.aar(29), ConstantTable.aar(10), new MemoryBankId(ConstantTable.aar(130), ConstantTable.aar(14)),
                new FeatureResult(new FeatureSettings(FeatureSet.EnergyMeter.FeatureId, ConstantTable.aar(10)), StringTable.aao(26118))),
            CreateEntry(ConstantTable.aar(23), ConstantTable.aar(59), ConstantTable.aar(10), new MemoryBankId(ConstantTable.aar(130), ConstantTable.aar(14)),
                new FeatureResult(new FeatureSettings(FeatureSet.EnergyMeter.FeatureId, ConstantTable.aar(7)), StringTable.aao(26193))),
            CreateEntry(ConstantTable.aar(44), ConstantTable.aar(4), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(5)),
                new FeatureResult(new FeatureSettings(FeatureSet.ControlsInterfaceSelection.FeatureId, ConstantTable.aar(5)), StringTable.aao(26135))),
            CreateEntry(ConstantTable.aar(44), ConstantTable.aar(43), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(5)),
                new FeatureResult(new FeatureSettings(FeatureSet.ControlsInterfaceSelection.FeatureId, ConstantTable.aar(5)), StringTable.aao(26164))),
            CreateEntry(ConstantTable.aar(44), ConstantTable.aar(15), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(5)),
                new FeatureResult(new FeatureSettings(FeatureSet.ControlsInterfaceSelection.FeatureId, ConstantTable.aar(5)), StringTable.aao(26164))),
            CreateEntry(ConstantTable.aar(44), ConstantTable.aar(12), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(5)),
                new FeatureResult(new FeatureSettings(FeatureSet.ControlsInterfaceSelection.FeatureId, ConstantTable.aar(5)), StringTable.aao(26164))),

            CreateEntry(ConstantTable.aar(44), ConstantTable.aar(4), ConstantTable.aar(0), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(5)),
                new FeatureResult(new FeatureSettings(FeatureSet.ControlsInterfaceSelection.FeatureId, ConstantTable.aar(0)), StringTable.aao(26627))),
            CreateEntry(ConstantTable.aar(44), ConstantTable.aar(4), ConstantTable.aar(4), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(5)),
                new FeatureResult(new FeatureSettings(FeatureSet.ControlsInterfaceSelection.FeatureId, ConstantTable.aar(0)), StringTable.aao(26627))),
            CreateEntry(ConstantTable.aar(44), ConstantTable.aar(4), ConstantTable.aar(6), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(5)),
                new FeatureResult(new FeatureSettings(FeatureSet.ControlsInterfaceSelection.FeatureId, ConstantTable.aar(0)), StringTable.aao(26627))),
            CreateEntry(ConstantTable.aar(60), ConstantTable.aar(82), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(131), ConstantTable.aar(14)),
                new FeatureResult(new FeatureSettings(FeatureSet.BurnIn.FeatureId, ConstantTable.aar(5)), StringTable.aao(26656))),
            CreateEntry(ConstantTable.aar(59), ConstantTable.aar(82), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(130), ConstantTable.aar(12)),
                new FeatureResult(new FeatureSettings(FeatureSet.GenericLampSelection.FeatureId, ConstantTable.aar(5)), StringTable.aao(26673))),
            CreateEntry(ConstantTable.aar(55), ConstantTable.aar(45), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(130), ConstantTable.aar(10)),
                new FeatureResult(new FeatureSettings(FeatureSet.WorkingHours.FeatureId, ConstantTable.aar(5)), StringTable.aao(26699))),
            CreateEntry(ConstantTable.aar(55), ConstantTable.aar(45), ConstantTable.aar(0), new MemoryBankId(ConstantTable.aar(130), ConstantTable.aar(10)),
                new FeatureResult(new FeatureSettings(FeatureSet.WorkingHours.FeatureId, ConstantTable.aar(0)), StringTable.aao(26729))),

            CreateEntry(ConstantTable.aar(56), ConstantTable.aar(43), ConstantTable.aar(10), new MemoryBankId(ConstantTable.aar(130), ConstantTable.aar(10)),
                new FeatureResult(new FeatureSettings(FeatureSet.ResetModulesValuesCommand.FeatureId, ConstantTable.aar(5)), StringTable.aao(27390))),
            CreateEntry(ConstantTable.aar(49), ConstantTable.aar(6), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(7)),
                new FeatureResult(new FeatureSettings(FeatureSet.LineSwitch.FeatureId, ConstantTable.aar(5)), StringTable.aao(26908))),
            CreateEntry(ConstantTable.aar(49), ConstantTable.aar(11), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(7)),
                new FeatureResult(new FeatureSettings(FeatureSet.LineSwitch.FeatureId, ConstantTable.aar(0)), StringTable.aao(26921))),
            CreateEntry(ConstantTable.aar(49), ConstantTable.aar(12), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(7)),
                new FeatureResult(new FeatureSettings(FeatureSet.LineSwitch.FeatureId, ConstantTable.aar(14)), StringTable.aao(26950))),
            CreateEntry(ConstantTable.aar(49), ConstantTable.aar(84), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(7)),
                new FeatureResult(new FeatureSettings(FeatureSet.LineSwitch.FeatureId, ConstantTable.aar(10)), StringTable.aao(26963))),
            CreateEntry(ConstantTable.aar(52), ConstantTable.aar(50), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(173)),
                new FeatureResult(new FeatureSettings(FeatureSet.Zenmetix.FeatureId, ConstantTable.aar(0)), StringTable.aao(26976))),
            CreateEntry(ConstantTable.aar(115), ConstantTable.aar(30), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(140), ConstantTable.aar(45)),
                new FeatureResult(new FeatureSettings(FeatureSet.Lpt.FeatureId, ConstantTable.aar(5)), StringTable.aao(26996))),

            CreateEntry(ConstantTable.aar(68), ConstantTable.aar(10), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(34)),
                new FeatureResult(new FeatureSettings(FeatureSet.MinDimLevel.FeatureId, ConstantTable.aar(5)), StringTable.aao(24593))),
            CreateEntry(ConstantTable.aar(68), ConstantTable.aar(7), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(34)),
                new FeatureResult(new FeatureSettings(FeatureSet.MinDimLevel.FeatureId, ConstantTable.aar(0)), StringTable.aao(24625))),
            CreateEntry(ConstantTable.aar(41), ConstantTable.aar(39), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(138), ConstantTable.aar(14)),
                new FeatureResult(new FeatureSettings(FeatureSet.MotorControl.FeatureId, ConstantTable.aar(5)), "Both Motor Control & Operating Hour data elements are supported.")),
            CreateEntry(ConstantTable.aar(66), ConstantTable.aar(15), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(132), ConstantTable.aar(30)),
                new FeatureResult(new FeatureSettings(FeatureSet.FenraraIndoor.FeatureId, ConstantTable.aar(5)), StringTable.aao(24684))),
            CreateEntry(ConstantTable.aar(66), ConstantTable.aar(44), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(132), ConstantTable.aar(30)),
                new FeatureResult(new FeatureSettings(FeatureSet.FenraraIndoor.FeatureId, ConstantTable.aar(0)), StringTable.aao(24653))),
            CreateEntry(ConstantTable.aar(66), ConstantTable.aar(50), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(132), ConstantTable.aar(30)),
                new FeatureResult(new FeatureSettings(FeatureSet.FenraraIndoor.FeatureId, ConstantTable.aar(14)), StringTable.aao(24621))),
            CreateEntry(ConstantTable.aar(66), ConstantTable.aar(84), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(132), ConstantTable.aar(30)),
                new FeatureResult(new FeatureSettings(FeatureSet.FenraraIndoor.FeatureId, ConstantTable.aar(10)), StringTable.aao(24688))),

            CreateEntry(ConstantTable.aar(66), ConstantTable.aar(84), ConstantTable.aar(14), new MemoryBankId(ConstantTable.aar(132), ConstantTable.aar(30)),
                new FeatureResult(new FeatureSettings(FeatureSet.FenraraIndoor.FeatureId, ConstantTable.aar(10)), StringTable.aao(24688))),
            CreateEntry(ConstantTable.aar(26), ConstantTable.aar(84), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(132), ConstantTable.aar(30)),
                new FeatureResult(new FeatureSettings(FeatureSet.FenraraLite.FeatureId, ConstantTable.aar(5)), StringTable.aao(28510))),
            CreateEntry(ConstantTable.aar(65), ConstantTable.aar(84), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(132), ConstantTable.aar(30)),
                new FeatureResult(new FeatureSettings(FeatureSet.NtcOnLedSet.FeatureId, ConstantTable.aar(5)), StringTable.aao(24688))),
            CreateEntry(ConstantTable.aar(85), ConstantTable.aar(21), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(5)),
                new FeatureResult(new FeatureSettings(FeatureSet.OemTraceability.FeatureId, ConstantTable.aar(5)), StringTable.aao(28526))),
            CreateEntry(ConstantTable.aar(85), ConstantTable.aar(20), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(5)),
                new FeatureResult(new FeatureSettings(FeatureSet.OemTraceability.FeatureId, ConstantTable.aar(5)), StringTable.aao(28526))),
            CreateEntry(ConstantTable.aar(85), ConstantTable.aar(92), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(5)),
                new FeatureResult(new FeatureSettings(FeatureSet.OemTraceability.FeatureId, ConstantTable.aar(0)), StringTable.aao(28550))),
            CreateEntry(ConstantTable.aar(85), ConstantTable.aar(109), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(5)),
                new FeatureResult(new FeatureSettings(FeatureSet.OemTraceability.FeatureId, ConstantTable.aar(14)), StringTable.aao(26234))),

            CreateEntry(ConstantTable.aar(85), ConstantTable.aar(193), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(5)),
                new FeatureResult(new FeatureSettings(FeatureSet.OemTraceability.FeatureId, ConstantTable.aar(10)), StringTable.aao(26210))),
            CreateEntry(ConstantTable.aar(85), ConstantTable.aar(109), ConstantTable.aar(0), new MemoryBankId((byte)ConstantTable.aar(5)),
                new FeatureResult(new FeatureSettings(FeatureSet.OemTraceability.FeatureId, ConstantTable.aar(7)), StringTable.aao(26234))),
            CreateEntry(ConstantTable.aar(85), ConstantTable.aar(193), ConstantTable.aar(0), new MemoryBankId((byte)ConstantTable.aar(5)),
                new FeatureResult(new FeatureSettings(FeatureSet.OemTraceability.FeatureId, ConstantTable.aar(30)), StringTable.aao(26210))),
            CreateEntry(ConstantTable.aar(18), ConstantTable.aar(7), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(123)),
                new FeatureResult(new FeatureSettings(FeatureSet.OsGlb.FeatureId, ConstantTable.aar(5)), StringTable.aao(26258))),
            CreateEntry(ConstantTable.aar(30), ConstantTable.aar(10), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(17)),
                new FeatureResult(new FeatureSettings(FeatureSet.Owp.FeatureId, ConstantTable.aar(5)), StringTable.aao(26276))),
            CreateEntry(ConstantTable.aar(30), ConstantTable.aar(10), ConstantTable.aar(0), new MemoryBankId((byte)ConstantTable.aar(17)),
                new FeatureResult(new FeatureSettings(FeatureSet.Owp.FeatureId, ConstantTable.aar(0)), StringTable.aao(26276))),
            CreateEntry(ConstantTable.aar(30), ConstantTable.aar(82), ConstantTable.aar(14), new MemoryBankId((byte)ConstantTable.aar(17)),
                new FeatureResult(new FeatureSettings(FeatureSet.Owp.FeatureId, ConstantTable.aar(14)), StringTable.aao(26280))),

            CreateEntry(ConstantTable.aar(30), ConstantTable.aar(15), ConstantTable.aar(14), new MemoryBankId((byte)ConstantTable.aar(17)),
                new FeatureResult(new FeatureSettings(FeatureSet.Owp.FeatureId, ConstantTable.aar(10)), StringTable.aao(27599))),
            CreateEntry(ConstantTable.aar(30), ConstantTable.aar(15), ConstantTable.aar(10), new MemoryBankId((byte)ConstantTable.aar(17)),
                new FeatureResult(new FeatureSettings(FeatureSet.Owp.FeatureId, ConstantTable.aar(7)), StringTable.aao(27603))),
            CreateEntry(ConstantTable.aar(30), ConstantTable.aar(15), ConstantTable.aar(7), new MemoryBankId((byte)ConstantTable.aar(17)),
                new FeatureResult(new FeatureSettings(FeatureSet.Owp.FeatureId, ConstantTable.aar(30)), StringTable.aao(27623))),
            CreateEntry(ConstantTable.aar(30), ConstantTable.aar(15), ConstantTable.aar(30), new MemoryBankId((byte)ConstantTable.aar(17)),
                new FeatureResult(new FeatureSettings(FeatureSet.Owp.FeatureId, ConstantTable.aar(4)), StringTable.aao(27627))),
            CreateEntry(ConstantTable.aar(30), ConstantTable.aar(11), ConstantTable.aar(30), new MemoryBankId((byte)ConstantTable.aar(17)),
                new FeatureResult(new FeatureSettings(FeatureSet.Owp.FeatureId, ConstantTable.aar(6)), StringTable.aao(27647))),
            CreateEntry(ConstantTable.aar(46), ConstantTable.aar(7), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(43)),
                new FeatureResult(new FeatureSettings(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, ConstantTable.aar(0)), StringTable.aao(27139))),
            CreateEntry(ConstantTable.aar(46), ConstantTable.aar(30), ConstantTable.aar(0), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(43)),
                new FeatureResult(new FeatureSettings(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, ConstantTable.aar(14)), StringTable.aao(27159))),

            CreateEntry(ConstantTable.aar(46), ConstantTable.aar(30), ConstantTable.aar(14), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(43)),
                new FeatureResult(new FeatureSettings(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, ConstantTable.aar(14)), StringTable.aao(27159))),
            CreateEntry(ConstantTable.aar(46), ConstantTable.aar(30), ConstantTable.aar(10), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(43)),
                new FeatureResult(new FeatureSettings(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, ConstantTable.aar(14)), StringTable.aao(27159))),
            CreateEntry(ConstantTable.aar(46), ConstantTable.aar(43), ConstantTable.aar(10), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(43)),
                new FeatureResult(new FeatureSettings(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, ConstantTable.aar(10)), StringTable.aao(27072))),
            CreateEntry(ConstantTable.aar(46), ConstantTable.aar(43), ConstantTable.aar(7), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(43)),
                new FeatureResult(new FeatureSettings(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, ConstantTable.aar(7)), StringTable.aao(27072))),
            CreateEntry(ConstantTable.aar(24), ConstantTable.aar(4), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(72)),
                new FeatureResult(new FeatureSettings(FeatureSet.Lcu2070.FeatureId, ConstantTable.aar(5)), StringTable.aao(27092))),
            CreateEntry(ConstantTable.aar(67), ConstantTable.aar(7), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(73)),
                new FeatureResult(new FeatureSettings(FeatureSet.Lcu2071.FeatureId, ConstantTable.aar(5)), StringTable.aao(27108))),
            CreateEntry(ConstantTable.aar(47), ConstantTable.aar(67), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(108)),
                new FeatureResult(new FeatureSettings(FeatureSet.PowerBox.FeatureId, ConstantTable.aar(5)), StringTable.aao(27124))),

            CreateEntry(ConstantTable.aar(64), ConstantTable.aar(82), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(131), ConstantTable.aar(14)),
                new FeatureResult(new FeatureSettings(FeatureSet.QuickLampStart.FeatureId, ConstantTable.aar(5)), StringTable.aao(26775))),
            CreateEntry(ConstantTable.aar(79), ConstantTable.aar(15), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(139), ConstantTable.aar(14)),
                new FeatureResult(new FeatureSettings(FeatureSet.SelfContainedEmergency.FeatureId, ConstantTable.aar(5)), StringTable.aao(26784))),
            CreateEntry(ConstantTable.aar(71), ConstantTable.aar(5), ConstantTable.aar(2), new MemoryBankId(ConstantTable.aar(130), ConstantTable.aar(7)),
                new FeatureResult(new FeatureSettings(FeatureSet.SoftwareUpdate.FeatureId, ConstantTable.aar(5)), StringTable.aao(26817))),
            CreateEntry(ConstantTable.aar(88), ConstantTable.aar(30), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(180)),
                new FeatureResult(new FeatureSettings(FeatureSet.SrBridgeLoadSpecification.FeatureId, ConstantTable.aar(5)), StringTable.aao(26832))),
            CreateEntry(ConstantTable.aar(88), ConstantTable.aar(4), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(180)),
                new FeatureResult(new FeatureSettings(FeatureSet.SrBridgeLoadSpecification.FeatureId, ConstantTable.aar(0)), StringTable.aao(26878))),
            CreateEntry(ConstantTable.aar(87), ConstantTable.aar(10), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(179)),
                new FeatureResult(new FeatureSettings(FeatureSet.SrBridgeRelaySwitchedOutput.FeatureId, ConstantTable.aar(5)), StringTable.aao(28444))),
            CreateEntry(ConstantTable.aar(89), ConstantTable.aar(16), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(181)),
                new FeatureResult(new FeatureSettings(FeatureSet.SrBridgeZtvOutput.FeatureId, ConstantTable.aar(5)), StringTable.aao(28472))),

            CreateEntry(ConstantTable.aar(50), ConstantTable.aar(10), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(38)),
                new FeatureResult(new FeatureSettings(FeatureSet.SrPowerSupply.FeatureId, ConstantTable.aar(5)), StringTable.aao(25601))),
            CreateEntry(ConstantTable.aar(50), ConstantTable.aar(6), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(38)),
                new FeatureResult(new FeatureSettings(FeatureSet.SrPowerSupply.FeatureId, ConstantTable.aar(0)), StringTable.aao(25627))),
            CreateEntry(ConstantTable.aar(93), ConstantTable.aar(6), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(55), ConstantTable.aar(2)),
                new FeatureResult(new FeatureSettings(FeatureSet.StepDimming.FeatureId, ConstantTable.aar(5)), StringTable.aao(25653))),
            CreateEntry(ConstantTable.aar(48), ConstantTable.aar(10), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(50)),
                new FeatureResult(new FeatureSettings(FeatureSet.TouchAndDim.FeatureId, ConstantTable.aar(5)), StringTable.aao(25665))),
            CreateEntry(ConstantTable.aar(48), ConstantTable.aar(7), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(50)),
                new FeatureResult(new FeatureSettings(FeatureSet.TouchAndDim.FeatureId, ConstantTable.aar(0)), StringTable.aao(25693))),
            CreateEntry(ConstantTable.aar(48), ConstantTable.aar(30), ConstantTable.aar(0), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(50)),
                new FeatureResult(new FeatureSettings(FeatureSet.TouchAndDim.FeatureId, ConstantTable.aar(14)), StringTable.aao(25705))),
            CreateEntry(ConstantTable.aar(48), ConstantTable.aar(43), ConstantTable.aar(14), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(50)),
                new FeatureResult(new FeatureSettings(FeatureSet.TouchAndDim.FeatureId, ConstantTable.aar(10)), StringTable.aao(25733))),

            CreateEntry(ConstantTable.aar(120), ConstantTable.aar(19), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(141), ConstantTable.aar(10)),
                new FeatureResult(new FeatureSettings(FeatureSet.TunableWhite.FeatureId, ConstantTable.aar(5)), StringTable.aao(28185))),
            CreateEntry(ConstantTable.aar(120), ConstantTable.aar(81), ConstantTable.aar(0), new MemoryBankId(ConstantTable.aar(141), ConstantTable.aar(10)),
                new FeatureResult(new FeatureSettings(FeatureSet.TunableWhite.FeatureId, ConstantTable.aar(0)), StringTable.aao(28212))),
            CreateEntry(ConstantTable.aar(78), ConstantTable.aar(10), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(188)),
                new FeatureResult(new FeatureSettings(FeatureSet.MultiConfigMode.FeatureId, ConstantTable.aar(5)), StringTable.aao(28239))),
            CreateEntry(ConstantTable.aar(123), ConstantTable.aar(10), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(140), ConstantTable.aar(44)),
                new FeatureResult(new FeatureSettings(FeatureSet.TxPower.FeatureId, ConstantTable.aar(5)), StringTable.aao(28263))),
            CreateEntry(ConstantTable.aar(94), ConstantTable.aar(43), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(136), ConstantTable.aar(14)),
                new FeatureResult(new FeatureSettings(FeatureSet.LanralinDualChannel.FeatureId, ConstantTable.aar(5)), StringTable.aao(28279)))
        };

        // A new list of new rows is returned on each call, so no caller shares row objects with
        // another.
        return records;
    }

    /// <summary>
    /// First of two alternative occupancy/daylight groups; AddOccDayFeatures checks it before the
    /// HAL group.
    /// </summary>
    private static List<LayoutEntry> GetOccDayRecords()
    {
        // Group tables pass null as the feature, since only the presence of all their layouts
        // matters. The result text and settings are written out in AddOccDayFeatures.
        var records = new List<LayoutEntry>
        {
            CreateEntry(ConstantTable.aar(6), ConstantTable.aar(30), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(103)), null),
            CreateEntry(ConstantTable.aar(43), ConstantTable.aar(4), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(125)), null)
        };

        return records;
    }

    /// <summary>
    /// HAL occupancy/daylight group, consulted only when the standard group is not fully present.
    /// </summary>
    private static List<LayoutEntry> GetOccDayHalRecords()
    {
        // The first row is built with the same arguments as the OccDay table's first row. The
        // second row differs from the OccDay table only in its last location argument,
        // ConstantTable.aar(43) instead of ConstantTable.aar(4).
        var records = new List<LayoutEntry>
        {
            CreateEntry(ConstantTable.aar(6), ConstantTable.aar(30), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(103)), null),
            CreateEntry(ConstantTable.aar(43), ConstantTable.aar(43), ConstantTable.aar(5), new MemoryBankId((byte)ConstantTable.aar(125)), null)
        };

        return records;
    }

    /// <summary>
    /// Four layouts, all of which must be present for AddActiLumeModeClause to report the mode
    /// setting.
    /// </summary>
    private static List<LayoutEntry> GetActiLumeModeRecords()
    {
        // Every row uses the same version argument, ConstantTable.aar(55), and the same bank,
        // ConstantTable.aar(19), each with a different sub-bank.
        var records = new List<LayoutEntry>
        {
            CreateEntry(ConstantTable.aar(35), ConstantTable.aar(6), ConstantTable.aar(55), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(11)), null),
            CreateEntry(ConstantTable.aar(33), ConstantTable.aar(7), ConstantTable.aar(55), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(12)), null),
            CreateEntry(ConstantTable.aar(39), ConstantTable.aar(4), ConstantTable.aar(55), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(45)), null),
            CreateEntry(ConstantTable.aar(40), ConstantTable.aar(10), ConstantTable.aar(55), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(47)), null)
        };

        return records;
    }

    /// <summary>
    /// First of two interchangeable groups that open AddActiLumeGeneralFeatures; a complete match
    /// of either one is enough.
    /// </summary>
    private static List<LayoutEntry> GetActiLumeCapabilityRecords()
    {
        // All three layouts sit in bank ConstantTable.aar(19), in different sub-banks, with null
        // features like every group row.
        var records = new List<LayoutEntry>
        {
            CreateEntry(ConstantTable.aar(42), ConstantTable.aar(37), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(86)), null),
            CreateEntry(ConstantTable.aar(16), ConstantTable.aar(51), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(62)), null),
            CreateEntry(ConstantTable.aar(17), ConstantTable.aar(30), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(63)), null)
        };

        return records;
    }

    /// <summary>
    /// Second accepted capability group for AddActiLumeGeneralFeatures.
    /// </summary>
    private static List<LayoutEntry> GetActiLumeAlternativeCapabilityRecords()
    {
        // Identical to the capability table except the first row's version argument,
        // ConstantTable.aar(75) instead of ConstantTable.aar(5). A unit reporting either version
        // of that layout, together with the other two, passes the general check.
        var records = new List<LayoutEntry>
        {
            CreateEntry(ConstantTable.aar(42), ConstantTable.aar(37), ConstantTable.aar(75), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(86)), null),
            CreateEntry(ConstantTable.aar(16), ConstantTable.aar(51), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(62)), null),
            CreateEntry(ConstantTable.aar(17), ConstantTable.aar(30), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(63)), null)
        };

        return records;
    }

    /// <summary>
    /// Single-layout group behind the custom scene addressing result.
    /// </summary>
    private static List<LayoutEntry> GetActiLumeSceneRecords()
    {
        var records = new List<LayoutEntry>
        {
            CreateEntry(ConstantTable.aar(22), ConstantTable.aar(10), ConstantTable.aar(5), new MemoryBankId(ConstantTable.aar(19), ConstantTable.aar(67)), null)
        };

        return records;
    }

    /// <summary>
    /// One table row pairing a layout key with an optional feature. The properties have private
    /// setters assigned only in the constructor, so a row does not change after CreateEntry builds
    /// it.
    /// </summary>
    internal class LayoutEntry
    {
        internal LayoutEntry(SubCapability subCapability, MemoryBankWithVersion memoryBankWithVersion, FeatureResult featureResult)
        {
            SubCapability = subCapability;
            MemoryBank = memoryBankWithVersion;
            Feature = featureResult;
        }

        internal SubCapability SubCapability { get; private set; }
        internal MemoryBankWithVersion MemoryBank { get; private set; }
        /// <summary>
        /// Set only for main-table rows and read only by AddFeatures. It is null in every group
        /// row, and those rows never reach that read.
        /// </summary>
        internal FeatureResult Feature { get; private set; }
    }

    /// <summary>
    /// Layout key made of a version and a bank id. Equals compares both parts through their own
    /// Equals. The lookups in this class do not call it: they compare Version with Equals and
    /// BankId through its Value instead.
    /// </summary>
    internal class MemoryBankWithVersion : IEquatable<MemoryBankWithVersion>
    {
        internal MemoryBankWithVersion(int lastLocation, int version, MemoryBankId memoryBankId)
        {
            // The last location and version are combined into one MemoryBankVersion. That object
            // is what the lookups compare with an input entry's Version, so both numbers take part
            // whenever MemoryBankVersion.Equals uses them.
            Version = new MemoryBankVersion(lastLocation, version);
            BankId = memoryBankId;
        }

        internal MemoryBankVersion Version { get; private set; }
        internal MemoryBankId BankId { get; private set; }

        /// <summary>
        /// Returns false for a null argument, then compares Version first and BankId only when the
        /// versions agree.
        /// </summary>
        public bool Equals(MemoryBankWithVersion other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            // A version mismatch decides the result without touching BankId.
            if (Version.Equals(other.Version) == false)
            {
                return false;
            }

            // Delegates to MemoryBankId.Equals, which compares the composed 16-bit values.
            return BankId.Equals(other.BankId);
        }
    }

    /// <summary>
    /// Holds a bank address as one 16-bit value. Equality and the lookups use only this value, so a
    /// single-byte id and a composed pair are equal whenever their values coincide.
    /// </summary>
    internal class MemoryBankId : IEquatable<MemoryBankId>
    {
        /// <summary>
        /// Set once in a constructor and never changed; it is the only state the type carries.
        /// </summary>
        private readonly ushort _value;

        internal MemoryBankId(byte memoryBank)
        {
            // The byte is promoted to int, shifted left by ConstantTable.aar(6) bits, then cast to
            // ushort. The unchecked cast drops any bits beyond the low 16 rather than throwing.
            _value = (ushort)(memoryBank << ConstantTable.aar(6));
        }

        internal MemoryBankId(int memoryBank, int subMemoryBank)
        {
            // Composition of the bank and sub-bank is left to AddressHelper.ComposeAddress, and
            // its result is stored unchanged.
            _value = AddressHelper.ComposeAddress(memoryBank, subMemoryBank);
        }

        /// <summary>
        /// Exposes the composed value that BuildVersionedSubCapabilities copies into each entry and
        /// that the lookups compare with ==.
        /// </summary>
        internal ushort Value
        {
            get { return _value; }
        }

        /// <summary>
        /// Returns false for a null argument, otherwise compares only the composed values; how the
        /// id was constructed plays no part.
        /// </summary>
        public bool Equals(MemoryBankId other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            return Value == other.Value;
        }
    }
}
