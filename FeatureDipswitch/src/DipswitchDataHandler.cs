/*
 * Moves dipswitch current settings between the feature's view model, DataTable-based saved feature
 * data and firmware script calls. GetFeatureData turns the model's scenes into a Settings table
 * with one int column per setting. SetFeatureData turns such a table back into scenes on a clone
 * of the model, then validates and returns the clone instead of changing the live model.
 * ReadConfiguration asks the script for settings, and the reply arrives through
 * HandleFeatureDataReceived, which writes the converted scenes into TempModel. WriteConfiguration
 * packs the first scene into two bytes per setting and hands them to the script, while
 * FeatureVersion 2 adds settings 8 to 15 to the 8 handled otherwise.
 */
using System;
using System.Data;
using System.Linq;
using FeatureDipswitch;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Handler for the Dipswitch feature set; it declares no fields of its own and works only through
/// the base class's Model, TempModel and Script.
/// </summary>
class DipswitchDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public DipswitchDataHandler(DipswitchViewModel viewModel)
        : base(viewModel, FeatureSet.Dipswitch)
    {
    }

    /// <summary>
    /// Typed view of the base Model; the cast throws InvalidCastException if the base holds another
    /// type, and every method using it depends on that.
    /// </summary>
    private DipswitchViewModelData Model
    {
        get { return (DipswitchViewModelData)base.Model; }
    }

    /// <summary>
    /// Typed view of the base TempModel, the copy that HandleFeatureDataReceived writes firmware
    /// replies into, leaving Model untouched.
    /// </summary>
    private DipswitchViewModelData TempModel
    {
        get { return (DipswitchViewModelData)base.TempModel; }
    }

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        DataTable dt;
        FeatureItemData featureItemData;
        // The header (id, extension, version) is always filled, so callers get a FeatureData even
        // when no settings item is added.
        FeatureData data = new FeatureData(FeatureId, base.Model.FeatureIdExtension, base.Model.FeatureVersion);

        // An invalid model reports an error and returns the bare header with no items, rather than
        // throwing or returning null.
        if (Model.IsValid == false)
        {
            base.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId), null);
        }
        else
        {
            // When allowSaving is false the result carries only the header and no error is raised.
            if (allowSaving == true)
            {
                dt = CreateDataTable(this.Model);
                featureItemData = new FeatureItemData()
                {
                    ItemName = FeatureSet.Dipswitch.Settings,
                    FeatureData = dt
                };
                // The item is keyed by its own ItemName, the Settings name, which SetModel later
                // uses to look it up.
                data.ItemData.Add(featureItemData.ItemName, featureItemData);
            }
        }
        return data;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Work on a clone so that a rejected load leaves Model unchanged; the caller receives the
        // clone as the new view model.
        DipswitchViewModelData tempModel = (DipswitchViewModelData)Model.Clone();

        // When receiving old data is not supported 
        if (tempModel.FeatureVersion != data.FeatureVersion)
        {
            // Signal that the data is not supported
            base.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_UnsupportedDataVersion, FeatureId, data.FeatureVersion), null);
            // Null signals a version mismatch, e.g. saved version 1 data offered to a version 2
            // model; no conversion between versions is tried.
            return null;
        }

        // Only the schedule is taken from data, and only when allowLoadingConfiguration is true;
        // otherwise the clone keeps Model's scenes.
        SetModel(allowLoadingConfiguration, data, tempModel);

        // Validate runs on the clone, so the returned model carries its own validity state for the
        // caller to check.
        tempModel.Validate();
        return tempModel;
    }

    public override void ReadConfiguration()
    {
        // Request configuration data for the feature from the FW
        DipswitchScriptBase dipswitchScript = (DipswitchScriptBase)Script;
        // The request runs inside ExecuteReadWriteFunction under the Settings name; data arriving
        // for that name is handled by HandleFeatureDataReceived, which fills TempModel.
        ExecuteReadWriteFunction(() => { dipswitchScript.RefreshSettings(this.ReadNode); }, FeatureSet.Dipswitch.Settings);
    }

    public override void WriteConfiguration()
    {
        // Send the configuration data to the FW
        DipswitchScriptBase dipswitchScript = (DipswitchScriptBase)Script;
        // The payload size follows Model.NrOfProgDipswitchSettings, two bytes per setting, and all
        // values are taken from the first scene only.
        ExecuteReadWriteFunction(() => { dipswitchScript.ApplySettings(WriteSetting(Model, Model.NrOfProgDipswitchSettings), this.WriteNode); }, FeatureSet.Dipswitch.Settings);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // GetData is called for any feature name, but only the Settings table is used; other names
        // are ignored.
        DataTable data = Script.GetData(featureName);
        if (featureName == FeatureSet.Dipswitch.Settings)
        {
            DataTable dt;
            // Copy duplicates structure and rows, so the rename below changes only the local table
            // and not the one held by the script.
            dt = data.Copy();
            dt.TableName = FeatureSet.Dipswitch.Settings;
            // Replies go to TempModel, not Model; the scenes are built with the live Model's
            // version and count rules (see CreateModelData).
            TempModel.Schedule.Copy(CreateModelData(dt));
        }
    }

    private void SetModel(bool allow, FeatureData data, DipswitchViewModelData tempModel)
    {
        if (allow == true)
        {
            // Looks up the Settings item that GetFeatureData stores; the table must hold int cells
            // for every column CreateModelData reads.
            ContainerParameter<DipswitchScene> schedule = CreateModelData(data.ItemData[FeatureSet.Dipswitch.Settings].FeatureData);
            tempModel.Schedule.Copy(schedule);
        }
    }

    private DataTable CreateDataTable(DipswitchViewModelData model)
    {
        // The table name matches the item key used in GetFeatureData.
        DataTable dt = new DataTable(FeatureSet.Dipswitch.Settings);

        // Columns are typed int so that CreateModelData can unbox each cell with an (int) cast
        // when the table is loaded again.
        dt.Columns.Add(FeatureSet.Dipswitch.Current_Dipswitch_Setting_0, typeof(int));
        dt.Columns.Add(FeatureSet.Dipswitch.Current_Dipswitch_Setting_1, typeof(int));
        dt.Columns.Add(FeatureSet.Dipswitch.Current_Dipswitch_Setting_2, typeof(int));
        dt.Columns.Add(FeatureSet.Dipswitch.Current_Dipswitch_Setting_3, typeof(int));
        dt.Columns.Add(FeatureSet.Dipswitch.Current_Dipswitch_Setting_4, typeof(int));
        dt.Columns.Add(FeatureSet.Dipswitch.Current_Dipswitch_Setting_5, typeof(int));
        dt.Columns.Add(FeatureSet.Dipswitch.Current_Dipswitch_Setting_6, typeof(int));
        dt.Columns.Add(FeatureSet.Dipswitch.Current_Dipswitch_Setting_7, typeof(int));

        //Added new DipSwitches
        if(model.FeatureVersion == 2)
        {
            // Version 2 widens the table to 16 columns, adding settings 8 to 15.
            dt.Columns.Add(FeatureSet.Dipswitch.Current_Dipswitch_Setting_8, typeof(int));
            dt.Columns.Add(FeatureSet.Dipswitch.Current_Dipswitch_Setting_9, typeof(int));
            dt.Columns.Add(FeatureSet.Dipswitch.Current_Dipswitch_Setting_10, typeof(int));
            dt.Columns.Add(FeatureSet.Dipswitch.Current_Dipswitch_Setting_11, typeof(int));
            dt.Columns.Add(FeatureSet.Dipswitch.Current_Dipswitch_Setting_12, typeof(int));
            dt.Columns.Add(FeatureSet.Dipswitch.Current_Dipswitch_Setting_13, typeof(int));
            dt.Columns.Add(FeatureSet.Dipswitch.Current_Dipswitch_Setting_14, typeof(int));
            dt.Columns.Add(FeatureSet.Dipswitch.Current_Dipswitch_Setting_15, typeof(int));
        }

        //Do not add new DipSwitches if feature version == 1
        if (model.FeatureVersion == 1)
        {
            // One row per scene in Schedule.Parameters; an empty schedule gives a table with
            // columns but no rows. Values are passed in column order, so they must match the
            // Columns.Add order above.
            foreach (DipswitchScene scene in model.Schedule.Parameters)
            {
                dt.Rows.Add(scene.Current_Dipswitch_Setting_0.Value, scene.Current_Dipswitch_Setting_1.Value, 
                    scene.Current_Dipswitch_Setting_2.Value, scene.Current_Dipswitch_Setting_3.Value, 
                    scene.Current_Dipswitch_Setting_4.Value, scene.Current_Dipswitch_Setting_5.Value, 
                    scene.Current_Dipswitch_Setting_6.Value, scene.Current_Dipswitch_Setting_7.Value);
            }
        }
        else
        {
            // Sixteen values per row, matching the 16 columns of a version 2 table.
            foreach (DipswitchScene scene in model.Schedule.Parameters)
            {
                dt.Rows.Add(scene.Current_Dipswitch_Setting_0.Value, scene.Current_Dipswitch_Setting_1.Value,
                    scene.Current_Dipswitch_Setting_2.Value, scene.Current_Dipswitch_Setting_3.Value,
                    scene.Current_Dipswitch_Setting_4.Value, scene.Current_Dipswitch_Setting_5.Value,
                    scene.Current_Dipswitch_Setting_6.Value, scene.Current_Dipswitch_Setting_7.Value,
                    scene.Current_Dipswitch_Setting_8.Value, scene.Current_Dipswitch_Setting_9.Value,
                    scene.Current_Dipswitch_Setting_10.Value, scene.Current_Dipswitch_Setting_11.Value,
                    scene.Current_Dipswitch_Setting_12.Value, scene.Current_Dipswitch_Setting_13.Value,
                    scene.Current_Dipswitch_Setting_14.Value, scene.Current_Dipswitch_Setting_15.Value);
            }
        }

        return dt;
    }

    private byte[] WriteSetting(DipswitchViewModelData model, int nrofDipswitchSettings)
    {
        // Two bytes per setting, e.g. 8 settings give 16 bytes. A count of 0 gives an empty array
        // and reads no scene; a negative count makes the allocation throw.
        byte[] writeSetting = new byte[nrofDipswitchSettings * 2];
        int val;

        if( nrofDipswitchSettings >= 1)
        {
            // Every value comes from the first scene, Parameters[0]; further scenes are not sent.
            // The value is split big-endian: 300 (0x012C) gives bytes 0x01 then 0x2C.
            val = model.Schedule.Parameters[0].Current_Dipswitch_Setting_0.Value;
            // Masking with 0xFF keeps each part in 0..255, so Convert.ToByte cannot overflow; bits
            // above the low 16 are dropped, e.g. 70000 is sent as 0x11 0x70.
            writeSetting[0] = Convert.ToByte((val >> 8) & 0xFF);
            writeSetting[1] = Convert.ToByte(val & 0xFF);
        }
        // Each block runs only once the count reaches its setting, so setting n always lands in
        // bytes 2n and 2n+1.
        if (nrofDipswitchSettings >= 2)
        {
            val = model.Schedule.Parameters[0].Current_Dipswitch_Setting_1.Value;
            writeSetting[2] = Convert.ToByte((val >> 8) & 0xFF);
            writeSetting[3] = Convert.ToByte(val & 0xFF);
        }
        if (nrofDipswitchSettings >= 3)
        {
            val = model.Schedule.Parameters[0].Current_Dipswitch_Setting_2.Value;
            writeSetting[4] = Convert.ToByte((val >> 8) & 0xFF);
            writeSetting[5] = Convert.ToByte(val & 0xFF);
        }
        if (nrofDipswitchSettings >= 4)
        {
            val = model.Schedule.Parameters[0].Current_Dipswitch_Setting_3.Value;
            writeSetting[6] = Convert.ToByte((val >> 8) & 0xFF);
            writeSetting[7] = Convert.ToByte(val & 0xFF);
        }
        if (nrofDipswitchSettings >= 5)
        {
            val = model.Schedule.Parameters[0].Current_Dipswitch_Setting_4.Value;
            writeSetting[8] = Convert.ToByte((val >> 8) & 0xFF);
            writeSetting[9] = Convert.ToByte(val & 0xFF);
        }
        if (nrofDipswitchSettings >= 6)
        {
            val = model.Schedule.Parameters[0].Current_Dipswitch_Setting_5.Value;
            writeSetting[10] = Convert.ToByte((val >> 8) & 0xFF);
            writeSetting[11] = Convert.ToByte(val & 0xFF);
        }
        if (nrofDipswitchSettings >= 7)
        {
            val = model.Schedule.Parameters[0].Current_Dipswitch_Setting_6.Value;
            writeSetting[12] = Convert.ToByte((val >> 8) & 0xFF);
            writeSetting[13] = Convert.ToByte(val & 0xFF);
        }
        if (nrofDipswitchSettings >= 8)
        {
            val = model.Schedule.Parameters[0].Current_Dipswitch_Setting_7.Value;
            writeSetting[14] = Convert.ToByte((val >> 8) & 0xFF);
            writeSetting[15] = Convert.ToByte(val & 0xFF);
        }
        //Added new DipSwitches

        if(model.FeatureVersion == 2)
        {
            // Settings 8 to 15 are written only for version 2; for other versions with a count
            // above 8, those bytes keep the array default of zero.
            if (nrofDipswitchSettings >= 9)
            {
                val = model.Schedule.Parameters[0].Current_Dipswitch_Setting_8.Value;
                writeSetting[16] = Convert.ToByte((val >> 8) & 0xFF);
                writeSetting[17] = Convert.ToByte(val & 0xFF);
            }
            if (nrofDipswitchSettings >= 10)
            {
                val = model.Schedule.Parameters[0].Current_Dipswitch_Setting_9.Value;
                writeSetting[18] = Convert.ToByte((val >> 8) & 0xFF);
                writeSetting[19] = Convert.ToByte(val & 0xFF);
            }
            if (nrofDipswitchSettings >= 11)
            {
                val = model.Schedule.Parameters[0].Current_Dipswitch_Setting_10.Value;
                writeSetting[20] = Convert.ToByte((val >> 8) & 0xFF);
                writeSetting[21] = Convert.ToByte(val & 0xFF);
            }
            if (nrofDipswitchSettings >= 12)
            {
                val = model.Schedule.Parameters[0].Current_Dipswitch_Setting_11.Value;
                writeSetting[22] = Convert.ToByte((val >> 8) & 0xFF);
                writeSetting[23] = Convert.ToByte(val & 0xFF);
            }
            if (nrofDipswitchSettings >= 13)
            {
                val = model.Schedule.Parameters[0].Current_Dipswitch_Setting_12.Value;
                writeSetting[24] = Convert.ToByte((val >> 8) & 0xFF);
                writeSetting[25] = Convert.ToByte(val & 0xFF);
            }
            if (nrofDipswitchSettings >= 14)
            {
                val = model.Schedule.Parameters[0].Current_Dipswitch_Setting_13.Value;
                writeSetting[26] = Convert.ToByte((val >> 8) & 0xFF);
                writeSetting[27] = Convert.ToByte(val & 0xFF);
            }
            if(nrofDipswitchSettings >= 15)
            {
                val = model.Schedule.Parameters[0].Current_Dipswitch_Setting_14.Value;
                writeSetting[28] = Convert.ToByte((val >> 8) & 0xFF);
                writeSetting[29] = Convert.ToByte(val & 0xFF);
            }
            if (nrofDipswitchSettings >= 16)
            {
                val = model.Schedule.Parameters[0].Current_Dipswitch_Setting_15.Value;
                writeSetting[30] = Convert.ToByte((val >> 8) & 0xFF);
                writeSetting[31] = Convert.ToByte(val & 0xFF);
            }
        }

        return writeSetting;
    }

    private ContainerParameter<DipswitchScene> CreateModelData(DataTable data)
    {
        ContainerParameter<DipswitchScene> containerParameter;
        DipswitchScene scene;
        // Version, count, current limits and defaults all come from the live model, not from the
        // table, so the same table can yield different scenes under different models.
        DipswitchViewModel model = (DipswitchViewModel)base.Model;

        // Cloning the schedule and clearing its scenes keeps the container's other state while the
        // rows supply every scene; an empty table gives an empty container.
        containerParameter = (ContainerParameter<DipswitchScene>)model.Schedule.Clone();
        containerParameter.Parameters.Clear();

        foreach (DataRow dr in data.Rows)
        {
            // The scene constructor takes min current, max current, then one default per setting:
            // 8 defaults for versions other than 2, 16 for version 2.
            if (model.FeatureVersion != 2)
            {
                // Only version 2 supports Dipswitch_Settings_8 - 15, so using defaults there
                scene = new DipswitchScene(model.LanralinMinCurrent, model.LanralinMaxCurrent, model.DefaultCurrentSetting0, model.DefaultCurrentSetting1, model.DefaultCurrentSetting2, model.DefaultCurrentSetting3, model.DefaultCurrentSetting4, model.DefaultCurrentSetting5, model.DefaultCurrentSetting6, model.DefaultCurrentSetting7);
            }
            else
            {
                scene = new DipswitchScene(model.LanralinMinCurrent, model.LanralinMaxCurrent, model.DefaultCurrentSetting0, model.DefaultCurrentSetting1, model.DefaultCurrentSetting2, model.DefaultCurrentSetting3, model.DefaultCurrentSetting4, model.DefaultCurrentSetting5, model.DefaultCurrentSetting6, model.DefaultCurrentSetting7, model.DefaultCurrentSetting8, model.DefaultCurrentSetting9, model.DefaultCurrentSetting10, model.DefaultCurrentSetting11, model.DefaultCurrentSetting12, model.DefaultCurrentSetting13, model.DefaultCurrentSetting14, model.DefaultCurrentSetting15);
            }

            // Only the first NrOfProgDipswitchSettings columns are read from the row. Settings
            // past that count are forced to LanralinMaxCurrent, so the table does not need those
            // columns. Each column that is read must hold a boxed int, because the cast throws on
            // DBNull or on any other type.
            if(model.NrOfProgDipswitchSettings >= 1)
                scene.Current_Dipswitch_Setting_0.Value = (int)dr[FeatureSet.Dipswitch.Current_Dipswitch_Setting_0];
            else
                scene.Current_Dipswitch_Setting_0.Value = model.LanralinMaxCurrent;

            if (model.NrOfProgDipswitchSettings >= 2)
                scene.Current_Dipswitch_Setting_1.Value = (int)dr[FeatureSet.Dipswitch.Current_Dipswitch_Setting_1];
            else
                scene.Current_Dipswitch_Setting_1.Value = model.LanralinMaxCurrent;

            if (model.NrOfProgDipswitchSettings >= 3)
                scene.Current_Dipswitch_Setting_2.Value = (int)dr[FeatureSet.Dipswitch.Current_Dipswitch_Setting_2];
            else
                scene.Current_Dipswitch_Setting_2.Value = model.LanralinMaxCurrent;

            if (model.NrOfProgDipswitchSettings >= 4)
                scene.Current_Dipswitch_Setting_3.Value = (int)dr[FeatureSet.Dipswitch.Current_Dipswitch_Setting_3];
            else
                scene.Current_Dipswitch_Setting_3.Value = model.LanralinMaxCurrent;

            if (model.NrOfProgDipswitchSettings >= 5)
                scene.Current_Dipswitch_Setting_4.Value = (int)dr[FeatureSet.Dipswitch.Current_Dipswitch_Setting_4];
            else
                scene.Current_Dipswitch_Setting_4.Value = model.LanralinMaxCurrent;

            if (model.NrOfProgDipswitchSettings >= 6)
                scene.Current_Dipswitch_Setting_5.Value = (int)dr[FeatureSet.Dipswitch.Current_Dipswitch_Setting_5];
            else
                scene.Current_Dipswitch_Setting_5.Value = model.LanralinMaxCurrent;

            if (model.NrOfProgDipswitchSettings >= 7)
                scene.Current_Dipswitch_Setting_6.Value = (int)dr[FeatureSet.Dipswitch.Current_Dipswitch_Setting_6];
            else
                scene.Current_Dipswitch_Setting_6.Value = model.LanralinMaxCurrent;

            if (model.NrOfProgDipswitchSettings >= 8)
                scene.Current_Dipswitch_Setting_7.Value = (int)dr[FeatureSet.Dipswitch.Current_Dipswitch_Setting_7];
            else
                scene.Current_Dipswitch_Setting_7.Value = model.LanralinMaxCurrent;

            // Example with version 2 and NrOfProgDipswitchSettings 10: settings 0 to 9 come from
            // the row, while 10 to 15 become LanralinMaxCurrent. For other versions, settings 8 to
            // 15 are not assigned here and keep whatever the constructor gave them.
            if (model.FeatureVersion == 2)
            {
                if (model.NrOfProgDipswitchSettings >= 9)
                    scene.Current_Dipswitch_Setting_8.Value = (int)dr[FeatureSet.Dipswitch.Current_Dipswitch_Setting_8];
                else
                    scene.Current_Dipswitch_Setting_8.Value = model.LanralinMaxCurrent;

                if (model.NrOfProgDipswitchSettings >= 10)
                    scene.Current_Dipswitch_Setting_9.Value = (int)dr[FeatureSet.Dipswitch.Current_Dipswitch_Setting_9];
                else
                    scene.Current_Dipswitch_Setting_9.Value = model.LanralinMaxCurrent;

                if (model.NrOfProgDipswitchSettings >= 11)
                    scene.Current_Dipswitch_Setting_10.Value = (int)dr[FeatureSet.Dipswitch.Current_Dipswitch_Setting_10];
                else
                    scene.Current_Dipswitch_Setting_10.Value = model.LanralinMaxCurrent;

                if (model.NrOfProgDipswitchSettings >= 12)
                    scene.Current_Dipswitch_Setting_11.Value = (int)dr[FeatureSet.Dipswitch.Current_Dipswitch_Setting_11];
                else
                    scene.Current_Dipswitch_Setting_11.Value = model.LanralinMaxCurrent;

                if (model.NrOfProgDipswitchSettings >= 13)
                    scene.Current_Dipswitch_Setting_12.Value = (int)dr[FeatureSet.Dipswitch.Current_Dipswitch_Setting_12];
                else
                    scene.Current_Dipswitch_Setting_12.Value = model.LanralinMaxCurrent;

                if (model.NrOfProgDipswitchSettings >= 14)
                    scene.Current_Dipswitch_Setting_13.Value = (int)dr[FeatureSet.Dipswitch.Current_Dipswitch_Setting_13];
                else
                    scene.Current_Dipswitch_Setting_13.Value = model.LanralinMaxCurrent;

                if (model.NrOfProgDipswitchSettings >= 15)
                    scene.Current_Dipswitch_Setting_14.Value = (int)dr[FeatureSet.Dipswitch.Current_Dipswitch_Setting_14];
                else
                    scene.Current_Dipswitch_Setting_14.Value = model.LanralinMaxCurrent;

                if (model.NrOfProgDipswitchSettings >= 16)
                    scene.Current_Dipswitch_Setting_15.Value = (int)dr[FeatureSet.Dipswitch.Current_Dipswitch_Setting_15];
                else
                    scene.Current_Dipswitch_Setting_15.Value = model.LanralinMaxCurrent;
            }

            // Scenes are added in row order, so Parameters[0], the scene WriteSetting sends, comes
            // from the first row.
            containerParameter.Parameters.Add(scene);
        }

        return containerParameter;
    }
}
