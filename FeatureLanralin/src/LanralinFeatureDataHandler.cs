/*
 * Carries the LANRALIN enabled flag and level between a view model, several device script types
 * and one-row DataTables used for saved data. GetFeatureData packs the current model into named
 * items, and SetFeatureData unpacks them into a validated copy handed back to the caller. Each
 * read or write override tests Script against script types in a fixed order and passes one or more
 * device calls to ExecuteReadWriteFunction, tagged with the feature name the reply will carry.
 * Replies come back by that name into HandleFeatureDataReceived, which fills the temporary model
 * field by field.
 */
using System.Data;
using FeatureLanralin;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Moves the LANRALIN values between the model, the device scripts and saved table data. Reads fill
/// TempModel through HandleFeatureDataReceived; writes take their values from Model.
/// </summary>
class LanralinFeatureDataHandler : FeatureDataHandlerBase, IFileDataHandler
{

    /// <summary>
    /// The base constructor ties this handler to FeatureSet.Lanralin; everything else it needs
    /// (Model, TempModel, Script, nodes) comes from the base class.
    /// </summary>
    public LanralinFeatureDataHandler(LanralinViewModel viewModel)
        : base(viewModel, FeatureSet.Lanralin)
    {
    }



    /// <summary>
    /// Typed access to the base Model; the cast throws InvalidCastException if Model holds another
    /// view model data type.
    /// </summary>
    private LanralinViewModelData ModelData
    {
        get { return (LanralinViewModelData)Model; }
    }

    /// <summary>
    /// Typed access to TempModel, the object reply handling writes into; same cast rule as
    /// ModelData.
    /// </summary>
    private LanralinViewModelData TempModelData
    {
        get { return (LanralinViewModelData)TempModel; }
    }


    /// <summary>
    /// Saving is allowed only when the current model reports itself valid.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureGenerics.DataHandler.FeatureData GetFeatureData(bool allowSaving)
    {
        // The FeatureData is built before any check, so an invalid model or allowSaving = false
        // still returns it, carrying id, extension and version but no items.
        FeatureGenerics.DataHandler.FeatureData data = new FeatureGenerics.DataHandler.FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (!ModelData.IsValid)
        {
            InvokeErrorMessage("Error fetching LANRALIN feature data", null);
            return data;
        }

        // Add enabled feature
        if (allowSaving)
        {
            // Each saved item is a one-column, one-row table whose table name, column name and
            // item key are all the same feature name; SetFeatureData reads it back from Rows[0]
            // under that column name.
            DataTable enabled = new DataTable(FeatureSet.Lanralin.Enabled);
            enabled.Columns.Add(FeatureSet.Lanralin.Enabled, typeof(bool));
            enabled.Rows.Add(ModelData.FeatureEnabled);

            FeatureItemData itemEnabled = new FeatureItemData()
            { ItemName = FeatureSet.Lanralin.Enabled, FeatureData = enabled };

            // Add feature configuration
            DataTable configuration = new DataTable(FeatureSet.Lanralin.Value);
            configuration.Columns.Add(FeatureSet.Lanralin.Value, typeof(int));
            // The level is stored as an int column, matching the (int) unboxing on load.
            configuration.Rows.Add(ModelData.LanralinValue.Value);

            FeatureItemData itemConfiguration = new FeatureItemData()
            { ItemName = FeatureSet.Lanralin.Value, FeatureData = configuration };

            data.ItemData.Add(itemEnabled.ItemName, itemEnabled);
            data.ItemData.Add(itemConfiguration.ItemName, itemConfiguration);
        }
        return data;
    }

    public FeatureViewModel SetFeatureData(FeatureGenerics.DataHandler.FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Both items must exist even when only one of the loading flags is set; if either is
        // missing, nothing is loaded and null is returned.
        if (!data.ItemData.ContainsKey(FeatureSet.Lanralin.Enabled) ||
            !data.ItemData.ContainsKey(FeatureSet.Lanralin.Value))
        {
            InvokeErrorMessage(
                string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
            return null;
        }

        // All loaded values go into the object returned by Clone, and that object is what the
        // method returns.
        LanralinViewModelData newModel = (LanralinViewModelData)ModelData.Clone();
        if (allowLoadingEnabled)
        {

            FeatureItemData itemEnabled = data.ItemData[FeatureSet.Lanralin.Enabled];
            // The cell is unboxed directly, so a table with no rows or a non-bool cell throws
            // instead of loading.
            newModel.FeatureEnabled = (bool)itemEnabled.FeatureData.Rows[0][FeatureSet.Lanralin.Enabled];
            // The PWM enable state follows the loaded feature state, so one saved flag drives
            // both.
            newModel.PwmEnabled = newModel.FeatureEnabled;

        }
        if (allowLoadingConfiguration)
        {
            if (data.ItemData.ContainsKey(FeatureSet.Lanralin.Value))
            {
                FeatureItemData itemConfiguration = data.ItemData[FeatureSet.Lanralin.Value];
                // The cell is unboxed as int; a cell of another numeric type, such as long, throws
                // InvalidCastException.
                newModel.LanralinValue.Value = (int)itemConfiguration.FeatureData.Rows[0][FeatureSet.Lanralin.Value];
            }

            //Calculate PwmWidth by given value
            newModel.PwmWidth = LanralinUtility.CalculatePwmWidthValue(newModel);
        }

        // Validation runs whichever flags were set, so the returned model's validity reflects the
        // values just loaded.
        newModel.Validate();
        return newModel;
    }

    public override void ReadEnabled()
    {
        // Reading the enabled state goes through ResetEnabled on LanralinFeatureScript; with no
        // matching script type nothing is read.
        if (Script is LanralinFeatureScript lanralinScript)
        {
            ExecuteReadWriteFunction(() => lanralinScript.ResetEnabled(ReadNode), FeatureSet.Lanralin.Enabled);
        }
        else
        {
            // The newer PWM script reads its enable state through GetPwmEnabled, and its reply is
            // still tagged Enabled.
            if (Script is LanralinPwmScript2 lanralinPwmScript )
            {
                ExecuteReadWriteFunction(() => lanralinPwmScript.GetPwmEnabled(ReadNode), FeatureSet.Lanralin.Enabled);
            }
        }
    }

    public override void ReadConfiguration()
    {
        if (Script is LanralinFeatureScript lanralinScript)
        {
            ExecuteReadWriteFunction(() => lanralinScript.ResetValue(ReadNode), FeatureSet.Lanralin.Value);
        }
        else
        {
            // The older PWM device reads level and PWM control; the newer device additionally
            // queues the BRIRETEC reads, whose replies arrive as BriretecEnabled, BriretecValue or BriretecPwmEnabled
            // notifications.
            if (Script is PwmFeatureDevice lanralinPwmScriptV1)
            {
                // Two calls are queued; their replies arrive tagged Value and PwmCtrl and are
                // unpacked by the matching branches of HandleFeatureDataReceived.
                ExecuteReadWriteFunction(() => lanralinPwmScriptV1.GetPwmValue(ReadNode), FeatureSet.Lanralin.Value);
                ExecuteReadWriteFunction(() => lanralinPwmScriptV1.GetPwmConfig(ReadNode), FeatureSet.Lanralin.PwmCtrl);
            }
            else
            {
                if (Script is LanralinFeatureDevice lanralinPwmScriptV2)
                {
                    ExecuteReadWriteFunction(() => lanralinPwmScriptV2.GetPwmValue(ReadNode), FeatureSet.Lanralin.Value);
                    // The BRIRETEC reads are tagged BriretecEnabled here.
                    ExecuteReadWriteFunction(() => lanralinPwmScriptV2.QueueBriretecReads(ReadNode), FeatureSet.Lanralin.BriretecEnabled);
                    ExecuteReadWriteFunction(() => lanralinPwmScriptV2.GetPwmConfig(ReadNode), FeatureSet.Lanralin.PwmCtrl);
                }
            }
        }
    }

    public override void WriteEnabled()
    {
        if (Script is LanralinFeatureScript lanralinScript)
        {
            // Writes take the enabled flag from Model, not from TempModel, so values read from the
            // device are written back only if they have reached Model.
            ExecuteReadWriteFunction(() => lanralinScript.SetEnabled(Model.FeatureEnabled, WriteNode), FeatureSet.Lanralin.Enabled);
        }
        else
        {
            if (Script is LanralinPwmScript2 lanralinPwmScript)
            {
                // LanralinPwmScript2 writes the enabled flag through SetPwmEnabled under the same
                // Enabled name.
                ExecuteReadWriteFunction(() => lanralinPwmScript.SetPwmEnabled(Model.FeatureEnabled, WriteNode), FeatureSet.Lanralin.Enabled);
            }
        }
    }

    public override void WriteConfiguration()
    {
        // Script types are tested in order, so a script matching several types takes the first
        // branch only. LanralinConfigScript writes the level only while the feature is enabled and
        // never writes the enable state here.
        if (Script is LanralinConfigScript scriptLsb)
        {
            if (Model.FeatureEnabled)
            {
                ExecuteReadWriteFunction(() => scriptLsb.SetValue(ModelData.LanralinValue.Value, WriteNode), FeatureSet.Lanralin.Value);
            }
        }
        else
        {
            if (Script is LanralinFeatureScript lanralinScript)
            {
                ExecuteReadWriteFunction(() => lanralinScript.SetValue(ModelData.LanralinValue.Value, WriteNode), FeatureSet.Lanralin.Value);
            }
            else
            {
                if (Script is PwmFeatureDevice lanralinPwmScriptV1)
                {
                    ExecuteReadWriteFunction(() => lanralinPwmScriptV1.SetPwmValue(ModelData.LanralinValue.Value, WriteNode), FeatureSet.Lanralin.Value);
                    // On PWM devices the enable state travels inside the config write, together
                    // with PwmWidth, which SetFeatureData derives from the level.
                    ExecuteReadWriteFunction(() => lanralinPwmScriptV1.SetPwmConfig(ModelData.FeatureEnabled, ModelData.PwmWidth, WriteNode), FeatureSet.Lanralin.PwmCtrl);
                }
                else
                {
                    if (Script is LanralinFeatureDevice lanralinPwmScriptV2)
                    {
                        ExecuteReadWriteFunction(() => lanralinPwmScriptV2.SetPwmValue(ModelData.LanralinValue.Value, WriteNode), FeatureSet.Lanralin.Value);
                        // Same pair of writes as the older PWM device: level first, then config
                        // with the enabled flag and PwmWidth.
                        ExecuteReadWriteFunction(() => lanralinPwmScriptV2.SetPwmConfig(ModelData.FeatureEnabled, ModelData.PwmWidth, WriteNode), FeatureSet.Lanralin.PwmCtrl);
                    }
                }
            }
        }
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        if (featureName == FeatureSet.Lanralin.Enabled)
        {
            // Replies are ignored while IsLanralinWrite is set on the temporary model, so a read answer
            // arriving during a write cannot overwrite the values being written.
            if (!TempModelData.IsLanralinWrite)
            {
                // Field<bool> throws InvalidCastException if the cell is DBNull, and Rows[0]
                // throws if the script returned an empty table.
                DataTable enabledTable = Script.GetData(featureName);
                TempModelData.FeatureEnabled = enabledTable.Rows[0].Field<bool>(FeatureSet.Lanralin.Enabled);
            }
        }
        else if (featureName == FeatureSet.Lanralin.Value)
        {
            if (!TempModelData.IsLanralinWrite)
            {
                DataTable valueTable = Script.GetData(featureName);
                // The level is read into a local first so the ignore test below can check it
                // before anything is stored.
                var level = valueTable.Rows[0].Field<int>(FeatureSet.Lanralin.Value);

                bool isCalibrationScript = Script is LanralinCalibrationScript;

                // A level equal to ConstantTable.GetValue(2) from any script other than
                // LanralinCalibrationScript is dropped, so the previous value stays in the temporary
                // model; calibration scripts always pass their level through.
                bool ignoreLevel = !isCalibrationScript
                    && level == ConstantTable.GetValue(2);

                if (ignoreLevel)
                {
                    // Returning here leaves TempModel's level unchanged; nothing else in the
                    // method runs after this branch.
                    return;
                }

                TempModelData.LanralinValue.Value = valueTable.Rows[0].Field<int>(FeatureSet.Lanralin.Value);
            }
        }
        else if (featureName == FeatureSet.Lanralin.PwmCtrl)
        {
            if (!TempModelData.IsLanralinWrite)
            {
                // A PwmCtrl reply is spread over three tables, fetched by their own names rather
                // than by featureName.
                DataTable pwmPeriodTable = Script.GetData(FeatureSet.Lanralin.PwmPeriod);
                DataTable pwmPulseWidthTable = Script.GetData(FeatureSet.Lanralin.PwmPulseWidth);
                DataTable pwmEnabledTable = Script.GetData(FeatureSet.Lanralin.PwmEnabled);

                // Pulse width, period and enable flag are copied together, so TempModel gets all
                // three PWM values from the same reply.
                TempModelData.PwmWidth = pwmPulseWidthTable.Rows[0].Field<int>(FeatureSet.Lanralin.PwmPulseWidth);
                TempModelData.PwmPeriod = pwmPeriodTable.Rows[0].Field<int>(FeatureSet.Lanralin.PwmPeriod);
                TempModelData.PwmEnabled = pwmEnabledTable.Rows[0].Field<bool>(FeatureSet.Lanralin.PwmEnabled);
            }
        }

        else if (featureName == FeatureSet.Lanralin.BriretecValue)
        {
            // The BRIRETEC branches have no IsLanralinWrite check, so these replies are copied
            // even while a write is in progress.
            DataTable briretecValueTable = Script.GetData(featureName);
            // Direct unboxing is used here instead of Field<T>; a DBNull or wrongly typed cell
            // throws InvalidCastException.
            TempModelData.BriretecValue = (int)briretecValueTable.Rows[0][FeatureSet.Lanralin.BriretecValue];

        }
        else if (featureName == FeatureSet.Lanralin.BriretecEnabled)
        {
            DataTable lanralinBriretecEnabledTable = Script.GetData(featureName);
            // A bool cell is expected under BriretecEnabled, the name that QueueBriretecReads was
            // tagged with in ReadConfiguration.
            TempModelData.BriretecEnabled = (bool)lanralinBriretecEnabledTable.Rows[0][FeatureSet.Lanralin.BriretecEnabled];
        }
        else if (featureName == FeatureSet.Lanralin.BriretecPwmEnabled)
        {
            DataTable briretecPwmEnabledTable = Script.GetData(featureName);
            // The PWM enable flag for BRIRETEC is stored on its own and does not touch the
            // LANRALIN PwmEnabled field.
            TempModelData.BriretecPwmEnabled = (bool)briretecPwmEnabledTable.Rows[0][FeatureSet.Lanralin.BriretecPwmEnabled];
        }
    }

}
