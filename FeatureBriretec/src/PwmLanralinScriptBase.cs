using CommLayer;

using NetworkLayout;

using System;
using System.Collections.Generic;
using System.Data;
using FeatureGenerics.Scripts;
using Utility;

using CommLayerInterface;
using FeatureGenerics;

/// <summary>
/// Base class for the BRIRETEC, PWM and LANRALIN Features for Each Nodes
/// </summary>
abstract class PwmLanralinScriptBase : FeatureScript
{
    private static AdjustableLightOutputFeatures FeatureBriretec => FeatureSet.Briretec;

    /// <summary>
    /// Creates one single-column table per setting and registers it in FeatureData under that
    /// setting's key. Each refresh or write clears only its own table, so readers of one setting
    /// are not affected by another.
    /// </summary>
    protected PwmLanralinScriptBase(ICommunicationManager commManager)
        : base(commManager)
    {
        /// Adding Feature To the Base Class Dictionary
        DataTable briretec_Dt = new DataTable(FeatureBriretec.FeatureId);
        DataTable almmD_Dt = new DataTable(FeatureBriretec.LanralinValue);
        // The tables for the period, pulse width and PWM enabled flag are filled by the PWM
        // control read. Only that read refreshes them.
        DataTable dpwm_Dt = new DataTable(FeatureBriretec.PwmPeriod);
        DataTable almmA_dt = new DataTable(FeatureBriretec.LanralinEnabled);
        // This table shares its name with the Enabled table. It is looked up by the Value key, not
        // by its table name.
        DataTable value_Dt = new DataTable(FeatureBriretec.FeatureId);
        DataTable ctrl_Dt = new DataTable(FeatureBriretec.PwmCtrl);
        DataTable wd_Dt = new DataTable(FeatureBriretec.PwmPulseWidth);
        DataTable enabled_Dt = new DataTable(FeatureBriretec.PwmEnabled);
         
        // FeatureData.Add throws on a duplicate key, so each key must appear only once across
        // these calls.
        FeatureData.Add(FeatureBriretec.Enabled, briretec_Dt);
        FeatureData.Add(FeatureBriretec.Value, value_Dt);
        FeatureData.Add(FeatureBriretec.PwmPulseWidth, wd_Dt);
        FeatureData.Add(FeatureBriretec.PwmPeriod, dpwm_Dt);
        FeatureData.Add(FeatureBriretec.PwmEnabled, enabled_Dt);
        FeatureData.Add(FeatureBriretec.PwmCtrl, ctrl_Dt);
        FeatureData.Add(FeatureBriretec.LanralinValue, almmD_Dt);
        FeatureData.Add(FeatureBriretec.LanralinEnabled, almmA_dt);

        /// Adding the column in the respective Data table
        briretec_Dt.Columns.Add(FeatureBriretec.Enabled, typeof(bool));
        almmD_Dt.Columns.Add(FeatureBriretec.LanralinValue, typeof(int));
        value_Dt.Columns.Add(FeatureBriretec.Value, typeof(int));
        dpwm_Dt.Columns.Add(FeatureBriretec.PwmPeriod, typeof(int));
        almmA_dt.Columns.Add(FeatureBriretec.LanralinEnabled, typeof(bool));
        ctrl_Dt.Columns.Add(FeatureBriretec.PwmCtrl, typeof(bool));
        wd_Dt.Columns.Add(FeatureBriretec.PwmPulseWidth, typeof(int));
        enabled_Dt.Columns.Add(FeatureBriretec.PwmEnabled, typeof(bool));

    }

    /// <summary>
    /// Dear Developer, Please keep this region after the Constructor and Before the Read Method    
    /// region Read
    /// Get Data From the Device
    /// endregion
    /// </summary>
    #region Read
    /// <summary>
    /// To request for the LANRALIN state of the Briretec Feature
    /// </summary>
    /// <param name="node">selectednode</param>
    internal void RefreshLanralinState(NetworkNode node)
    {
        Action getBriretecEnabled = () => SetLanralinEnabled(node);
        Action getBriretecValue = () => SetLanralinValue(node);

        // Each table is cleared before its request is queued. Until the response arrives, an empty
        // table means the value is not yet known.
        FeatureData[FeatureBriretec.LanralinEnabled].Clear();
        QueueAction(getBriretecEnabled, FeatureBriretec.LanralinEnabled, ReadWriteStatus.Read, node);
        FeatureData[FeatureBriretec.LanralinValue].Clear();
        QueueAction(getBriretecValue, FeatureBriretec.LanralinValue, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// To request for the value of the Briretec Feature
    /// </summary>
    /// <param name="node">selectednode</param>
    internal void RefreshValue(NetworkNode node)
    {
        Action getBriretecValue = () => SetValue(node);

        FeatureData[FeatureBriretec.Value].Clear();
        QueueAction(getBriretecValue, FeatureBriretec.Value, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// To request for the PWM state of the Briretec Feature
    /// </summary>
    /// <param name="node">selectednode</param>
    internal void RefreshPwmState(NetworkNode node)
    {
        Action getAlocEnabled = () => SetPwmControl(node);
        
        // The three PWM tables are cleared here but the request is queued under PwmCtrl. One
        // device read is expected to repopulate all three.
        FeatureData[FeatureBriretec.PwmPeriod].Clear();
        FeatureData[FeatureBriretec.PwmPulseWidth].Clear();
        FeatureData[FeatureBriretec.PwmEnabled].Clear();
        QueueAction(getAlocEnabled, FeatureBriretec.PwmCtrl, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// To request for the enabled state of the Briretec Feature
    /// </summary>
    /// <param name="node">selectednode</param>
    internal void RefreshEnabled(NetworkNode node)
    {
        Action getBriretecEnabled = () => SetEnabled(node);

        FeatureData[FeatureBriretec.Enabled].Clear();
        QueueAction(getBriretecEnabled, FeatureBriretec.Enabled, ReadWriteStatus.Read, node);
    }
    #endregion


    /// <summary>
    /// Dear Developer, Please keep this region after the Read region and before the Write region    
    /// region Write
    /// Send Data to the Device
    /// endregion
    /// </summary>
    #region Write

    internal void WriteValue(bool enabled, int value, NetworkNode node)
    {
        // Both bounds are inclusive. A value outside them throws before anything is cleared or
        // queued, so the last known value is kept.
        if (value <= Globals.BRIRETEC_MAX_VALUE && value >= Globals.BRIRETEC_MIN_VALUE)
        {
            FeatureData[FeatureBriretec.Value].Clear();
            Action writeBriretecEnabled = () => ApplyValue(enabled, value, node);
                QueueAction(writeBriretecEnabled, FeatureBriretec.Value, ReadWriteStatus.Write, node);
        }
        else
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                      FeatureBriretec.Value,
                                      FeatureGenerics.FeatureGenericStrings.Script_FeatureAlmmOffsetValueRange));
    }

    /// <summary>
    /// The width is not range-checked and no table is cleared. It is queued under the PwmCtrl key.
    /// </summary>
    internal void WritePwmWidth(bool featureEnabled, int pwmWidthValue, NetworkNode node)
    {
        Action writeBriretecEnabled = () => ApplyPwmWidth(featureEnabled, pwmWidthValue, node);
        QueueAction(writeBriretecEnabled, FeatureBriretec.PwmCtrl, ReadWriteStatus.Write, node);
    }
    #endregion

    #region Device Requests

    /// <summary>
    /// Subclasses send the device request for each setting and handle its response. The base class
    /// only prepares the tables and queues the actions.
    /// </summary>
    protected abstract void SetLanralinEnabled(NetworkNode node);

    protected abstract void SetLanralinValue(NetworkNode node);

    protected abstract void SetPwmControl(NetworkNode node);

    protected abstract void ApplyValue(bool enabled, int value, NetworkNode node);

    protected abstract void ApplyPwmWidth(bool featureEnabled, int pwmWidthValue, NetworkNode node);

    protected abstract void HandleLanralinReadResponse(CommunicationMessage message);

    protected abstract void HandlePwmWriteResponse(CommunicationMessage message);

    protected abstract void HandlePwmReadResponse(CommunicationMessage message);

    protected abstract void HandleValueWriteResponse(CommunicationMessage message);

    protected abstract void SetValue(NetworkNode node);

    protected abstract void SetEnabled(NetworkNode node);

    protected abstract void HandleEnabledReadResponse(CommunicationMessage message);

    #endregion
}
