/*
 * Moves one DALI 102 configuration between three forms: the view model, a FeatureData bundle of
 * one-row tables used for file loading and saving, and a 29-byte buffer handed to the device
 * script. SetFeatureData and GetFeatureData are the file side, and they use the same layout: one
 * item per setting, whose table holds the value in row 0 under a column named like the item.
 * WriteConfiguration packs the live model into the buffer. HandleFeatureDataReceived copies values
 * read back from the device into the temporary model, never into the live one.
 * IsFeatureDataCorrect guards loading by checking that all 27 item names are present before any
 * value is read.
 */
using FeatureDali102;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using System;
using System.Data;
using System.Linq;

/// <summary>
/// Handler for one feature set, built on the shared base class. Model and TempModel come from that
/// base; this class only reads or fills them through the typed accessors below.
/// </summary>
internal class Dali102DataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Typed view of the base Model. The cast throws InvalidCastException if the base holds any
    /// other model type, so every use in this class relies on the model having been created as
    /// Dali102ViewModelData.
    /// </summary>
    private Dali102ViewModelData ViewModelData => (Dali102ViewModelData) Model;
    /// <summary>
    /// Typed view of the base TempModel, the target for values received from the device. The same
    /// cast rule applies here as for ViewModelData.
    /// </summary>
    private Dali102ViewModelData TempViewModelData => (Dali102ViewModelData) TempModel;

    /// <summary>
    /// Passes the view model and the Dali102 feature set to the base class. FeatureId, Script,
    /// ReadNode and WriteNode, used later, are all inherited from that base.
    /// </summary>
    public Dali102DataHandler(FeatureViewModel viewModel)
        : base(viewModel, Utility.FeatureSet.Dali102)
    { }

    /// <summary>
    /// Reports the live model's own IsValid flag. GetFeatureData checks the same flag and returns
    /// an empty bundle when it is false, so callers can ask here first.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    /// Builds a new view model from loaded file data and never edits the live one. It returns null
    /// after raising an error message if any item is missing. Otherwise it returns a validated
    /// clone: with the file's values when allowLoadingConfiguration is true, or an unchanged copy
    /// of the current values when it is false.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // This only checks that the key names are present; it does not check rows or types. The
        // reads below still need each table to have row 0, holding a value of the exact boxed
        // type.
        if (!IsFeatureDataCorrect(data))
        {
            // The message is formatted with FeatureId so the user can tell which feature failed to
            // load.
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId));
            // Null is the failure signal to the caller. No clone has been made at this point, so
            // nothing has changed.
            return null;
        }

        // Working on a clone keeps the live model untouched if a read below throws, or if the
        // caller drops the result.
        Dali102ViewModelData configData = (Dali102ViewModelData) ViewModelData.Clone();

        if (allowLoadingConfiguration)
        {
            // Events stay suspended while the values are assigned one by one, and the matching
            // ResumeEvents call comes after the last scene. Any new assignment added to this block
            // should stay between the two calls.
            configData.SuspendEvents();

            // Each read is an unboxing cast, so the stored object must be a boxed byte. A boxed
            // byte 200 works; a boxed int 200 throws InvalidCastException. DBNull also throws. The
            // column name equals the item name, the same shape GetFeatureData writes.
            configData.MinLevel.Value = (byte)data.ItemData[Utility.FeatureSet.Dali102.MinLevel].FeatureData.Rows[0][Utility.FeatureSet.Dali102.MinLevel];
            configData.MaxLevel.Value = (byte)data.ItemData[Utility.FeatureSet.Dali102.MaxLevel].FeatureData.Rows[0][Utility.FeatureSet.Dali102.MaxLevel];

            configData.ExtendedFadeTimeBase.Value = (byte)data.ItemData[Utility.FeatureSet.Dali102.ExtendedFadeTimeBase].FeatureData.Rows[0][Utility.FeatureSet.Dali102.ExtendedFadeTimeBase];
            configData.ExtendedFadeTimeMultiplier.Value = (byte)data.ItemData[Utility.FeatureSet.Dali102.ExtendedFadeTimeMultiplier].FeatureData.Rows[0][Utility.FeatureSet.Dali102.ExtendedFadeTimeMultiplier];

            configData.ShortAddress.Value = (byte)data.ItemData[Utility.FeatureSet.Dali102.ShortAddress].FeatureData.Rows[0][Utility.FeatureSet.Dali102.ShortAddress];
            configData.OperatingMode.Value = (byte)data.ItemData[Utility.FeatureSet.Dali102.OperatingMode].FeatureData.Rows[0][Utility.FeatureSet.Dali102.OperatingMode];
            // GearGroups is the only 16-bit value, so it is unboxed as ushort. Its table column
            // must be typed ushort, matching the column GetFeatureData creates.
            configData.GearGroups.Value = (ushort)data.ItemData[Utility.FeatureSet.Dali102.GearGroups].FeatureData.Rows[0][Utility.FeatureSet.Dali102.GearGroups];

            configData.SystemFailureLevel.Value = (byte)data.ItemData[Utility.FeatureSet.Dali102.SystemFailureLevel].FeatureData.Rows[0][Utility.FeatureSet.Dali102.SystemFailureLevel];
            configData.PowerOnLevel.Value = (byte)data.ItemData[Utility.FeatureSet.Dali102.PowerOnLevel].FeatureData.Rows[0][Utility.FeatureSet.Dali102.PowerOnLevel];
            configData.FadeRate.Value = (byte)data.ItemData[Utility.FeatureSet.Dali102.FadeRate].FeatureData.Rows[0][Utility.FeatureSet.Dali102.FadeRate];
            configData.FadeTime.Value = (byte)data.ItemData[Utility.FeatureSet.Dali102.FadeTime].FeatureData.Rows[0][Utility.FeatureSet.Dali102.FadeTime];

            // Scene0 through Scene15 are read the same way as the single-byte settings, one item
            // each, so each of the 16 scene items must be present and hold a byte.
            configData.Scene0.Value = (byte)data.ItemData[Utility.FeatureSet.Dali102.Scene0].FeatureData.Rows[0][Utility.FeatureSet.Dali102.Scene0];
            configData.Scene1.Value = (byte)data.ItemData[Utility.FeatureSet.Dali102.Scene1].FeatureData.Rows[0][Utility.FeatureSet.Dali102.Scene1];
            configData.Scene2.Value = (byte)data.ItemData[Utility.FeatureSet.Dali102.Scene2].FeatureData.Rows[0][Utility.FeatureSet.Dali102.Scene2];
            configData.Scene3.Value = (byte)data.ItemData[Utility.FeatureSet.Dali102.Scene3].FeatureData.Rows[0][Utility.FeatureSet.Dali102.Scene3];
            configData.Scene4.Value = (byte)data.ItemData[Utility.FeatureSet.Dali102.Scene4].FeatureData.Rows[0][Utility.FeatureSet.Dali102.Scene4];
            configData.Scene5.Value = (byte)data.ItemData[Utility.FeatureSet.Dali102.Scene5].FeatureData.Rows[0][Utility.FeatureSet.Dali102.Scene5];
            configData.Scene6.Value = (byte)data.ItemData[Utility.FeatureSet.Dali102.Scene6].FeatureData.Rows[0][Utility.FeatureSet.Dali102.Scene6];
            configData.Scene7.Value = (byte)data.ItemData[Utility.FeatureSet.Dali102.Scene7].FeatureData.Rows[0][Utility.FeatureSet.Dali102.Scene7];
            configData.Scene8.Value = (byte)data.ItemData[Utility.FeatureSet.Dali102.Scene8].FeatureData.Rows[0][Utility.FeatureSet.Dali102.Scene8];
            configData.Scene9.Value = (byte)data.ItemData[Utility.FeatureSet.Dali102.Scene9].FeatureData.Rows[0][Utility.FeatureSet.Dali102.Scene9];
            configData.Scene10.Value = (byte) data.ItemData[Utility.FeatureSet.Dali102.Scene10].FeatureData.Rows[0][Utility.FeatureSet.Dali102.Scene10];
            configData.Scene11.Value = (byte) data.ItemData[Utility.FeatureSet.Dali102.Scene11].FeatureData.Rows[0][Utility.FeatureSet.Dali102.Scene11];
            configData.Scene12.Value = (byte) data.ItemData[Utility.FeatureSet.Dali102.Scene12].FeatureData.Rows[0][Utility.FeatureSet.Dali102.Scene12];
            configData.Scene13.Value = (byte) data.ItemData[Utility.FeatureSet.Dali102.Scene13].FeatureData.Rows[0][Utility.FeatureSet.Dali102.Scene13];
            configData.Scene14.Value = (byte) data.ItemData[Utility.FeatureSet.Dali102.Scene14].FeatureData.Rows[0][Utility.FeatureSet.Dali102.Scene14];
            configData.Scene15.Value = (byte) data.ItemData[Utility.FeatureSet.Dali102.Scene15].FeatureData.Rows[0][Utility.FeatureSet.Dali102.Scene15];

            configData.ResumeEvents();
        }

        // Validation runs on both branches. Even an unchanged clone comes back with its validity
        // freshly computed, which IsDataValidForSaving and GetFeatureData later rely on when it
        // becomes the model.
        configData.Validate();

        return configData;
    }

    /// <summary>
    /// Serializes the live model into the item-per-setting layout that SetFeatureData reads back.
    /// The header always carries FeatureId, the model's extension and its version. Items are added
    /// only when the data is valid and allowSaving is true, so the other paths return a header with
    /// no items.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The bundle is created before the validity check, so the invalid path still returns a
        // non-null object, just with no items.
        var featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        bool isDataValid = ViewModelData.IsValid;

        // Invalid data raises an error message but does not throw. The caller receives the empty
        // bundle and has to notice that no items were added.
        if (!isDataValid)
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId));

            return featureData;
        }

        // When allowSaving is false, no message is raised and the empty bundle is returned
        // silently.
        if (allowSaving)
        {
            // Each setting becomes its own DataTable: the table name and its single column are
            // both named after the item, and there is exactly one row. SetFeatureData reads
            // Rows[0] under that same name, so changing either side breaks loading.
            DataTable powerOnLevel = new DataTable(Utility.FeatureSet.Dali102.PowerOnLevel);
            powerOnLevel.Columns.Add(Utility.FeatureSet.Dali102.PowerOnLevel, typeof(byte));
            powerOnLevel.Rows.Add(new object[] { ViewModelData.PowerOnLevel.Value });
            FeatureItemData powerOnLevelItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.PowerOnLevel, FeatureData = powerOnLevel };
            // The item is keyed by its ItemName, which is the same string IsFeatureDataCorrect
            // looks up with ContainsKey on load.
            featureData.ItemData.Add(powerOnLevelItemData.ItemName, powerOnLevelItemData);

            DataTable systemFailureLevel = new DataTable(Utility.FeatureSet.Dali102.SystemFailureLevel);
            systemFailureLevel.Columns.Add(Utility.FeatureSet.Dali102.SystemFailureLevel, typeof(byte));
            systemFailureLevel.Rows.Add(new object[] { ViewModelData.SystemFailureLevel.Value });
            FeatureItemData systemFailureLevelItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.SystemFailureLevel, FeatureData = systemFailureLevel };
            featureData.ItemData.Add(systemFailureLevelItemData.ItemName, systemFailureLevelItemData);


            DataTable minLevel = new DataTable(Utility.FeatureSet.Dali102.MinLevel);
            minLevel.Columns.Add(Utility.FeatureSet.Dali102.MinLevel, typeof(byte));
            minLevel.Rows.Add(new object[] { ViewModelData.MinLevel.Value });
            FeatureItemData minLevelItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.MinLevel, FeatureData = minLevel };
            featureData.ItemData.Add(minLevelItemData.ItemName, minLevelItemData);


            DataTable maxLevel = new DataTable(Utility.FeatureSet.Dali102.MaxLevel);
            maxLevel.Columns.Add(Utility.FeatureSet.Dali102.MaxLevel, typeof(byte));
            maxLevel.Rows.Add(new object[] { ViewModelData.MaxLevel.Value });
            FeatureItemData maxLevelItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.MaxLevel, FeatureData = maxLevel };
            featureData.ItemData.Add(maxLevelItemData.ItemName, maxLevelItemData);

            DataTable fadeRate = new DataTable(Utility.FeatureSet.Dali102.FadeRate);
            fadeRate.Columns.Add(Utility.FeatureSet.Dali102.FadeRate, typeof(byte));
            fadeRate.Rows.Add(new object[] { ViewModelData.FadeRate.Value });
            FeatureItemData fadeRateItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.FadeRate, FeatureData = fadeRate };
            featureData.ItemData.Add(fadeRateItemData.ItemName, fadeRateItemData);

            DataTable fadeTime = new DataTable(Utility.FeatureSet.Dali102.FadeTime);
            fadeTime.Columns.Add(Utility.FeatureSet.Dali102.FadeTime, typeof(byte));
            fadeTime.Rows.Add(new object[] { ViewModelData.FadeTime.Value });
            FeatureItemData fadeTimeItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.FadeTime, FeatureData = fadeTime };
            featureData.ItemData.Add(fadeTimeItemData.ItemName, fadeTimeItemData);

            DataTable extendedFadeTimeBase = new DataTable(Utility.FeatureSet.Dali102.ExtendedFadeTimeBase);
            extendedFadeTimeBase.Columns.Add(Utility.FeatureSet.Dali102.ExtendedFadeTimeBase, typeof(byte));
            extendedFadeTimeBase.Rows.Add(new object[] { ViewModelData.ExtendedFadeTimeBase.Value });
            FeatureItemData extendedFadeTimeBaseItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.ExtendedFadeTimeBase, FeatureData = extendedFadeTimeBase };
            featureData.ItemData.Add(extendedFadeTimeBaseItemData.ItemName, extendedFadeTimeBaseItemData);

            DataTable extendedFadeTimeMultiplier = new DataTable(Utility.FeatureSet.Dali102.ExtendedFadeTimeMultiplier);
            extendedFadeTimeMultiplier.Columns.Add(Utility.FeatureSet.Dali102.ExtendedFadeTimeMultiplier, typeof(byte));
            extendedFadeTimeMultiplier.Rows.Add(new object[] { ViewModelData.ExtendedFadeTimeMultiplier.Value });
            FeatureItemData extendedFadeTimeMultiplierItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.ExtendedFadeTimeMultiplier, FeatureData = extendedFadeTimeMultiplier };
            featureData.ItemData.Add(extendedFadeTimeMultiplierItemData.ItemName, extendedFadeTimeMultiplierItemData);

            DataTable shortAddress = new DataTable(Utility.FeatureSet.Dali102.ShortAddress);
            shortAddress.Columns.Add(Utility.FeatureSet.Dali102.ShortAddress, typeof(byte));
            shortAddress.Rows.Add(new object[] { ViewModelData.ShortAddress.Value });
            FeatureItemData shortAddressItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.ShortAddress, FeatureData = shortAddress };
            featureData.ItemData.Add(shortAddressItemData.ItemName, shortAddressItemData);


            DataTable operatingMode = new DataTable(Utility.FeatureSet.Dali102.OperatingMode);
            operatingMode.Columns.Add(Utility.FeatureSet.Dali102.OperatingMode, typeof(byte));
            operatingMode.Rows.Add(new object[] { ViewModelData.OperatingMode.Value });
            FeatureItemData operatingModeItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.OperatingMode, FeatureData = operatingMode };
            featureData.ItemData.Add(operatingModeItemData.ItemName, operatingModeItemData);

            // GearGroups is stored in a ushort column rather than a byte column, so that the
            // ushort unboxing in SetFeatureData succeeds on reload.
            DataTable gearGroups = new DataTable(Utility.FeatureSet.Dali102.GearGroups);
            gearGroups.Columns.Add(Utility.FeatureSet.Dali102.GearGroups, typeof(ushort));
            gearGroups.Rows.Add(new object[] { ViewModelData.GearGroups.Value });
            FeatureItemData gearGroupsItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.GearGroups, FeatureData = gearGroups };
            featureData.ItemData.Add(gearGroupsItemData.ItemName, gearGroupsItemData);


            // The sixteen scene tables follow the same pattern. With the eleven settings above,
            // each save writes 27 items, the same set that IsFeatureDataCorrect requires.
            DataTable scene0 = new DataTable(Utility.FeatureSet.Dali102.Scene0);
            scene0.Columns.Add(Utility.FeatureSet.Dali102.Scene0, typeof(byte));
            scene0.Rows.Add(new object[] { ViewModelData.Scene0.Value });
            FeatureItemData scene0ItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.Scene0, FeatureData = scene0 };
            featureData.ItemData.Add(scene0ItemData.ItemName, scene0ItemData);

            DataTable scene1 = new DataTable(Utility.FeatureSet.Dali102.Scene1);
            scene1.Columns.Add(Utility.FeatureSet.Dali102.Scene1, typeof(byte));
            scene1.Rows.Add(new object[] { ViewModelData.Scene1.Value });
            FeatureItemData scene1ItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.Scene1, FeatureData = scene1 };
            featureData.ItemData.Add(scene1ItemData.ItemName, scene1ItemData);

            DataTable scene2 = new DataTable(Utility.FeatureSet.Dali102.Scene2);
            scene2.Columns.Add(Utility.FeatureSet.Dali102.Scene2, typeof(byte));
            scene2.Rows.Add(new object[] { ViewModelData.Scene2.Value });
            FeatureItemData scene2ItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.Scene2, FeatureData = scene2 };
            featureData.ItemData.Add(scene2ItemData.ItemName, scene2ItemData);

            DataTable scene3 = new DataTable(Utility.FeatureSet.Dali102.Scene3);
            scene3.Columns.Add(Utility.FeatureSet.Dali102.Scene3, typeof(byte));
            scene3.Rows.Add(new object[] { ViewModelData.Scene3.Value });
            FeatureItemData scene3ItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.Scene3, FeatureData = scene3 };
            featureData.ItemData.Add(scene3ItemData.ItemName, scene3ItemData);

            DataTable scene4 = new DataTable(Utility.FeatureSet.Dali102.Scene4);
            scene4.Columns.Add(Utility.FeatureSet.Dali102.Scene4, typeof(byte));
            scene4.Rows.Add(new object[] { ViewModelData.Scene4.Value });
            FeatureItemData scene4ItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.Scene4, FeatureData = scene4 };
            featureData.ItemData.Add(scene4ItemData.ItemName, scene4ItemData);

            DataTable scene5 = new DataTable(Utility.FeatureSet.Dali102.Scene5);
            scene5.Columns.Add(Utility.FeatureSet.Dali102.Scene5, typeof(byte));
            scene5.Rows.Add(new object[] { ViewModelData.Scene5.Value });
            FeatureItemData scene5ItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.Scene5, FeatureData = scene5 };
            featureData.ItemData.Add(scene5ItemData.ItemName, scene5ItemData);

            DataTable scene6 = new DataTable(Utility.FeatureSet.Dali102.Scene6);
            scene6.Columns.Add(Utility.FeatureSet.Dali102.Scene6, typeof(byte));
            scene6.Rows.Add(new object[] { ViewModelData.Scene6.Value });
            FeatureItemData scene6ItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.Scene6, FeatureData = scene6 };
            featureData.ItemData.Add(scene6ItemData.ItemName, scene6ItemData);

            DataTable scene7 = new DataTable(Utility.FeatureSet.Dali102.Scene7);
            scene7.Columns.Add(Utility.FeatureSet.Dali102.Scene7, typeof(byte));
            scene7.Rows.Add(new object[] { ViewModelData.Scene7.Value });
            FeatureItemData scene7ItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.Scene7, FeatureData = scene7 };
            featureData.ItemData.Add(scene7ItemData.ItemName, scene7ItemData);

            DataTable scene8 = new DataTable(Utility.FeatureSet.Dali102.Scene8);
            scene8.Columns.Add(Utility.FeatureSet.Dali102.Scene8, typeof(byte));
            scene8.Rows.Add(new object[] { ViewModelData.Scene8.Value });
            FeatureItemData scene8ItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.Scene8, FeatureData = scene8 };
            featureData.ItemData.Add(scene8ItemData.ItemName, scene8ItemData);

            DataTable scene9 = new DataTable(Utility.FeatureSet.Dali102.Scene9);
            scene9.Columns.Add(Utility.FeatureSet.Dali102.Scene9, typeof(byte));
            scene9.Rows.Add(new object[] { ViewModelData.Scene9.Value });
            FeatureItemData scene9ItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.Scene9, FeatureData = scene9 };
            featureData.ItemData.Add(scene9ItemData.ItemName, scene9ItemData);

            DataTable scene10 = new DataTable(Utility.FeatureSet.Dali102.Scene10);
            scene10.Columns.Add(Utility.FeatureSet.Dali102.Scene10, typeof(byte));
            scene10.Rows.Add(new object[] { ViewModelData.Scene10.Value });
            FeatureItemData scene10ItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.Scene10, FeatureData = scene10 };
            featureData.ItemData.Add(scene10ItemData.ItemName, scene10ItemData);

            DataTable scene11 = new DataTable(Utility.FeatureSet.Dali102.Scene11);
            scene11.Columns.Add(Utility.FeatureSet.Dali102.Scene11, typeof(byte));
            scene11.Rows.Add(new object[] { ViewModelData.Scene11.Value });
            FeatureItemData scene11ItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.Scene11, FeatureData = scene11 };
            featureData.ItemData.Add(scene11ItemData.ItemName, scene11ItemData);

            DataTable scene12 = new DataTable(Utility.FeatureSet.Dali102.Scene12);
            scene12.Columns.Add(Utility.FeatureSet.Dali102.Scene12, typeof(byte));
            scene12.Rows.Add(new object[] { ViewModelData.Scene12.Value });
            FeatureItemData scene12ItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.Scene12, FeatureData = scene12 };
            featureData.ItemData.Add(scene12ItemData.ItemName, scene12ItemData);

            DataTable scene13 = new DataTable(Utility.FeatureSet.Dali102.Scene13);
            scene13.Columns.Add(Utility.FeatureSet.Dali102.Scene13, typeof(byte));
            scene13.Rows.Add(new object[] { ViewModelData.Scene13.Value });
            FeatureItemData scene13ItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.Scene13, FeatureData = scene13 };
            featureData.ItemData.Add(scene13ItemData.ItemName, scene13ItemData);

            DataTable scene14 = new DataTable(Utility.FeatureSet.Dali102.Scene14);
            scene14.Columns.Add(Utility.FeatureSet.Dali102.Scene14, typeof(byte));
            scene14.Rows.Add(new object[] { ViewModelData.Scene14.Value });
            FeatureItemData scene14ItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.Scene14, FeatureData = scene14 };
            featureData.ItemData.Add(scene14ItemData.ItemName, scene14ItemData);

            DataTable scene15 = new DataTable(Utility.FeatureSet.Dali102.Scene15);
            scene15.Columns.Add(Utility.FeatureSet.Dali102.Scene15, typeof(byte));
            scene15.Rows.Add(new object[] { ViewModelData.Scene15.Value });
            FeatureItemData scene15ItemData = new FeatureItemData() { ItemName = Utility.FeatureSet.Dali102.Scene15, FeatureData = scene15 };
            featureData.ItemData.Add(scene15ItemData.ItemName, scene15ItemData);
        }

        return featureData;
    }

    /// <summary>
    /// Starts a device read. The script call is wrapped in a lambda and handed to
    /// ExecuteReadWriteFunction together with the Values feature name, so the base decides when and
    /// how it runs. HandleFeatureDataReceived reacts to that same Values name.
    /// </summary>
    public override void ReadConfiguration()
    {
        // Script is cast to the Dali102 script type here because the call in the lambda exists
        // only on that type.
        var script = (Dali102FeatureScript)Script;

        ExecuteReadWriteFunction(() => script.ClearFeatureData(ReadNode), Utility.FeatureSet.Dali102.Values);
    }

    /// <summary>
    /// Packs the live model, not the temporary one, into one fixed 29-byte buffer and hands it to
    /// the script's write call under the Values feature name.
    /// </summary>
    public override void WriteConfiguration()
    {
        var daliScript = (Dali102FeatureScript)Script;
        // Byte layout: 0 power-on level, 1 system failure level, 3 min, 4 max, 5 fade rate, 6 fade
        // time, 7 extended fade base, 8 extended fade multiplier, 9 short address, 10 operating
        // mode, 11–12 gear groups, 13–28 scenes 0–15. Index 2 is never assigned, so it is sent as
        // 0.
        var data = new byte[29];
        // BitConverter returns the ushort in host byte order; the step below turns it into a fixed
        // order.
        var gearGroupsByte = BitConverter.GetBytes(ViewModelData.GearGroups.Value);

        // On a little-endian host the bytes are reversed, so the buffer always holds the high byte
        // first. For example, 0x0102 comes from GetBytes as {0x02, 0x01}; after reversing, index
        // 11 gets 0x01 and index 12 gets 0x02.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(gearGroupsByte);
        }

        data[11] = gearGroupsByte[0];
        data[12] = gearGroupsByte[1];

        data[0] = ViewModelData.PowerOnLevel.Value;
        data[1] = ViewModelData.SystemFailureLevel.Value;

        data[3] = ViewModelData.MinLevel.Value;
        data[4] = ViewModelData.MaxLevel.Value;

        data[5] = ViewModelData.FadeRate.Value;
        data[6] = ViewModelData.FadeTime.Value;

        data[7] = ViewModelData.ExtendedFadeTimeBase.Value;
        data[8] = ViewModelData.ExtendedFadeTimeMultiplier.Value;

        data[9] = ViewModelData.ShortAddress.Value;
        data[10] = ViewModelData.OperatingMode.Value;

        // Scene n goes to index 13 + n, so Scene15 fills index 28, the last slot of the 29-byte
        // buffer.
        data[13] = ViewModelData.Scene0.Value;
        data[14] = ViewModelData.Scene1.Value;
        data[15] = ViewModelData.Scene2.Value;
        data[16] = ViewModelData.Scene3.Value;
        data[17] = ViewModelData.Scene4.Value;
        data[18] = ViewModelData.Scene5.Value;
        data[19] = ViewModelData.Scene6.Value;
        data[20] = ViewModelData.Scene7.Value;
        data[21] = ViewModelData.Scene8.Value;
        data[22] = ViewModelData.Scene9.Value;
        data[23] = ViewModelData.Scene10.Value;
        data[24] = ViewModelData.Scene11.Value;
        data[25] = ViewModelData.Scene12.Value;
        data[26] = ViewModelData.Scene13.Value;
        data[27] = ViewModelData.Scene14.Value;
        data[28] = ViewModelData.Scene15.Value;

        // The buffer is captured by the lambda, so it is built completely before
        // ExecuteReadWriteFunction gets the call.
        ExecuteReadWriteFunction(() => daliScript.WriteFeatureValues(data, WriteNode), Utility.FeatureSet.Dali102.Values);
    }

    /// <summary>
    /// Called with a feature name when data arrives. Only the Values name, the one used by
    /// ReadConfiguration and WriteConfiguration, is handled; any other name is ignored. Each
    /// setting is then fetched as its own table from the script and copied into TempViewModelData.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        if (featureName == Utility.FeatureSet.Dali102.Values)
        {
            // Field<byte> reads row 0 of the named column. It throws if the table has no rows, if
            // the stored value is not a byte, or if it is DBNull, because byte is not nullable.
            var fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.PowerOnLevel);
            TempViewModelData.PowerOnLevel.Value = fromDeviceData.Rows[0].Field<byte>(Utility.FeatureSet.Dali102.PowerOnLevel);

            fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.SystemFailureLevel);
            TempViewModelData.SystemFailureLevel.Value = fromDeviceData.Rows[0].Field<byte>(Utility.FeatureSet.Dali102.SystemFailureLevel);

            fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.MinLevel);
            TempViewModelData.MinLevel.Value = fromDeviceData.Rows[0].Field<byte>(Utility.FeatureSet.Dali102.MinLevel);

            fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.MaxLevel);
            TempViewModelData.MaxLevel.Value = fromDeviceData.Rows[0].Field<byte>(Utility.FeatureSet.Dali102.MaxLevel);

            fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.FadeRate);
            TempViewModelData.FadeRate.Value = fromDeviceData.Rows[0].Field<byte>(Utility.FeatureSet.Dali102.FadeRate);

            fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.FadeTime);
            TempViewModelData.FadeTime.Value = fromDeviceData.Rows[0].Field<byte>(Utility.FeatureSet.Dali102.FadeTime);

            fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.ExtendedFadeTimeBase);
            TempViewModelData.ExtendedFadeTimeBase.Value = fromDeviceData.Rows[0].Field<byte>(Utility.FeatureSet.Dali102.ExtendedFadeTimeBase);

            fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.ExtendedFadeTimeMultiplier);
            TempViewModelData.ExtendedFadeTimeMultiplier.Value = fromDeviceData.Rows[0].Field<byte>(Utility.FeatureSet.Dali102.ExtendedFadeTimeMultiplier);

            fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.OperatingMode);
            TempViewModelData.OperatingMode.Value = fromDeviceData.Rows[0].Field<byte>(Utility.FeatureSet.Dali102.OperatingMode);

            fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.ShortAddress);
            TempViewModelData.ShortAddress.Value = fromDeviceData.Rows[0].Field<byte>(Utility.FeatureSet.Dali102.ShortAddress);

            fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.GearGroups);
            // GearGroups is read as ushort, matching its 16-bit width in the model and in the two
            // high-first bytes that WriteConfiguration packs.
            TempViewModelData.GearGroups.Value = fromDeviceData.Rows[0].Field<ushort>(Utility.FeatureSet.Dali102.GearGroups);

            // Scenes are copied one table per scene, in index order from Scene0 to Scene15, all as
            // single bytes.
            fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.Scene0);
            TempViewModelData.Scene0.Value = fromDeviceData.Rows[0].Field<byte>(Utility.FeatureSet.Dali102.Scene0);

            fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.Scene1);
            TempViewModelData.Scene1.Value = fromDeviceData.Rows[0].Field<byte>(Utility.FeatureSet.Dali102.Scene1);

            fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.Scene2);
            TempViewModelData.Scene2.Value = fromDeviceData.Rows[0].Field<byte>(Utility.FeatureSet.Dali102.Scene2);

            fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.Scene3);
            TempViewModelData.Scene3.Value = fromDeviceData.Rows[0].Field<byte>(Utility.FeatureSet.Dali102.Scene3);

            fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.Scene4);
            TempViewModelData.Scene4.Value = fromDeviceData.Rows[0].Field<byte>(Utility.FeatureSet.Dali102.Scene4);

            fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.Scene5);
            TempViewModelData.Scene5.Value = fromDeviceData.Rows[0].Field<byte>(Utility.FeatureSet.Dali102.Scene5);

            fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.Scene6);
            TempViewModelData.Scene6.Value = fromDeviceData.Rows[0].Field<byte>(Utility.FeatureSet.Dali102.Scene6);

            fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.Scene7);
            TempViewModelData.Scene7.Value = fromDeviceData.Rows[0].Field<byte>(Utility.FeatureSet.Dali102.Scene7);

            fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.Scene8);
            TempViewModelData.Scene8.Value = fromDeviceData.Rows[0].Field<byte>(Utility.FeatureSet.Dali102.Scene8);

            fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.Scene9);
            TempViewModelData.Scene9.Value = fromDeviceData.Rows[0].Field<byte>(Utility.FeatureSet.Dali102.Scene9);

            fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.Scene10);
            TempViewModelData.Scene10.Value = fromDeviceData.Rows[0].Field<byte>(Utility.FeatureSet.Dali102.Scene10);

            fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.Scene11);
            TempViewModelData.Scene11.Value = fromDeviceData.Rows[0].Field<byte>(Utility.FeatureSet.Dali102.Scene11);

            fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.Scene12);
            TempViewModelData.Scene12.Value = fromDeviceData.Rows[0].Field<byte>(Utility.FeatureSet.Dali102.Scene12);

            fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.Scene13);
            TempViewModelData.Scene13.Value = fromDeviceData.Rows[0].Field<byte>(Utility.FeatureSet.Dali102.Scene13);

            fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.Scene14);
            TempViewModelData.Scene14.Value = fromDeviceData.Rows[0].Field<byte>(Utility.FeatureSet.Dali102.Scene14);

            fromDeviceData = Script.GetData(Utility.FeatureSet.Dali102.Scene15);
            TempViewModelData.Scene15.Value = fromDeviceData.Rows[0].Field<byte>(Utility.FeatureSet.Dali102.Scene15);
        }
    }

    /// <summary>
    /// Checks that all 27 item names that SetFeatureData reads are present in the bundle. It
    /// answers false if any one is missing, whatever the order or any extra keys.
    /// </summary>
    private static bool IsFeatureDataCorrect(FeatureData data)
    {
        // The list has to stay in step with both SetFeatureData and GetFeatureData. A name read
        // there but missing here would only fail later, as a missing-key error instead of this
        // friendly check.
        string[] ids =
        {
            Utility.FeatureSet.Dali102.ExtendedFadeTimeBase,
            Utility.FeatureSet.Dali102.ExtendedFadeTimeMultiplier,
            Utility.FeatureSet.Dali102.FadeRate,
            Utility.FeatureSet.Dali102.FadeTime,
            Utility.FeatureSet.Dali102.GearGroups,
            Utility.FeatureSet.Dali102.MaxLevel,
            Utility.FeatureSet.Dali102.MinLevel,
            Utility.FeatureSet.Dali102.OperatingMode,
            Utility.FeatureSet.Dali102.PowerOnLevel,
            Utility.FeatureSet.Dali102.Scene0,
            Utility.FeatureSet.Dali102.Scene1,
            Utility.FeatureSet.Dali102.Scene2,
            Utility.FeatureSet.Dali102.Scene3,
            Utility.FeatureSet.Dali102.Scene4,
            Utility.FeatureSet.Dali102.Scene5,
            Utility.FeatureSet.Dali102.Scene6,
            Utility.FeatureSet.Dali102.Scene7,
            Utility.FeatureSet.Dali102.Scene8,
            Utility.FeatureSet.Dali102.Scene9,
            Utility.FeatureSet.Dali102.Scene10,
            Utility.FeatureSet.Dali102.Scene11,
            Utility.FeatureSet.Dali102.Scene12,
            Utility.FeatureSet.Dali102.Scene13,
            Utility.FeatureSet.Dali102.Scene14,
            Utility.FeatureSet.Dali102.Scene15,
            Utility.FeatureSet.Dali102.ShortAddress,
            Utility.FeatureSet.Dali102.SystemFailureLevel
        };

        // All stops at the first missing key, and the method group passes each id straight to
        // ContainsKey. With an empty ItemData, the result is false on the first id.
        return (ids.All(data.ItemData.ContainsKey));
    }
}
