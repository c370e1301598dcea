/*
 * Moves the factory-link feature's two string values, Luminaire and LuminaireVersion, between the
 * view model and FeatureData containers for saving and loading. GetFeatureData packs each value
 * into its own one-column, one-row DataTable keyed by a feature-set constant, and SetFeatureData
 * reads those same keys back into a clone of the model and validates it. HandleFeatureDataReceived
 * writes incoming values into TempModel instead of Model. Invalid or incomplete data is reported
 * through InvokeErrorMessage rather than by throwing.
 */
using System;
using System.Data;
using FeatureEcoFactoryLink;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

internal class FactoryLinkDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Typed views of the base Model and TempModel; the casts throw InvalidCastException if either
    /// holds a different view-model type.
    /// </summary>
    private FactoryLinkViewModelData ModelFactoryLink => (FactoryLinkViewModelData)Model;
    private FactoryLinkViewModelData TempModelFactoryLink => (FactoryLinkViewModelData)TempModel;

    public FactoryLinkDataHandler(FactoryLinkViewModel model) 
        : base(model, FeatureSet.EcoFactoryLink) { }

    public bool IsDataValidForSaving() => Model.IsValid;

    /// <summary>
    /// Always returns a FeatureData carrying the feature id, extension and version, but item tables
    /// are added only when the model is valid and allowSaving is true, so a valid model with
    /// allowSaving false yields an empty ItemData.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        var featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (Model.IsValid)
        {
            if (allowSaving)
            {
                // Each value becomes a table whose name, single column and ItemData key are the
                // same constant, which is the layout SetFeatureData indexes back into.
                FeatureItemData dataLuminaire = new FeatureItemData();
                DataTable luminaireData = new DataTable(FeatureSet.EcoFactoryLink.Luminaire);
                luminaireData.Columns.Add(FeatureSet.EcoFactoryLink.Luminaire, typeof(String));
                luminaireData.Rows.Add(ModelFactoryLink.Luminaire.Value);
                dataLuminaire.ItemName = FeatureSet.EcoFactoryLink.Luminaire;
                dataLuminaire.FeatureData = luminaireData;
                featureData.ItemData.Add(dataLuminaire.ItemName, dataLuminaire);

                FeatureItemData dataLuminaireVersion = new FeatureItemData();
                DataTable luminaireVersionData = new DataTable(FeatureSet.EcoFactoryLink.LuminaireVersion);
                luminaireVersionData.Columns.Add(FeatureSet.EcoFactoryLink.LuminaireVersion, typeof(String));
                luminaireVersionData.Rows.Add(ModelFactoryLink.LuminaireVersion.Value);
                dataLuminaireVersion.ItemName = FeatureSet.EcoFactoryLink.LuminaireVersion;
                dataLuminaireVersion.FeatureData = luminaireVersionData;
                featureData.ItemData.Add(dataLuminaireVersion.ItemName, dataLuminaireVersion);
            }
        }
        else
        {
            // An invalid model still gets the bare FeatureData returned after the error is
            // reported.
            string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);

            InvokeErrorMessage(errorMessage, null);
        }

        return featureData;
    }
    

    /// <summary>
    /// Both keys must be present or nothing is loaded and null is returned. Loading goes into a
    /// clone so the current model stays untouched; with allowLoadingConfiguration false the clone
    /// keeps the current values and is only revalidated.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (data.ItemData.ContainsKey(FeatureSet.EcoFactoryLink.Luminaire) &&
            data.ItemData.ContainsKey(FeatureSet.EcoFactoryLink.LuminaireVersion))
        {
            FactoryLinkViewModelData viewModel = (FactoryLinkViewModelData)ModelFactoryLink.Clone();

            if (allowLoadingConfiguration)
            {
               FeatureItemData byLuminaire = data.ItemData[FeatureSet.EcoFactoryLink.Luminaire];
               // Only row 0 is read, so an empty table throws here instead of loading a value.
               viewModel.Luminaire.Value = (string) byLuminaire.FeatureData.Rows[0][FeatureSet.EcoFactoryLink.Luminaire];

               FeatureItemData byLuminaireVersion = data.ItemData[FeatureSet.EcoFactoryLink.LuminaireVersion];
               viewModel.LuminaireVersion.Value = (string) byLuminaireVersion.FeatureData.Rows[0][FeatureSet.EcoFactoryLink.LuminaireVersion];
            }

            viewModel.Validate();

            return viewModel;
        }
        else
        {
            string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);

            InvokeErrorMessage(errorMessage, null);

            return null;
        }
    }

    public override void ReadConfiguration()
    {
    }

    public override void WriteConfiguration()
    {
    }

    /// <summary>
    /// Places the received value in the relevant temporary object, not in the actual model parameter.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable data = Script.GetData(featureName);

        // Any featureName other than these two is fetched but otherwise ignored.
        if (featureName == FeatureSet.EcoFactoryLink.Luminaire)
        {
            TempModelFactoryLink.Luminaire.Value = data.Rows[0].Field<string>(FeatureSet.EcoFactoryLink.Luminaire);
            return;
        }

        if (featureName == FeatureSet.EcoFactoryLink.LuminaireVersion)
        {
            TempModelFactoryLink.LuminaireVersion.Value = data.Rows[0].Field<string>(FeatureSet.EcoFactoryLink.LuminaireVersion);
            return;
        }
    }
}
