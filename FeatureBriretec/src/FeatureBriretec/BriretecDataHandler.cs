using System.Data;
using FeatureBriretec;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Moves the BRIRETEC values between the model, the FeatureBankHandler script and saved table data.
/// Reads fill TempModel through HandleFeatureDataReceived; writes take their values from Model.
/// </summary>
internal class BriretecDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public BriretecDataHandler(BriretecViewModel viewModel)
        : base(viewModel, FeatureSet.Briretec)
    {
    }

    private BriretecViewModelData ModelData
    {
        get { return (BriretecViewModelData)Model; }
    }

    private BriretecViewModelData TempModelData
    {
        get { return (BriretecViewModelData)TempModel; }
    }

    /// <summary>
    /// Saving is allowed only while the model reports itself valid.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (allowSaving)
        {
            DataTable enabled = new DataTable(FeatureSet.Briretec.Enabled);
            enabled.Columns.Add(FeatureSet.Briretec.Enabled, typeof(bool));
            enabled.Rows.Add(ModelData.FeatureEnabled);

            DataTable value = new DataTable(FeatureSet.Briretec.Value);
            value.Columns.Add(FeatureSet.Briretec.Value, typeof(int));
            value.Rows.Add(ModelData.BriretecValue.Value);

            data.ItemData.Add(FeatureSet.Briretec.Enabled, new FeatureItemData() { ItemName = FeatureSet.Briretec.Enabled, FeatureData = enabled });
            data.ItemData.Add(FeatureSet.Briretec.Value, new FeatureItemData() { ItemName = FeatureSet.Briretec.Value, FeatureData = value });
        }
        return data;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (!data.ItemData.ContainsKey(FeatureSet.Briretec.Enabled) ||
            !data.ItemData.ContainsKey(FeatureSet.Briretec.Value))
        {
            InvokeErrorMessage(
                string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
            return null;
        }

        BriretecViewModelData newModel = (BriretecViewModelData)ModelData.Clone();
        if (allowLoadingEnabled)
        {
            newModel.FeatureEnabled = (bool)data.ItemData[FeatureSet.Briretec.Enabled].FeatureData.Rows[0][FeatureSet.Briretec.Enabled];
        }
        if (allowLoadingConfiguration)
        {
            newModel.BriretecValue.Value = (int)data.ItemData[FeatureSet.Briretec.Value].FeatureData.Rows[0][FeatureSet.Briretec.Value];
            // The PWM width follows the loaded percentage.
            newModel.PwmWidth = BriretecUtility.CalculatePwmWidthValue(newModel);
        }

        newModel.Validate();
        return newModel;
    }

    public override void ReadEnabled()
    {
        if (Script is PwmLanralinScriptBase script)
        {
            ExecuteReadWriteFunction(() => script.RefreshEnabled(ReadNode), FeatureSet.Briretec.Enabled);
        }
    }

    /// <summary>
    /// Reads the percentage, the LANRALIN state and the PWM state, which the width calculation needs.
    /// </summary>
    public override void ReadConfiguration()
    {
        if (Script is PwmLanralinScriptBase script)
        {
            ExecuteReadWriteFunction(() => script.RefreshValue(ReadNode), FeatureSet.Briretec.Value);
            ExecuteReadWriteFunction(() => script.RefreshLanralinState(ReadNode), FeatureSet.Briretec.LanralinEnabled);
            ExecuteReadWriteFunction(() => script.RefreshPwmState(ReadNode), FeatureSet.Briretec.PwmCtrl);
        }
    }

    /// <summary>
    /// The enabled flag is stored together with the value, so it is written by WriteConfiguration.
    /// </summary>
    public override void WriteEnabled()
    {
    }

    /// <summary>
    /// Writes the enabled flag with the percentage, then the PWM enable bit with the width worked
    /// out from the current values.
    /// </summary>
    public override void WriteConfiguration()
    {
        if (Script is PwmLanralinScriptBase script)
        {
            ModelData.PwmWidth = BriretecUtility.CalculatePwmWidthValue(ModelData);
            ExecuteReadWriteFunction(() => script.WriteValue(ModelData.FeatureEnabled, ModelData.BriretecValue.Value, WriteNode), FeatureSet.Briretec.Value);
            ExecuteReadWriteFunction(() => script.WritePwmWidth(ModelData.FeatureEnabled, ModelData.PwmWidth, WriteNode), FeatureSet.Briretec.PwmCtrl);
        }
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        if (featureName == FeatureSet.Briretec.Enabled)
        {
            TempModelData.FeatureEnabled = Script.GetData(featureName).Rows[0].Field<bool>(FeatureSet.Briretec.Enabled);
        }
        else if (featureName == FeatureSet.Briretec.Value)
        {
            TempModelData.BriretecValue.Value = Script.GetData(featureName).Rows[0].Field<int>(FeatureSet.Briretec.Value);
        }
        else if (featureName == FeatureSet.Briretec.LanralinEnabled)
        {
            TempModelData.LanralinEnabled = Script.GetData(featureName).Rows[0].Field<bool>(FeatureSet.Briretec.LanralinEnabled);
        }
        else if (featureName == FeatureSet.Briretec.LanralinValue)
        {
            TempModelData.LanralinValue = Script.GetData(featureName).Rows[0].Field<int>(FeatureSet.Briretec.LanralinValue);
        }
        else if (featureName == FeatureSet.Briretec.PwmCtrl)
        {
            // One PWM read fills the period, pulse width and enabled tables.
            TempModelData.PwmPeriod = Script.GetData(FeatureSet.Briretec.PwmPeriod).Rows[0].Field<int>(FeatureSet.Briretec.PwmPeriod);
            TempModelData.PwmWidth = Script.GetData(FeatureSet.Briretec.PwmPulseWidth).Rows[0].Field<int>(FeatureSet.Briretec.PwmPulseWidth);
            TempModelData.PwmEnabled = Script.GetData(FeatureSet.Briretec.PwmEnabled).Rows[0].Field<bool>(FeatureSet.Briretec.PwmEnabled);
        }
    }
}
