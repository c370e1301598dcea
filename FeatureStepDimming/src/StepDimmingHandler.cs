/*
 * Moves step-dimming settings between a typed view model, a saved FeatureData of one-row tables
 * keyed by item name, and a script that reads and writes a node. Loading checks that every
 * required item name is present, fills a clone of Model, validates the clone and returns it, so
 * Model itself is never changed by a load. Saving builds one table per item from Model, and only
 * when Model is valid. Node reads are started through the script under a group name, and when the
 * Values group arrives its tables are copied into TempModel. Throughout, the Enabled item is read,
 * written or required only when Model.HasEnabled is true.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Utility;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureStepDimming;

class StepDimmingHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public StepDimmingHandler(FeatureViewModel viewModel)
        : base(viewModel, FeatureSet.StepDimming)
    {
    }

    // Local properties for easy access

    private StepDimmingViewModelData Model
    {
        // A hard cast: the base model must really be a StepDimmingViewModelData, or every member
        // that touches Model throws InvalidCastException.
        get { return (StepDimmingViewModelData)base.Model; }
    }

    private StepDimmingViewModelData TempModel
    {
        // TempModel is where HandleFeatureDataReceived puts values read from the node; Model stays
        // as it was.
        get { return (StepDimmingViewModelData)base.TempModel; }
    }

    //----------------------------------------------------
    // Methods to handle Save and Load
    //----------------------------------------------------
    #region Save and Load
    public bool IsDataValidForSaving()
    {
        // Same test that GetFeatureData repeats before it builds any tables.
        return Model.IsValid;
    }

    public FeatureViewModel SetFeatureData(
        FeatureData data, 
        bool allowLoadingEnabled, 
        bool allowLoadingConfiguration)
    {
        // Runs before any cast or Rows[0] lookup below, so a missing item gives an error message
        // and a null result instead of a key lookup failure. Callers must handle null.
        if (!CheckDataContainsItemNames(data, Model.HasEnabled))
        {
            this.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);

            return null;
        }

        // All loaded values go into this clone. If a lookup or cast further down throws, Model is
        // still unchanged.
        StepDimmingViewModelData tempModel = (StepDimmingViewModelData)Model.Clone();

        // Read Data items one by one
        if (allowLoadingEnabled)
        {
            if (Model.HasEnabled)
            {
                FeatureItemData itemData = data.ItemData[FeatureSet.StepDimming.Enabled];

                // Unboxing needs the cell to hold an actual bool; a cell of any other type throws
                // InvalidCastException.
                tempModel.FeatureEnabled = (bool)itemData.FeatureData.Rows[0][FeatureSet.StepDimming.Enabled];
            }
        }

        // Read values if needed
        if (allowLoadingConfiguration)
        {
            // SuspendEvents and ResumeEvents bracket the four assignments as one group.
            tempModel.SuspendEvents();

            FeatureItemData itemData = data.ItemData[FeatureSet.StepDimming.Mode];
            // The byte unboxing matches the byte columns that GetFeatureData writes, so a file
            // this class saved loads back the same way.
            tempModel.Mode.Value = (byte)itemData.FeatureData.Rows[0][FeatureSet.StepDimming.Mode];

            itemData = data.ItemData[FeatureSet.StepDimming.BiLevelActiveDimLevel];
            tempModel.BiLevelActiveDimLevel.Value = (byte)itemData.FeatureData.Rows[0][FeatureSet.StepDimming.BiLevelActiveDimLevel];

            itemData = data.ItemData[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel];
            tempModel.TriLevelLine1ActiveDimLevel.Value = (byte)itemData.FeatureData.Rows[0][FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel];

            itemData = data.ItemData[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel];
            tempModel.TriLevelLine2ActiveDimLevel.Value = (byte)itemData.FeatureData.Rows[0][FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel];

            tempModel.ResumeEvents();
        }

        // Validate
        tempModel.Validate();

        return tempModel;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        // Built before the validity check. Invalid data, or allowSaving false, still returns this
        // header-only object with no items, never null.
        FeatureData data = new FeatureData(this.FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // Check Model is valid or not before saving to file
        if (!Model.IsValid)
        {
            this.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId), null);

            return data;
        }

        if (allowSaving)
        {
            if (Model.HasEnabled)
            {
                // Create the feature data table.
                DataTable featureData = new DataTable(FeatureSet.StepDimming.Enabled);

                // Each item is a one-column, one-row table whose table name, column name and item
                // key are the same string. SetFeatureData reads Rows[0][name] and
                // CheckDataContainsItemNames looks up that key, so all three must stay equal.
                featureData.Columns.Add(FeatureSet.StepDimming.Enabled, typeof(bool));
                featureData.Rows.Add(Model.FeatureEnabled);

                FeatureItemData itemData = new FeatureItemData() { ItemName = FeatureSet.StepDimming.Enabled, FeatureData = featureData };
                data.ItemData.Add(itemData.ItemName, itemData);
            }

            // Create the data tables
            DataTable modeData = new DataTable(FeatureSet.StepDimming.Mode);

            modeData.Columns.Add(FeatureSet.StepDimming.Mode, typeof(byte));
            modeData.Rows.Add(Model.Mode.Value);

            FeatureItemData modeDataValue = new FeatureItemData() { ItemName = FeatureSet.StepDimming.Mode, FeatureData = modeData };
            data.ItemData.Add(modeDataValue.ItemName, modeDataValue);

            DataTable biLevelActiveDimLevelData = new DataTable(FeatureSet.StepDimming.BiLevelActiveDimLevel);

            biLevelActiveDimLevelData.Columns.Add(FeatureSet.StepDimming.BiLevelActiveDimLevel, typeof(byte));
            biLevelActiveDimLevelData.Rows.Add(Model.BiLevelActiveDimLevel.Value);

            FeatureItemData biLevelActiveDimLevelValue = new FeatureItemData() { ItemName = FeatureSet.StepDimming.BiLevelActiveDimLevel, FeatureData = biLevelActiveDimLevelData };
            data.ItemData.Add(biLevelActiveDimLevelValue.ItemName, biLevelActiveDimLevelValue);

            DataTable triLevelLine1ActiveDimLevelData = new DataTable(FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel);

            triLevelLine1ActiveDimLevelData.Columns.Add(FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel, typeof(byte));
            triLevelLine1ActiveDimLevelData.Rows.Add(Model.TriLevelLine1ActiveDimLevel.Value);

            FeatureItemData triLevelLine1ActiveDimLevelValue = new FeatureItemData() { ItemName = FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel, FeatureData = triLevelLine1ActiveDimLevelData };
            data.ItemData.Add(triLevelLine1ActiveDimLevelValue.ItemName, triLevelLine1ActiveDimLevelValue);
            
            DataTable triLevelLine2ActiveDimLevelData = new DataTable(FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel);

            triLevelLine2ActiveDimLevelData.Columns.Add(FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel, typeof(byte));
            triLevelLine2ActiveDimLevelData.Rows.Add(Model.TriLevelLine2ActiveDimLevel.Value);

            FeatureItemData triLevelLine2ActiveDimLevelValue = new FeatureItemData() { ItemName = FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel, FeatureData = triLevelLine2ActiveDimLevelData };
            data.ItemData.Add(triLevelLine2ActiveDimLevelValue.ItemName, triLevelLine2ActiveDimLevelValue);
        }

        return data;
    }
    #endregion

    //----------------------------------------------------
    // Data Handler for incoming reads
    //----------------------------------------------------
    #region Read-Write
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Only the Values group is handled. A notification under any other name, Enabled included,
        // changes nothing here, so the enabled flag is refreshed only when Values arrives.
        if (featureName == FeatureSet.StepDimming.Values)
        {
            if (Model.HasEnabled)
            {
                // Field<T> throws when the cell is DBNull or cannot be cast to T. The script must
                // supply a row 0 holding a real value for each item.
                DataTable table = this.Script.GetData(FeatureSet.StepDimming.Enabled);

                TempModel.FeatureEnabled = table.Rows[0].Field<bool>(FeatureSet.StepDimming.Enabled);
            }

            DataTable data = this.Script.GetData(FeatureSet.StepDimming.Mode);
            TempModel.Mode.Value = data.Rows[0].Field<byte>(FeatureSet.StepDimming.Mode);

            data = this.Script.GetData(FeatureSet.StepDimming.BiLevelActiveDimLevel);
            TempModel.BiLevelActiveDimLevel.Value = data.Rows[0].Field<byte>(FeatureSet.StepDimming.BiLevelActiveDimLevel);

            data = this.Script.GetData(FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel);
            TempModel.TriLevelLine1ActiveDimLevel.Value = data.Rows[0].Field<byte>(FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel);

            data = this.Script.GetData(FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel);
            TempModel.TriLevelLine2ActiveDimLevel.Value = data.Rows[0].Field<byte>(FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel);
        }
    }
    #endregion

    //----------------------------------------------------
    // Read-Write Handlers
    //----------------------------------------------------
    #region Read-Write
    public override void ReadEnabled()
    {
        // Read the enable flag
        if (Model.HasEnabled)
        {
            // The base Script must be a StepDimmingFeature, or the cast throws.
            StepDimmingFeature script = (StepDimmingFeature)this.Script;

            this.ExecuteReadWriteFunction(() =>
            {
                // The request is tagged with the Enabled group name.
                script.RefreshDimming(this.ReadNode);
            },
            FeatureSet.StepDimming.Enabled);
        }
    }

    public override void WriteEnabled()
    {
        // Write the enabled behavior
        if (Model.HasEnabled)
        {
            StepDimmingFeature script = (StepDimmingFeature)this.Script;

            this.ExecuteReadWriteFunction(() =>
            {
                // Model.FeatureEnabled is read when the lambda runs, not when it is created.
                // WriteConfiguration does the opposite and copies its values into a dictionary
                // first.
                script.WriteEnabled(Model.FeatureEnabled, this.WriteNode);
            },
            FeatureSet.StepDimming.Enabled);
        }
    }

    public override void ReadConfiguration()
    {
        StepDimmingFeature script = (StepDimmingFeature)this.Script;

        this.ExecuteReadWriteFunction(() =>
        {
            // Tagged Values, which is the group name HandleFeatureDataReceived waits for before it
            // fills TempModel.
            script.ResetParameters(this.ReadNode);
        },
        FeatureSet.StepDimming.Values);
    }

    public override void WriteConfiguration()
    {
        StepDimmingFeature script = (StepDimmingFeature)this.Script;

        // Values are copied from Model here, before ExecuteReadWriteFunction runs. A change to
        // Model after this point does not reach the write.
        Dictionary<string, byte> values = new Dictionary<string, byte>()
        {
            {FeatureSet.StepDimming.Mode, Model.Mode.Value},
            {FeatureSet.StepDimming.BiLevelActiveDimLevel, Model.BiLevelActiveDimLevel.Value},
            {FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel, Model.TriLevelLine1ActiveDimLevel.Value},
            {FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel, Model.TriLevelLine2ActiveDimLevel.Value},
        };

        this.ExecuteReadWriteFunction(() =>
        {
            script.WriteValues(values, this.WriteNode);
        },
        FeatureSet.StepDimming.Values);
    }

    #endregion

    //----------------------------------------------------
    // Methods to validate incoming data
    //----------------------------------------------------
    private static bool CheckDataContainsItemNames(FeatureData data, bool modelHasEnabled)
    {
        // The four configuration items are always required, because SetFeatureData reads all four
        // whenever it is allowed to load configuration.
        List<string> requiredItems = new List<string>();

        requiredItems.Add(FeatureSet.StepDimming.BiLevelActiveDimLevel);
        requiredItems.Add(FeatureSet.StepDimming.Mode);
        requiredItems.Add(FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel);
        requiredItems.Add(FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel);

        if (modelHasEnabled)
        {
            // Enabled is required only when the model has it. With HasEnabled false, a file that
            // also holds Enabled still passes this check, and SetFeatureData simply ignores that
            // item.
            requiredItems.Add(FeatureSet.StepDimming.Enabled);
        }

        // True only if every listed name is a key in ItemData. For example, a file missing
        // TriLevelLine2ActiveDimLevel fails here, even though that load would only have needed
        // Enabled.
        return requiredItems.All(data.ItemData.ContainsKey);
    }  
}
