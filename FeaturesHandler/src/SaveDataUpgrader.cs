/*
 * Brings a loaded SaveData up to the current save format in place, then adjusts it to the target
 * device. UpgradeSaveData runs the per-version steps in a fixed order, and each step acts only
 * when data.Version equals its own source version. Each step then raises the version by one, so a
 * file saved at version 3 passes through the steps for 3 to 10 in turn, while earlier steps return
 * at once. A Dynadim override step runs between the v9 and v10 steps, and a Fenrara indoor
 * minimum-level clamp runs last on every load. All changes are made directly on the DataTables
 * held in each feature's ItemData.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;

using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults;

using FeatureGenerics.DataHandler;
using FeatureGenerics.FileHandler;

/// <summary>
/// Keeps no state of its own; the constants below are the feature ids, item keys and column names
/// the steps compare against or write.
/// </summary>
internal static class SaveDataUpgrader
{
    /// <summary>
    /// Lower bound used by IsUnsupportedSaveVersion; the upper bound there is
    /// SaveData.SAVE_DATA_VERSION.
    /// </summary>
    private const int MIN_SUPPORTED_VERSION = 0;

    // Lamp selection.
    private const string LAMP_SELECTION = "LampSelection";
    private const string LAMP_SELECTION_SELECTED_LAMP = "SelectedLamp";
    private const string LAMP_SELECTION_AVAILABLE_LAMPS = "AvailableLamps";
    private const string LAMP_SELECTION_NONE = "None";

    // Fenrara.
    private const string FENRARA_V0 = "TemperatureProtectionLEDOutdoor";
    private const string FENRARA_V1 = "TemperatureProtection";
    private const string FENRARA_V2_OUTDOOR = "FENRARAOutdoor";
    private const string FENRARA_V2_INDOOR = "FENRARAIndoor";

    // Fenrara vendor.
    private const string FENRARA_VALUES = "Values";
    private const string FENRARA_HIGH_TEMP_PERC = "HighTempPerc";
    private const string FENRARA_DIM_START = "DimStart";
    private const string FENRARA_DIM_STOP = "DimStop";
    private const string FENRARA_DIM_SWITCH_OFF = "SwitchOff";
    private const string FENRARA_BETA = "Beta";
    private const string FENRARA_R = "R";
    private const string FENRARA_RESISTANCE = "Resistance";
    private const string FENRARA_CUSTOM_RESISTANCE = "Custom";

    // Dyna.
    private const string DYNADIM_LED = "DynadimmerLED";
    private const string DYNADIM_LED_SCENES = "Scenes";
    private const string DYNADIM_LED_SCENE_HOUR_V0 = "SceneHour";
    private const string DYNADIM_LED_SCENE_MINUTE_V0 = "SceneMinute";
    private const string DYNADIM_LED_SCENE_LEVEL_V0 = "SceneLevel";
    private const string DYNADIM_LED_SCENE_HOUR_V1 = "Hour";
    private const string DYNADIM_LED_SCENE_MINUTE_V1 = "Minute";
    private const string DYNADIM_LED_SCENE_LEVEL_V1 = "DimLevel";
    private const string DYNADIM_LED_TIME_BASED = "TimeBased";
    /// <summary>
    /// Display names checked by AdaptDynadimOverride; only devices whose DisplayName matches one of
    /// these exactly have their Dynadim override item considered for removal.
    /// </summary>
    private static readonly string[] DYNADIM_OVERRIDE_AFFECTED_DEVICES = new[]
                                                                             {
                                                                                 "OTA2-LED2C500-10C", 
                                                                                 "OTA2-LED2C750-10C", 
                                                                                 "OTA2-LED2C1000-10C"
                                                                             };

    // Corridor.
    private const string CORRIDOR_MODE = "CorridorMode";
    private const string CORRIDOR_MODE_NORMAL_LEVEL = "NormalLevel";
    private const string CORRIDOR_MODE_BACKGROUND_LEVEL = "BackgroundLevel";

    // Emergency.
    private const string EMERGENCY = "Emergency";
    private const string EMERGENCY_IN_ARC_POWER = "EmergencyLevelInArcPower";

    // EOL.
    private const string EOL_V2 = "OLI";
    private const string EOL_V3 = "EOL";

    // ActiLume
    private const string ACTILUME_GENERAL = "ActiLumeGeneral";
    private const string ACTILUME_GENERAL_VALUES = "Values";
    private const string ACTILUME_GENERAL_SEND_HVAC_MESSAGES = "SendHvacMessages";
    private const string ACTILUME_MODE = "ActiLumeMode";
    private const string ACTILUME_SCENE = "ActiLumeScene";

    // ActiLume vendor wireless.
    private const string ACTILUME_WIRELESS_MODE = "ActiLumeMode";

    // ActiLume vendor wired.
    private const string ACTILUME_WIRED_MODE = "ActiLumeWiredMode";
    private const string ACTILUME_WIRED_GENERAL_VALUES = "GeneralValues";
    private const string ACTILUME_WIRED_GROUP_VALUES = "GroupValues";
    private const string ACTILUME_WIRED_MODE_GRACE_TIMER = "GraceTimer";
    private const string ACTILUME_WIRED_MODE_GRACE_FADING = "GraceFading";
    private const string ACTILUME_WIRED_MODE_RETENTION_TIME = "RetentionTime";
    private const string ACTILUME_WIRED_SCENE = "ActiLumeWiredScene";
    private const string ACTILUME_WIRED_SCCENE_VALUES = "Values";

    // Interface selection.
    private const string INTERFACE_SELECTION_AVAILABLE_INTERFACES = "AvailableInterfaces";
    private const string INTERFACE_SELECTION_OVERRIDE_INTERFACES = "OverrideInterfaces";
    private const string INTERFACE_SELECTION_LINESWITCH = "Line switch";
    private const string INTERFACE_SELECTION_ONETOTENV = "1-10V";

    // Oem Traceability
    private const string DALI_POWER_SUPPLY = "DaliPowerSupply";
    private const string SR_POWER_SUPPLY = "SrPowerSupply";

    /// <summary>
    /// Returns true only when data.Version lies in the closed range from MIN_SUPPORTED_VERSION to
    /// SaveData.SAVE_DATA_VERSION. For example, with a current version of 11, any version from 0 to
    /// 11 gives true, and -1 or 12 gives false.
    /// </summary>
    internal static bool IsUnsupportedSaveVersion(SaveData data)
    {
        return data.Version >= MIN_SUPPORTED_VERSION
               && data.Version <= SaveData.SAVE_DATA_VERSION;
    }

    /// <summary>
    /// Precondition: device must not be null, because its DeviceProperties are read on every call
    /// and its DisplayName and Version are read whenever an upgrade is needed. Warnings from the
    /// steps are appended to the caller's list, which must not be null if a v1 indoor Fenrara
    /// conversion occurs.
    /// </summary>
    internal static void UpgradeSaveData(SaveData data, bool ledOutdoor, DeviceLayerInterface.IDevice device, List<string> warnings)
    {
        // Taken once before any step changes data.Version, so the later check before the v10 step
        // still reflects the version the file was loaded with.
        bool upgradeNeeded = data.Version < SaveData.SAVE_DATA_VERSION;

        // Order matters: each step expects the layout produced by the step before it. For example,
        // the v5 step renames numbered ActiLume wired mode ids before the v7 step looks features
        // up by id.
        if (upgradeNeeded)
        {
            AdaptFromSaveDataVersion0(data);

            AdaptFromSaveDataVersion1(data, ledOutdoor, warnings);

            AdaptFromSaveDataVersion2(data);

            AdaptFromSaveDataVersion3(data);

            AdaptFromSaveDataVersion4(data);

            // Device type name and firmware version pick the ActiLume wired defaults that fill the
            // columns and rows added in that step.
            AdaptFromSaveDataVersion5(data, device.DisplayName, device.Version);

            AdaptFromSaveDataVersion6(data);

            AdaptFromSaveDataVersion7(data);

            AdaptFromSaveDataVersion8(data, device.DeviceProperties as IPropertiesInterfaceSelection);

            AdaptFromSaveDataVersion9(data);
        }

        // Runs even when no upgrade is needed, but acts only on data at version 10 at this point.
        // That covers files just brought to 10 by the steps above and files saved at 10 when the
        // current version is higher.
        AdaptDynadimOverride(data, device);

        if (upgradeNeeded)
        {
            // Moves data from 10 to 11 only after the Dynadim override step, so that step sees
            // version 10 first.
            AdaptFromSaveDataVersion10(data);
        }

        // Runs on every load; when DeviceProperties does not implement IPropertiesFenraraIndoor
        // the cast yields null and Adapt changes nothing.
        Adapt(data, device.DeviceProperties as IPropertiesFenraraIndoor);
    }

    /// <summary>
    /// Version 0 to 1: renames the Lanralin feature id and rebuilds the MinLight table, turning
    /// each Fraction value into a Level value.
    /// </summary>
    private static void AdaptFromSaveDataVersion0(SaveData data)
    {
        // Each step starts with this guard and then bumps the version first, so a later step in
        // the chain sees the new number and runs next.
        if (data.Version != 0)
        {
            return;
        }

        data.Version = 1;

        foreach (var featureLanralin in data.Features)
        {
            if (featureLanralin.FeatureId == "Lanralin")
            {
                featureLanralin.FeatureId = "FeatureLanralin";
            }
            else if (featureLanralin.FeatureId == "MinLight")
            {
                // Requires a MinimumLightLevel item; a missing key throws KeyNotFoundException
                // from the dictionary indexer.
                var minLight = featureLanralin.ItemData["MinimumLightLevel"];

                // A new table is built rather than the old one altered, so the Fraction column
                // disappears and Level takes its place with DeviceId and Group copied unchanged.
                var minLightData = new DataTable("MinimumLightLevel");
                minLightData.Columns.Add("DeviceId", typeof(int));
                minLightData.Columns.Add("Group", typeof(int));
                minLightData.Columns.Add("Level", typeof(int));

                foreach (DataRow row in minLight.FeatureData.Rows)
                {
                    // Divides by 10 and rounds with Math.Round's default to-even rule, so a
                    // Fraction of 55 gives 5.5, which becomes 6, and a Fraction of 45 gives 4.5,
                    // which becomes 4. The cell must hold a boxed int, or the cast throws.
                    var levelInVoltage = (int)Math.Round((int)row["Fraction"] / 10d);

                    minLightData.Rows.Add(row["DeviceId"], row["Group"], levelInVoltage);
                }

                minLight.FeatureData = minLightData;
            }
        }
    }

    /// <summary>
    /// Version 1 to 2: splits the old Fenrara feature into outdoor or indoor by ledOutdoor and
    /// gives indoor rows fixed Beta and Resistance values. It also adds a default
    /// EmergencyLevelInArcPower item and makes sure Corridor level tables have a row.
    /// </summary>
    private static void AdaptFromSaveDataVersion1(SaveData data, bool ledOutdoor, List<string> warnings)
    {
        if (data.Version != 1)
        {
            return;
        }

        data.Version = 2;

        foreach (var feature in data.Features)
        {
            if (feature.FeatureId == FENRARA_V1)
            {
                // The rename happens first, so an indoor feature falls into the FENRARA_V2_INDOOR
                // branch below in the same loop pass and gets its Beta and Resistance columns
                // there.
                feature.FeatureId = ledOutdoor == true ? FENRARA_V2_OUTDOOR : FENRARA_V2_INDOOR;

                if (ledOutdoor == false)
                {
                    // Adapt data in v1 of indoor fenrara.
                    var newFenraraIndoorData = new DataTable();
                    newFenraraIndoorData.Columns.Add("HighTempPerc", typeof(int));
                    newFenraraIndoorData.Columns.Add("DimStart", typeof(int));
                    newFenraraIndoorData.Columns.Add("DimStop", typeof(int));
                    newFenraraIndoorData.Columns.Add("SwitchOff", typeof(int));

                    double dimStartTemp;
                    double dimStopTemp;
                    double switchOffTemp;
                    int dimStartRes;
                    int dimStopRes;
                    int switchOffRes;
                    int highTempPerc;
                    // Reads the rows of the item keyed "Beta"; each row's temperatures become
                    // resistances through TemperatureToResistance with the fixed arguments shown.
                    // The same 3477 and 10000 are later stored as the row's Beta and Resistance.
                    foreach (DataRow row in feature.ItemData["Beta"].FeatureData.Rows)
                    {
                        dimStartTemp = Convert.ToDouble((int)row["DimStart"]);
                        dimStopTemp = Convert.ToDouble((int)row["DimStop"]);
                        switchOffTemp = Convert.ToDouble((int)row["SwitchOff"]);

                        dimStartRes = Utility.Calculation.TemperatureToResistance(dimStartTemp, 3477, 10000, 0);
                        dimStopRes = Utility.Calculation.TemperatureToResistance(dimStopTemp, 3477, 10000, 0);
                        switchOffRes = Utility.Calculation.TemperatureToResistance(switchOffTemp, 3477, 10000, 0);

                        highTempPerc = (int)row["HighTempPerc"];

                        // The argument order must match the column order above: HighTempPerc,
                        // DimStart, DimStop, SwitchOff.
                        newFenraraIndoorData.Rows.Add(highTempPerc, dimStartRes, dimStopRes, switchOffRes);
                    }

                    feature.ItemData["Beta"].FeatureData = newFenraraIndoorData;

                    // One warning string is added for each indoor Fenrara feature converted, so
                    // the caller can report that values were recalculated.
                    warnings.Add(FeaturesHandler.FileHandler.StringsFileHandler.ResourceStringE);
                }
            }

            // Fenrara beta and resistance.
            if (feature.FeatureId == FENRARA_V2_INDOOR)
            {
                var newFenraraIndoorData = new DataTable();
                newFenraraIndoorData.Columns.Add("HighTempPerc", typeof(int));
                newFenraraIndoorData.Columns.Add("DimStart", typeof(int));
                newFenraraIndoorData.Columns.Add("DimStop", typeof(int));
                newFenraraIndoorData.Columns.Add("SwitchOff", typeof(int));
                newFenraraIndoorData.Columns.Add("Beta", typeof(int));
                newFenraraIndoorData.Columns.Add("Resistance", typeof(int));

                int highTempPerc;
                int dimStartRes;
                int dimStopRes;
                int switchOffRes;

                int beta;
                int resistance;
                foreach (DataRow row in feature.ItemData["Beta"].FeatureData.Rows)
                {
                    highTempPerc = (int)row["HighTempPerc"];
                    dimStartRes = (int)row["DimStart"];
                    dimStopRes = (int)row["DimStop"];
                    switchOffRes = (int)row["SwitchOff"];

                    // Every row gets the same pair, the values also passed to
                    // TemperatureToResistance in the conversion above.
                    beta = 3477;
                    resistance = 10000;

                    newFenraraIndoorData.Rows.Add(highTempPerc, dimStartRes, dimStopRes, switchOffRes, beta, resistance);
                }

                feature.ItemData["Beta"].FeatureData = newFenraraIndoorData;
            }

            // Emergency.
            if (feature.FeatureId == EMERGENCY)
            {
                // The guard keeps an item the file already has; otherwise a one-row table holding
                // false is added under the same key as its column and item name.
                if (!feature.ItemData.ContainsKey(EMERGENCY_IN_ARC_POWER))
                {
                    var emergencyInArcPowerData = new DataTable(EMERGENCY_IN_ARC_POWER);
                    emergencyInArcPowerData.Columns.Add(EMERGENCY_IN_ARC_POWER, typeof(bool));
                    emergencyInArcPowerData.Rows.Add(false);

                    var emergencyInArcPower = new FeatureItemData { ItemName = EMERGENCY_IN_ARC_POWER, FeatureData = emergencyInArcPowerData };

                    feature.ItemData.Add(EMERGENCY_IN_ARC_POWER, emergencyInArcPower);
                }
            }

            // Corridor.
            if (feature.FeatureId == CORRIDOR_MODE)
            {
                var normalLevelData = feature.ItemData[CORRIDOR_MODE_NORMAL_LEVEL].FeatureData;
                // An empty table gets one row of 0, empty string and 0. The existing table must
                // therefore have exactly three columns whose types accept those values, or
                // Rows.Add throws.
                if (normalLevelData.Rows.Count == 0)
                {
                    normalLevelData.Rows.Add(0, string.Empty, 0);
                }

                var backgroundLevelData = feature.ItemData[CORRIDOR_MODE_BACKGROUND_LEVEL].FeatureData;
                if (backgroundLevelData.Rows.Count == 0)
                {
                    backgroundLevelData.Rows.Add(0, string.Empty, 0);
                }
            }
        }
    }

    /// <summary>
    /// Version 2 to 3: converts the BriretecMin minimum and maximum dim levels to arc power and
    /// renames the EOL feature. It also sets FeatureVersion to 1 on every feature.
    /// </summary>
    private static void AdaptFromSaveDataVersion2(SaveData data)
    {
        if (data.Version != 2)
        {
            return;
        }

        data.Version = 3;

        foreach (FeatureData featureData in data.Features)
        {
            if (featureData.FeatureId == Utility.FeatureSet.BriretecMin.FeatureId)
            {
                // Reads row 0 of each item, so both tables must hold at least one row with an int
                // in the column named like the item.
                int minDimInArcPower = Utility.Dali.LightLevelToArcPower((int)featureData.ItemData[Utility.FeatureSet.BriretecMin.MinBriretecDim].FeatureData.Rows[0][Utility.FeatureSet.BriretecMin.MinBriretecDim]);
                int maxDimInArcPower = Utility.Dali.LightLevelToArcPower((int)featureData.ItemData[Utility.FeatureSet.BriretecMin.MaxBriretecDim].FeatureData.Rows[0][Utility.FeatureSet.BriretecMin.MaxBriretecDim]);

                // Both items get fresh single-column, single-row tables holding the converted
                // value; any other columns or rows in the old tables are dropped.
                var minDimData = new DataTable();
                minDimData.Columns.Add(Utility.FeatureSet.BriretecMin.MinBriretecDim, typeof(int));
                minDimData.Rows.Add(minDimInArcPower);
                featureData.ItemData[Utility.FeatureSet.BriretecMin.MinBriretecDim].FeatureData = minDimData;

                var maxDimData = new DataTable();
                maxDimData.Columns.Add(Utility.FeatureSet.BriretecMin.MaxBriretecDim, typeof(int));
                maxDimData.Rows.Add(maxDimInArcPower);
                featureData.ItemData[Utility.FeatureSet.BriretecMin.MaxBriretecDim].FeatureData = maxDimData;
            }

            // Rename EOL feature.
            if (featureData.FeatureId == EOL_V2)
            {
                featureData.FeatureId = Utility.FeatureSet.Eol.FeatureId;
            }

            // Outside every id check, so all features, renamed or not, leave this step at
            // FeatureVersion 1.
            featureData.FeatureVersion = 1;
        }
    }

    /// <summary>
    /// Version 3 to 4: adds a TimeBased flag set to true to Dynadimmer LED features that lack it,
    /// and adds a string Resistance column to indoor Fenrara values.
    /// </summary>
    private static void AdaptFromSaveDataVersion3(SaveData data)
    {
        if (data.Version != 3)
        {
            return;
        }

        data.Version = 4;

        foreach (FeatureData featureData in data.Features)
        {
            if (featureData.FeatureId == DYNADIM_LED)
            {
                if (!featureData.ItemData.ContainsKey(DYNADIM_LED_TIME_BASED))
                {
                    var timeBasedData = new DataTable(DYNADIM_LED_TIME_BASED);
                    timeBasedData.Columns.Add(DYNADIM_LED_TIME_BASED, typeof(bool));
                    timeBasedData.Rows.Add(true);

                    var timeBased = new FeatureItemData { ItemName = DYNADIM_LED_TIME_BASED, FeatureData = timeBasedData };

                    featureData.ItemData.Add(DYNADIM_LED_TIME_BASED, timeBased);
                }
            }

            if (featureData.FeatureId == FENRARA_V2_INDOOR)
            {
                var fenraraValues = featureData.ItemData[FENRARA_VALUES];
                var fenraraValuesData = fenraraValues.FeatureData;

                // Added before the row count check, so the column exists even when the value is
                // not filled in. The table must not already have a Resistance column, since
                // DataColumnCollection.Add throws on a duplicate name.
                fenraraValuesData.Columns.Add(FENRARA_RESISTANCE, typeof(string));

                // Only a table with exactly one row gets the Custom marker; with zero or several
                // rows the new column stays DBNull in every row.
                if (fenraraValuesData.Rows.Count != 1)
                {
                    continue;
                }

                fenraraValuesData.Rows[0][FENRARA_RESISTANCE] = FENRARA_CUSTOM_RESISTANCE;
            }
        }
    }

    /// <summary>
    /// Version 4 to 5: adds a SendHvacMessages flag set to false to the ActiLume general values
    /// when the column is missing.
    /// </summary>
    private static void AdaptFromSaveDataVersion4(SaveData data)
    {
        if (data.Version != 4)
        {
            return;
        }

        data.Version = 5;

        foreach (FeatureData featureData in data.Features)
        {
            if (featureData.FeatureId == ACTILUME_GENERAL)
            {
                if (!featureData.ItemData[ACTILUME_GENERAL_VALUES].FeatureData.Columns.Contains(ACTILUME_GENERAL_SEND_HVAC_MESSAGES))
                {
                    featureData.ItemData[ACTILUME_GENERAL_VALUES].FeatureData.Columns.Add(ACTILUME_GENERAL_SEND_HVAC_MESSAGES, typeof(bool));
                    // Writes only row 0, so the Values table must have at least one row. Any
                    // further rows keep DBNull in the new column.
                    featureData.ItemData[ACTILUME_GENERAL_VALUES].FeatureData.Rows[0][ACTILUME_GENERAL_SEND_HVAC_MESSAGES] = false;
                }
            }
        }
    }

    /// <summary>
    /// Version 5 to 6: fills new ActiLume wired mode columns and a fifth group or scene row from
    /// device defaults. It then splits numbered ids such as ActiLumeWiredMode2 into a base id plus
    /// FeatureIdExtension.
    /// </summary>
    private static void AdaptFromSaveDataVersion5(SaveData data, string typeName, string firmwareVersion)
    {
        if (data.Version != 5)
        {
            return;
        }

        // Defaults are looked up once per call, before the loop, from the device type name and
        // firmware version; every wired feature in the file shares them.
        var wiredModeDefaults = FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults.ActiLumeWiredModeDefaultsFactory.GetDefaults(typeName, firmwareVersion);
        var wiredSceneDefaults = FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults.ActiLumeWiredSceneDefaultsFactory.GetDefaults(typeName, firmwareVersion);

        data.Version = 6;

        foreach (var feature in data.Features)
        {
            // Modes.
            if (feature.FeatureId.StartsWith(ACTILUME_WIRED_MODE))
            {
                // For "ActiLumeWiredMode2", Replace strips the prefix, "2" is left and index is 2.
                // That index selects the defaults for this mode.
                int index = int.Parse(feature.FeatureId.Replace(ACTILUME_WIRED_MODE, string.Empty));

                // The three grace and retention columns are added together, so checking for
                // GraceTimer alone decides whether any of them are still missing. Values go into
                // row 0 only.
                if (!feature.ItemData[ACTILUME_WIRED_GENERAL_VALUES].FeatureData.Columns.Contains(ACTILUME_WIRED_MODE_GRACE_TIMER))
                {
                    feature.ItemData[ACTILUME_WIRED_GENERAL_VALUES].FeatureData.Columns.Add(ACTILUME_WIRED_MODE_GRACE_TIMER, typeof(int));
                    feature.ItemData[ACTILUME_WIRED_GENERAL_VALUES].FeatureData.Columns.Add(ACTILUME_WIRED_MODE_GRACE_FADING, typeof(bool));
                    feature.ItemData[ACTILUME_WIRED_GENERAL_VALUES].FeatureData.Columns.Add(ACTILUME_WIRED_MODE_RETENTION_TIME, typeof(int));

                    feature.ItemData[ACTILUME_WIRED_GENERAL_VALUES].FeatureData.Rows[0][ACTILUME_WIRED_MODE_GRACE_FADING] = wiredModeDefaults.GetGraceFading(index);
                    feature.ItemData[ACTILUME_WIRED_GENERAL_VALUES].FeatureData.Rows[0][ACTILUME_WIRED_MODE_GRACE_TIMER] = wiredModeDefaults.GetGraceTimer(index);
                    feature.ItemData[ACTILUME_WIRED_GENERAL_VALUES].FeatureData.Rows[0][ACTILUME_WIRED_MODE_RETENTION_TIME] = wiredModeDefaults.GetRetentionTime(index);
                }

                // A table with exactly four rows gets a fifth row built from the defaults for row
                // index 4. Tables of any other size are left as they are, and the argument order
                // must match the table's column order.
                if (feature.ItemData[ACTILUME_WIRED_GROUP_VALUES].FeatureData.Rows.Count == 4)
                {
                    feature.ItemData[ACTILUME_WIRED_GROUP_VALUES].FeatureData.Rows.Add(
                        wiredModeDefaults.GetOccupancyMode(index, 4),
                        wiredModeDefaults.GetDaylightOverride(index, 4),
                        wiredModeDefaults.GetDaylightSwitching(index, 4),
                        wiredModeDefaults.GetDaylightRegulation(index, 4),
                        wiredModeDefaults.GetDaylightRegulationOffset(index, 4),
                        wiredModeDefaults.GetSwitchOnLevel(index, 4));
                }

                // Same parse as the index above; FeatureId is overwritten only after that parse,
                // since the parse needs the suffix.
                feature.FeatureIdExtension = int.Parse(feature.FeatureId.Replace(ACTILUME_WIRED_MODE, string.Empty));
                feature.FeatureId = ACTILUME_WIRED_MODE;
            }
            else if (feature.FeatureId.StartsWith("ActiLumeWiredScene"))
            {
                int index = int.Parse(feature.FeatureId.Replace("ActiLumeWiredScene", string.Empty));

                if (feature.ItemData["Values"].FeatureData.Rows.Count == 4)
                {
                    feature.ItemData["Values"].FeatureData.Rows.Add(
                        wiredSceneDefaults.GetDimBehavior(index, 4),
                        wiredSceneDefaults.GetDimLevel(index, 4));
                }

                feature.FeatureIdExtension = int.Parse(feature.FeatureId.Replace("ActiLumeWiredScene", string.Empty));
                feature.FeatureId = "ActiLumeWiredScene";
            }
            else if (feature.FeatureId.StartsWith("ActiLumeSceneWired"))
            {
                feature.FeatureIdExtension = int.Parse(feature.FeatureId.Replace("ActiLumeSceneWired", string.Empty));
                feature.FeatureId = "ActiLumeSceneWired";
            }
            else if (feature.FeatureId.StartsWith("ActiLumeSceneAmbient"))
            {
                feature.FeatureIdExtension = int.Parse(feature.FeatureId.Replace("ActiLumeSceneAmbient", string.Empty));
                feature.FeatureId = "ActiLumeSceneAmbient";
            }
        }
    }

    /// <summary>
    /// Version 6 to 7: in interface selection features, replaces display names stored in the first
    /// column with feature ids.
    /// </summary>
    private static void AdaptFromSaveDataVersion6(SaveData data)
    {
        if (data.Version != 6)
        {
            return;
        }

        data.Version = 7;

        foreach (FeatureData featureData in data.Features)
        {
            if (featureData.FeatureId == Utility.FeatureSet.ControlsInterfaceSelection.FeatureId ||
                featureData.FeatureId == Utility.FeatureSet.InterfaceSelection.FeatureId)
            {
                if (featureData.ItemData.ContainsKey(INTERFACE_SELECTION_AVAILABLE_INTERFACES))
                {
                    // Available interfaces map both "Line switch" and "1-10V" to their feature
                    // ids. The override list below maps only "Line switch", so a "1-10V" entry
                    // there keeps its old text.
                    foreach (DataRow row in featureData.ItemData[INTERFACE_SELECTION_AVAILABLE_INTERFACES].FeatureData.Rows)
                    {
                        if (row[0].ToString() == INTERFACE_SELECTION_LINESWITCH)
                        {
                            row[0] = Utility.FeatureSet.LineSwitch.FeatureId;
                        }
                        else if (row[0].ToString() == INTERFACE_SELECTION_ONETOTENV)
                        {
                            row[0] = Utility.FeatureSet.MinDimLevelOneToTenVolt.FeatureId;
                        }
                    }
                }

                if (featureData.ItemData.ContainsKey(INTERFACE_SELECTION_OVERRIDE_INTERFACES))
                {
                    foreach (DataRow row in featureData.ItemData[INTERFACE_SELECTION_OVERRIDE_INTERFACES].FeatureData.Rows)
                    {
                        if (row[0].ToString() == INTERFACE_SELECTION_LINESWITCH)
                        {
                            row[0] = Utility.FeatureSet.LineSwitch.FeatureId;
                        }
                    }
                }
            }
        }
    }

    // ActiLume device specific.
    private static void AdaptFromSaveDataVersion7(SaveData data)
    {
        if (data.Version != 7)
        {
            return;
        }

        data.Version = 8;

        foreach (FeatureData featureData in data.Features)
        {
            if (featureData.FeatureId == Utility.FeatureSet.ActiLumeWiredMode.FeatureId)
            {
                if (!featureData.ItemData[Utility.FeatureSet.ActiLumeWiredMode.GeneralValues].FeatureData.Columns.Contains(Utility.FeatureSet.ActiLumeWiredMode.DaylightRegulationCutoff))
                {
                    featureData.ItemData[Utility.FeatureSet.ActiLumeWiredMode.GeneralValues].FeatureData.Columns.Add(Utility.FeatureSet.ActiLumeWiredMode.DaylightRegulationCutoff, typeof(byte));
                    // The int literal is converted to the byte column type when stored; only row 0
                    // is written, so other rows stay DBNull.
                    featureData.ItemData[Utility.FeatureSet.ActiLumeWiredMode.GeneralValues].FeatureData.Rows[0][Utility.FeatureSet.ActiLumeWiredMode.DaylightRegulationCutoff] = 1;
                }
            }
        }
    }

    // Lamp selection.
    private static void AdaptFromSaveDataVersion8(SaveData data, IPropertiesInterfaceSelection properties)
    {
        if (data.Version != 8)
        {
            return;
        }

        data.Version = 9;

        // True only when both DeviceName and DeviceVersion are present; only then is the interface
        // list resolved from DeviceInfo.
        bool hasDisplayName =
            (data.DeviceInfo.DeviceName == null || data.DeviceInfo.DeviceVersion == null)
                ? false
                : true;

        foreach (var feature in data.Features)
        {
            if (feature.FeatureId == Utility.FeatureSet.ControlsInterfaceSelection.FeatureId)
            {
                // The old format stores the selection as an int index into the list built below;
                // row 0 must exist and hold an int.
                int value = (int)feature.ItemData[Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface].FeatureData.Rows[0][Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface];

                System.Collections.Generic.List<string> interfaces = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<string> lampSelectionValues = new System.Collections.Generic.List<string>();

                if (hasDisplayName)
                {
                    interfaces = DeviceInterfaceResolver.GetDeviceInterfaces(data.DeviceInfo);

                    // When resolution from DeviceInfo gives no entries, the device properties'
                    // list is used instead. With neither source available, interfaces stays an
                    // empty list.
                    if (!interfaces.Any())
                    {
                        if (properties?.AvailableInterfaces != null)
                        {
                            interfaces = properties.AvailableInterfaces;
                        }
                    }
                }
                else
                {
                    if (properties?.AvailableInterfaces != null)
                    {
                        interfaces = properties.AvailableInterfaces;
                    }
                }

                // FeatureVersion 1 lists always start with None and end with an empty entry. For
                // interfaces A and B this gives None, A, B and an empty entry, so a stored index
                // of 2 yields "B".
                if (feature.FeatureVersion == 1)
                {
                    lampSelectionValues.Add(LAMP_SELECTION_NONE);
                    lampSelectionValues.AddRange(interfaces);
                    lampSelectionValues.Add(string.Empty);
                } 
                else
                {
                    // Insert None if no other lamp can be used at the same time.
                    if (!interfaces.Contains(LAMP_SELECTION_NONE))
                    {
                        lampSelectionValues.Add(LAMP_SELECTION_NONE);
                    }

                    lampSelectionValues.AddRange(interfaces);
                }

                // An index past the end falls back to entry 0. For example, a four-entry list with
                // a stored 5 gives "None", because 3 is less than 5.
                if (lampSelectionValues.Count - 1 < value)
                {
                    value = 0;
                }

                string actualString = lampSelectionValues[value];

                // Rows are cleared and the int column swapped for a string column of the same
                // name, leaving one row that holds the selected name.
                feature.ItemData[Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface].FeatureData.Clear();
                feature.ItemData[Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface].FeatureData.Columns.Remove(Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface);
                feature.ItemData[Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface].FeatureData.Columns.Add(Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface, typeof(string)); 
                feature.ItemData[Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface].FeatureData.Rows.Add(actualString);
            }

            // The rename comes after the conversion above within the same pass, so a feature
            // renamed here keeps whatever SelectedInterface data it had.
            if (feature.FeatureId == "LampSelection")
            {
                feature.FeatureId = Utility.FeatureSet.ControlsInterfaceSelection.FeatureId;
            }
        }
    }

    // Oem traceability and power supply.
    private static void AdaptFromSaveDataVersion9(SaveData data)
    {
        if (data.Version != 9)
        {
            return;
        }

        data.Version = 10;

        foreach (FeatureData featureData in data.Features)
        {
            if (featureData.FeatureId == Utility.FeatureSet.OemTraceability.FeatureId && featureData.FeatureVersion == 3)
            {
                featureData.FeatureVersion = 5;
            }

            if (featureData.FeatureId == Utility.FeatureSet.Owp.FeatureId)
            {
                if (featureData.ItemData.ContainsKey(Utility.FeatureSet.Owp.EnabledFeatures))
                {
                    var enabledFeatures = featureData.ItemData[Utility.FeatureSet.Owp.EnabledFeatures].FeatureData;

                    for (int i = 0; i < enabledFeatures.Rows.Count; i++)
                    {
                        // Equals compares the cell's boxed value with the id string, so only cells
                        // holding that exact string are changed; DBNull cells never match.
                        if (enabledFeatures.Rows[i][Utility.FeatureSet.Owp.EnabledFeatures].Equals(Utility.FeatureSet.DaliPowerSupply.FeatureId))
                        {
                            enabledFeatures.Rows[i][Utility.FeatureSet.Owp.EnabledFeatures] = Utility.FeatureSet.SrPowerSupply.FeatureId;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Acts only on version 10 data from a listed device, and only when the file's tool version is
    /// above 3.11 and the device properties say to hide the override. In that case the Override
    /// item is removed from the Dynadim feature and then from the Dynadimmer dual-channel feature.
    /// </summary>
    private static void AdaptDynadimOverride(SaveData data, IDevice device)
    {
        if (data.Version != 10)
        {
            return;
        }

        // Contains with a null name, from a null device or a missing DisplayName, returns false,
        // so nothing below runs.
        bool isOverrideAffectedDevice = DYNADIM_OVERRIDE_AFFECTED_DEVICES.Contains(device?.DisplayName);

        if (isOverrideAffectedDevice)
        {
            bool containsDynaFeature = data.Features.Any(f => f.FeatureId == Utility.FeatureSet.Dynadim.FeatureId);

            if (containsDynaFeature)
            {
                bool isNewerToolVersion = IsToolVersionAbove3Point11(data.ToolVersion);

                // This return, like the one below, ends the whole method, so the dual-channel
                // block further down is also skipped.
                if (!isNewerToolVersion)
                {
                    return;
                }

                var dynadimFeatureData = data.Features.FirstOrDefault(f => f.FeatureId == Utility.FeatureSet.Dynadim.FeatureId);

                var dynadimDeviceProperties = device?.DeviceProperties as IPropertiesDynadimmer;

                // Removal needs device properties of the single-channel type and an Override key
                // already listed in the feature's ItemKeys.
                if (dynadimDeviceProperties == null || !dynadimFeatureData.ItemKeys.Contains(Utility.FeatureSet.Dynadim.Override))
                {
                    return;
                }

                RemoveDynadimOverride(dynadimDeviceProperties, dynadimFeatureData);
            }
        }

        // Reached only if the single-channel block above did not return early, for example when
        // the file has no Dynadim feature or its override was just removed.
        if (isOverrideAffectedDevice)
        {
            bool containsDynaDualChannelFeature = data.Features.Any(f => f.FeatureId == Utility.FeatureSet.DynadimmerDualChannel.FeatureId);

            if (!containsDynaDualChannelFeature)
            {
                return;
            }

            bool isNewerToolVersion = IsToolVersionAbove3Point11(data.ToolVersion);

            if (!isNewerToolVersion)
            {
                return;
            }

            var dynadimmerDualChannelFeatureData = data.Features.FirstOrDefault(f => f.FeatureId == Utility.FeatureSet.DynadimmerDualChannel.FeatureId);

            var dynadimmerDualChannelDeviceProperties = device?.DeviceProperties as IPropertiesDynadimmerDualChannel;

            if (dynadimmerDualChannelDeviceProperties == null || !dynadimmerDualChannelFeatureData.ItemKeys.Contains(Utility.FeatureSet.DynadimmerDualChannel.Override))
            {
                return;
            }

            RemoveDynadimDualChannelOverride(dynadimmerDualChannelDeviceProperties, dynadimmerDualChannelFeatureData);
        }
    }

    /// <summary>
    /// Precondition: toolVersion is a string with at least two dot-separated numeric parts; null, a
    /// single part or non-numeric text throws. "3.12" gives true, "3.11" false, "4.0" true and
    /// "2.20" false.
    /// </summary>
    private static bool IsToolVersionAbove3Point11(string toolVersion)
    {
        int versionMajor = Convert.ToInt32(toolVersion.Split('.')[0]);
        int versionMinor = Convert.ToInt32(toolVersion.Split('.')[1]);
      
        // For major 3 the minor number decides; any other major wins only if it is above 3.
        switch (versionMajor)
        {
            case 3:
                return versionMinor > 11;
            default:
                return versionMajor > 3;
        }
    }

    /// <summary>
    /// Removes the override only when ShowOverride holds an explicit false; null or true leaves the
    /// feature unchanged.
    /// </summary>
    private static void RemoveDynadimOverride(IPropertiesDynadimmer dynadimProperties, FeatureData featureData)
    {
        if (!dynadimProperties.ShowOverride.HasValue || dynadimProperties.ShowOverride.Value)
        {
            return;
        }

        // The override is removed from all three of ItemData, ItemKeys and ItemValues so the
        // dictionary and the two arrays stay in step. Removing from only one would leave the
        // others still listing Override.
        featureData.ItemData.Remove(Utility.FeatureSet.Dynadim.Override);

        featureData.ItemKeys = featureData.ItemKeys.Where(key => key != Utility.FeatureSet.Dynadim.Override).ToArray();
        featureData.ItemValues = featureData.ItemValues.Where(value => value.ItemName != Utility.FeatureSet.Dynadim.Override).ToArray();
    }

    /// <summary>
    /// Same removal as RemoveDynadimOverride, applied to the dual-channel feature with its own
    /// Override key and property type.
    /// </summary>
    private static void RemoveDynadimDualChannelOverride(IPropertiesDynadimmerDualChannel dynadimProperties, FeatureData featureData)
    {
        if (!dynadimProperties.ShowOverride.HasValue || dynadimProperties.ShowOverride.Value)
        {
            return;
        }

        featureData.ItemData.Remove(Utility.FeatureSet.DynadimmerDualChannel.Override);

        featureData.ItemKeys = featureData.ItemKeys.Where(key => key != Utility.FeatureSet.DynadimmerDualChannel.Override).ToArray();
        featureData.ItemValues = featureData.ItemValues.Where(value=> value.ItemName != Utility.FeatureSet.DynadimmerDualChannel.Override).ToArray();
    }

    /// <summary>
    /// Version 10 to 11 changes no feature data; the number moves only after AdaptDynadimOverride
    /// has had its chance to act at version 10.
    /// </summary>
    private static void AdaptFromSaveDataVersion10(SaveData data)
    {
        if (data.Version != 10)
        {
            return;
        }

        data.Version = 11;
    }

    /// <summary>
    /// Raises the stored Fenrara indoor minimum dim level to the device's minimum when it is lower.
    /// Features without the MinimumDimLevel column, and devices without a minimum, are left alone.
    /// </summary>
    private static void Adapt(SaveData data, IPropertiesFenraraIndoor properties)
    {
        if (properties?.MinimumDimLevel != null)
        {
            foreach (var feature in data.Features)
            {
                if (feature.FeatureId.Equals(Utility.FeatureSet.FenraraIndoor.FeatureId))
                {
                    if (feature.ItemData[Utility.FeatureSet.FenraraIndoor.Values].FeatureData.Columns.Contains(Utility.FeatureSet.FenraraIndoor.MinimumDimLevel))
                    {
                        // Row 0 must hold an int. A stored 5 with a device minimum of 10 is raised
                        // to 10, while a stored 15 is kept by continuing to the next feature.
                        if ((int)feature.ItemData[Utility.FeatureSet.FenraraIndoor.Values].FeatureData.Rows[0][Utility.FeatureSet.FenraraIndoor.MinimumDimLevel] >= properties.MinimumDimLevel.Value)
                        {
                            continue;
                        }

                        feature.ItemData[Utility.FeatureSet.FenraraIndoor.Values].FeatureData.Rows[0][Utility.FeatureSet.FenraraIndoor.MinimumDimLevel] = properties.MinimumDimLevel.Value;
                    }
                }
            }
        }
    }
}
