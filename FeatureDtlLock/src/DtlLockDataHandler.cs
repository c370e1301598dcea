/*
 * Moves the DtlLock enabled flag between the view model, a FeatureData table keyed by
 * FeatureSet.DtlLock.Enabled, and the device script. SetFeatureData loads a saved table into a
 * clone of the model, and GetFeatureData builds a one-row table from the model. The Read and Write
 * methods run RefreshLock or SetLock through ExecuteReadWriteFunction, tagged with the Enabled
 * item name. HandleFeatureDataReceived copies the row the script returns into TempModel, while
 * writes and saves take their value from Model.
 */
using FeatureDtlLock;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using System.Data;
using Utility;

class DtlLockDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public DtlLockDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.DtlLock) { }

    /// <summary>
    /// Typed views of the base Model and TempModel; the cast throws InvalidCastException if the
    /// base holds another model type.
    /// </summary>
    private DtlLockViewModelData m_model => (DtlLockViewModelData)this.Model;
    private DtlLockViewModelData m_tempModel => (DtlLockViewModelData)this.TempModel;

    public bool IsDataValidForSaving()
    {
        return this.Model.IsValid;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Working on a clone leaves the live model untouched, and the validated clone is returned
        // even when nothing was loaded.
        var tempModel = (DtlLockViewModelData)m_model.Clone();
        // The flag is loaded only when both flags are true; otherwise the clone differs from the
        // model only by the Validate call.
        if (allowLoadingEnabled && allowLoadingConfiguration)
        {
            FeatureItemData tmpfeatureData = data.ItemData[FeatureSet.DtlLock.Enabled];
            // A missing or empty table keeps the cloned FeatureEnabled; otherwise row 0's Enabled
            // cell is unboxed, so a DBNull there throws.
            if (tmpfeatureData.FeatureData != null && tmpfeatureData.FeatureData.Rows.Count > 0)
            {
                bool _enabled = (bool)tmpfeatureData.FeatureData.Rows[0][FeatureSet.DtlLock.Enabled];
                // The flag is set between SuspendEvents and ResumeEvents, keeping this load out of
                // the model's event handling.
                tempModel.SuspendEvents();
                tempModel.FeatureEnabled = _enabled;
                tempModel.ResumeEvents();
            }
        }
        tempModel.Validate();
        return tempModel;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        var result = new FeatureData(this.FeatureId, this.Model.FeatureIdExtension, this.Model.FeatureVersion);
        // An invalid model reports an error and returns a FeatureData with no items rather than
        // null.
        if (!m_model.IsValid)
        {
            this.InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId), null);
            return result;
        }
        // Without allowSaving or HasEnabled, the result carries only the id, extension and
        // version.
        if (allowSaving)
        {
            if (this.Model.HasEnabled)
            {
                // Example: FeatureEnabled true gives a table named Enabled with one bool column
                // and one row holding true, stored under that same key.
                DataTable dt_Enabled = new DataTable(FeatureSet.DtlLock.Enabled);
                dt_Enabled.Columns.Add(FeatureSet.DtlLock.Enabled, typeof(bool));
                dt_Enabled.Rows.Add(m_model.FeatureEnabled);
                FeatureItemData featureItemDataERPCtrlEnable = new FeatureItemData() { ItemName = FeatureSet.DtlLock.Enabled, FeatureData = dt_Enabled };
                result.ItemData.Add(featureItemDataERPCtrlEnable.ItemName, featureItemDataERPCtrlEnable);
            }
        }
        return result;
    }
    public override void HandleFeatureDataReceived(string featureName)
    {

        switch (featureName)
        {
            case string id when id == FeatureSet.DtlLock.Enabled:
                // Other item names are ignored; Rows[0] needs the script to have returned at least
                // one row.
                if (m_tempModel.HasEnabled)
                {
                    DataTable dt_dpscCtrlEnabled = this.Script.GetData(FeatureSet.DtlLock.Enabled);
                    bool _enabled = dt_dpscCtrlEnabled.Rows[0].Field<bool>(FeatureSet.DtlLock.Enabled);
                    m_tempModel.FeatureEnabled = _enabled;
                }

                break;
        }
    }
    public override void ReadEnabled()
    {
        if (this.Model.HasEnabled)
        {
            // The cast happens before the lambda is built, so a script of another type throws
            // here.
            DtlLockScriptBase dtlLockScript = (FeatureLockBankHandler)this.Script;
            // The tag is the same Enabled name that HandleFeatureDataReceived switches on.
            this.ExecuteReadWriteFunction(() =>
            {
                dtlLockScript.RefreshLock(ReadNode);
            }, FeatureSet.DtlLock.Enabled);
        }
    }
    public override void WriteEnabled()
    {
        if (this.Model.HasEnabled)
        {
            DtlLockScriptBase dtlLockScript = (FeatureLockBankHandler)this.Script;
            this.ExecuteReadWriteFunction(() =>
            {
                dtlLockScript.SetLock(this.Model.FeatureEnabled, WriteNode);
            }, FeatureSet.DtlLock.Enabled);
        }
    }
    /// <summary>
    /// Same refresh as ReadEnabled, but run without the HasEnabled check.
    /// </summary>
    public override void ReadConfiguration()
    {
        DtlLockScriptBase script = (FeatureLockBankHandler)this.Script;
        this.ExecuteReadWriteFunction(() =>
        {
            script.RefreshLock(ReadNode);
        }, FeatureSet.DtlLock.Enabled);
    }
    /// <summary>
    /// Writes Model's flag like WriteEnabled, without the HasEnabled check.
    /// </summary>
    public override void WriteConfiguration()
    {
        DtlLockScriptBase script = (FeatureLockBankHandler)this.Script;
        this.ExecuteReadWriteFunction(() =>
        {
            script.SetLock(m_model.FeatureEnabled, WriteNode);
        }, FeatureSet.DtlLock.Enabled);
    }
}
