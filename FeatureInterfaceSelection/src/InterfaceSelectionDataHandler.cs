/*
 * Moves the selected interface and the DALI dimming curve between the view model, saved feature
 * data and the device script. Saving packs each value into a one-column, one-row DataTable whose
 * column name equals its item name. Loading reads those tables back into a clone of the current
 * model, keeps the current capability flags, and revalidates. Device writes send the values held
 * in Model, while data received from the script is written into TempModel instead.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureInterfaceSelection;
using System.Data;
using Utility;
using FeatureGenerics;

internal class InterfaceSelectionDataHandler : FeatureDataHandlerBase, IFileDataHandler
{

    public InterfaceSelectionDataHandler(InterfaceSelectionViewModel model) : base(model, FeatureSet.InterfaceSelection) { }

    /// <summary>
    /// ModelData and TModel cast the base Model and TempModel; either throws InvalidCastException
    /// if the base holds a different view-model type.
    /// </summary>
    private InterfaceSelectionViewModelData ModelData => (InterfaceSelectionViewModelData)Model;
    private InterfaceSelectionViewModelData TModel => (InterfaceSelectionViewModelData)TempModel;

    public bool IsDataValidForSaving() => Model.IsValid;

    /// <summary>
    /// An invalid model raises an error and returns the FeatureData without items, and so does
    /// allowSaving being false, so only a valid model with saving allowed yields both items.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (!Model.IsValid)
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId), null);
            return data;
        }

        if (allowSaving)
        {
            FeatureItemData featureItem1 = new FeatureItemData()
            {
                ItemName = FeatureSet.InterfaceSelection.SelectedInterface,
                FeatureData = PrepareDataTableForSelectedInterface(),
            };
            // The item name is also the key SetFeatureData looks up, and the table's column
            // carries the same name.
            data.ItemData.Add(featureItem1.ItemName, featureItem1);

            FeatureItemData featureItem2 = new FeatureItemData()
            {
                ItemName = FeatureSet.InterfaceSelection.DaliDimmingCurve,
                FeatureData = PrepareDataTableForDaliDimmingCurve(),
            };
            data.ItemData.Add(featureItem2.ItemName, featureItem2);

        }
        return data;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Both items must be present; if either is missing, an error is raised and null is
        // returned before allowLoadingConfiguration is even checked.
        if (!data.ItemData.ContainsKey(FeatureSet.InterfaceSelection.DaliDimmingCurve) || !data.ItemData.ContainsKey(FeatureSet.InterfaceSelection.SelectedInterface))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
            return null;
        }

        if (allowLoadingConfiguration)
        {
            // The capability flags are copied from the live model after cloning, so loaded data is
            // validated against what the current device supports, not against any saved flags.
            InterfaceSelectionViewModelData loadedModelData = (InterfaceSelectionViewModelData)ModelData.Clone();

            loadedModelData.HasAmpDim = ModelData.HasAmpDim;
            loadedModelData.Has1To10V = ModelData.Has1To10V;
            loadedModelData.HasLineSwitch = ModelData.HasLineSwitch;

            FeatureItemData tableData = data.ItemData[FeatureSet.InterfaceSelection.SelectedInterface];
            // Only the first row is read; an empty table throws IndexOutOfRangeException, and the
            // (int) unboxing throws InvalidCastException if the cell holds another type.
            loadedModelData.SelectedInterface.Value = (int)tableData.FeatureData.Rows[0][FeatureSet.InterfaceSelection.SelectedInterface];

            tableData = data.ItemData[FeatureSet.InterfaceSelection.DaliDimmingCurve];
            loadedModelData.SelectedDimmingCurve.Value = (int)tableData.FeatureData.Rows[0][FeatureSet.InterfaceSelection.DaliDimmingCurve];

            // Validation runs on the copy, so an unsupported interface in the loaded data is
            // flagged with an error status rather than rejected outright.
            loadedModelData.Validate();

            return loadedModelData;
        }

        return null;
    }

    public override void ReadConfiguration()
    {
        // Each read is passed to ExecuteReadWriteFunction together with the item name it concerns,
        // and both reads use ReadNode.
        ExecuteReadWriteFunction(() => ((InterfaceSelectionScript)Script).LoadSelectedInterface(ReadNode), FeatureSet.InterfaceSelection.SelectedInterface);
        ExecuteReadWriteFunction(() => ((InterfaceSelectionScript)Script).LoadDimmingCurve(ReadNode), FeatureSet.InterfaceSelection.DaliDimmingCurve);
    }

    public override void WriteConfiguration()
    {
        // The value is cast to InterfacesBrividex and captured in a local before the lambda is
        // built, so the lambda uses the value read here.
        InterfacesBrividex selectedInterface = (InterfacesBrividex)ModelData.SelectedInterface.Value;
        ExecuteReadWriteFunction(() => ((InterfaceSelectionScript)Script).SaveSelectedInterface(selectedInterface, WriteNode), FeatureSet.InterfaceSelection.SelectedInterface);

        // The dimming curve is written only when the selected interface value is 0; for any other
        // value, only the interface selection is sent.
        if (ModelData.SelectedInterface.Value == 0)
        {
            int dimmingCurve = ModelData.SelectedDimmingCurve.Value;
            ExecuteReadWriteFunction(() => ((InterfaceSelectionScript)Script).SaveDimmingCurve(dimmingCurve, WriteNode), FeatureSet.InterfaceSelection.DaliDimmingCurve);
        }
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // Both branches read only the first row of the table the script returns for this feature
        // name and store the result in TempModel, not Model.
        var dt = Script.GetData(featureName);

        if (featureName == FeatureSet.InterfaceSelection.SelectedInterface)
        {
            InterfacesBrividex dataReceived = dt.Rows[0].Field<InterfacesBrividex>(FeatureSet.InterfaceSelection.SelectedInterface);
            TModel.SelectedInterface.Value = (int)dataReceived;
        }

        if (featureName == FeatureSet.InterfaceSelection.DaliDimmingCurve)
        {
            TModel.SelectedDimmingCurve.Value = dt.Rows[0].Field<int>(FeatureSet.InterfaceSelection.DaliDimmingCurve);
        }
    }

    /// <summary>
    /// Builds an int-typed column named after the item and adds one row holding the current
    /// selection. For example, a selection of 2 gives a single cell containing 2.
    /// </summary>
    private DataTable PrepareDataTableForSelectedInterface()
    {
        DataTable dt = new DataTable();
        int selection = ModelData.SelectedInterface.Value;
        dt.Columns.Add(FeatureSet.InterfaceSelection.SelectedInterface, typeof(int));
        dt.Rows.Add(selection);
        return dt;
    }

    private DataTable PrepareDataTableForDaliDimmingCurve()
    {
        DataTable dt = new DataTable();
        int selection = ModelData.SelectedDimmingCurve.Value;
        dt.Columns.Add(FeatureSet.InterfaceSelection.DaliDimmingCurve, typeof(int));
        dt.Rows.Add(selection);
        return dt;
    }
}
